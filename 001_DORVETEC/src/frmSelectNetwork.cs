using System;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Windows.Forms;

namespace DORVETEC
{
    /// <summary>
    /// The computer's network adapters: their list, whether an address belongs to a working one,
    /// and a window to choose one.
    /// </summary>
    public class frmSelectNetwork : Form
    {
        private ListBox listAdapters;
        private List<AdapterStatus> Adapters;

        public frmSelectNetwork()
        {
            Text = TUtils.Lang("ADAPTÖR SEÇ", "SELECT ADAPTER");
            ClientSize = new System.Drawing.Size(420, 300);
            StartPosition = FormStartPosition.CenterParent;
            listAdapters = new ListBox();
            listAdapters.SetBounds(10, 10, 400, 240);
            Controls.Add(listAdapters);
            Button comOk = new Button();
            comOk.Text = TUtils.Lang("Seç", "Select");
            comOk.SetBounds(310, 260, 100, 30);
            comOk.DialogResult = DialogResult.OK;
            Controls.Add(comOk);
            AcceptButton = comOk;
            Adapters = getAdapters();
            foreach (AdapterStatus A in Adapters)
                listAdapters.Items.Add(A.ip + "  " + A.name + "  " + A.status);
        }

        /// <summary>
        /// Every adapter with an IPv4 address, and that address.
        /// </summary>
        public static List<AdapterStatus> getAdapters()
        {
            List<AdapterStatus> List = new List<AdapterStatus>();
            foreach (NetworkInterface N in NetworkInterface.GetAllNetworkInterfaces())
            {
                foreach (UnicastIPAddressInformation A in N.GetIPProperties().UnicastAddresses)
                {
                    if (A.Address.AddressFamily != AddressFamily.InterNetwork) continue;
                    AdapterStatus S = new AdapterStatus();
                    S.name = N.Name;
                    S.ip = A.Address.ToString();
                    S.status = N.OperationalStatus;
                    List.Add(S);
                }
            }
            return List;
        }

        /// <summary>
        /// True when IP is the address of a working adapter of the list.
        /// </summary>
        public static bool checkIP(string IP, List<AdapterStatus> Adapters)
        {
            foreach (AdapterStatus A in Adapters)
                if (A.ip == IP && A.status != OperationalStatus.Down)
                    return true;
            return false;
        }

        public static bool checkIP(string IP)
        {
            return checkIP(IP, getAdapters());
        }

        /// <summary>
        /// Lets the user choose an adapter; IP becomes its address.
        /// </summary>
        public static bool SelectAdaptor(ref string IP)
        {
            using (frmSelectNetwork F = new frmSelectNetwork())
            {
                if (F.ShowDialog() != DialogResult.OK || F.listAdapters.SelectedIndex < 0)
                    return false;
                IP = F.Adapters[F.listAdapters.SelectedIndex].ip;
                return true;
            }
        }
    }
}
