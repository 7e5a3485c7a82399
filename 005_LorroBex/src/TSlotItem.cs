/*
 * Holds one slot entry: a name, a slot number and a slot type, all set by the constructor.
 */
using System;
using System.Windows.Forms;
using System.Security.Cryptography;

namespace LorroBex
{
    class TSlotItem {
        public string Name;
        public int Slot;
        public TSlotType Type;

        public TSlotItem(string N, int S, TSlotType T) {
            Name = N;
            Slot= S;
            Type = T;
        }
    }

}
