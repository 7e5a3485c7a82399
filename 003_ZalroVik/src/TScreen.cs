using System.Windows.Forms;

namespace ZalroVik
{
    /// <summary>
    /// The display the screens are drawn on: its size, the main form and its state. Width and
    /// Height are read when ScreenConstants loads.
    /// </summary>
    public class TScreen
    {
        public static int Width = 640;
        public static int Height = 480;
        public static Control SBar;
        public static TDrawingOptions DrawingOptions = new TDrawingOptions();
        public static Form DrawForm;
        /// <summary>The display group shown on the main form.</summary>
        public static int Group = 0;
        /// <summary>Set when an alarm is logged, until the main form has shown it.</summary>
        public static bool NewAlarm = false;
    }
}
