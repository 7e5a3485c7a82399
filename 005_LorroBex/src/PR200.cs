using System;
using System.Threading;
using OpenNETCF.Net;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing;

#pragma warning disable 114
namespace LorroBex
{
    public class ECalibrationStructEx
    {
        public string CalName;
        public int RegStartAddress;
        public int ADKanal;
        public Int16 Gain;
        public ECalibrationStructEx()
        { }

        public ECalibrationStructEx(string CN,int RSA,int AK, Int16 G)
        {
            CalName = CN;
            RegStartAddress = RSA;
            ADKanal = AK;
            Gain = G;
        }
        
        /// <summary>
        /// Returns the start address plus offset C, for example 100 + 3 = 103. The result is cast
        /// to Int16, so sums above 32767 wrap in an unchecked build.
        /// </summary>
        public Int16 RegAdres(int C)
        {
            return (Int16)(RegStartAddress+C);
        }
    }

    public class TTCPModbusMaster
    {
        public int timeout { set { _timeout = value; } get { return _timeout; } }
        public bool connected { set { _connected = value; } get { return _connected; } }

        public string IP { set { _ipaddress = value; } get { return _ipaddress; } }

        private bool _connected;
        private string _ipaddress;
        public AutoResetEvent recieved;
        public AutoResetEvent sent;
        public AutoResetEvent connectioncompleted;
        public bool DataSent;
        public bool DataRecieved;
        public int ByteRead = 0;

        private int _timeout = 500;


        public TTCPModbusMaster()
        {
            recieved = new AutoResetEvent(false);
            sent = new AutoResetEvent(false);
            connectioncompleted = new AutoResetEvent(false);
        }
        public byte[] tcpSynClBuffer = new byte[1024];
        Socket tcpSynCl;
        IPEndPoint EndPoint;
        AsyncCallback CallBack;
        List<byte> WriteData = new List<byte>();


        public bool Connect(string I, int T)
        {
            // Sokette bağlan.
            try
            {
                // The existing socket is reused only when the IP and timeout are unchanged.
                // Otherwise a new socket is built for port 502, the Modbus TCP port.
                if (tcpSynCl == null || IP != I || timeout != T)
                {
                    IP = I;
                    timeout = T;
                    EndPoint = new IPEndPoint(IPAddress.Parse(_ipaddress), 502);
                    CallBack = OnConnect;
                    tcpSynCl = new Socket(IPAddress.Parse(_ipaddress).AddressFamily, SocketType.Stream, ProtocolType.Tcp);
                }
                // Bağlantıyı başlat BeginConnect kullanılıyor.
                tcpSynCl.BeginConnect(EndPoint, CallBack, tcpSynCl);
                return true;
            }
            catch (Exception)
            {
                Disconnect();
                return false;
            }
        }

        private bool Disconnect()
        {
            // Sokette bağlantıyı kes.
            if (tcpSynCl != null)
            {
                if (tcpSynCl.Connected)
                {
                    tcpSynCl.Close();
                }
                // A null socket makes the next Connect build a new one.
                tcpSynCl = null;
                _connected = false;
            }
            return true;
        }

        private void OnConnect(IAsyncResult result)
        {
            // IsCompleted is already true inside the callback. The real outcome is decided by
            // whether EndConnect throws.
            connected = result.IsCompleted;
            try
            {
                Socket client = (Socket)result.AsyncState;
                client.EndConnect(result);
            }
            catch (Exception)
            {
                connected = false;
            }
            // Signal only after the flag is final, so the waiting thread reads the settled value.
            connectioncompleted.Set();
        }

        private void OnSend(IAsyncResult result)
        {
            DataSent = result.IsCompleted;
            try
            {
                Socket client = (Socket)result.AsyncState;
                client.EndSend(result);
            }
            catch (Exception)
            {
                DataSent = false;
            }
            sent.Set();
        }


        private void OnReceive(IAsyncResult result)
        {
            DataRecieved = result.IsCompleted;
            try
            {
                Socket client = (Socket)result.AsyncState;
                ByteRead = client.EndReceive(result);
            }
            catch (Exception)
            {
                DataRecieved = false;
            }
            recieved.Set();
        }

        public bool SendMessage(ref ZalroVik.TModbusMessage M)
        {
            // Result starts as invalid, so the loop runs at least once. A TRY_COUNT of zero
            // returns false without sending anything.
            M.Result = ZalroVik.TModbusResult.mbrInvalidResponse;
            int Tries = 0;
            while ((M.Result != ZalroVik.TModbusResult.mbrNoError) && (Tries < M.TRY_COUNT))
            {
                Tries++;
                try
                {
                    // A change of IP or EstimatedResponseTime also forces a reconnect, because
                    // Connect builds a new socket on either change.
                    if (!connected || tcpSynCl == null || !tcpSynCl.Connected || IP != M.IP || timeout != M.EstimatedResponseTime)
                    {
                        // Reset before starting, so a signal left over from an earlier attempt
                        // cannot release the wait early.
                        connectioncompleted.Reset();
                        if (Connect(M.IP, M.EstimatedResponseTime))
                        {
                            // The wait happens only when BeginConnect was started. If Connect
                            // failed, it already cleared connected.
                            connectioncompleted.WaitOne();
                        }
                    }
                    if (connected)
                    {
                        // Clear the flags and the count, so values from the previous try cannot
                        // pass as this try's result.
                        DataRecieved = false;
                        DataSent = false;
                        sent.Reset();
                        ByteRead = 0;
                        tcpSynCl.BeginSend(M.Sent.ToArray(), 0, M.Sent.Count, SocketFlags.None, new AsyncCallback(OnSend), tcpSynCl);
                        sent.WaitOne();
                        if (DataSent)
                        {
                            recieved.Reset();
                            tcpSynCl.BeginReceive(tcpSynClBuffer, 0, tcpSynClBuffer.Length, SocketFlags.None, new AsyncCallback(OnReceive), tcpSynCl);
                            recieved.WaitOne();
                            if (DataRecieved)
                            {
                                // Modbus TCP replies start with a 7-byte MBAP header, then the
                                // function code and a byte count, so a register read for W
                                // registers comes back as 2*W + 9 bytes. Request bytes 10 and 11
                                // hold W, high byte first. For example, bytes 0x00 0x0A give W =
                                // 10, so a 29-byte reply is expected. Any other length, including
                                // a reply split across two reads, counts as a failed try.
                                int W = M.Sent[10] * 256 + M.Sent[11];
                                // The 1024-byte buffer limits a matching reply to W of at most
                                // 507.
                                if (ByteRead == (W * 2) + 9)
                                {
                                    M.Recieved.Clear();
                                    for (int J = 0; J < ByteRead; J++)
                                    {
                                        M.Recieved.Add(tcpSynClBuffer[J]);
                                    }
                                    M.Result = ZalroVik.TModbusResult.mbrNoError;
                                    break;
                                }
                            }
                        }
                    }
                    // This line is reached only when the try failed, because success leaves the
                    // loop early. Dropping the socket makes the next try reconnect from scratch.
                    M.Result = ZalroVik.TModbusResult.mbrInvalidResponse;
                    Disconnect();
                }
                catch (System.SystemException)
                {
                    Disconnect();
                    M.Result = ZalroVik.TModbusResult.mbrInvalidResponse;
                }
            }
            return M.Result == ZalroVik.TModbusResult.mbrNoError;
        }
    }
    class TFormNavigator
    {
        public Form F;
        public List<Control> Components;
        public void Init()
        {
        }

        public void SetMainForm(Form Frm)
        {
        }


        public void LoadComponents()
        {
            Components.Clear();
            LoadComponents(F);
        }

        public void LoadComponents(Control C)
        {
            for (int I = 0; I < C.Controls.Count; I++)
            {
                Control R = C.Controls[I];
                // Only these exact types are collected, not subclasses. TabControls are listed for
                // navigation but get no focus colour or key handlers.
                if ((R.GetType() == typeof(Button)) || (R.GetType() == typeof(ListBox)) || (R.GetType() == typeof(TabControl)))
                {
                    if (R.GetType() != typeof(TabControl))
                    {
                        R.GotFocus += new EventHandler(GotFocus);
                        R.LostFocus += new EventHandler(LostFocus);
                        R.KeyDown += new KeyEventHandler(ListKeyDown);
                    }
                    Components.Add((Control)R);
                }
                // Recurse so that controls inside panels and tab pages are found too.
                if (C.Controls[I].Controls.Count > 0)
                {
                    LoadComponents(C.Controls[I]);
                }
            }
        }

        /// <summary>
        /// Returns the squared distance between the two centres, which is enough for comparing. For
        /// example, centres (0,0) and (3,4) give 25.
        /// </summary>
        public int FindDistance(Rectangle R1, Rectangle R2)
        {
            int X1 = R1.Left + (R1.Width / 2);
            int X2;
            int Y1 = R1.Top + (R1.Height / 2);
            X2 = R2.Left + (R2.Width / 2);
            int Y2 = R2.Top + (R2.Height / 2);
            return ((X1 - X2) * (X1 - X2)) + ((Y1 - Y2) * (Y1 - Y2));
        }

        /// <summary>
        /// True only when R1 lies wholly beyond R in direction D. Overlapping controls never
        /// qualify, and neither does a control compared with itself.
        /// </summary>
        public bool IsThere(Rectangle R1, Rectangle R, TDirection D)
        {
            switch (D)
            {
                case TDirection.Left:
                    return R1.Right < R.Left;
                case TDirection.Right:
                    return R1.Left > R.Right;
                case TDirection.Up:
                    return R1.Bottom < R.Top;
                case TDirection.Down:
                    return R1.Top > R.Bottom;
                default:
                    return false;
            }
        }

        /// <summary>
        /// A TabControl counts as only a 25-pixel strip at its top. Otherwise its area would cover
        /// the controls on its pages, and it could never lie strictly beside them.
        /// </summary>
        private Rectangle GetRectangle(Control C)
        {
            if (C.GetType() != typeof(TabControl))
            {
                return C.RectangleToScreen(C.ClientRectangle);
            }
            else
            {
                Rectangle R = C.RectangleToScreen(C.ClientRectangle);
                R.Height = 25;
                return R;
            }
        }


        /// <summary>
        /// Picks the control whose top-left corner is nearest the screen origin, and ties keep the
        /// earlier one. Components must not be empty.
        /// </summary>
        public Control FindLeftTop()
        {
            Control E = Components[0];
            for (int I = 1; I < Components.Count; I++)
            {
                Control C = Components[I];
                Rectangle C1 = GetRectangle(C);
                Rectangle R1 = GetRectangle(E);
                if (((C1.Top * C1.Top) + (C1.Left * C1.Left)) < ((R1.Top * R1.Top) + (R1.Left * R1.Left)))
                {
                    E = C;
                }
            }
            return E;
        }

        public Control CurrentFocus()
        {
            // Bulunanları için odak kontrol edilir.
            for (int I = 0; I < Components.Count; I++)
            {
                if (Components[I].Focused)
                {
                    return Components[I];
                }
            }
            return FindLeftTop();
        }

        /// <summary>
        /// Uses the same colours as GotFocus and LostFocus, so the highlight matches after a
        /// programmatic Focus.
        /// </summary>
        public void ChangeColor()
        {
            for (int I = 0; I < Components.Count; I++)
            {
                if (Components[I].Focused)
                {
                    Components[I].BackColor = Color.Cyan;
                }
                else
                {
                    Components[I].BackColor = Color.LightGray;
                }
            }
        }

        /// <summary>
        /// Moves focus to the nearest enabled, visible control lying wholly in direction Dir. If
        /// none is found, focus stays where it is.
        /// </summary>
        public void FindNext(TDirection Dir)
        {
            Control CurrentC = CurrentFocus();
            if (CurrentC == null) return;

            Rectangle CRect = GetRectangle(CurrentC);

            Rectangle RRect;
            bool F = false;
            int P = -1;
            double M = 0;

            for (int I = 0; I < Components.Count; I++)
            {
                if ((Components[I].Enabled && Components[I].Visible))
                {
                    Control C1 = Components[I].Parent;
                    if (C1 != null)
                    {
                        // Look through a KeyTextButton wrapper to reach the container around it.
                        if (C1.GetType() == typeof(ZalroVik.KeyTextButton))
                        {
                            C1 = C1.Parent;
                        }
                        if (C1.GetType() == typeof(TabPage))
                        {
                            TabPage TP = (TabPage)C1;
                            TabControl TC = (TabControl)TP.Parent;
                            // Controls on tab pages that are not currently shown are skipped.
                            if (TC.TabPages[TC.SelectedIndex].Name != TP.Name)
                            {
                                continue;
                            }   
                        }
                    }
                    RRect = GetRectangle(Components[I]);
                    if (IsThere(RRect, CRect, Dir))
                    {
                        if (!F)
                        {
                            F = true;
                            P = I;
                            M = FindDistance(CRect, RRect);
                        }
                        else
                        {
                            double Z1 = FindDistance(CRect, RRect);
                            // A strict comparison means that on equal distances the earlier
                            // control in Components wins.
                            if (Z1 < M)
                            {
                                P = I;
                                M = Z1;
                            }
                        }
                    }
                }
            }
            if (F)
            {
                Components[P].Focus();
                ChangeColor();
            }
        }

        public void ListDown(Control L)
        {
            // ListBox indisindi arttır.
            ListBox Lt = (ListBox)L;
            // An empty list is left alone. With no selection, the first item is selected. At the
            // last item, the selection stays put.
            if (Lt.Items.Count <= 0) return;
            if (Lt.SelectedIndex < 0)
            {
                Lt.SelectedIndex = 0;
                return;
            }
            if (Lt.SelectedIndex < Lt.Items.Count - 1)
            {
                Lt.SelectedIndex = Lt.SelectedIndex + 1;
            }
        }

        public void ListUp(Control L)
        {
            // ListBox indisindi azalt.
            ListBox Lt = (ListBox)L;
            // Same rules as ListDown, but the selection stops at the first item.
            if (Lt.Items.Count <= 0) return;
            if (Lt.SelectedIndex < 0)
            {
                Lt.SelectedIndex = 0;
                return;
            }
            if (Lt.SelectedIndex > 0)
            {
                Lt.SelectedIndex = Lt.SelectedIndex - 1;
            }
        }

        public void KeyDown(object sender, KeyEventArgs e)
        {

            // Tarnsferden haberdar edilen DPAD key hareketleri burada değerlendiriliyor.
            Control CF = CurrentFocus();
            bool IsList = false;
            bool IsTab = false;
            if (CF != null)
            {
                IsList = CF.GetType() == typeof(ListBox);
                IsTab = CF.GetType() == typeof(TabControl);
            }
            // Key values 1, 2, 4 and 5 steer the focus. On a TabControl, left and right change the
            // page instead, and on a ListBox, up and down change the selection. Values 16 and 3
            // are ignored.
            switch (e.KeyValue)
            {
                case 16:
                    break;
                case 1:
                    if (!IsTab)
                    {
                        FindNext(TDirection.Left);
                    }
                    else
                    {
                        TabControl TC = (TabControl)CF;
                        // Page changes stop at the first and last page and do not wrap.
                        if (TC.SelectedIndex > 0)
                        {
                            TC.SelectedIndex -= 1;
                        }
                    }
                    break;
                case 2:
                    if (!IsTab)
                    {
                        FindNext(TDirection.Right);
                    }
                    else
                    {
                        TabControl TC = (TabControl)CF;
                        if (TC.SelectedIndex < TC.TabPages.Count-1)
                        {
                            TC.SelectedIndex += 1;
                            break;
                        }
                    }
                    break;
                case 4:
                    if (!IsList)
                    {
                        FindNext(TDirection.Up);
                    }
                    else
                    {
                        ListUp(CF);
                    }
                    break;
                case 5:
                    if (!IsList)
                    {
                        FindNext(TDirection.Down);
                    }
                    else
                    {
                        ListDown(CF);
                    }
                    break;
                case 3:
                    break;
            }
        }

        public void ListKeyDown(object sender, KeyEventArgs e)
        {
            Keys K = e.KeyCode;
            switch (K)
            {
                // Space moves focus downward. This handler is attached only to buttons and lists.
                case Keys.Space:
                    FindNext(TDirection.Down);
                    break;
            }
        }

        public void GotFocus(object sender, EventArgs e)
        {
            Control C = (Control)sender;
            C.BackColor = Color.Cyan;
        }

        public void LostFocus(object sender, EventArgs e)
        {
            Control C = (Control)sender;
            C.BackColor = Color.LightGray;
        }
    }
}
