/*
 * A log entry whose two text fields have fixed lengths when marshalled, so each record has the
 * same size. It copies itself field by field and prints as a semicolon-separated line whose
 * columns match HeaderText.
 */
using System;
using System.Runtime.InteropServices;
using ZalroVik;

namespace DORVETEC
{
    /// <summary>
    /// One entry of the program's own logs: when, which part of the program, and what happened.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public class TILog : MyGenericRecord
    {
        /// <summary>
        /// Fixed at 40 characters when marshalled.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 40)]
        public string Source;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 200)]
        public string Def;

        public TILog()
        {
            Source = "";
            Def = "";
            // Stamped with the creation time as an OLE Automation date, which ToString turns back
            // with FromOADate.
            Date = DateTime.Now.ToOADate();
        }

        public override void Copy(object s)
        {
            TILog Temp = (TILog)s;
            No = Temp.No;
            Valid = Temp.Valid;
            Date = Temp.Date;
            Source = Temp.Source;
            Def = Temp.Def;
        }

        /// <summary>
        /// Ignores the source groups, since these entries need no layout to print.
        /// </summary>
        public override string ToString(ref TSourceGroup[,] SG)
        {
            return ToString();
        }

        public override string ToString()
        {
            return DateTime.FromOADate(Date).ToString("dd/MM/yyyy HH:mm:ss") + ";" + Source + ";" + Def + ";";
        }

        public override string HeaderText(TLanguage Lang)
        {
            return TUtils.Lang("TARİH", "DATE") + ";" + TUtils.Lang("KAYNAK", "SOURCE") + ";" + TUtils.Lang("AÇIKLAMA", "DEFINITION") + ";";
        }
    }
}
