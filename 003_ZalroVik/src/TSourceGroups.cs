/*
 * TSourceGroupItem ties a name to a source type and slot; its empty default is "", srcEMPTY and
 * slot -1. TSourceGroup holds a group's sources with its IO, record and log settings, and Exist is
 * true only through the named constructor.
 */
using System;

namespace ZalroVik
{
    public class TSourceGroupItem
    {
        public string Name;
        public int Slot;
        public TSourceType Type;
        public TSourceGroupItem(string N, TSourceType T, int S){
            Name = N;
            Type = T;
            Slot = S;
        }

        public TSourceGroupItem()
        {
            Name = "";
            Type = TSourceType.srcEMPTY;
            Slot = -1;
        }
    }
    public class TSourceGroup
    {
        public TSource[] Sources;
        public TSourceBuffer[] Buffers;
        public bool Exist;
        public TIOType IOType;
        public TDAType DAType;
        public TRecordStatus Recordable;
        public TLogStatus Logable;
        public string GroupName;
        public TSourceType Type;
        public int CC;
        public int Slot;

        public TSourceGroup()
        {
            GroupName = "Unused Group";
            Exist = false;
        }

        public TSourceGroup(string N)
        {
            GroupName = N;
            Exist = true;
        }

        /// <summary>
        /// Sources must be assigned first. Each source gets one TSourceBuffer, but each still needs
        /// its own CreateBuffers call before its arrays exist.
        /// </summary>
        public void CreateBuffers()
        {
            Buffers = new TSourceBuffer[Sources.Length];

            for (int i = 0; i < Buffers.Length; i++)
            {
                Buffers[i] = new TSourceBuffer();
            }
        }



    }
}
