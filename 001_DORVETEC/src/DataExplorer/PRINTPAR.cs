/*
 * Edits eight numbered print parameter sets held in TDevMan.GeneralParam.PrintParams. Each set has
 * a header and twelve print areas, shown as grid rows of name, type and default value. The
 * constructor fills the set selector, translates the labels, rebuilds the type list and then loads
 * the selected set. Choosing another set in cmbParams reloads the grid from the stored values, so
 * edits not yet saved are replaced. SAVE copies the grid back into the selected set and writes the
 * whole general parameter object to file.
 */
using System;
using System.Windows.Forms;
using DORVETEC;

namespace DataExplorer
{
    public partial class PRINTPAR : Form
    {
        public PRINTPAR()
        {
            InitializeComponent();
            LoadOptions();
            LoadLanguage();
            // Runs after LoadLanguage so the Type cells hold objects from the rebuilt item list.
            // The load fired when LoadOptions set the first index used the designer's items.
            LoadValues();
        }

        private void LoadLanguage()
        {
            Text = TUtils.Lang("YAZDIRMA BİLGİLERİ", "PRINTING INFORMATION");
            lblParameters.Text = TUtils.Lang("Yazdırma Parametreleri", "Printing Parameters");
            lblHeader.Text = TUtils.Lang("Başlık", "Header");

            GPrint.Columns["colName"].HeaderText = TUtils.Lang("Adı", "Name");
            GPrint.Columns["colType"].HeaderText = TUtils.Lang("Tipi", "Type");

            DataGridViewComboBoxColumn col = (DataGridViewComboBoxColumn)GPrint.Columns["colType"];

            GPrint.Columns["colDefault"].HeaderText = TUtils.Lang("Varsayılan", "Default");

            // Each item's position is the TPrintAreaType value it stands for. LoadValues indexes
            // this list with the area type, and SaveValues turns the chosen text back into a type
            // with IndexOf.
            col.Items.Clear();
            col.Items.Add(TUtils.Lang("Boş", "Not Used"));
            col.Items.Add(TUtils.Lang("Tarih ve Saat", "Date and Time"));
            col.Items.Add(TUtils.Lang("Grup Adı", "Group Name"));
            col.Items.Add(TUtils.Lang("İşlem Adı", "Batch Name"));
            col.Items.Add(TUtils.Lang("İşlem Başlama", "Batch Start"));
            col.Items.Add(TUtils.Lang("İşlem Bitiş", "Batch End"));
            col.Items.Add(TUtils.Lang("İşlem Seri No", "Batch Serial No"));
            col.Items.Add(TUtils.Lang("İşlem Parti No", "Batch Part No"));
            col.Items.Add(TUtils.Lang("Operatör Adı", "Operator Name"));
            col.Items.Add(TUtils.Lang("Standart Text", "Standard Text"));  

            comSave.Text = TUtils.Lang("KAYDET", "SAVE");
            comClose.Text = TUtils.Lang("KAPAT", "CLOSE");

        }

        private void LoadOptions()
        {
            cmbParams.Items.Clear();

            for (int i = 0; i < 8; i++)
            {
                cmbParams.Items.Add(TUtils.Lang("YAZDIRMA PARAMETRELERİ-", "PRINTING PARAMETERS-") + (i + 1).ToString());
            }

            // Selecting the first set raises SelectedIndexChanged, which already calls LoadValues.
            cmbParams.SelectedIndex = 0;
        }

        private void PRINTPAR_Load(object sender, EventArgs e)
        {
        }

        private void button2_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            SaveValues();
            // Only the set selected in cmbParams is copied from the grid before the file is
            // written.
            DORVETEC.TDevMan.GeneralParam.WriteToFile<DORVETEC.TGeneralParam>();
        }

        private void LoadValues()
        {
            int No = cmbParams.SelectedIndex;
            DORVETEC.TPrintParam param = DORVETEC.TDevMan.GeneralParam.PrintParams[No];
            // Twelve rows, one per print area, so param.Areas must hold at least twelve entries.
            GPrint.RowCount = 12;

            textHeader.Text = param.Header;

            for (int i = 0; i < 12; i++)
            {
                TPrintArea area = (TPrintArea)param.Areas[i];
                DataGridViewComboBoxColumn col = (DataGridViewComboBoxColumn)GPrint.Columns["colType"];
                GPrint.Rows[i].Cells["colNo"].Value = (i + 1).ToString();
                GPrint.Rows[i].Cells["colName"].Value = area.Name;
                // For example, an area of type 3 shows Items[3], the Batch Name entry in the
                // current language.
                GPrint.Rows[i].Cells["colType"].Value = col.Items[(int)area.Type];
                GPrint.Rows[i].Cells["colDefault"].Value = area.Default;
            }
        }

        private void SaveValues()
        {
            int No = cmbParams.SelectedIndex;
            DORVETEC.TPrintParam param = DORVETEC.TDevMan.GeneralParam.PrintParams[No];
            param.Header = textHeader.Text;
            GPrint.RowCount = 12;

            for (int i = 0; i < 12; i++)
            {
                TPrintArea area = (TPrintArea)param.Areas[i];
                DataGridViewComboBoxColumn col = (DataGridViewComboBoxColumn)GPrint.Columns["colType"];
                area.Name = GPrint.Rows[i].Cells["colName"].Value.ToString();
                // Maps the chosen text back to its list position, the reverse of the lookup in
                // LoadValues.
                area.Type = (TPrintAreaType)col.Items.IndexOf(GPrint.Rows[i].Cells["colType"].Value.ToString());
                area.Default = GPrint.Rows[i].Cells["colDefault"].Value.ToString();
            }
        }

        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadValues();
        }

        private void lblParameters_Click(object sender, EventArgs e)
        {

        }
    }
}
