/*
 * Shows a modal grid of option buttons with the current option highlighted, and returns the index
 * of the tapped option. Each button's Tag holds its index, which Option_Click stores before
 * closing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ZalroVik
{
    /// <summary>
    /// The option list of a KeyTextButton: one large button per option; the chosen one closes
    /// the list.
    /// </summary>
    public class SELECTOPTION : Form
    {
        private int Selected;

        public SELECTOPTION(List<string> Options, int Current)
        {
            Selected = Current;
            // More than 8 options use two columns. The row count rounds up, so 11 options give 6
            // rows.
            int Columns = Options.Count > 8 ? 2 : 1;
            int RowCount = (Options.Count + Columns - 1) / Columns;
            TouchForm.Setup(this, TUtils.Lang("SEÇİM", "SELECT"), 20 + Columns * 290, 70 + RowCount * 50);
            AutoScroll = true;
            for (int i = 0; i < Options.Count; i++)
            {
                // Buttons are filled column by column: option i goes to column i / RowCount and
                // row i % RowCount, so with 6 rows option 7 sits in the second row of the right
                // column.
                Button B = TouchForm.AddButton(this, Options[i], 10 + (i / RowCount) * 290, 10 + (i % RowCount) * 50, 280, 45, Option_Click);
                B.Tag = i;
                if (i == Current) B.BackColor = Color.Cyan;
            }
            TouchForm.AddButton(this, TUtils.Lang("İPTAL", "CANCEL"), ClientSize.Width - 150, 15 + RowCount * 50, 140, 45, Cancel_Click);
        }

        private void Option_Click(object sender, EventArgs e)
        {
            Selected = (int)((Button)sender).Tag;
            Close();
        }

        private void Cancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Index of the chosen option, or Current when cancelled.
        /// </summary>
        public static int Select(List<string> Options, int Current)
        {
            using (SELECTOPTION F = new SELECTOPTION(Options, Current))
            {
                F.ShowDialog();
                // Selected starts as Current, so cancelling or closing the window returns Current
                // unchanged.
                return F.Selected;
            }
        }
    }
}
