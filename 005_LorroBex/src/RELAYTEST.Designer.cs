using System;
using System.Windows.Forms;
using ZalroVik;

namespace LorroBex
{
    public partial class RELAYTEST
    {
        public static int Slot;
        public Label[] Labels;
        public Button[] Buttons;

        public static void MakeTest(int S)
        {
            TDevMan.Param.Slot[S].OnTest = true;
            TDevMan.Param.Slot[S].TestValue = 0;
            Slot = S;
            RELAYTEST Frm = null;
            ZalroVik.TUtils.CheckForm<RELAYTEST>(ref Frm);
            Frm.ShowDialog();
            TDevMan.Param.Slot[S].OnTest = false;
        }

        int CC()
        {
            switch (TDevMan.Param.Slot[Slot].Type)
            {
                case TSlotType.cDOUT: return 16;
                case TSlotType.cRELAY: return 6;
                case TSlotType.cINOUT: return 8;
                default: return 6;
            }
        }

        private void LoadLanguage()
        {
            this.Text = TDevMan.Param.Slot[Slot].SlotLongTypeString().ToUpper() + " TEST";
            for (int I = 0; I < CC(); I++)
            {
                Labels[I].Text = TUtils.Lang("Çıkış " + (I + 1).ToString(), "Out " + (I + 1).ToString());
                Labels[I].Visible = true;
                Buttons[I].Visible = true;
            }

            for (int I = CC(); I < 16; I++)
            {
                Labels[I].Visible = false;
                Buttons[I].Visible = false;
            }
            comClose.Text = TUtils.Lang("KAPAT", "CLOSE");
        }

        public RELAYTEST()
        {
            InitializeComponent();
            Labels = new Label[16];
            Labels[0] = lblRelay1;
            Labels[1] = lblRelay2;
            Labels[2] = lblRelay3;
            Labels[3] = lblRelay4;
            Labels[4] = lblRelay5;
            Labels[5] = lblRelay6;
            Labels[6] = lblRelay7;
            Labels[7] = lblRelay8;
            Labels[8] = lblRelay9;
            Labels[9] = lblRelay10;
            Labels[10] = lblRelay11;
            Labels[11] = lblRelay12;
            Labels[12] = lblRelay13;
            Labels[13] = lblRelay14;
            Labels[14] = lblRelay15;
            Labels[15] = lblRelay16;

            Buttons = new Button[16];
            Buttons[0] = comRelay1;
            Buttons[1] = comRelay2;
            Buttons[2] = comRelay3;
            Buttons[3] = comRelay4;
            Buttons[4] = comRelay5;
            Buttons[5] = comRelay6;
            Buttons[6] = comRelay7;
            Buttons[7] = comRelay8;
            Buttons[8] = comRelay9;
            Buttons[9] = comRelay10;
            Buttons[10] = comRelay11;
            Buttons[11] = comRelay12;
            Buttons[12] = comRelay13;
            Buttons[13] = comRelay14;
            Buttons[14] = comRelay15;
            Buttons[15] = comRelay16;


            LoadLanguage();
            Nav = new TFormNavigator();

            Nav.Init();
            Nav.SetMainForm(this);
        }
        

        private void com0DEG_Click(object sender, EventArgs e)
        {
        }

        private void comRelay1_Click(object sender, EventArgs e)
        {
            short V1 = TDevMan.Param.Slot[Slot].TestValue;
            Button B1 = (Button)sender;

            int T = Convert.ToInt32(B1.Tag);

            if (B1.Text == "ON")
            {
                B1.Text = "OFF";
            }
            else
            {
                B1.Text = "ON";
            }
            
            int T1 = 0;

            for (int I = 0; I<CC(); I++)
            {
                if (Buttons[I].Text == "ON")
                    T1 += (int)Math.Pow(2, I);
            }
                
            TDevMan.Param.Slot[Slot].TestValue = (short)T1;

        }

        private void comClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }



    }
}
