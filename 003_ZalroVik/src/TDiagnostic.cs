/*
 * Keeps send and error counters for an internal and an external channel, with one error count for
 * each of 16 addresses, and stores them as XML in diag.xml under the archive path. Read and
 * WriteToFile build the same path and use one serializer.
 */
using System.Xml.Serialization;

using System.Windows.Forms;

namespace ZalroVik
{
  public class TSerialDiagnostic
  {
    public long TotalSent = 0L;
    public long TotalCRCError = 0L;
    public long TotalNoResponse = 0L;
    public long TotalOK = 0L;
    public long[] AddressError = new long[16];

    /// <summary>
    /// Zeroes the four totals and the first 16 address counts.
    /// </summary>
    public void Reset()
    {
      TotalSent = 0L;
      TotalCRCError = 0L;
      TotalNoResponse = 0L;
      TotalOK = 0L;
      for (int i = 0; i < 16; i++)
      {
        AddressError[i] = 0L;
      }
    }
  }
  public class TDiagnostic : MyBlock, MyBlockInterface
  {
    /// <summary>
    /// Made once for the type and reused, because building an XmlSerializer is costly.
    /// </summary>
    static XmlSerializer xmlser = new XmlSerializer(typeof(TDiagnostic));

    public TSerialDiagnostic Internal = new TSerialDiagnostic();
    public TSerialDiagnostic External = new TSerialDiagnostic();

    public static TDiagnostic Read()
    {
      string fnp = TUtils.ArchivePath() + "diag.xml";

      TFileIO<TDiagnostic> f = new TFileIO<TDiagnostic>(fnp);
      return f.Read(xmlser);
    }

    public void WriteToFile()
    {
      string fnp = TUtils.ArchivePath() + "diag.xml";

      TFileIO<TDiagnostic> f = new TFileIO<TDiagnostic>(fnp);
      f.Write(this, fnp, xmlser);
    }
  }
}
