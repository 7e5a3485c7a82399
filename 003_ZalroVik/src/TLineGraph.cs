namespace ZalroVik
{
    /// <summary>
    /// State of the trend view: in batch mode only the points of the current batch are drawn.
    /// </summary>
    public class TLineGraph
    {
        public static bool BatchMode = false;
        public static TBatch CBatch = new TBatch();
    }
}
