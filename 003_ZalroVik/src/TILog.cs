/*
 * Describes one instrument event record of the ILOG log, whose text is held inline as a fixed
 * 64-character Unicode field. Copy takes each field from another record, and both ToString
 * overloads give the same semicolon-separated row, whose three columns match HeaderText.
 */
using System;
using System.Runtime.InteropServices;

namespace ZalroVik
{
    /// <summary>
    /// One instrument event (time sync, e-mail errors, updates), kept in the ILOG log.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public class TILog : MyGenericRecord
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string Def;

        public TILog()
            : base()
        {
            Def = "";
            // Kept as an OLE Automation date; ToString turns it back with FromOADate.
            Date = DateTime.Now.ToOADate();
        }

        public override void Copy(object s)
        {
            TILog Temp = (TILog)s;
            No = Temp.No;
            Valid = Temp.Valid;
            Date = Temp.Date;
            Def = Temp.Def;
        }

        public override string ToString(ref TSourceGroup[,] SG)
        {
            return ToString();
        }

        public override string ToString()
        {
            // A record whose Valid is not 1 still gives three empty columns, so the row stays in
            // line with the header.
            if (Valid == 1)
                return (No + 1).ToString() + ";" + DateTime.FromOADate(Date).ToString("dd/MM/yy HH:mm:ss") + ";" + Def + ";";
            return ";;;";
        }

        public override string HeaderText(TLanguage Lang)
        {
            return TUtils.Lang("NO", "NO") + ";" +
                TUtils.Lang("TARİH", "DATE") + ";" +
                TUtils.Lang("AÇIKLAMA", "DEFINITION") + ";";
        }
    }
}
