/*
 * Holds the layout sizes, colors, fonts, text formats and column-width arrays that screen drawing
 * code reads from static fields, and derives the screen-dependent ones from TScreen. Static
 * initializers give first values in textual order, using TScreen.Width and TScreen.Height at type
 * initialization. Init must then run to fill the counts, apply background and foreground colors
 * through SetBackGround, set the StringFormat alignments, rebuild HeaderArea and DrawArea, and
 * rescale each column-width array to the header width. Page sizes for the list screens are
 * computed last from DrawArea's height, so they depend on the earlier steps of Init.
 * ScreenWidthName and ScreenWidthSecond map the same 0 to 17 index to a label and a span in
 * seconds.
 */
using System;
using System.Drawing;
using Microsoft.WindowsCE.Forms;


namespace ZalroVik
{
    /// <summary>
    /// Contains all cosntant of window size,colors and fonts.
    /// </summary>
    public class ScreenConstants
    {
        /// <summary>
        /// Every member is static, so an instance carries no state of its own.
        /// </summary>
        public ScreenConstants() { }

        #region Boolean Box (Digital) Screen Variables

        /// <summary>
        /// Values declared const are compiled into each caller, so a change here reaches other
        /// assemblies only when they are rebuilt; the static fields further down are read at run
        /// time, and some are overwritten by Init or SetBackGround.
        /// </summary>
        public const int BD_BORDER_LINE_WIDTH = 2;

        public const int BD_HEADER_HEIGHT = 20;
        public const int BD_PV_HEIGHT = 30;
        public const int BD_UNIT_HEIGHT = 20;
        public const int BD_ALARM_HEIGHT = 15;
        public const int BD_ALARM_WIDTH = 15;

        /// <summary>
        /// Keeps all columns but the last at their given widths and gives the last one whatever is
        /// left of HeaderWidth, less GRID_SCROLL_WIDTH when TScreen.SBar is set. For {100, 150,
        /// 125, x} with a HeaderWidth of 635, the last becomes 260, or 220 with a scroll bar. The
        /// array is changed in place and must have at least one element.
        /// </summary>
        public static void SetLastColumnWidthEx(ref int[] A)
        {
            int i, w;

            w = 0;
            // The loop stops before the last index, so the old last width plays no part in the
            // result.
            for (i = 0; i < A.Length - 1; i++)
            {
                w += A[i];
            }

            A[A.Length-1] = HeaderWidth-w;

            if (TScreen.SBar != null) A[A.Length - 1] -= GRID_SCROLL_WIDTH;

        }

        /// <summary>
        /// Scales every column, not only the last, by one factor so their total matches
        /// HeaderWidth, less GRID_SCROLL_WIDTH when TScreen.SBar is set. With {100, 150, 125, 220}
        /// (sum 595) and a target of 635, each width is multiplied by 635/595, giving 106, 160, 133
        /// and 234. Each cast drops the fraction, so the new sum (633 here) can fall short of the
        /// target by up to one pixel per column, and a second call on its own output leaves widths
        /// nearly unchanged.
        /// </summary>
        public static void SetLastColumnWidth(ref int[] A)
        {
            int i, w;

            // w is the current total of all columns, the divisor of the scale factor below.
            w = 0;
            for (i = 0; i < A.Length; i++)
            {
                w += A[i];
            }

            // The target is a double, so A[i] * dw / w is computed in floating point and rounded
            // only once per column.
            double dw;
            dw = HeaderWidth;
            
            if (TScreen.SBar != null) dw -= GRID_SCROLL_WIDTH;
            
            for (i = 0; i < A.Length; i++)
            {
                // Multiplying before dividing keeps precision; the cast to int truncates toward
                // zero.
                A[i] = (int)(A[i] * dw / w);
            }

        }

        #endregion
        
        #region Digitals Screen Variables

        public const int DD_BORDER_LINE_WIDTH = 2;

        public const int DD_HEADER_HEIGHT = 40;
        public const int DD_PV_HEIGHT = 80;
        public const int DD_PV_HEIGHT2 = 60;
        public const int DD_TOTAL_HEIGHT = 20;
        public const int DD_UNIT_HEIGHT = 20;
        public const int DD_UNIT_WIDTH = 50;

        public const int DD_ALARM_HEIGHT = 25;
        public const int DD_ALARM_WIDTH = 25;

        #endregion

        #region Alarm Screen Variables

        /// <summary>
        /// AA_COL_COUNT equals the four entries of AACOLS; the width constants here seed that array
        /// before Init rescales it.
        /// </summary>
        public const int AA_ROW_HEIGHT = 20;
        public const int AA_COL_COUNT = 4;

        public const int AA_COL_NO_WIDTH = 100;
        public const int AA_COL_SOURCE_WIDTH = 150;
        public const int AA_COL_FDATE_WIDTH = 125;
        public const int AA_COL_RDATE_WIDTH = 125;


        public const int AA_LEFT_MARGIN = 0;
        public const int AA_TOP_MARGIN = 0;
        public const int AA_BOTTOM_MARGIN = 0;

        #endregion

        #region Total Screen Variables

        /// <summary>
        /// TL_COL_COUNT equals the five entries of TOTCOLS, whose value column takes the static
        /// TL_COL_VALUE_WIDTH declared further down.
        /// </summary>
        public const int TL_ROW_HEIGHT = 20;
        public const int TL_COL_COUNT = 5;

        public const int TL_COL_NO_WIDTH = 100;
        public const int TL_COL_SOURCE_WIDTH = 175;
        public const int TL_COL_DATE_WIDTH = 175;
        public const int TL_COL_UNIT_WIDTH = 100;


        public const int TL_LEFT_MARGIN = 0;
        public const int TL_TOP_MARGIN = 0;
        public const int TL_BOTTOM_MARGIN = 0;

        #endregion

        #region Inc Screen Variables

        /// <summary>
        /// IL_COL_COUNT equals the three entries of ILCOLS; the third width, IL_COL_DEF_WIDTH, is a
        /// static field declared further down.
        /// </summary>
        public const int IL_ROW_HEIGHT = 20;
        public const int IL_COL_COUNT = 3;

        public const int IL_COL_NO_WIDTH = 100;
        public const int IL_COL_DATE_WIDTH = 175;


        public const int IL_LEFT_MARGIN = 0;
        public const int IL_TOP_MARGIN = 0;
        public const int IL_BOTTOM_MARGIN = 0;

        #endregion

        #region Operation Screen Variables

        /// <summary>
        /// OL_COL_COUNT equals the four entries of OLCOLS, whose last width is the static
        /// OL_COL_DEF_WIDTH declared further down.
        /// </summary>
        public const int OL_ROW_HEIGHT = 20;
        public const int OL_COL_COUNT = 4;

        public const int OL_COL_NO_WIDTH = 100;
        public const int OL_COL_DATE_WIDTH = 125;
        public const int OL_COL_OPERATOR_WIDTH = 125;


        public const int OL_LEFT_MARGIN = 0;
        public const int OL_TOP_MARGIN = 0;
        public const int OL_BOTTOM_MARGIN = 0;

        #endregion

        #region Batch Screen Variables

        /// <summary>
        /// BB_COL_COUNT equals the seven entries of BBCOLS, built from these widths in the same
        /// order.
        /// </summary>
        public const int BB_ROW_HEIGHT = 20;
        public const int BB_COL_COUNT = 7;

        public const int BB_COL_NO_WIDTH = 100;
        public const int BB_COL_OPERATOR_WIDTH = 110;
        public const int BB_COL_BATCHNAME_WIDTH = 110;
        public const int BB_COL_PARTNO_WIDTH = 110;
        public const int BB_COL_SERIALNO_WIDTH = 110;
        public const int BB_COL_START_WIDTH = 110;
        public const int BB_COL_END_WIDTH = 110;



        public const int BB_LEFT_MARGIN = 0;
        public const int BB_TOP_MARGIN = 0;
        public const int BB_BOTTOM_MARGIN = 0;

        #endregion

        #region Trend Screen Variables
        /// <summary>
        /// Grid count in X axis
        /// </summary>
        public static int TT_GRID_XCOUNT;
        /// <summary>
        /// Grid count in Y axis count
        /// </summary>

        public static int TT_GRID_YCOUNT;
        public const int TT_DISPLAY_HEIGHT = 70;
        public const int TT_DISPLAY_WIDTH = 110;
        public const int TT_HEADER_HEIGHT = 20;

        public const int TT_PV_HEIGHT = 25;
        public const int TT_UNIT_HEIGHT = 20;
        public const int TT_UNIT_WIDTH = 50; 
        #endregion

        #region counts

        /// <summary>
        /// These page sizes stay zero until Init runs; Init first sets them to 35 and then replaces
        /// each with a value derived from DrawArea's height.
        /// </summary>
        public static int OL_TOT_PER_PAGE;

        public static int IL_TOT_PER_PAGE;

        public static int TL_TOT_PER_PAGE;

        public static int BB_BATCH_PER_PAGE;

        public static int AA_ALARM_PER_PAGE;

        public static int DIGITAL_ROW_COUNT;
        public static int DIGITAL_COL_COUNT;

        public static int DIGITAL_ROW_COUNT2;
        public static int DIGITAL_COL_COUNT2;

        /// <summary>
        /// Unlike the other counts, the partition limits have initializers and are not touched by
        /// Init.
        /// </summary>
        public static int MIN_PARTITION_WIDTH = 80;
        public static int MIN_PARTITION_HEIGHT = 70;
        public static int MAX_PARTITION_HEIGHT = 120;
        public static int MAX_PARTITION_WIDTH = 150;

        #endregion //counts

        

        /// <summary>
        /// Null until Init assigns it.
        /// </summary>
        public static Font rotatedFont;

        /// <summary>
        /// HeaderTop and HeaderLeft give the top-left corner that Init uses for both HeaderArea and
        /// DrawArea.
        /// </summary>
        public static int HeaderTop = 2;
        public static int HeaderLeft = 2;
        public static int HeaderHeight = 30;
        /// <summary>
        /// Evaluated once at type initialization from TScreen.Width and recomputed by Init;
        /// AA_COL_DEF_WIDTH is computed from this first value, so this initializer must stay above
        /// that field.
        /// </summary>
        public static int HeaderWidth = TScreen.Width - 5;

        /// <summary>
        /// Gap in pixels between the bottom of HeaderArea and the top of DrawArea.
        /// </summary>
        public static int DATopMargin = 2;

        public static int TEXT_LEFT_MARGIN = 4;
        public static int TEXT_RIGHT_MARGIN = 4;

        #region FONT DEFINITIONS


        /// <summary>
        /// These fonts must stay declared above every field that copies them, because static
        /// initializers run in textual order and a field read earlier would still be null.
        /// </summary>
        public static Font ARIAL_12_BOLD = new Font("Arial", 12f, FontStyle.Bold);
        public static Font ARIAL_16_BOLD = new Font("Arial", 16f, FontStyle.Bold);
        public static Font ARIAL_32_BOLD = new Font("Arial", 32f, FontStyle.Bold);
        public static Font ARIAL_8_BOLD = new Font("Arial", 8f, FontStyle.Bold);
        public static Font ARIAL_10_BOLD = new Font("Arial", 10f, FontStyle.Bold);
        public static Font ARIAL_48_BOLD = new Font("Arial", 48f, FontStyle.Bold);
        public static Font ARIAL_36_BOLD = new Font("Arial", 36f, FontStyle.Bold);
        public static Font ARIAL_20_BOLD = new Font("Arial", 20f, FontStyle.Bold);
        public static Font ARIAL_72_BOLD = new Font("Arial", 72f, FontStyle.Bold);
        public static Font ARIAL_58_BOLD = new Font("Arial", 58f, FontStyle.Bold);

        #endregion 

        #region Header Variables

        public static Color HH_BACK_COLOR = Color.Blue;
        public static Color HH_FONT_COLOR = Color.White;
        public static Color HH_HISTORY_FONT_COLOR = Color.Maroon;

        /// <summary>
        /// HH_FONT and the other font fields hold references to the shared ARIAL_* objects, so
        /// disposing one through any of these names disposes it for all.
        /// </summary>
        public static Font HH_FONT = ARIAL_12_BOLD;
        public static Font HH_DISK_FONT = ARIAL_8_BOLD;

        public static Color HH_BORDER_COLOR = Color.White;
        public static Color HH_DISKBAR_BACK_COLOR = Color.Black;
        public static Color HH_DISKBAR_FILL_COLOR = Color.Green;
        public static Color HH_DISKBAR_MEMORY_FILL_COLOR = Color.Crimson;
        public static Color HH_DISKBAR_FAULT_COLOR = Color.Red;

        public static int HH_DISKBAR_WIDTH = 100;
        public static int HH_DISKBAR_HEIGHT = 20;
        public static int HH_DISKBAR_LEFT_MARGIN = 175;
        public static int HH_DISKBAR_TOP_MARGIN = 7;


       /// <summary>
        /// Gets or sets Channel colors are applied to variable value in Header Bar.
        /// Or colors are depended on variable type.If it is true 
        /// channel colors are applied to varible otherwise colors are level colors of variable
        /// </summary>
        public static bool APPLY_CHANNEL_COLOR = true;

        #endregion  //Header Variables

        #region Boolean Box (Digital) Screen Variables

        /// <summary>
        /// BD_FILL_COLOR, BD_BAR_SCALE_FONT_COLOR and BD_BAR_SCALE_COLOR in this group are
        /// overwritten by SetBackGround, so their initial values hold only until Init runs.
        /// </summary>
        public static Color BD_BORDER_LINE_COLOR = Color.Green;
        public static Color BD_FILL_COLOR = Color.Black;

        public static Color BD_HEADER_COLOR = Color.Blue;
        public static Font BD_HEADER_FONT = ARIAL_8_BOLD;
        public static Color BD_HEADER_FONT_COLOR = Color.White;

        public static Color BD_PV_FONT_COLOR = Color.Green;
        public static Font BD_PV_FONT = ARIAL_16_BOLD;

        public static Color BD_UNIT_FONT_COLOR = Color.Green;
        public static Font BD_UNIT_FONT = ARIAL_8_BOLD;

        public static Font BD_ALARM_FONT = ARIAL_8_BOLD;

        public static Color BD_ACTIVE_ALARM_BACK_COLOR = Color.Red;
        public static Color BD_ACTIVE_ALARM_FONT_COLOR = Color.White;

        public static Color BD_PASSIVE_ALARM_BACK_COLOR = Color.DarkGray;
        public static Color BD_PASSIVE_ALARM_FONT_COLOR = Color.White;

        /// <summary>
        /// Color of the Bolean Bar drawn
        /// </summary>
        public static Color BD_BAR_FILLED_COLOR = Color.Green;
        /// <summary>
        /// Color of empty part of Boolean Bar
        /// </summary>
        public static Color BD_BAR_EMPTY_COLOR = Color.DarkGray;
        /// <summary>
        /// Color of Value Sign of Boolean Bar
        /// </summary>
        public static Color BD_BAR_PROCESS_SIGN_COLOR = Color.Green;
        /// <summary>
        /// Color of upper limit sign
        /// </summary>
        public static Color BD_BAR_ALR1_SIGN_COLOR = Color.Magenta;
        /// <summary>
        /// Color of lower limit sign
        /// </summary>
        public static Color BD_BAR_ALR2_SIGN_COLOR = Color.Maroon;

        public static int BD_BAR_WIDTH = 20;
        /// <summary>
        /// Height of equilateral triangle which is a value sign 
        /// </summary>
        public static int BD_BAR_SIGN_WIDTH = 10;
        /// <summary>
        /// Triangle height 
        /// </summary>
        public static int BD_BAR_SIGN_HEIGHT = 10;
        /// <summary>
        /// Top Y position of Boolean Bar
        /// </summary>
        public static int BD_BAR_TOP_MARGIN = 10;
        /// <summary>
        /// Bottom Y position of Boolean Bar
        /// </summary>

        public static int BD_BAR_BOTTOM_MARGIN = 10;
        /// <summary>
        /// Left X position of Boolean Bar
        /// </summary>

        public static int BD_BAR_RIGHT_MARGIN = 5;
        /// <summary>
        /// The grid count in Y axis
        /// </summary>
        public static int BD_BAR_TICK_COUNT = 5;
        /// <summary>
        /// X width of Grid lines drawn
        /// </summary>
        public static int BD_BAR_TICK_WIDTH = 5;


        /// <summary>
        /// Color of labels drawn in y axis
        /// </summary>
        public static Color BD_BAR_SCALE_FONT_COLOR = Color.White;
        /// <summary>
        /// Color of axis labels
        /// </summary>

        public static Color BD_BAR_SCALE_COLOR = Color.White;
        /// <summary>
        /// Font of labels of grids in Y axis
        /// </summary>
        public static Font BD_BAR_SCALE_FONT = ARIAL_8_BOLD;

        #endregion

        #region Digitals Screen Variables

        /// <summary>
        /// DD_FILL_COLOR and DD_PV_FONT_COLOR in this group are replaced by SetBackGround.
        /// </summary>
        public static Color DD_BORDER_LINE_COLOR = Color.Green;
        public static Color DD_FILL_COLOR = Color.Black;

        public static Color DD_HEADER_COLOR = Color.Blue;
        public static Font DD_HEADER_FONT = ARIAL_20_BOLD;
        public static Color DD_HEADER_FONT_COLOR = Color.White;

        public static Color DD_PV_FONT_COLOR = Color.Green;
        public static Font DD_PV_FONT = ARIAL_58_BOLD;
        public static Font DD_PV_FONT2 = ARIAL_36_BOLD;

        public static Color DD_TOTAL_FONT_COLOR = Color.Green;
        public static Font DD_TOTAL_FONT = ARIAL_20_BOLD;

        public static Color DD_UNIT_FONT_COLOR = Color.Green;
        public static Font DD_UNIT_FONT = ARIAL_12_BOLD;

        public static Font DD_ALARM_FONT = ARIAL_12_BOLD;

        public static Color DD_ACTIVE_ALARM_BACK_COLOR = Color.Red;
        public static Color DD_ACTIVE_ALARM_FONT_COLOR = Color.White;

        public static Color DD_PASSIVE_ALARM_BACK_COLOR = Color.DarkGray;
        public static Color DD_PASSIVE_ALARM_FONT_COLOR = Color.White;

        #endregion
        
        #region Alarm Screen Variables

        /// <summary>
        /// Declared before AA_COL_DEF_WIDTH so its value is already set when that initializer runs;
        /// SetLastColumnWidth and SetLastColumnWidthEx also subtract it when TScreen.SBar is not
        /// null.
        /// </summary>
        public static int GRID_SCROLL_WIDTH = 40;

        /// <summary>
        /// Gives the last alarm column the header width left after three columns and the scroll
        /// bar: with a HeaderWidth of 635, 635 - 100 - 150 - 125 - 40 = 220. Init does not
        /// recompute this field; it rescales AACOLS instead.
        /// </summary>
        public static int AA_COL_DEF_WIDTH = HeaderWidth - AA_COL_NO_WIDTH - AA_COL_SOURCE_WIDTH - AA_COL_FDATE_WIDTH - GRID_SCROLL_WIDTH;

        public static Color AA_BORDER_COLOR = Color.White;
        public static Font AA_FONT = ARIAL_8_BOLD;

        public static Color AA_HEADER_COLOR = Color.Blue;
        public static Color AA_HEADER_FONT_COLOR = Color.White;

        public static Color AA_ALARM_FONT_COLOR = Color.White;
        public static Color AA_ACTIVE_ALARM_COLOR = Color.Red;
        public static Color AA_PASSIVE_ALARM_COLOR = Color.Magenta;
        public static Color AA_ACTIVE_ALARM_ACK_COLOR = Color.Maroon;
        public static Color AA_PASSIVE_ALARM_ACK_COLOR = Color.Green;

        /// <summary>
        /// Column widths for the alarm list in display order. Init scales the array in place, so
        /// the named width fields keep their initial values while the array holds the fitted ones.
        /// </summary>
        public static int[] AACOLS = new int[] { AA_COL_NO_WIDTH, AA_COL_SOURCE_WIDTH, AA_COL_FDATE_WIDTH, AA_COL_DEF_WIDTH };

        #endregion
        
        #region Total Screen Variables

        public static int TL_COL_VALUE_WIDTH = 90;

        public static Color TL_BORDER_COLOR = Color.White;
        public static Font TL_FONT = ARIAL_8_BOLD;

        public static Color TL_HEADER_COLOR = Color.Blue;
        public static Color TL_HEADER_FONT_COLOR = Color.White;

        public static Color TL_TOTAL_FONT_COLOR = Color.White;

        public static Color TL_VALUE_COLOR = Color.SteelBlue;

        /// <summary>
        /// Fitted to the header width by Init, like AACOLS.
        /// </summary>
        public static int[] TOTCOLS = new int[] { TL_COL_NO_WIDTH, TL_COL_SOURCE_WIDTH, TL_COL_DATE_WIDTH, TL_COL_VALUE_WIDTH, TL_COL_UNIT_WIDTH };

        #endregion

        #region Inc Screen Variables

        public static int IL_COL_DEF_WIDTH = 365;

        public static Color IL_BORDER_COLOR = Color.White;
        public static Font IL_FONT = ARIAL_8_BOLD;

        public static Color IL_HEADER_COLOR = Color.Blue;
        public static Color IL_HEADER_FONT_COLOR = Color.White;

        public static Color IL_TOTAL_FONT_COLOR = Color.White;

        public static Color IL_VALUE_COLOR = Color.SteelBlue;

        /// <summary>
        /// Fitted to the header width by Init, like AACOLS.
        /// </summary>
        public static int[] ILCOLS = new int[] { IL_COL_NO_WIDTH, IL_COL_DATE_WIDTH, IL_COL_DEF_WIDTH };

        #endregion

        #region Operation Screen Variables

        public static int OL_COL_DEF_WIDTH = 290;

        public static Color OL_BORDER_COLOR = Color.White;
        public static Font OL_FONT = ARIAL_8_BOLD;

        public static Color OL_HEADER_COLOR = Color.Blue;
        public static Color OL_HEADER_FONT_COLOR = Color.White;

        public static Color OL_TOTAL_FONT_COLOR = Color.White;

        public static Color OL_VALUE_COLOR = Color.SteelBlue;

        /// <summary>
        /// Fitted to the header width by Init, like AACOLS.
        /// </summary>
        public static int[] OLCOLS = new int[] { OL_COL_NO_WIDTH, OL_COL_DATE_WIDTH, OL_COL_OPERATOR_WIDTH, OL_COL_DEF_WIDTH };

        #endregion

        #region Batch Screen Variables

        public static Color BB_BORDER_COLOR = Color.White;
        public static Font BB_FONT = ARIAL_8_BOLD;

        public static Color BB_HEADER_COLOR = Color.Blue;
        public static Color BB_HEADER_FONT_COLOR = Color.White;

        public static Color BB_TOTAL_FONT_COLOR = Color.White;

        public static Color BB_VALUE_COLOR = Color.SteelBlue;

        /// <summary>
        /// Fitted to the header width by Init, like AACOLS.
        /// </summary>
        public static int[] BBCOLS = new int[] { BB_COL_NO_WIDTH, BB_COL_OPERATOR_WIDTH, BB_COL_BATCHNAME_WIDTH, BB_COL_PARTNO_WIDTH, BB_COL_SERIALNO_WIDTH, BB_COL_START_WIDTH, BB_COL_END_WIDTH };

        #endregion

        #region Trend Screen Variables

        

        public static Color TT_HEADER_COLOR = Color.Blue;
        public static Font TT_HEADER_FONT = ARIAL_8_BOLD;
        public static Color TT_HEADER_FONT_COLOR = Color.White;

        public static Color TT_PV_FONT_COLOR = Color.Green;
        public static Font TT_PV_FONT = ARIAL_16_BOLD;

        public static Color TT_UNIT_FONT_COLOR = Color.Green;
        public static Font TT_UNIT_FONT = ARIAL_8_BOLD;


        /// <summary>
        /// Takes the value of DD_HEADER_HEIGHT (40); Init subtracts it from TScreen.Width to get
        /// PIXEL_COUNT.
        /// </summary>
        public static int SCALE_MARGIN = ScreenConstants.DD_HEADER_HEIGHT;

        /// <summary>
        /// BackColor, TT_GRID_LINE_COLOR and TT_SCALE_FONT_COLOR are replaced by SetBackGround.
        /// </summary>
        public static Color BackColor = Color.Black;
        public static Color TT_GRID_LINE_COLOR = Color.Gray;
        public static int TT_LINE_WIDTH = 1;

        public static Font TT_SCALE_FONT = ARIAL_8_BOLD;
        public static Color TT_SCALE_FONT_COLOR = Color.White;
        public static int TT_TIME_WIDTH = 50;
        public static int TT_SCALE_HEIGHT = 20;
        public static int TT_YTICK_WIDTH = 20;


        public static int TT_PEN_WIDTH = 10;
        public static int TT_PEN_HEIGHT = 10;





        public static int TT_SCALE_TICK_WIDTH = 4;
        public static int TT_SCALE_RIGHT_MARGIN = 4;

        /// <summary>
        /// Zero until Init sets it to the screen width less SCALE_MARGIN; for a 640-pixel-wide
        /// screen that would be 600.
        /// </summary>
        public static int PIXEL_COUNT;

        /// <summary>
        /// Default Color until SetBackGround copies the foreground color into it.
        /// </summary>
        public static Color CURSOR_COLOR;

        /// <summary>
        /// Twelve entries, each the default Color value until assigned.
        /// </summary>
        public static Color[] ChannelColors = new Color[12]; 

        #endregion

        #region Dynamic Display Bounds

        /// <summary>
        /// Set by Init; before that both are empty rectangles.
        /// </summary>
        public static Rectangle HeaderArea;
        public static Rectangle DrawArea;

        #endregion //Dynamic Display Bounds

        #region String Formats

        /// <summary>
        /// Each format is created with NoClip, so drawn text may extend past its layout rectangle;
        /// alignments stay at their defaults until Init sets them.
        /// </summary>
        public static StringFormat STRING_CENTER_FORMAT = new StringFormat(StringFormatFlags.NoClip);
        public static StringFormat STRING_RIGHT_FORMAT = new StringFormat(StringFormatFlags.NoClip);
        public static StringFormat STRING_LEFT_FORMAT = new StringFormat(StringFormatFlags.NoClip);
        public static StringFormat STRING_LEFT_BOTTOM_FORMAT = new StringFormat(StringFormatFlags.NoClip);
        public static StringFormat STRING_RIGHT_BOTTOM_FORMAT = new StringFormat(StringFormatFlags.NoClip);

        #endregion

        #region Rectangles

        /// <summary>
        /// Built from the screen size at type initialization and rebuilt by Init.
        /// </summary>
        public static Rectangle AllRect = new Rectangle(0, 0, TScreen.Width, TScreen.Height);

        #region String Rectangles

        #endregion

        #endregion

        /// <summary>
        /// Correlates width indexes with widths as string. For example 0 means
        /// first Screen width 10 minutes.
        /// </summary>
        /// <param name="WidthIndex">Width index</param>
        /// <returns>String corresponding to index</returns>
        public static string ScreenWidthName(int WidthIndex)
        {

            // Indexes 0 to 17 match those of ScreenWidthSecond, and TUtils.Lang receives two
            // language forms of each label. Any other index returns a fixed English text that does
            // not pass through TUtils.Lang.
            switch (WidthIndex)
            {
                case 0:
                    return TUtils.Lang("10 dakika", "10 minutes");
                case 1:
                    return TUtils.Lang("20 dakika", "20 minutes");
                case 2:
                    return TUtils.Lang("30 dakika", "30 minutes");
                case 3:
                    return TUtils.Lang("1 saat", "1 hour");
                case 4:
                    return TUtils.Lang("2 saat", "2 hours");
                case 5:
                    return TUtils.Lang("3 saat", "3 hours");
                case 6:
                    return TUtils.Lang("6 saat", "6 hours");
                case 7:
                    return TUtils.Lang("12 saat", "12 hours");
                case 8:
                    return TUtils.Lang("1 gün", "1 day");
                case 9:
                    return TUtils.Lang("2 gün", "2 days");
                case 10:
                    return TUtils.Lang("3 gün", "3 days");
                case 11:
                    return TUtils.Lang("4 gün", "4 days");
                case 12:
                    return TUtils.Lang("5 gün", "5 days");
                case 13:
                    return TUtils.Lang("6 gün", "6 days");
                case 14:
                    return TUtils.Lang("1 hafta", "1 week");
                case 15:
                    return TUtils.Lang("2 hafta", "2 weeks");
                case 16:
                    return TUtils.Lang("3 hafta", "3 weeks");
                case 17:
                    return TUtils.Lang("1 ay", "1 month");
                default:
                    return "Unknown Width";
            }
        }

        /// <summary>
        /// Returns the span in seconds for the same index as ScreenWidthName, as the label's count
        /// times 60, 3600, 86400 or 604800; index 4, "2 hours", gives 2 × 3600 = 7200. Index 17,
        /// labelled one month, is 28 days (2419200). Out-of-range indexes return 0, so callers that
        /// divide by the result need to handle zero.
        /// </summary>
        public static int ScreenWidthSecond(int WidthIndex)
        {

            switch (WidthIndex)
            {
                case 0:
                    return 600;
                case 1:
                    return 1200;
                case 2:
                    return 1800;
                case 3:
                    return 3600;
                case 4:
                    return 7200;
                case 5:
                    return 10800;
                case 6:
                    return 21600;
                case 7:
                    return 43200;
                case 8:
                    return 86400;
                case 9:
                    return 172800;
                case 10:
                    return 259200;
                case 11:
                    return 345600;
                case 12:
                    return 432000;
                case 13:
                    return 518400;
                case 14:
                    return 604800;
                case 15:
                    return 1209600;
                case 16:
                    return 1814400;
                case 17:
                    return 2419200;

                default:
                    return 0;
            }

        }

        /// <summary>
        /// Copies the drawing options' background and foreground colors into the fill, grid, scale
        /// and cursor colors of the trend, bar and digital screens. It changes only static fields,
        /// so those colors take effect where code reads them after this call.
        /// </summary>
        public static void SetBackGround() 
        {
            Color c = TScreen.DrawingOptions.Background();
            Color f = TScreen.DrawingOptions.Foreground();

            CURSOR_COLOR = f;

            BackColor = c;
            TT_GRID_LINE_COLOR = f;
            TT_SCALE_FONT_COLOR = f;

            BD_FILL_COLOR = c;
            BD_BAR_SCALE_FONT_COLOR = f;
            BD_BAR_SCALE_COLOR = f;


            // Reads BackColor after it was set from c above, so this gets the new background;
            // moved above that assignment, it would copy the old color.
            DD_FILL_COLOR = BackColor;
            DD_PV_FONT_COLOR = f;


        }

        /// <summary>
        /// Reads TScreen.Width, TScreen.Height, TScreen.SBar and TScreen.DrawingOptions, so it must
        /// run after those are set. Every result goes into static fields, and a second call
        /// recomputes them.
        /// </summary>
        public static void Init()
        {

            TT_GRID_XCOUNT = 10;
            TT_GRID_YCOUNT = 10;

            // Provisional page sizes; the end of Init overwrites all five.
            OL_TOT_PER_PAGE = 35;

            IL_TOT_PER_PAGE = 35;

            TL_TOT_PER_PAGE = 35;

            BB_BATCH_PER_PAGE = 35;

            AA_ALARM_PER_PAGE = 35;

            DIGITAL_ROW_COUNT = 4;
            DIGITAL_COL_COUNT = 3;

            DIGITAL_ROW_COUNT2 = 6;
            DIGITAL_COL_COUNT2 = 4;

            TT_LINE_WIDTH = 1;

            // SetBackGround reads TScreen.DrawingOptions, which must be ready at this point.
            SetBackGround();


            PIXEL_COUNT = TScreen.Width - SCALE_MARGIN;

            // LineAlignment sets vertical placement and Alignment horizontal placement; Near is
            // left or top and Far is right or bottom for left-to-right text.
            STRING_CENTER_FORMAT.LineAlignment = StringAlignment.Center;
            STRING_CENTER_FORMAT.Alignment = StringAlignment.Center;
            STRING_RIGHT_FORMAT.LineAlignment = StringAlignment.Center;
            STRING_RIGHT_FORMAT.Alignment = StringAlignment.Far;
            STRING_LEFT_FORMAT.LineAlignment = StringAlignment.Center;
            STRING_LEFT_FORMAT.Alignment = StringAlignment.Near;

            STRING_LEFT_BOTTOM_FORMAT.LineAlignment = StringAlignment.Far; 
            STRING_LEFT_BOTTOM_FORMAT.Alignment = StringAlignment.Near;
            STRING_RIGHT_BOTTOM_FORMAT.LineAlignment = StringAlignment.Far;
            STRING_RIGHT_BOTTOM_FORMAT.Alignment = StringAlignment.Far;

            // Recomputed before HeaderArea, DrawArea and the column rescaling below, all of which
            // read it.
            HeaderWidth = TScreen.Width - 5;
            // HeaderArea has zero height, so its Bottom equals HeaderTop (2) and DrawArea starts
            // at 2 + DATopMargin = 4. DrawArea's height is then TScreen.Height - 5 - 2 - 2; a
            // 480-pixel screen gives 471.
            HeaderArea = new Rectangle(HeaderLeft, HeaderTop, HeaderWidth, 0);
            DrawArea = new Rectangle(HeaderLeft,
                                         HeaderArea.Bottom + DATopMargin,
                                         HeaderWidth,
                                         TScreen.Height - 5 - HeaderArea.Bottom - DATopMargin);


            AllRect = new Rectangle(0, 0,
                                      TScreen.Width, TScreen.Height);

            // A plain Arial 8 bold font, built directly rather than through CreateRotatedFont.
            rotatedFont = new Font("Arial", 8, FontStyle.Bold);

            // Rescaling after HeaderWidth is recomputed fits each list's columns to the current
            // screen width and scroll bar state.
            SetLastColumnWidth(ref AACOLS);
            SetLastColumnWidth(ref ILCOLS);
            SetLastColumnWidth(ref TOTCOLS);
            SetLastColumnWidth(ref OLCOLS);
            SetLastColumnWidth(ref BBCOLS);


            // One page holds as many 20-pixel rows as fit in DrawArea, less one: a height of 471
            // gives 471 / 20 = 23 by integer division, so 22 rows. The 20 is a literal, not
            // AA_ROW_HEIGHT, so changing the row-height constants does not change this count. The
            // same count is copied to the other four lists.
            AA_ALARM_PER_PAGE = DrawArea.Height/20 - 1;

            TL_TOT_PER_PAGE = AA_ALARM_PER_PAGE;
            IL_TOT_PER_PAGE = AA_ALARM_PER_PAGE;
            OL_TOT_PER_PAGE = AA_ALARM_PER_PAGE;
            BB_BATCH_PER_PAGE = AA_ALARM_PER_PAGE;

        }

        /// <summary>
        /// Creates a rotated font
        /// </summary>
        /// <param name="fontname">Font name to rotate</param>
        /// <param name="angleInDegrees">Rotation degree</param>
        /// <returns>Fot created</returns>
        public static Font CreateRotatedFont(string fontname, int angleInDegrees)
        {

            // Fills a GDI LOGFONT description and turns it into a Font with Font.FromLogFont.
            LogFont logFont = new LogFont();

            Graphics g = TScreen.DrawForm.CreateGraphics();




            // A negative height asks for a character height of 12 logical units rather than a cell
            // height, as LOGFONT defines it.
            logFont.Height = -12;
            // Escapement and Orientation are in tenths of a degree, so 90 degrees becomes 900.
            // Setting both alike rotates the baseline and each glyph together.
            logFont.Escapement = angleInDegrees * 10;
            logFont.Orientation = logFont.Escapement;
            logFont.FaceName = fontname;
            logFont.CharSet = LogFontCharSet.Default;
            logFont.OutPrecision = LogFontPrecision.Default;
            logFont.ClipPrecision = LogFontClipPrecision.Default;
            logFont.Quality = LogFontQuality.ClearType;
            logFont.PitchAndFamily = LogFontPitchAndFamily.Default;

            g.Dispose();

            return Font.FromLogFont(logFont);
        }


    }
}
