using System;
using System.Windows.Forms;
using ZalroVik;

namespace LorroBex
{
    /// <summary>
    /// Choice of a batch of the shown group, newest first: the trend view then shows only that
    /// batch (TLineGraph batch mode); ALL shows every point again.
    /// </summary>
    public class OpenBatch : Form
    {
        private ListBox listBatches;
        private TBatch[] Batches = new TBatch[0];

        public OpenBatch()
        {
            TouchForm.Setup(this, TUtils.Lang("BATCH AÇ", "OPEN BATCH"), 600, 400);
            listBatches = new ListBox();
            listBatches.Font = TouchForm.KeyFont;
            listBatches.SetBounds(10, 10, 580, 320);
            Controls.Add(listBatches);
            TouchForm.AddButton(this, TUtils.Lang("TÜMÜ", "ALL"), 10, 340, 140, 50, All_Click);
            TouchForm.AddButton(this, TUtils.Lang("İPTAL", "CANCEL"), 300, 340, 140, 50, Cancel_Click);
            TouchForm.AddButton(this, TUtils.Lang("AÇ", "OPEN"), 450, 340, 140, 50, Open_Click);
            // The list reloads each time the form becomes visible, so a form shown again lists the
            // batches as they are at that moment.
            VisibleChanged += new EventHandler(Load_Batches);
        }

        private void Load_Batches(object sender, EventArgs e)
        {
            // Hiding the form also raises VisibleChanged, but only showing it reloads the list. A
            // group without a batch file keeps the previous list.
            if (!Visible || TScreen.Group >= TBatchMan.Files.Length) return;
            TGenericFile<TBatch> F = TBatchMan.Files[TScreen.Group];
            // At most 100 records are read.
            Batches = new TBatch[Math.Min(F.Count(), 100)];
            for (int i = 0; i < Batches.Length; i++) Batches[i] = new TBatch();
            F.Read(Batches, 0, Batches.Length, true);
            listBatches.Items.Clear();
            foreach (TBatch B in Batches)
                listBatches.Items.Add(B.ToString().Replace(";", "  "));
        }

        private void Open_Click(object sender, EventArgs e)
        {
            if (listBatches.SelectedIndex < 0) return;
            // The list index matches Batches because the list was filled from that array in the
            // same order.
            TLineGraph.CBatch = Batches[listBatches.SelectedIndex];
            TLineGraph.BatchMode = true;
            Close();
        }

        private void All_Click(object sender, EventArgs e)
        {
            // ALL resets only the mode; CBatch keeps its last value.
            TLineGraph.BatchMode = false;
            Close();
        }

        private void Cancel_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
