namespace ZalroVik
{
    /// <summary>
    /// Static holder for the digital input log file; Init must run before AddAlarm.
    /// </summary>
    public class TDINLogs
    {
        public static TGenericFile<TAlarm> Filer;

        public static void Init()
        {
            Filer = new TGenericFile<TAlarm>();
            Filer.FileName = TUtils.ArchivePath() + "DLOG";
            Filer.MAX_RECORD_COUNT = 10000;
            Filer.Init();
        }
        public static bool AddAlarm(ref TAlarm I)
        {
            return Filer.Add(ref I);
        }
    }
}
