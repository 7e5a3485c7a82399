namespace ZalroVik
{
    /// <summary>
    /// Values of TBatch.State: a batch runs from its start until it is stopped.
    /// </summary>
    public static class TBatchStates
    {
        public const int Stopped = 0;
        public const int Running = 1;
    }
}
