/*
 * Describes one totalizer reading of the TOTLOG log: the source type, slot and channel of the
 * totalizer, and the value read. Copy takes every field from another record. The overload taking
 * the source groups looks the totalizer up to add its name and unit, giving five columns that
 * match HeaderText, while the plain overload gives three.
 */
using System;
using System.Runtime.InteropServices;

namespace ZalroVik
{
    /// <summary>
    /// One totalizer reading, stored when the totalizer's log source rises; kept in the TOTLOG log.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public class TTot : MyGenericRecord
    {
        public int SNo;
        public int CNo;
        public int Type;
        public double Value;

        public TTot()
            : base()
        {
            Date = DateTime.Now.ToOADate();
        }

        public override void Copy(object s)
        {
            TTot Temp = (TTot)s;
            No = Temp.No;
            Valid = Temp.Valid;
            Date = Temp.Date;
            SNo = Temp.SNo;
            CNo = Temp.CNo;
            Type = Temp.Type;
            Value = Temp.Value;
        }

        public override string ToString(ref TSourceGroup[,] SG)
        {
            // Type, SNo and CNo rebuild the source key; when the lookup finds nothing or finds
            // something other than a TTOTParam, name and unit are left empty but the row keeps its
            // five columns.
            TTOTParam S = TSourceManager.SourceEx(ref SG, new ESource((TSourceType)Type, SNo, CNo)) as TTOTParam;
            return (No + 1).ToString() + ";" +
                DateTime.FromOADate(Date).ToString("dd/MM/yy HH:mm:ss") + ";" +
                (S == null ? "" : S.Name) + ";" + Value.ToString() + ";" + (S == null ? "" : S.Unit) + ";";
        }

        public override string ToString()
        {
            if (Valid == 1)
                return (No + 1).ToString() + ";" + DateTime.FromOADate(Date).ToString("dd/MM/yy HH:mm:ss") + ";" + Value.ToString() + ";";
            return ";;;";
        }

        public override string HeaderText(TLanguage Lang)
        {
            return TUtils.Lang("NO", "NO") + ";" +
                TUtils.Lang("TARİH", "DATE") + ";" +
                TUtils.Lang("KAYNAK", "SOURCE") + ";" +
                TUtils.Lang("DEĞER", "VALUE") + ";" +
                TUtils.Lang("BİRİM", "UNIT") + ";";
        }
    }
}
