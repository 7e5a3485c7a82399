using System;
using System.Windows.Forms;
using ZalroVik;

namespace LorroBex
{
    /// <summary>
    /// Start of a batch on a display group: operator, batch name, part and serial number are
    /// entered, and the batch is added to the group's batch log as running.
    /// </summary>
    public class ADDBATCHFORM : Form
    {
        private KeyTextButton textOperator, textBatchName, textPartNo, textSerialNo;
        private int Group;
        private int Started;
        private TBatch Batch;

        public ADDBATCHFORM()
        {
            TouchForm.Setup(this, TUtils.Lang("BATCH BAŞLAT", "START BATCH"), 480, 270);
            textOperator = Field(TUtils.Lang("Operatör", "Operator"), 0);
            textBatchName = Field(TUtils.Lang("Batch Adı", "Batch Name"), 1);
            textPartNo = Field(TUtils.Lang("Parça No", "Part No"), 2);
            textSerialNo = Field(TUtils.Lang("Seri No", "Serial No"), 3);
            TouchForm.AddButton(this, TUtils.Lang("İPTAL", "CANCEL"), 170, 210, 140, 50, Cancel_Click);
            TouchForm.AddButton(this, TUtils.Lang("BAŞLAT", "START"), 320, 210, 140, 50, Start_Click);
        }

        private KeyTextButton Field(string Caption, int Row)
        {
            Label L = new Label();
            L.Text = Caption;
            L.SetBounds(10, 15 + Row * 48, 140, 28);
            KeyTextButton K = new KeyTextButton();
            K.KType = KeyTextButton.TKeyType.KeyAlpha;
            K.MaxLen = 19;
            K.SetBounds(160, 10 + Row * 48, 300, 38);
            Controls.Add(L);
            Controls.Add(K);
            return K;
        }

        private void Start_Click(object sender, EventArgs e)
        {
            Batch.Operator = textOperator.Text;
            Batch.BatchName = textBatchName.Text;
            Batch.PartNo = textPartNo.Text;
            Batch.SerialNo = textSerialNo.Text;
            Batch.State = TBatchStates.Running;
            Batch.Date = DateTime.Now.ToOADate();
            TBatchMan.Files[Group].Add(ref Batch);
            Batch.No = TBatchMan.Files[Group].RNo;
            Batch.Valid = 1;
            Started = Batch.No;
            Close();
        }

        private void Cancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Asks for the batch details and starts the batch on group Group. Returns the batch's
        /// record number, or -1 when cancelled; B then holds the started batch.
        /// </summary>
        public static int StartBatch(int Group, ref TBatch B)
        {
            ZalroVik.TUtils.CheckForm<ADDBATCHFORM>(ref MainMenu.AB);
            ADDBATCHFORM F = MainMenu.AB;
            F.Group = Group;
            F.Batch = B;
            F.Started = -1;
            F.textOperator.Text = Security.CurrentUserName();
            F.ShowDialog();
            return F.Started;
        }
    }
}
