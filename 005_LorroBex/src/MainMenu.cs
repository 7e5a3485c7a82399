using System;
using System.Windows.Forms;
using ZalroVik;

namespace LorroBex
{
    /// <summary>
    /// The device menu: one button per settings screen. A screen whose operation needs a right
    /// asks for a password first (TSecurity.AskPassword); the administrator has every right.
    /// </summary>
    public class MainMenu : Form
    {
        public static OpenBatch OP;
        public static ADDBATCHFORM AB;
        public static PROFILECFG PROFILE;

        public MainMenu()
        {
            TouchForm.Setup(this, TUtils.Lang("ANA MENÜ", "MAIN MENU"), 638, 455);
            Item(0, TUtils.Lang("KANALLAR", "CHANNELS"), TOperations.opChannel, delegate
            {
                using (CHANNEL F = new CHANNEL()) { F.Init(); F.ShowDialog(); }
            });
            Item(1, "PID", TOperations.opChannel, delegate
            {
                using (V F = new V()) { F.Init(); F.ShowDialog(); }
            });
            Item(2, TUtils.Lang("ZAMAN KAYNAKLARI", "REAL TIME SOURCES"), TOperations.opChannel, delegate
            {
                using (REALTIME F = new REALTIME()) { F.Init(); F.ShowDialog(); }
            });
            Item(3, TUtils.Lang("PROFİL PROGRAMI", "PROFILE PROGRAM"), TOperations.opChannel, delegate
            {
                using (PROFILEPROGRAM F = new PROFILEPROGRAM()) { F.Init(); F.ShowDialog(); }
            });
            Item(4, TUtils.Lang("ARŞİV", "ARCHIVE"), TOperations.opArchiveConf, delegate
            {
                using (ARCHIVE F = new ARCHIVE()) { F.ShowDialog(); }
            });
            Item(5, TUtils.Lang("GÜVENLİK", "SECURITY"), TOperations.opDevice, delegate
            {
                using (Security F = new Security()) { F.ShowDialog(); }
            });
            Item(6, "E-MAIL", TOperations.opDevice, delegate
            {
                using (frmEMail F = new frmEMail()) { F.Init(); F.ShowDialog(); }
            });
            Item(7, TUtils.Lang("KABLOSUZ AĞ", "WIRELESS NETWORK"), TOperations.opDevice, delegate
            {
                using (frmWifi F = new frmWifi()) { F.ShowDialog(); }
            });
            Item(8, TUtils.Lang("KABLOSUZ BAĞLAN", "WIRELESS CONNECT"), TOperations.opDevice, delegate
            {
                frmWifiConnect.ConnectWifiNetwork();
            });
            Item(9, TUtils.Lang("ZAMAN DİLİMİ", "TIME ZONE"), TOperations.opDevice, delegate
            {
                using (TIMEZONE F = new TIMEZONE()) { F.ShowDialog(); }
            });
            Item(10, TUtils.Lang("RÖLE TESTİ", "RELAY TEST"), TOperations.opCalibration, delegate
            {
                // Finds the first slot whose card has outputs (relay, digital out, input/output or
                // analog out); that slot index goes to the relay test.
                int S = Array.FindIndex(TDevMan.Param.Slot, x => x.Type == TSlotType.cRELAY || x.Type == TSlotType.cDOUT
                    || x.Type == TSlotType.cINOUT || x.Type == TSlotType.cAOUT);
                if (S < 0)
                    TUtils.Message(TUtils.Lang("Röle kartı yok", "No relay card"));
                else
                    RELAYTEST.MakeTest(S);
            });
            Item(11, TUtils.Lang("HABERLEŞME", "DIAGNOSTICS"), TOperations.opDevice, delegate
            {
                using (frmDiag F = new frmDiag()) { F.ShowDialog(); }
            });
            Item(12, "EÜAŞ", TOperations.opDevice, delegate
            {
                using (EUASfrm F = new EUASfrm()) { F.ShowDialog(); }
            });
            TouchForm.AddButton(this, TUtils.Lang("KAPAT", "CLOSE"), 478, 400, 150, 45, delegate { Close(); });
        }

        /// <summary>
        /// Places the button on a three-column grid. It opens the screen only when Allowed(O)
        /// passes.
        /// </summary>
        private void Item(int No, string Text, TOperations O, EventHandler Open)
        {
            // Button No goes to column No % 3 and row No / 3: item 10 is at column 1, row 3, that
            // is (220, 235).
            TouchForm.AddButton(this, Text, 10 + (No % 3) * 210, 10 + (No / 3) * 75, 200, 65, delegate(object s, EventArgs e)
            {
                if (Allowed(O))
                {
                    Open(s, e);
                    // The parameters are written to file after every screen closes, even when
                    // nothing was changed.
                    TDevMan.Param.WriteToFile();
                }
            });
        }

        /// <summary>
        /// Asks for a password and tells whether the user who logged in has the right O.
        /// </summary>
        public static bool Allowed(TOperations O)
        {
            // The password is asked every time, even when a user is already logged in.
            if (!TDevMan.Param.Security.AskPassword(Security.CurrentUser, O))
                return false;
            // User 0 passes every right without checking an access table.
            if (Security.CurrentUser == 0 || TDevMan.Param.Security.User[Security.CurrentUser].GetAccess(O) == 1)
                return true;
            TUtils.Message(TUtils.Lang("Bu işlem için yetkiniz yok", "You have no right for this operation"));
            return false;
        }
    }
}
