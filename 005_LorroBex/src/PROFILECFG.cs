/*
 * Edits one stored profile curve ten steps at a time. The curve picker selects an entry of
 * TDevMan.Param.Curves; LoadData copies the current page of its steps into the row controls, and
 * SaveData writes those rows back. Init must run after construction, because it sets captions,
 * input limits and options before the first LoadData. Page is only ever 0 or 1 and shifts every
 * row by ten, so row i shows step i + Page * 10. ChangeView runs after each load and after time or
 * deviation-control edits, and enables rows only up to the first step with less than one second of
 * time.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using ZalroVik;
using LorroBex;

namespace LorroBex
{
    public partial class PROFILECFG : Form
    {
        /// <summary>
        /// Rows per page, and also the step-index stride between pages.
        /// </summary>
        private const int MAX_STEP_INPAGE = 10;
        private int MAX_PAGE = 2;

        /// <summary>
        /// The arrays are built after InitializeComponent so that they hold the created controls.
        /// The same index addresses the same on-screen row in every array.
        /// </summary>
        public PROFILECFG()
        {
            InitializeComponent();
            No = new Label[] { lblNo0, lblNo1, lblNo2, lblNo3, lblNo4, lblNo5, lblNo6, lblNo7, lblNo8, lblNo9 };
            Set = new KeyTextButton[] { textSet0, textSet1, textSet2, textSet3, textSet4, textSet5, textSet6, textSet7, textSet8, textSet9 };
            Time = new KeyTextButton[] { textTime0, textTime1, textTime2,textTime3,textTime4,textTime5,textTime6,textTime7,textTime8,textTime9 };
            MaxDev = new KeyTextButton[] { textMaxDev0,textMaxDev1,textMaxDev2,textMaxDev3,textMaxDev4,textMaxDev5,textMaxDev6,textMaxDev7,textMaxDev8,textMaxDev9};
            DevCon = new KeyTextButton[] { textDevCon0, textDevCon1, textDevCon2, textDevCon3, textDevCon4, textDevCon5, textDevCon6, textDevCon7, textDevCon8, textDevCon9 };
        }


        public void Init()
        {
            LoadLanguage();

            LoadKeyboards();

            // Starts on the first curve and its first page.
            cmbProfileSource.Value = 0;
            Page = 0;

            LoadData();
        }
        

        private void textSetType_SelectionEvent(object sender, EventArgs e)
        {
        }

        private void comSave_Click_1(object sender, EventArgs e)
        {
        }

        private void comCancel_Click_1(object sender, EventArgs e)
        {
        }

        private void cmbPIDSource_SelectionEvent(object sender, EventArgs e)
        {

        }

        private void LoadLanguage()
        {
            this.Text = TUtils.Lang("EĞRİLER", "CURVES");
            lblProfileSource.Text = TUtils.Lang("Eğri", "Curve");
            lblName.Text = TUtils.Lang("Adı", "Name");
            lblTime.Text = TUtils.Lang("Zaman", "Time");
            lblSet.Text = TUtils.Lang("Set", "Set");
            lblMaxDev.Text = TUtils.Lang("Maksimum Kayma","Max Deviation");
            lblDevCon.Text = TUtils.Lang("Kayma Kontrol","Dev. Control");
            comSave.Text = TUtils.Lang("KAYDET", "SAVE");
            comCancel.Text = TUtils.Lang("KAPAT", "CLOSE");      
        }
        private void LoadData()
        {
            int Pfid = cmbProfileSource.Value;
            TProfileCurve pro = TDevMan.Param.Curves[Pfid];
            
            textName.Text = pro.Name;
            for(int i=0;i<MAX_STEP_INPAGE;i++)
            {
                // Any unsaved edits on the page are overwritten here. For example, Page 1 with i 3
                // reads step 13 and labels the row 14.
                No[i].Text = (i + Page * MAX_STEP_INPAGE + 1).ToString();
                this.Time[i].TimeSpan = pro.Steps[i + Page * MAX_STEP_INPAGE].Time;
                this.Set[i].NumValue = pro.Steps[i + Page * MAX_STEP_INPAGE].Set;
                this.MaxDev[i].NumValue = pro.Steps[i + Page * MAX_STEP_INPAGE].Max_Deviation;
                this.DevCon[i].Value = (int)pro.Steps[i + Page * MAX_STEP_INPAGE].DeviationControl;
            }
            ChangeView();
        }
        /// <summary>
        /// Parses text such as "1.02:03:04" into ticks. On a parse failure it shows the expected
        /// format and returns 0, so bad input reads as zero time.
        /// </summary>
        public static long TimeOnly(string Time)
        {
            try
            {
                TimeSpan Timer = TimeSpan.Parse(Time);
                return Timer.Ticks;
            }
            catch (Exception)
            {
                TUtils.Message(Time + "!!!Format DD.HH:mm:ss");
                return 0;
            }
        }
        /// <summary>
        /// Builds D.H:M:S with no zero padding and drops fractions of a second. For example, 90061
        /// seconds (1 day, 1 hour, 1 minute, 1 second) gives "1.1:1:1".
        /// </summary>
        public static string TSToText(long Tick)
        {
            TimeSpan Thetime = new TimeSpan(Tick);
            return Thetime.Days.ToString() + "." + Thetime.Hours.ToString() + ":" +
                Thetime.Minutes.ToString() + ":" + Thetime.Seconds.ToString();
        }
        /// <summary>
        /// Writes the visible page back into the selected curve's steps, then reloads so that
        /// labels and enabled rows follow the stored values. The DevCon index (0 for OFF, 1 for ON)
        /// is cast straight to TOnOff.
        /// </summary>
        private void SaveData()
        {
            int Pfid = cmbProfileSource.Value;
            TProfileCurve pro = TDevMan.Param.Curves[Pfid];
            
            pro.Name = textName.Text;
            for (int i = 0; i < MAX_STEP_INPAGE; i++)
            {
                pro.Steps[i + Page*MAX_STEP_INPAGE].Time = this.Time[i].TimeSpan;
                pro.Steps[i + Page*MAX_STEP_INPAGE].Set = this.Set[i].NumValue;
                pro.Steps[i + Page * MAX_STEP_INPAGE].Max_Deviation = this.MaxDev[i].NumValue;
                pro.Steps[i + Page * MAX_STEP_INPAGE].DeviationControl = (TOnOff)this.DevCon[i].Value;
            }
            LoadData();
        }
        private void comSave_Click(object sender, EventArgs e)
        {
            SaveData();
        }

        private void keyTextButton4_Click(object sender, EventArgs e)
        {

        }
        private Label[] No;
        private KeyTextButton[] Set;
        private KeyTextButton[] Time;
        private KeyTextButton[] MaxDev;
        private KeyTextButton[] DevCon;
        private int Page;

        private void ChangeView()
        {
            for (int i = 0; i < MAX_STEP_INPAGE; i++)
            {
                // Integer division truncates, so a time of 0.5 s counts as zero and leaves Set
                // disabled. Deviation takes input only while DevCon is ON (index 1).
                Set[i].Enabled = Time[i].TimeSpan/TimeSpan.TicksPerSecond>0;
                Time[i].Enabled = true;
                DevCon[i].Enabled = true;
                MaxDev[i].Enabled = Set[i].Enabled && DevCon[i].Value==1;

                // Each row checks its predecessor, so disabling cascades. With times of 5 s, 0 and
                // 7 s, the second row keeps its time editable, and the third row and every later
                // row are fully disabled.
                if(i>0 && Set[i-1].Enabled==false)
                {
                    Time[i].Enabled = Set[i].Enabled = Set[i - 1].Enabled;
                    DevCon[i].Enabled = Set[i - 1].Enabled;
                    MaxDev[i].Enabled = Set[i-1].Enabled && DevCon[i].Value == 1;
                }
            }
            // The page arrows appear when the tenth row is in use or the second page is shown.
            picSetUp.Visible = Set[MAX_STEP_INPAGE - 1].Enabled || Page==1;
            picSetDown.Visible = Set[MAX_STEP_INPAGE - 1].Enabled || Page==1;
        }
        private void keyTextButton16_Click(object sender, EventArgs e)
        {

        }

        private void cmbProfileSource_SelectionEvent(object sender, EventArgs e)
        {
            // A newly picked curve always opens at its first page.
            Page = 0;
            LoadData();
        }
        private void LoadKeyboards()
        {
            // Sets the input limits for each column and caps names at 12 characters. The DevCon
            // option order makes index 1 mean ON, which matches ChangeView and the TOnOff cast in
            // SaveData.
            textName.KType = 1;
            textName.MaxLen = 12;
            
            for (int i = 0; i < MAX_STEP_INPAGE; i++)
            {
                Time[i].KType = 9;
                Set[i].KType = 0;
                Set[i].MinValue = -32000;
                Set[i].MaxValue = 32000;
                Set[i].DP = 3;

                MaxDev[i].KType = 0;
                MaxDev[i].MinValue = 0;
                MaxDev[i].MaxValue = 32000;
                MaxDev[i].DP = 3;
                
                DevCon[i].KType = 3;
                DevCon[i].Options.Clear();
                DevCon[i].Options.Add("OFF");
                DevCon[i].Options.Add("ON");
                 
            }
            cmbProfileSource.KType = 3;
            cmbProfileSource.Options.Clear();
            // Adds ten picker entries, one for each curve index from 0 to 9.
            for (int i = 0; i < MAX_STEP_INPAGE; i++)
            {
                cmbProfileSource.Options.Add(TUtils.Lang("EĞRİ-" + (i + 1).ToString(), "CURVE-" + (i + 1).ToString()));
            }
        }

        private void comCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void textStartValueSource_SelectionEvent(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// All Time and DevCon rows share this handler, so changing either one re-applies the
        /// enabled-row rules.
        /// </summary>
        private void textTime0_SelectionEvent(object sender, EventArgs e)
        {
            ChangeView();
        }

        private void picSetUp_MouseDown(object sender, MouseEventArgs e)
        {
          
        }

        private void picSetDown_Click(object sender, EventArgs e)
        {
           
        }

        private void picSetDown_MouseDown(object sender, MouseEventArgs e)
        {
         
        }

        private void label3_ParentChanged(object sender, EventArgs e)
        {

        }

        private void keyTextButton9_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Returns to the first page. The reload discards any unsaved edits on the second page.
        /// </summary>
        private void picSetUp_Click(object sender, EventArgs e)
        {
            if (Page == 1) 
            {
                Page = 0;
            }

            LoadData();
        }

        private void picSetDown_Click_1(object sender, EventArgs e)
        {
            // Advances only from page 0, and only when the tenth row holds at least one second and
            // is enabled. As a result, the second page is reachable only once the first page is
            // full; otherwise the current page is simply reloaded.
            if (Page == 0)
            {
                if (Time[9].TimeSpan/TimeSpan.TicksPerSecond>0 && Set[9].Enabled)
                {
                    Page = 1;
                }
            }
            LoadData();
        }
    }
}
