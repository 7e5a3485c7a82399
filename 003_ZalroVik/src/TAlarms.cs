namespace ZalroVik
{
    /// <summary>
    /// Static holder for the alarm log file; Init must run before AddAlarm.
    /// </summary>
    public class TAlarms
    {
        public static TGenericFile<TAlarm> Filer;

        public static void Init()
        {
            Filer = new TGenericFile<TAlarm>();
            Filer.FileName = TUtils.ArchivePath() + "ALARM";
            Filer.MAX_RECORD_COUNT = 10000;
            Filer.Init();
        }
        public static bool AddAlarm(ref TAlarm I)
        {
            return Filer.Add(ref I);
        }
    }
}
