namespace ZalroVik
{
    /// <summary>
    /// Static holder for the instrument log file; Init must run before AddILog.
    /// </summary>
    public class TILogMan
    {
        public static TGenericFile<TILog> Filer;

        public static void Init()
        {
            Filer = new TGenericFile<TILog>();
            Filer.FileName = TUtils.ArchivePath() + "ILOG";
            Filer.MAX_RECORD_COUNT = 10000;
            Filer.Init();
        }
        public static bool AddILog(ref TILog I)
        {
            return Filer.Add(ref I);
        }
    }
}
