/*
 * Shows a full-screen splash with a centred panel and a progress bar while startup objects are
 * created. Loading the form starts timer1, and its first tick stops the timer, runs LoadForms once
 * and then closes the splash. LoadForms creates the shared keyboards and checks the OpenBatch and
 * ADDBATCHFORM forms, moving the bar toward its maximum of 15. Because this work runs on the UI
 * thread, SetProgress repaints and pumps messages after each step.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ZalroVik;



namespace LorroBex
{
    public class Splash : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.MainMenu mainMenu1;
        ProgressBar PB;
        Label label1;
        private bool Loaded;
        Label label2;
        Timer timer1;
        Panel panel1;
        private int ProgValue;

        public Splash()
        {
            //
            // Windows Form Designer support
            //
            InitializeComponent();
            label2.Text = "PR-110";
            label1.Text = TUtils.Lang("Versiyon:", "Version:") + GCNF.EmbeddedVersion();

            Width = TScreen.Width;
            Height = TScreen.Height;
            // Integer centring: on a 640-pixel-wide screen with the 473-pixel panel, Left is
            // (640-473)/2 = 83.
            panel1.Left=(Width-panel1.Width)/2;
            panel1.Top=(Height - panel1.Height)/2;
        }


        public void SetProgress(int Value)
        {
            // Value must lie within the bar's range of 0 to 15, or ProgressBar throws; every call
            // in this form stays within that range.
            PB.Value=Value;
            Invalidate();
            Update();
            Application.DoEvents();
            ProgValue=Value;
        }



        private void Splash_Load(object sender, System.EventArgs e)
        {
            timer1.Enabled = true;

        }

        private void Splash_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
        {

        }
        void LoadForms()
        {

            // DoEvents in SetProgress can deliver other messages partway through loading, so this
            // flag makes any second call return at once.
            if (Loaded) return;
            Loaded = true;//flag to prevent others from calling this method
           
            SetProgress(1);
            SetProgress(2);

            Application.DoEvents();     //force the screen to repaint

           
            SetProgress(3);


            Application.DoEvents();     //force the screen to repaint

            SetProgress(4);
            SetProgress(5);
            SetProgress(6);
            SetProgress(7);
            SetProgress(8);
            SetProgress(9);
            SetProgress(10);
            SetProgress(11);


            Keyboard.K = new Keyboard();
            SetProgress(12);

            KeyNumeric.K =new KeyNumeric();
            SetProgress(12);

             // Passes MainMenu.OP by reference, so CheckForm can assign the field.
             ZalroVik.TUtils.CheckForm<OpenBatch>(ref MainMenu.OP);
             SetProgress(13);

             ZalroVik.TUtils.CheckForm<ADDBATCHFORM>(ref MainMenu.AB);
             SetProgress(14);
          


             SetProgress(15);
             SetProgress(15);
        }

        private void timer1_Tick(object sender, System.EventArgs e)
        {
            // Disabled first so the timer cannot tick again while LoadForms pumps messages through
            // DoEvents.
            timer1.Enabled = false;
            LoadForms();
            Close(); 
        }
    
        #region Windows Form Designer generated code

     

        /// <summary>
        /// Windows.Forms.Forms desteği için gerekli metot - bu metodun 
        /// içeriğini kod düzenleyici ile değiştirmeyin.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.PB = new System.Windows.Forms.ProgressBar();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.timer1 = new System.Windows.Forms.Timer();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // PB
            // 
            this.PB.Location = new System.Drawing.Point(21, 292);
            this.PB.Maximum = 15;
            this.PB.Name = "PB";
            this.PB.Size = new System.Drawing.Size(427, 12);
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.label1.ForeColor = System.Drawing.Color.Red;
            this.label1.Location = new System.Drawing.Point(89, 141);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(286, 24);
            this.label1.Text = "Version:1.0";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Arial", 48F, System.Drawing.FontStyle.Bold);
            this.label2.ForeColor = System.Drawing.Color.Red;
            this.label2.Location = new System.Drawing.Point(76, 44);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(319, 78);
            this.label2.Text = "E-PR-200";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Black;
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.PB);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Location = new System.Drawing.Point(81, 114);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(473, 357);
            // 
            // Splash
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.WindowText;
            this.ClientSize = new System.Drawing.Size(640, 529);
            this.ControlBox = false;
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Regular);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "Splash";
            this.Load += new System.EventHandler(this.Splash_Load);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.Splash_HelpRequested);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }


        #endregion


        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
