using System.Drawing;

namespace ZalroVik
{
    /// <summary>
    /// Screen colours and trace width, kept in the parameter files as ARGB numbers.
    /// </summary>
    public class TDrawingOptions
    {
        public int FBackground;
        public int FForeground;
        public int TraceWidth;

        public TDrawingOptions()
        {
            Default();
        }

        public Color Background()
        {
            return Color.FromArgb(FBackground);
        }

        public Color Foreground()
        {
            return Color.FromArgb(FForeground);
        }

        public void Default()
        {
            FBackground = Color.White.ToArgb();
            FForeground = Color.Black.ToArgb();
            TraceWidth = 2;
        }

        /// <summary>
        /// A trace is at least one pixel wide.
        /// </summary>
        public void Init()
        {
            if (TraceWidth < 1) TraceWidth = 1;
        }
    }
}
