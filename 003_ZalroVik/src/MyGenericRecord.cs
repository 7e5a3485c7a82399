using System;
using System.Runtime.InteropServices;
using ZalroVik;

/// <summary>
/// Base of the fixed-size log records kept by TGenericFile. The layout is sequential so that a
/// record marshals to the same bytes on every device; No is the record number, Valid is 1 for a
/// stored record and Date is an OLE Automation date.
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
public abstract class MyGenericRecord
{
    public int No;
    public int Valid;
    public double Date;

    public abstract void Copy(object s);
    public abstract string ToString(ref TSourceGroup[,] SG);
    public abstract string HeaderText(TLanguage Lang);
}
