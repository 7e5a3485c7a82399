/*
 * A button-like field whose value lives in one backing field per editor kind. KType picks which
 * field the Text getter formats and which editor Edit opens. A click runs Edit, redraws the field
 * and raises SelectionEvent. Each value property redraws on set, and a numeric field also takes
 * its value from text set on it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace ZalroVik
{
    /// <summary>
    /// The touch-screen entry field of the settings screens. A click opens the editor that KType
    /// names, takes its result into the field and raises SelectionEvent. For numbers, options,
    /// sources, dates, folders, equations, IP addresses and time spans the shown text follows the
    /// value; a text field shows its Text.
    /// </summary>
    public class KeyTextButton : ClickableTextBox.TextButton
    {
        /// <summary>
        /// The editor kinds, the values of KType.
        /// </summary>
        public static class TKeyType
        {
            /// <summary>
            /// Plain int constants, so KType may hold any int; 8 has no name, and every value
            /// without a case of its own falls to the text keyboard.
            /// </summary>
            public const int KeyNumeric = 0;
            public const int KeyAlpha = 1;
            public const int KeySource = 2;
            public const int KeyOptions = 3;
            public const int KeyDate = 4;
            public const int KeyFolder = 5;
            public const int KeyEquation = 6;
            public const int KeyIP = 7;
            public const int KeyTimeSpan = 9;
        }

        /// <summary>
        /// A new field is a text field until KType is set.
        /// </summary>
        public int KType = TKeyType.KeyAlpha;
        public int DP = 0;
        /// <summary>
        /// Equal limits, as the 0 and 0 here, mean no limits to the keypad.
        /// </summary>
        public double MinValue = 0;
        public double MaxValue = 0;
        /// <summary>
        /// Passed to the keypad or keyboard as the most characters; 0 or less lifts the limit in
        /// both.
        /// </summary>
        public int MaxLen = 15;
        public List<string> Options = new List<string>();
        public TDAType DA = TDAType.srcDAANY;
        public TIOType IO = TIOType.srcIOANY;
        public TRecordStatus Rec = TRecordStatus.recANY;
        public bool TimeEnable = false;
        public string RootDir = "/";
        public event EventHandler SelectionEvent;

        /// <summary>
        /// Backing fields; Edit writes them directly, without the redraw that the properties do.
        /// </summary>
        private double numValue = 0;
        private int value = 0;
        private ESource source = new ESource();
        private DateTime dValue = DateTime.Now;
        private long timeSpan = 0;
        private string equation = "";
        private string ip = "0.0.0.0";
        private string dirName = "";

        public double NumValue { get { return numValue; } set { numValue = value; Invalidate(); } }
        public int Value { get { return value; } set { this.value = value; Invalidate(); } }
        public ESource Source { get { return source; } set { source = value; Invalidate(); } }
        public DateTime DValue { get { return dValue; } set { dValue = value; Invalidate(); } }
        public long TimeSpan { get { return timeSpan; } set { timeSpan = value; Invalidate(); } }
        public string Equation { get { return equation; } set { equation = value; Invalidate(); } }
        public string IP { get { return ip; } set { ip = value; Invalidate(); } }
        public string DirName { get { return dirName; } set { dirName = value; Invalidate(); } }

        /// <summary>
        /// The shown text: the value in the form of its kind; a number with DP decimals.
        /// Setting the text of a number field sets its value.
        /// </summary>
        public override string Text
        {
            get
            {
                switch (KType)
                {
                    case TKeyType.KeyNumeric: return numValue.ToString(TUtils.NokForm(DP));
                    case TKeyType.KeySource:
                        return (TSourceManager.SourceGroups == null || source == null) ? "" : TSourceManager.Name(source);
                    // An index outside Options shows an empty text.
                    case TKeyType.KeyOptions: return (value >= 0 && value < Options.Count) ? Options[value] : "";
                    case TKeyType.KeyDate: return dValue.ToString(TimeEnable ? "dd/MM/yyyy HH:mm:ss" : "dd/MM/yyyy");
                    case TKeyType.KeyFolder: return dirName;
                    case TKeyType.KeyEquation: return equation;
                    case TKeyType.KeyIP: return ip;
                    // timeSpan is in ticks, 10,000,000 a second: 901230000000 ticks is 1 day, 1 h,
                    // 2 min and 3 s, and shows "1 01:02:03".
                    case TKeyType.KeyTimeSpan:
                        System.TimeSpan T = new System.TimeSpan(timeSpan);
                        return T.Days.ToString() + " " + T.Hours.ToString("00") + ":" + T.Minutes.ToString("00") + ":" + T.Seconds.ToString("00");
                    default: return base.Text;
                }
            }
            set
            {
                double D;
                // Text that is not a number leaves numValue as it was, and the getter still shows
                // numValue.
                if (KType == TKeyType.KeyNumeric && double.TryParse(value, NumberStyles.Float, CultureInfo.CurrentCulture, out D))
                    numValue = D;
                base.Text = value;
                Invalidate();
            }
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            // Returns before editing when disabled, so neither Edit nor SelectionEvent runs.
            if (!Enabled) return;
            Edit();
            Invalidate();
            // Raised after each edit whether or not the value changed; the numeric, IP and text
            // editors hand back the old value on cancel.
            if (SelectionEvent != null)
                SelectionEvent(this, EventArgs.Empty);
        }

        /// <summary>
        /// Opens the editor of this field's kind and keeps what it returns.
        /// </summary>
        public void Edit()
        {
            switch (KType)
            {
                case TKeyType.KeyNumeric:
                    // A round trip: the getter's formatted number goes to the keypad, and the
                    // setter parses what comes back.
                    Text = KeyNumeric.ShowKeyboard(Text, Keyboard.KeyboardType.kybNumeric, MaxLen, MinValue, MaxValue, DP, PasswordChar);
                    break;
                case TKeyType.KeySource:
                    // The only case whose result is not assigned; the field's own ESource object
                    // is handed to the selector.
                    SOURCESELECT.SelectSource(source, DA, IO, Rec);
                    break;
                case TKeyType.KeyOptions:
                    value = SELECTOPTION.Select(Options, value);
                    break;
                case TKeyType.KeyDate:
                    dValue = frmSelectDate.SelectDate(dValue, TimeEnable);
                    break;
                case TKeyType.KeyFolder:
                    dirName = SELECTDIR.Select(RootDir, dirName, true);
                    break;
                case TKeyType.KeyEquation:
                    equation = MATHEDITOR.Edit(equation);
                    break;
                case TKeyType.KeyIP:
                    ip = IPEDITOR.Ask(ip);
                    break;
                case TKeyType.KeyTimeSpan:
                    timeSpan = TIMESPAN.AskTimeSpan(timeSpan);
                    break;
                default:
                    // Any KType without a case of its own opens the standard keyboard with the
                    // shown text.
                    Text = Keyboard.ShowKeyboard(Text, Keyboard.KeyboardType.Standard, MaxLen, MinValue, MaxValue, DP, PasswordChar);
                    break;
            }
        }
    }
}
