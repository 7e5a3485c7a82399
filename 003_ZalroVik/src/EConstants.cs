namespace ZalroVik
{
    /// <summary>
    /// Constants shared by the recorder and its readers.
    /// </summary>
    public class EConstants
    {
        /// <summary>
        /// Marks a trend sample with no value; it is written into the trend files as it is.
        /// </summary>
        public const float OVERFLOW = float.MaxValue;
    }
}
