namespace ZalroVik
{
    /// <summary>
    /// One channel of a display group and its scale.
    /// </summary>
    public class TGroupItem
    {
        public ESource Source;
        public double Min;
        public double Max;
        public bool AxisVisible;

        public TGroupItem()
        {
            Source = new ESource();
            Min = 0;
            Max = 100;
            AxisVisible = true;
        }
    }
}
