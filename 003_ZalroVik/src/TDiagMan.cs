/*
 * Holds one shared diagnostics object; Init replaces it with the saved copy and Write saves it
 * back.
 */
namespace ZalroVik
{
  public class TDiagMan
  {
    public static TDiagnostic Diag = new TDiagnostic();

    public static void Init()
    {
      Diag = TDiagnostic.Read();

    }
    public static void Write()
    {
      Diag.WriteToFile();
    }
  }
}
