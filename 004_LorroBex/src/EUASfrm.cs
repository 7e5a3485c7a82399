/*
 * Edits the plant name, unit number, power text and nine slot-and-channel rows held in T_DRAVIDOR.
 * On load the form pairs and sets up the row controls, then copies the stored values into them.
 * The save button reads them back into T_DRAVIDOR and calls WriteSettings, while the close button
 * drops any edits.
 */
using System;
using System.Windows.Forms;
using ZalroVik;


namespace LorroBex
{
    public partial class EUASfrm : Form
    {
        public EUASfrm() { InitializeComponent(); }
        /// <summary>
        /// Slot pickers for the nine rows. Index i matches the labelled line from "Frekans" (0)
        /// down to "PFC REZERV" (8), and KTB_Y holds that row's channel field at the same index.
        /// </summary>
        private ZalroVik.KeyTextButton[] KTB_X;
        private ZalroVik.KeyTextButton[] KTB_Y;


        private void comSAVE_Click(object sender, EventArgs e)
        {
            T_DRAVIDOR.AYARLAR_SANTRALADI = textName.Text;
            T_DRAVIDOR.AYARLAR_UNITENO = textUnite.Text;
            // The unit number is kept twice: once as the field text and once as an int cut from
            // NumValue.
            T_DRAVIDOR.AYARLAR_UNo = (int)textUnite.NumValue;
            T_DRAVIDOR.AYARLAR_GUC = textKap.Text;
            for (int i = 0; i < 9; i++)
            {
                // Slots are saved 1-based. The first option ("AIN-1", index 0) is stored as 1, and
                // the last ("MODBUS", index 9) as 10. ShowDRAVIDORSettings subtracts the 1 again.
                T_DRAVIDOR.OlcSlot[i] = 1 + KTB_X[i].Value;
                T_DRAVIDOR.OlcCh[i] = (int)KTB_Y[i].NumValue;
            }
            // Only this call persists the values, and the form stays open after saving.
            T_DRAVIDOR.WriteSettings();
        }

        private void comCancel_Click(object sender, EventArgs e)
        {
            // Closes without writing, so values typed since the last save never reach T_DRAVIDOR.
            Close();
        }
               
        public void InitComponents()
        {
            // Odd-numbered designer buttons become slot pickers and even-numbered ones become
            // channel fields. Each pair sits side by side in the same row.
            KTB_X = new ZalroVik.KeyTextButton[9];
            KTB_Y = new ZalroVik.KeyTextButton[9];
            KTB_X[0] = keyTextButton1;
            KTB_Y[0] = keyTextButton2;
            KTB_X[1] = keyTextButton3;
            KTB_Y[1] = keyTextButton4;
            KTB_X[2] = keyTextButton5;
            KTB_Y[2] = keyTextButton6;
            KTB_X[3] = keyTextButton7;
            KTB_Y[3] = keyTextButton8;
            KTB_X[4] = keyTextButton9;
            KTB_Y[4] = keyTextButton10;
            KTB_X[5] = keyTextButton11;
            KTB_Y[5] = keyTextButton12;
            KTB_X[6] = keyTextButton13;
            KTB_Y[6] = keyTextButton14;
            KTB_X[7] = keyTextButton15;
            KTB_Y[7] = keyTextButton16;
            KTB_X[8] = keyTextButton17;
            KTB_Y[8] = keyTextButton18;

            for (int i = 0; i < 9; i++)
            {
                KTB_X[i].KType = 3;
                // Clearing first keeps the list at exactly ten entries if this runs again. That
                // keeps picker indices 0–9 matched to the 1–10 range ShowDRAVIDORSettings accepts.
                KTB_X[i].Options.Clear();
                KTB_X[i].Options.Add("AIN-1");
                KTB_X[i].Options.Add("AIN-2");
                KTB_X[i].Options.Add("AIN-3");
                KTB_X[i].Options.Add("AIN-4");
                KTB_X[i].Options.Add("DIN-1");
                KTB_X[i].Options.Add("DIN-2");
                KTB_X[i].Options.Add("DIN-3");
                KTB_X[i].Options.Add("DIN-4");
                KTB_X[i].Options.Add("MATH");
                KTB_X[i].Options.Add("MODBUS");
                KTB_Y[i].KType = 0;
                // Channels, like the unit number below, accept whole numbers from 1 to 16 with at
                // most two digits.
                KTB_Y[i].MinValue = 1;
                KTB_Y[i].MaxValue = 16;
                KTB_Y[i].MaxLen = 2;
                KTB_Y[i].DP = 0;
            }
            textUnite.KType = 0;
            textUnite.MinValue = 1;
            textUnite.MaxValue = 16;
            textUnite.MaxLen = 2;
            textUnite.DP = 0;
        }

        public void ShowDRAVIDORSettings()
        {
            textName.Text = T_DRAVIDOR.AYARLAR_SANTRALADI;
            // The name and power fields are set back to KType 1 with a 20-character limit,
            // replacing the designer's limit of 15.
            textName.KType = 1;
            textName.MaxLen = 20;
            textUnite.NumValue = T_DRAVIDOR.AYARLAR_UNo;
            textKap.Text = T_DRAVIDOR.AYARLAR_GUC;
            textKap.KType = 1;
            textKap.MaxLen = 20;

            for (int i = 0; i < 9; i++)
            {
                // A row whose stored slot is outside 1–10, such as 0 or 11, is skipped. Its picker
                // and channel keep their initial state.
                if (T_DRAVIDOR.OlcSlot[i] >= 1 & T_DRAVIDOR.OlcSlot[i] <= 10)
                {

                    KTB_X[i].Value = T_DRAVIDOR.OlcSlot[i] - 1;
                    KTB_Y[i].NumValue = T_DRAVIDOR.OlcCh[i];

                }
            }


        }

        private void EUASfrm_Load(object sender, EventArgs e)
        {
            // This must run before ShowDRAVIDORSettings. KTB_X and KTB_Y are null until then, and
            // the slot options must exist before an index is set.
            InitComponents();
            ShowDRAVIDORSettings();
        }
    }
}
