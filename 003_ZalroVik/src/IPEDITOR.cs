/*
 * Edits an IPv4 address as four numeric fields. The constructor splits the given address into
 * them, OK marks the entry accepted, and Ask shows the window and rebuilds the address from the
 * fields only when it was accepted.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZalroVik
{
    /// <summary>
    /// Entry of an IPv4 address as four numbers from 0 to 255.
    /// </summary>
    public class IPEDITOR : Form
    {
        private KeyTextButton[] Parts = new KeyTextButton[4];
        private bool Accepted;

        public IPEDITOR(string IP)
        {
            TouchForm.Setup(this, TUtils.Lang("IP ADRESİ", "IP ADDRESS"), 450, 130);
            // A null address becomes empty and splits into one item, so all four fields start at
            // 0.
            string[] Items = (IP ?? "").Split('.');
            for (int i = 0; i < 4; i++)
            {
                int V;
                Parts[i] = new KeyTextButton();
                Parts[i].KType = KeyTextButton.TKeyType.KeyNumeric;
                Parts[i].MinValue = 0;
                // The keypad refuses values outside 0..255, and DP 0 rounds entries to whole
                // numbers.
                Parts[i].MaxValue = 255;
                Parts[i].DP = 0;
                Parts[i].MaxLen = 3;
                Parts[i].SetBounds(10 + i * 110, 15, 90, 40);
                Parts[i].NumValue = (Items.Length == 4 && int.TryParse(Items[i], out V) && V >= 0 && V <= 255) ? V : 0;
                Controls.Add(Parts[i]);
                if (i < 3)
                {
                    Label Dot = new Label();
                    Dot.Text = ".";
                    Dot.Font = TouchForm.KeyFont;
                    Dot.SetBounds(102 + i * 110, 25, 15, 30);
                    Controls.Add(Dot);
                }
            }
            TouchForm.AddButton(this, TUtils.Lang("İPTAL", "CANCEL"), 150, 75, 140, 45, Cancel_Click);
            TouchForm.AddButton(this, "OK", 300, 75, 140, 45, Ok_Click);
        }

        private void Ok_Click(object sender, EventArgs e)
        {
            Accepted = true;
            Close();
        }

        private void Cancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private string Address()
        {
            return Parts[0].NumValue + "." + Parts[1].NumValue + "." + Parts[2].NumValue + "." + Parts[3].NumValue;
        }

        /// <summary>
        /// The address entered, or IP when cancelled.
        /// </summary>
        public static string Ask(string IP)
        {
            using (IPEDITOR F = new IPEDITOR(IP))
            {
                F.ShowDialog();
                // Closing by Cancel or any other way leaves Accepted false, so IP comes back
                // unchanged.
                return F.Accepted ? F.Address() : IP;
            }
        }
    }
}
