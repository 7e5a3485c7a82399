using System;
using System.Collections.Generic;

namespace DORVETEC
{
    /// <summary>
    /// One of the program's logs: a ring file of the newest 1000 entries in the data folder.
    /// </summary>
    public class TILogMan
    {
        public TGenericFile<TILog> Filer;

        public TILogMan(string FName)
        {
            Filer = new TGenericFile<TILog>();
            Filer.FileName = TDevMan.SettingsPath() + FName;
        }

        public bool AddILog(string Source, string Def)
        {
            TILog Log = new TILog();
            Log.Source = Source;
            Log.Def = Def;
            Log.Valid = 1;
            TLogs.ShowMessage(Source + " : " + Def);
            return Filer.Add(ref Log);
        }

        /// <summary>
        /// The stored entries, newest first.
        /// </summary>
        public List<TILog> Read()
        {
            int Count = Math.Max(0, Filer.Count());
            TILog[] Logs = new TILog[Count];
            for (int i = 0; i < Count; i++) Logs[i] = new TILog();
            if (Count > 0) Filer.Read(Logs, 0, Count, true);
            return new List<TILog>(Logs);
        }
    }
}
