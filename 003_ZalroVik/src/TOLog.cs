/*
 * Defines the operator log record and the static store that appends and reads these records in the
 * archive file named OLOG. Each TOLog holds an operator name and a description with fixed
 * marshalled widths, plus No, Valid and Date from MyGenericRecord.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;


namespace ZalroVik
{
    /// <summary>
    /// Sequential layout with Unicode characters fixes the field order and the character width used
    /// when the record is marshalled.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public class TOLog : MyGenericRecord
    {
        /// <summary>
        /// The text is marshalled into a fixed-width field of SizeConst characters, so any longer
        /// value is cut short.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 12)]
        public string Operator;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string Def;
        public TOLog()
            : base()
        {
            Def = "";
            // Date is stored as an OLE Automation double, and ToString turns it back with
            // FromOADate.
            Date = DateTime.Now.ToOADate();
        }
        public override void Copy(object s)
        {
            TOLog Temp = (TOLog)s;
            No = Temp.No;
            Valid = Temp.Valid;
            Date = Temp.Date;
            Def = Temp.Def;
            Operator = Temp.Operator;
        }
        public override string ToString(ref TSourceGroup[,] SG)
        {
            return Operator + ":" + Def;
        }
        public override string ToString()
        {
            // Only records with Valid equal to 1 are formatted; any other record gives four empty
            // columns, matching the four header columns.
            if (Valid == 1)
            {
                DateTime Temp = System.DateTime.FromOADate(Date);
                // No is shown one-based, so record 0 prints as 1.
                return (No + 1).ToString() + ";" +
                    Temp.ToString("dd/MM/yy HH:mm:ss") + ";" +
                    Operator + ";" +
                    Def + ";";
            }
            else
            {
                return ";;;;";
            }
        }
        public override string HeaderText(TLanguage Lang)
        {
            return TUtils.Lang("NO", "NO") + ";" +
                TUtils.Lang("TARİH", "DATE") + ";" +
                TUtils.Lang("OPERATÖR", "OPERATOR") + ";" +
                TUtils.Lang("AÇIKLAMA", "DEFINITION") + ";";
        }
    }
    public class TOLogMan
    {
        public static TGenericFile<TOLog> Filer;

        /// <summary>
        /// Must be called before any other TOLogMan method, because Filer stays null until then.
        /// </summary>
        public static void Init()
        {
            Filer = new TGenericFile<TOLog>();
            Filer.FileName = TUtils.ArchivePath() + "OLOG";
            Filer.MAX_RECORD_COUNT = 10000;
            Filer.Init();
        }
        public static bool AddOLog(ref TOLog I)
        {
            return Filer.Add(ref I);
        }
        public static bool ReadOLog(TOLog[] IS, int Start, int Count)
        {
            return Filer.Read(IS, Start, Count, true);
        }
        public static int ReadOLog(TOLog[] IS, DateTime Start, DateTime End)
        {
            return Filer.Read(IS, Start, End);
        }
        public static int Count()
        {
            return Filer.Count();
        }
    }
}
