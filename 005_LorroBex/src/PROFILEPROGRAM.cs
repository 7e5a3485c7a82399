/*
 * Edits one of 16 profile sources held in TDevMan.Param.Profile, the one chosen in
 * cmbProfileSource. After construction, Init must be called: it sets the captions, then the input
 * keyboards, option lists and ranges, selects the first source, and LoadData copies that source's
 * fields into the controls. SaveData writes the controls back into the selected source and reloads
 * it. ChangeView recomputes which fields are editable; it runs after every load and when the
 * repeat, continuous and last-step selections change. The Repeat and Curve arrays pair ten step
 * rows with Profile.CurvePrograms by index.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ZalroVik;

namespace LorroBex
{
    public partial class PROFILEPROGRAM : Form
    {
        /// <summary>
        /// Row i of Repeat, row i of Curve and Profile.CurvePrograms[i] all describe the same step,
        /// in on-screen order from top to bottom.
        /// </summary>
        KeyTextButton[] Repeat;
        KeyTextButton[] Curve;
        public PROFILEPROGRAM()
        {
            InitializeComponent();

            // These arrays can only be filled after InitializeComponent has created the controls.
            // LoadKeyboards, LoadData, SaveData and ChangeView all index them from 0 to 9.
            Repeat = new KeyTextButton[] { textRepeat0, textRepeat1 , textRepeat2, textRepeat3, textRepeat4, textRepeat5, textRepeat6, textRepeat7, textRepeat8, textRepeat9};
            Curve = new KeyTextButton[] { textCurve0, textCurve1, textCurve2, textCurve3, textCurve4, textCurve5, textCurve6, textCurve7, textCurve8, textCurve9};

        }
        /// <summary>
        /// The order matters: option lists and numeric limits are set before any values are
        /// assigned. Value 0 selects SOURCE-1, which LoadData then reads.
        /// </summary>
        public void Init()
        {
            LoadLanguage();
            LoadKeyboards();
            cmbProfileSource.Value = 0;

            LoadData();
        }
        private void textStartValueSource_SelectionEvent(object sender, EventArgs e)
        {

        }

        private void keyTextButton16_Click(object sender, EventArgs e)
        {

        }

        private void keyTextButton4_Click(object sender, EventArgs e)
        {

        }

        private void comSave_Click(object sender, EventArgs e)
        {
        }

        private void comCancel_Click(object sender, EventArgs e)
        {

        }

        private void cmbProfileSource_SelectionEvent(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// TUtils.Lang receives a Turkish and an English text for each caption. These captions
        /// replace the designer texts, including lblSampling, which the designer labels
        /// "Recording".
        /// </summary>
        private void LoadLanguage()
        {

            this.Text = TUtils.Lang("PROFİLLER", "PROFILES");
            lblProfileSource.Text = TUtils.Lang("Profil Kaynağı", "Profile Source");
            lblName.Text = TUtils.Lang("Adı", "Name");
            lblProgramRepeat.Text = TUtils.Lang("Program Tekrar", "Program Repeat");
            lblDP.Text = TUtils.Lang("Noktanın Yeri", "Decimal Point");
            lblRepeat.Text = TUtils.Lang("Tekrar", "Repeat");
            lblCont.Text = TUtils.Lang("Sürekli", "Cont.");
            lblCurve.Text = TUtils.Lang("Eğri", "Curve");
            lblStartSource.Text = TUtils.Lang("Başlatma Kaynağı", "Start Source");
            lblPowerOn.Text = TUtils.Lang("Enerjilenme Davranışı", "PowerOn Behaviour");
            lblStartValueSource.Text = TUtils.Lang("Proses Kaynağı", "Process Source");
            lblStartValue.Text = TUtils.Lang("Başlangıç Değeri", "Starting Value");
            lblStopValue.Text = TUtils.Lang("Bitiş Değeri", "Stop Value");
            lblStopAtLast.Text = TUtils.Lang("Son Değer", "Last Value");            
            lblRecording.Text = TUtils.Lang("Kayıt", "Recording");
            lblSampling.Text = TUtils.Lang("Kayıt Aralığı", "Recording Interval");
            comSave.Text = TUtils.Lang("KAYDET", "SAVE");
            comCancel.Text = TUtils.Lang("KAPAT", "CLOSE");
            comCurves.Text = TUtils.Lang("EĞRİLER", "CURVES");
        }
        private void LoadData()
        {
            // The index runs from 0 to 15, matching the 16 options that LoadKeyboards puts into
            // cmbProfileSource.
            int Index = cmbProfileSource.Value;

            TProfileSource Profile = TDevMan.Param.Profile[Index];

            textName.Text = Profile.Name;
            textProgramRepeat.NumValue = Profile.Repeat;
            // Option-type controls hold the position of the chosen option, so enum fields are
            // stored as ints. This relies on each enum's numeric value equalling its option's
            // position in LoadKeyboards.
            textCont.Value = (int)Profile.Cont;
            textDP.Value = Profile.DP;
            
            textStartValueSource.Source = Profile.StartValueSource;
            textStopValue.NumValue = Profile.StopValue;
            textStartValue.NumValue = Profile.StartValue;
            textRecording.Value = (int)Profile.Recording;
            textSampling.Value = (int)Profile.SampleRate;
             textStopAtLast.Value = (int)Profile.StopAtLast;
             textStartSource.Source = Profile.StartSource;
             textPowerOn.Value = (int)Profile.PowerOnOptions;

            for (int i = 0; i < 10; i++)
            {
                Curve[i].Value = Profile.CurvePrograms[i].CurveNo;
                Repeat[i].NumValue = Profile.CurvePrograms[i].Repeat;
                Repeat[i].Tag = 0;
            }
            // ChangeView runs last, so the enabled states reflect the values just loaded rather
            // than the previous source's values.
            ChangeView();
        }
        private void SaveData()
        {
            // The data is written to whichever source cmbProfileSource shows at the moment of
            // saving.
            int Index = cmbProfileSource.Value;
            TProfileSource Profile = TDevMan.Param.Profile[Index];
            Profile.Name = textName.Text;
            Profile.DP = textDP.Value;
            // The cast to int drops any fraction. Repeat fields are configured with DP 0, so
            // normally no fraction is entered.
            Profile.Repeat = (int)textProgramRepeat.NumValue;
            Profile.Cont = (TOnOff)textCont.Value;
            Profile.Recording = (TOnOff)textRecording.Value;
            Profile.SampleRate = (TSampleRate)textSampling.Value;            
            Profile.StartSource = textStartSource.Source;
            Profile.StartValueSource = textStartValueSource.Source;
            Profile.StopValue = textStopValue.NumValue;
            Profile.StartValue = textStartValue.NumValue;
            Profile.StopAtLast = (TOnOff)textStopAtLast.Value;
            Profile.PowerOnOptions =(TPowerOnOptions) textPowerOn.Value;

            for (int i = 0; i < 10; i++)
            {
                Profile.CurvePrograms[i].CurveNo = Curve[i].Value;
                Profile.CurvePrograms[i].Repeat = (int)Repeat[i].NumValue;
            }
            // Reloading shows the stored values again and reruns ChangeView. With last-step value
            // ON, this recomputes the stop value from the saved steps.
            LoadData();
        }
        /// <summary>
        /// Steps form a chain: a step is usable only while every earlier step has a nonzero repeat.
        /// Example with program repeat 5 and step repeats {2, 3, 0, 4}: curves 0 and 1 are enabled.
        /// Curve 2 is disabled, but repeat 2 stays editable. Row 3 and every row after it are fully
        /// disabled. A program repeat of 0 disables all rows.
        /// </summary>
        private void ChangeView()
        {
            int Index = cmbProfileSource.Value;

            TProfileSource Profile = TDevMan.Param.Profile[Index];
            for (int i = 0; i < 10; i++)
            {
                // A curve can only be chosen when its own step repeats at least once and the
                // program repeat is nonzero.
                Curve[i].Enabled = Repeat[i].NumValue > 0 && textProgramRepeat.NumValue != 0;
                Repeat[i].Enabled = (textProgramRepeat.NumValue != 0);
                // Because the loop runs upward, one disabled curve disables every following row.
                // This includes their repeat boxes, so later steps cannot be filled in out of
                // order.
                if (i > 0 && !Curve[i - 1].Enabled)
                {
                    Curve[i].Enabled = Curve[i - 1].Enabled;
                    Repeat[i].Enabled = Curve[i - 1].Enabled;
                }
            }
            // The start value is typed by hand only when no process source is selected.
            textStartValue.Enabled = !TSourceManager.IsSourceExists(textStartValueSource.Source);
            textStopValue.Enabled = textStopAtLast.Value == 0; 

            // Option index 1 means ON. In that case the stop value comes from
            // Profile.FindStopValue, which reads the stored profile, not unsaved edits on screen.
            if (textStopAtLast.Value == 1)
            {
                textStopValue.NumValue = Profile.FindStopValue();
            }
            // The decimal-point option index is the number of decimals. For example, choosing
            // "0.00" (index 2) shows the start and stop values with 2 decimals.
            textStartValue.DP = textDP.Value;
            textStopValue.DP = textDP.Value;

            // Program repeat is editable only while continuous is OFF (index 0).
            textProgramRepeat.Enabled = textCont.Value == 0;
        }

        /// <summary>
        /// Every option list is cleared before it is filled, so this method can run again
        /// (comCurves_Click does so) without duplicating entries.
        /// </summary>
        private void LoadKeyboards()
        {
            textName.KType = KeyTextButton.TKeyType.KeyAlpha;
            // This overrides the designer's MaxLen of 15.
            textName.MaxLen = 12;

            textProgramRepeat.KType = KeyTextButton.TKeyType.KeyNumeric;
            textProgramRepeat.MinValue = 1;
            textProgramRepeat.MaxValue = 1000;
            textProgramRepeat.DP = 0;

            textDP.KType = KeyTextButton.TKeyType.KeyOptions;
            textDP.Options.Clear();
            textDP.Options.Add("0");
            textDP.Options.Add("0.0");
            textDP.Options.Add("0.00");
            textDP.Options.Add("0.000");

            textStartSource.KType = KeyTextButton.TKeyType.KeySource;
            textStartSource.IO = TIOType.srcIOANY;
            textStartSource.DA = TDAType.srcDIGITAL;            
            textStartSource.Rec = TRecordStatus.recANY;

            textStartValueSource.KType = KeyTextButton.TKeyType.KeySource;
            textStartValueSource.IO = TIOType.srcIOANY;
            textStartValueSource.DA = TDAType.srcANALOG;
            textStartValueSource.Rec = TRecordStatus.recANY;


            textPowerOn.KType = KeyTextButton.TKeyType.KeyOptions;
            textPowerOn.Options.Clear();
            textPowerOn.Options.Add(TUtils.Lang("DEVAM ET", "CONTINUE"));
            textPowerOn.Options.Add(TUtils.Lang("BEKLE", "SUSPEND"));
            textPowerOn.Options.Add(TUtils.Lang("DUR", "END"));
            textPowerOn.Options.Add(TUtils.Lang("YENIDEN BAŞLA", "RESTART"));
            for (int i = 0; i < 10; i++)
            {

                Curve[i].KType = KeyTextButton.TKeyType.KeyOptions;
                Curve[i].Options.Clear();
                for (int j = 0; j < 10; j++)
                {
                    // Each step offers the names of the first ten entries of TDevMan.Param.Curves.
                    // The chosen option's position is stored as CurveNo.
                    Curve[i].Options.Add(TDevMan.Param.Curves[j].Name);
                }
                Repeat[i].KType = KeyTextButton.TKeyType.KeyNumeric;
                Repeat[i].MinValue = 0;
                Repeat[i].MaxValue = 1000;
                Repeat[i].DP = 0;
            }

            textStartValue.KType = KeyTextButton.TKeyType.KeyNumeric;
            textStartValue.MinValue = -32000;
            textStartValue.MaxValue = 32000;
            textStartValue.DP = 3;

            textStopValue.KType = KeyTextButton.TKeyType.KeyNumeric;
            textStopValue.MinValue = -32000;
            textStopValue.MaxValue = 32000;
            textStopValue.DP = 3;

            textStopAtLast.KType = KeyTextButton.TKeyType.KeyOptions;
            textStopAtLast.Options.Clear();
            textStopAtLast.Options.Add(TUtils.Lang("OFF", "OFF"));
            textStopAtLast.Options.Add(TUtils.Lang("ON", "ON"));

            cmbProfileSource.KType = KeyTextButton.TKeyType.KeyOptions;
            cmbProfileSource.Options.Clear();
            // The labels count from 1, while Value counts from 0: SOURCE-1 is index 0, which is
            // also the Profile index.
            for (int i = 0; i < 16; i++)
            {
                cmbProfileSource.Options.Add(TUtils.Lang("KAYNAK-" + (i + 1).ToString(), "SOURCE-" + (i + 1).ToString()));
            }

            textRecording.KType = KeyTextButton.TKeyType.KeyOptions;
            textRecording.Options.Clear();
            textRecording.Options.Add("OFF");
            textRecording.Options.Add("ON");

            textSampling.KType = KeyTextButton.TKeyType.KeyOptions;
            textSampling.Options.Clear();
            // Whatever the language, the option order must match TSampleRate, because SaveData
            // casts the chosen position straight to that enum.
            textSampling.Options.Add(TUtils.Lang("100 milisaniye", "100 milisecond"));
            textSampling.Options.Add(TUtils.Lang("500 milisaniye", "500 milisecond"));
            textSampling.Options.Add(TUtils.Lang("1 saniye", "1 second"));
            textSampling.Options.Add(TUtils.Lang("2 saniye", "2 second"));
            textSampling.Options.Add(TUtils.Lang("5 saniye", "5 second"));
            textSampling.Options.Add(TUtils.Lang("10 saniye", "10 second"));
            textSampling.Options.Add(TUtils.Lang("15 saniye", "15 second"));
            textSampling.Options.Add(TUtils.Lang("30 saniye", "30 second"));
            textSampling.Options.Add(TUtils.Lang("1 dakika", "1 minute"));

            textCont.KType = KeyTextButton.TKeyType.KeyOptions;
            textCont.Options.Clear();
            textCont.Options.Add("OFF");
            textCont.Options.Add("ON");
            
        }

        private void comCancel_Click_1(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Switching the source reloads from the stored data, so any unsaved edits to the previous
        /// source are discarded.
        /// </summary>
        private void cmbProfileSource_SelectionEvent_1(object sender, EventArgs e)
        {
            LoadData();
        }

        private void textRepeat9_SelectionEvent(object sender, EventArgs e)
        {

        }

        private void comCancel_Click_2(object sender, EventArgs e)
        {
            // Closes the form without calling SaveData.
            this.Close();
        }

        private void textRepeat0_SelectionEvent(object sender, EventArgs e)
        {
            // This handler is shared by the process-source box, the program repeat box and all ten
            // step repeat boxes, so any of them triggers ChangeView.
            ChangeView();
        }

        private void button1_Click(object sender, EventArgs e)
        {
        }

        private void textStopAtLast_SelectionEvent(object sender, EventArgs e)
        {
            ChangeView();
        }

        private void textCont_SelectionEvent(object sender, EventArgs e)
        {
            ChangeView();
        }

        private void comSave_Click_1(object sender, EventArgs e)
        {
            SaveData();
        }

        private void comCurves_Click(object sender, EventArgs e)
        {
            // The curve editor is created or reused through the shared MainMenu.PROFILE reference,
            // shown modally, then disposed through the same reference.
            ZalroVik.TUtils.CheckForm<PROFILECFG>(ref MainMenu.PROFILE);
            MainMenu.PROFILE.Init();
            MainMenu.PROFILE.ShowDialog();
            ZalroVik.TUtils.DisposeForm<PROFILECFG>(ref MainMenu.PROFILE);
            // Curve names may have changed in the editor, so the curve option lists are rebuilt.
            LoadKeyboards();
            for (int i = 0; i < 10; i++)
            {
                
                // Each curve's Value is assigned to itself, so the chosen position is applied
                // again against the rebuilt name list.
                Curve[i].Value = Curve[i].Value;

            }
        }

    }
}
