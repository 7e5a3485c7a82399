/*
 * Modal dialog for choosing a source group and one of its channels, with the result written into a
 * shared ESource. SelectSource fills the static group list and current source before the form is
 * built. The constructor uses them to preselect the current choice. Each change in the group list
 * reloads the channel list. Select writes the choice into the source; Cancel closes and leaves it
 * as it was.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing;

namespace ZalroVik
{
    public class SOURCESELECT : Form
    {
        System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Static so that SelectSource can set the current source, group list and channel buffer
        /// before the constructor reads them.
        /// </summary>
        private static ESource PS;
        private static List<TSourceGroup> SG;
        private static List<string> Channels;
        private TFormNavigator Nav;
        
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.listSource = new System.Windows.Forms.ListBox();
            this.lblSource = new System.Windows.Forms.Label();
            this.listChannel = new System.Windows.Forms.ListBox();
            this.lblChannel = new System.Windows.Forms.Label();
            this.comCancel = new System.Windows.Forms.Button();
            this.comSelect = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // listSource
            // 
            this.listSource.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.listSource.Location = new System.Drawing.Point(3, 24);
            this.listSource.Name = "listSource";
            this.listSource.Size = new System.Drawing.Size(349, 418);
            this.listSource.TabIndex = 0;
            this.listSource.SelectedIndexChanged += new System.EventHandler(this.listSource_SelectedIndexChanged);
            // 
            // lblSource
            // 
            this.lblSource.Location = new System.Drawing.Point(3, 2);
            this.lblSource.Name = "lblSource";
            this.lblSource.Size = new System.Drawing.Size(215, 20);
            this.lblSource.Text = "Source Group";
            // 
            // listChannel
            // 
            this.listChannel.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.listChannel.Location = new System.Drawing.Point(354, 24);
            this.listChannel.Name = "listChannel";
            this.listChannel.Size = new System.Drawing.Size(266, 366);
            this.listChannel.TabIndex = 2;
            // 
            // lblChannel
            // 
            this.lblChannel.Location = new System.Drawing.Point(354, 2);
            this.lblChannel.Name = "lblChannel";
            this.lblChannel.Size = new System.Drawing.Size(266, 20);
            this.lblChannel.Text = "Channel  Names";
            // 
            // comCancel
            // 
            this.comCancel.Location = new System.Drawing.Point(515, 407);
            this.comCancel.Name = "comCancel";
            this.comCancel.Size = new System.Drawing.Size(99, 30);
            this.comCancel.TabIndex = 20;
            this.comCancel.Text = "CANCEL";
            this.comCancel.Click += new System.EventHandler(this.comCancel_Click_1);
            // 
            // comSelect
            // 
            this.comSelect.Location = new System.Drawing.Point(400, 407);
            this.comSelect.Name = "comSelect";
            this.comSelect.Size = new System.Drawing.Size(100, 30);
            this.comSelect.TabIndex = 19;
            this.comSelect.Text = "SELECT";
            this.comSelect.Click += new System.EventHandler(this.comSelect_Click);
            // 
            // SOURCESELECT
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(638, 455);
            this.ControlBox = false;
            this.Controls.Add(this.comCancel);
            this.Controls.Add(this.comSelect);
            this.Controls.Add(this.lblChannel);
            this.Controls.Add(this.listChannel);
            this.Controls.Add(this.lblSource);
            this.Controls.Add(this.listSource);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SOURCESELECT";
            this.Text = "SOURCE SELECTION";
            this.TopMost = true;
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.ListBox listSource;
        private System.Windows.Forms.Label lblSource;
        private System.Windows.Forms.ListBox listChannel;
        private System.Windows.Forms.Label lblChannel;
        private System.Windows.Forms.Button comCancel;
        private System.Windows.Forms.Button comSelect;

        public SOURCESELECT()
        {
            InitializeComponent();
            LoadLanguage();
            // Row 0 of listSource is the EMPTY entry, so list row n maps to SG[n-1].
            LoadSourceGroup();

            if (TSourceManager.IsSourceExists(PS))
            {
                // Setting SelectedIndex raises SelectedIndexChanged, which already reloads the
                // channels; the explicit reload and the CNo assignment then restore the stored
                // channel over the default row 0.
                listSource.SelectedIndex = TSourceManager.FindIndex(SG, PS);
                LoadChannels();
                listChannel.SelectedIndex = PS.CNo;
            }
            else
            {
                listSource.SelectedIndex = 0;
            }

            Nav = new TFormNavigator();
            Nav.Init();
            Nav.SetMainForm(this);
        }
        
        private void LoadSourceGroup()                
        {
            listSource.Items.Add(TUtils.Lang("BOŞ", "EMPTY"));
            for (int i = 0; i < SG.Count; i++)
            {
                listSource.Items.Add(SG[i].GroupName);
            }            
        }

        private void LoadChannels()
        {
            // Subtracts the EMPTY row: row 3 gives SG[2], and row 0 gives -1, which leaves the
            // channel list empty with no selection.
            int iSource = listSource.SelectedIndex-1;
            listChannel.Items.Clear();
            if (iSource >= 0)
            {
                TSourceManager.ChannelList(Channels, SG[iSource].Slot, SG[iSource].Type);
                for (int i = 0; i < Channels.Count; i++)
                {
                    listChannel.Items.Add(Channels[i]);
                }
                listChannel.SelectedIndex = 0;
            }
        }
      
        public static void SelectSource(ESource S, TDAType DA, TIOType IO, TRecordStatus Rec)
        {
            SG = new List<TSourceGroup>();
            Channels = new List<string>();
            PS = S; 
            TSourceManager.SourceGroupList(SG, DA, IO, Rec, false);
            SOURCESELECT F=null;
            // The statics must already be filled here, because the constructor reads them.
            TUtils.CheckForm<SOURCESELECT>(ref F);
            F.ShowDialog();
            S = PS;
        }
        
        private void LoadLanguage()
        {
            Text = TUtils.Lang("KAYNAK SEÇİMİ", "SOURCE SELECTION");
            lblSource.Text = TUtils.Lang("Kaynak Grupları", "Source Groups");
            lblChannel.Text = TUtils.Lang("Kanallar", "Channels");
            comSelect.Text = TUtils.Lang("SEÇ", "SELECT");
            comCancel.Text = TUtils.Lang("İPTAL", "CANCEL");                      
        }




        private void comCancel_Click(object sender, EventArgs e)
        {
            
        }


        private void comSave_Click(object sender, EventArgs e)
        {

        }

        private void comCancel_Click_1(object sender, EventArgs e)
        {
            Close();
        }

        private void comSelect_Click(object sender, EventArgs e)
        {           
            
            // No channel is selected only when EMPTY is chosen, since LoadChannels otherwise
            // selects row 0; that case marks the source as unset with -1 and leaves Type
            // unchanged.
            if ( listChannel.SelectedIndex >= 0 )
            {
                PS.SNo = SG[listSource.SelectedIndex-1].Slot;
                PS.CNo = listChannel.SelectedIndex;
                PS.Type = SG[listSource.SelectedIndex - 1].Type;
            }
            else
            {
                PS.SNo = -1;
                PS.CNo = -1;
            }
            Close();
        }

        private void listSource_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadChannels();
        }
    }
}
