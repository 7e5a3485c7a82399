using System;
using System.Runtime.InteropServices;

namespace ZalroVik
{
    /// <summary>
    /// One alarm or digital state change, kept in the ALARM and DLOG logs. State is 1 while the
    /// alarm is on, Ack is 1 once it is acknowledged or cleared; Type, SNo and CNo address the
    /// source that raised it.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public class TAlarm : MyGenericRecord
    {
        public int Ack;
        public int State;
        public int SNo;
        public int Type;
        public int CNo;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 40)]
        public string Def;

        public TAlarm()
            : base()
        {
            Def = "";
            Date = DateTime.Now.ToOADate();
        }

        public override void Copy(object s)
        {
            TAlarm Temp = (TAlarm)s;
            No = Temp.No;
            Valid = Temp.Valid;
            Date = Temp.Date;
            Ack = Temp.Ack;
            State = Temp.State;
            SNo = Temp.SNo;
            Type = Temp.Type;
            CNo = Temp.CNo;
            Def = Temp.Def;
        }

        public override string ToString(ref TSourceGroup[,] SG)
        {
            TSource S = TSourceManager.SourceEx(ref SG, new ESource((TSourceType)Type, SNo, CNo));
            return (No + 1).ToString() + ";" +
                DateTime.FromOADate(Date).ToString("dd/MM/yy HH:mm:ss") + ";" +
                (S == null ? "" : S.Name) + ";" + Def + ";";
        }

        public override string ToString()
        {
            if (Valid == 1)
                return (No + 1).ToString() + ";" + DateTime.FromOADate(Date).ToString("dd/MM/yy HH:mm:ss") + ";" + Def + ";";
            return ";;;";
        }

        public override string HeaderText(TLanguage Lang)
        {
            return TUtils.Lang("NO", "NO") + ";" +
                TUtils.Lang("TARİH", "DATE") + ";" +
                TUtils.Lang("KAYNAK", "SOURCE") + ";" +
                TUtils.Lang("AÇIKLAMA", "DEFINITION") + ";";
        }
    }
}
