/*
 * Defines the fixed-layout batch record of the batch logs and turns it into a semicolon-separated
 * line whose seven fields match HeaderText.
 */
using System;
using System.Runtime.InteropServices;

namespace ZalroVik
{
    /// <summary>
    /// One batch of a group, kept in that group's BATCH_n log: Date is its start, EndDate its end
    /// once State is Stopped.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public class TBatch : MyGenericRecord
    {
        /// <summary>
        /// Compared with TBatchStates; a new record keeps 0, which equals Stopped.
        /// </summary>
        public int State;
        /// <summary>
        /// OLE Automation date of the stop, printed only when State is Stopped.
        /// </summary>
        public double EndDate;
        /// <summary>
        /// Each text field marshals as a fixed block of 20 characters including the terminating
        /// null, so longer text is cut to 19 characters when marshalled.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
        public string Operator;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
        public string BatchName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
        public string PartNo;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
        public string SerialNo;

        public TBatch()
            : base()
        {
            // The strings start empty, and Date is set to the moment of creation, which is printed
            // as the batch start.
            Operator = "";
            BatchName = "";
            PartNo = "";
            SerialNo = "";
            Date = DateTime.Now.ToOADate();
        }

        /// <summary>
        /// Copies every field, including No and Valid, so the target becomes a full duplicate of
        /// the given record.
        /// </summary>
        public override void Copy(object s)
        {
            TBatch Temp = (TBatch)s;
            No = Temp.No;
            Valid = Temp.Valid;
            Date = Temp.Date;
            State = Temp.State;
            EndDate = Temp.EndDate;
            Operator = Temp.Operator;
            BatchName = Temp.BatchName;
            PartNo = Temp.PartNo;
            SerialNo = Temp.SerialNo;
        }

        /// <summary>
        /// A batch line names no source, so the source groups are not used.
        /// </summary>
        public override string ToString(ref TSourceGroup[,] SG)
        {
            return ToString();
        }

        public override string ToString()
        {
            // An unused slot gives seven empty fields, which keeps the columns aligned with the
            // header.
            if (Valid != 1)
                return ";;;;;;;";
            // The record number is shown one-based, so No 0 prints as 1. The end date is left
            // blank unless State is Stopped.
            return (No + 1).ToString() + ";" + Operator + ";" + BatchName + ";" + PartNo + ";" + SerialNo + ";" +
                DateTime.FromOADate(Date).ToString("dd/MM/yy HH:mm:ss") + ";" +
                (State == TBatchStates.Stopped ? DateTime.FromOADate(EndDate).ToString("dd/MM/yy HH:mm:ss") : "") + ";";
        }

        public override string HeaderText(TLanguage Lang)
        {
            return TUtils.Lang("NO", "NO") + ";" +
                TUtils.Lang("OPERATÖR", "OPERATOR") + ";" +
                TUtils.Lang("BATCH ADI", "BATCH NAME") + ";" +
                TUtils.Lang("PARÇA NO", "PART NO") + ";" +
                TUtils.Lang("SERİ NO", "SERIAL NO") + ";" +
                TUtils.Lang("BAŞLANGIÇ", "START") + ";" +
                TUtils.Lang("BİTİŞ", "END") + ";";
        }
    }
}
