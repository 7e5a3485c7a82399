namespace ZalroVik
{
    /// <summary>
    /// Static holder for the totalizer log file; Init must run before AddTOT.
    /// </summary>
    public class TTotMan
    {
        public static TGenericFile<TTot> Filer;

        public static void Init()
        {
            Filer = new TGenericFile<TTot>();
            Filer.FileName = TUtils.ArchivePath() + "TOTLOG";
            Filer.MAX_RECORD_COUNT = 10000;
            Filer.Init();
        }
        public static bool AddTOT(ref TTot I)
        {
            return Filer.Add(ref I);
        }
    }
}
