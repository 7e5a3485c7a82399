/*
 * Holds the wired and Wi-Fi TCP/IP settings and moves them between public fields and the registry
 * under HKEY_LOCAL_MACHINE\Comm\<adapter>\Parms\TCPIP. The constructor clears every field, then
 * reads the wired adapter's key (chosen from TDevMan.CPUType) and the fixed RWLPSDIO1 Wi-Fi key.
 * Callers edit the fields and call SetValues or SetWifiValues. Those write EnableDHCP and, in
 * manual mode, single-entry multi-string address values, then save the registry through
 * TUtils.SaveReg, wait five seconds and reboot. Registry errors are swallowed throughout, so any
 * field a failed read does not reach keeps its previous value.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using System.Threading;
using ZalroVik;

namespace LorroBex
{
    public class TNetwork
    {
        private const int HKEY_LOCAL_MACHINE = 0x08000000;

        /// <summary>
        /// Wired-adapter mode and addresses, filled by GetValues and written by SetValues; in DHCP
        /// mode the address fields receive the DHCP-assigned values rather than the manual ones.
        /// </summary>
        public TIPType IPType;
        public string IPAddress;
        public string SubnetMask;
        public string DefaultGateway;
        public string PrimaryDNS;
        public string SecondaryDNS;
        public string PrimaryWins;
        public string SecondaryWins;
        /// <summary>
        /// Wi-Fi counterparts, read by GetWifiValues and written by SetWifiValues, always under the
        /// RWLPSDIO1 adapter key.
        /// </summary>
        public TIPType WifiIPType;
        public string WifiIPAddress;
        public string WifiSubnetMask;
        public string WifiDefaultGateway;

        /// <summary>
        /// Native registry flush entry point imported from coredll.dll, taking the raw key handle
        /// as a 32-bit integer.
        /// </summary>
        [DllImport("coredll.dll")]
        public static extern Int32 RegFlushKey(Int32 hKey);

        public TNetwork()
        {
            // Default runs before the reads so that any string field a failed registry read leaves
            // untouched is an empty string rather than null.
            Default();
            Init();
        }

        public void Default()
        {
            IPType = TIPType.ipDHPC;
            WifiIPType = TIPType.ipDHPC;
            IPAddress = "";
            SubnetMask = "";
            DefaultGateway = "";
            PrimaryDNS = "";
            SecondaryDNS = "";
            PrimaryWins = "";
            SecondaryWins = "";
            WifiIPAddress = "";
            WifiSubnetMask = "";
            WifiDefaultGateway = "";
        }

        public void Init()
        {
            GetValues();
            GetWifiValues();
        }

        public static string GetWifiIPAddress(string Adapter)
        {
            try
            {
                string hkey = "HKEY_LOCAL_MACHINE";
                string subkey = @"Comm\" + @Adapter + @"\Parms\TCPIP";
                string keyname = hkey + "\\" + subkey;

                string[] sValue = (string[])Registry.GetValue(keyname, "DHCPIPAddress", "");
                return sValue[0];
            }
            catch (Exception)
            {
                return "0.0.0.0";
            }
        }

        public void SetWifiValues()
        {
            string hkey = "HKEY_LOCAL_MACHINE";
            string subkey = @"Comm\RWLPSDIO1\Parms\TCPIP";
            string keyname = hkey + "\\" + subkey;
            try
            {
                if (WifiIPType == TIPType.ipDHPC)
                {
                    // DHCP mode writes only the flag as a DWORD, so any previously stored manual
                    // addresses remain in the registry untouched.
                    Registry.SetValue(keyname, "EnableDHCP", 1);
                }
                else
                {
                    // One array is reused for all three writes, because each SetValue stores the
                    // current contents immediately. A string[] is stored as a multi-string, the
                    // same shape the manual-mode readers cast back to.
                    string[] sNewAddr = new string[1];
                    Registry.SetValue(keyname, "EnableDHCP", 0);
                    sNewAddr[0] = WifiIPAddress;
                    Registry.SetValue(keyname, "IPAddress", sNewAddr);
                    sNewAddr[0] = WifiSubnetMask;
                    Registry.SetValue(keyname, "Subnetmask", sNewAddr);
                    sNewAddr[0] = WifiDefaultGateway;
                    Registry.SetValue(keyname, "DefaultGateway", sNewAddr);
                }
                // Saving and rebooting come last, so an exception in any earlier write skips both
                // and is silently discarded; on success the call does not return normally before
                // the reboot.
                TUtils.SaveReg();
                Thread.Sleep(5000);
                TUtils.Reboot();
            }
            catch (Exception)
            {
            }
        }

        private static string ReadFirstString(string keyname, string valueName)
        {
            object value = Registry.GetValue(keyname, valueName, "");
            string[] values = value as string[];
            if (values != null)
                return values.Length > 0 ? values[0] : "";
            return Convert.ToString(value);
        }

        public void GetWifiValues()
        {
            string hkey = "HKEY_LOCAL_MACHINE";
            string subkey = @"Comm\RWLPSDIO1\Parms\TCPIP";
            string keyname = hkey + "\\" + subkey;
            try
            {
                // The "1" default makes a missing EnableDHCP value read as DHCP. If the whole key
                // is absent, GetValue returns null, Convert.ToInt32 yields 0 and the manual branch
                // runs, where the null cast then throws into the catch. Any value above zero
                // selects DHCP.
                int i = Convert.ToInt32(Registry.GetValue(keyname, "EnableDHCP", "1"));
                if (i > 0)
                {
                    WifiIPType = TIPType.ipDHPC;
                }
                else
                {
                    WifiIPType = TIPType.ipManual;
                }

                if (WifiIPType == TIPType.ipDHPC)
                {
                    // DHCP values go through ReadFirstString, so a single-string, empty or missing
                    // value gives "" instead of throwing.
                    WifiIPAddress = ReadFirstString(keyname, "DHCPIPAddress");
                    WifiSubnetMask = ReadFirstString(keyname, "DHCPSubnetmask");
                    WifiDefaultGateway = ReadFirstString(keyname, "DHCPDefaultGateway");
                }
                else
                {
                    // Manual values must be multi-strings. A missing one returns the "" default
                    // and the cast throws, so the Wifi fields after it keep their earlier values.
                    string[] sValue = (string[])Registry.GetValue(keyname, "IPAddress", "");
                    WifiIPAddress = sValue[0];
                    string[] sValue2 = (string[])Registry.GetValue(keyname, "Subnetmask", "");
                    WifiSubnetMask = sValue2[0];
                    string[] sValue3 = (string[])Registry.GetValue(keyname, "DefaultGateway", "");
                    WifiDefaultGateway = sValue3[0];
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Wired counterpart of SetWifiValues. The adapter subkey comes from TDevMan.CPUType with
        /// the same mapping GetValues uses, and AX88772B1 covers every other CPU type. The same
        /// flag, address, save, wait and reboot sequence then follows.
        /// </summary>
        public void SetValues()
        {
            string hkey = "HKEY_LOCAL_MACHINE";
            string subkey = "";
            if (TDevMan.CPUType == TCPUType.cpu270)
                subkey = @"Comm\DM90001\Parms\TCPIP";
            else if (TDevMan.CPUType == TCPUType.cpu320)
                subkey = @"Comm\AX88796C1\Parms\TCPIP";
            else if (TDevMan.CPUType == TCPUType.cpuIMX6)
                subkey = @"Comm\ENET1\Parms\TCPIP";
            else
                subkey = @"Comm\AX88772B1\Parms\TCPIP";
            string keyname = hkey + "\\" + subkey;
            try
            {
                if (IPType == TIPType.ipDHPC)
                {
                    Registry.SetValue(keyname, "EnableDHCP", 1);
                }
                else
                {
                    string[] sNewAddr = new string[1];
                    Registry.SetValue(keyname, "EnableDHCP", 0);
                    sNewAddr[0] = IPAddress;
                    Registry.SetValue(keyname, "IPAddress", sNewAddr);
                    sNewAddr[0] = SubnetMask;
                    Registry.SetValue(keyname, "Subnetmask", sNewAddr);
                    sNewAddr[0] = DefaultGateway;
                    Registry.SetValue(keyname, "DefaultGateway", sNewAddr);
                }
                TUtils.SaveReg();
                Thread.Sleep(5000);
                TUtils.Reboot();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Reads the wired settings from the adapter key chosen by TDevMan.CPUType. Each of the
        /// four branches repeats the read logic on its own key, so a change to the adapter mapping
        /// must be made here, per branch, and in SetValues alike.
        /// </summary>
        public void GetValues()
        {
            string hkey = "HKEY_LOCAL_MACHINE";
            string subkey = "";
            if (TDevMan.CPUType == TCPUType.cpu270)
            {
                subkey = @"Comm\DM90001\Parms\TCPIP";
                string keyname = hkey + "\\" + subkey;
                try
                {
                    int i = Convert.ToInt32(Registry.GetValue(keyname, "EnableDHCP", "1"));
                    if (i > 0)
                    {
                        IPType = TIPType.ipDHPC;
                    }
                    else
                    {
                        IPType = TIPType.ipManual;
                    }

                    if (IPType == TIPType.ipDHPC)
                    {
                        // In the cpu270 and cpu320 branches, DHCP values go through
                        // Convert.ToString rather than a string[] cast, so a missing value yields
                        // "" instead of throwing.
                        IPAddress = Convert.ToString(Registry.GetValue(keyname, "DHCPIPAddress", ""));
                        SubnetMask = Convert.ToString(Registry.GetValue(keyname, "DHCPSubnetmask", ""));
                        DefaultGateway = Convert.ToString(Registry.GetValue(keyname, "DHCPDefaultgateway", ""));
                    }
                    else
                    {
                        string[] sValue = (string[])Registry.GetValue(keyname, "IPAddress", "");
                        IPAddress = sValue[0];
                        string[] sValue2 = (string[])Registry.GetValue(keyname, "Subnetmask", "");
                        SubnetMask = sValue2[0];
                        string[] sValue3 = (string[])Registry.GetValue(keyname, "Defaultgateway", "");
                        DefaultGateway = sValue3[0];
                    }
                }
                catch (Exception)
                {
                }
            }
            else if (TDevMan.CPUType == TCPUType.cpu320)
            {
                subkey = @"Comm\AX88796C1\Parms\TCPIP";
                string keyname = hkey + "\\" + subkey;
                try
                {
                    int i = Convert.ToInt32(Registry.GetValue(keyname, "EnableDHCP", "1"));
                    if (i > 0)
                    {
                        IPType = TIPType.ipDHPC;
                    }
                    else
                    {
                        IPType = TIPType.ipManual;
                    }

                    if (IPType == TIPType.ipDHPC)
                    {
                        IPAddress = Convert.ToString(Registry.GetValue(keyname, "DHCPIPAddress", ""));
                        SubnetMask = Convert.ToString(Registry.GetValue(keyname, "DHCPSubnetmask", ""));
                        DefaultGateway = Convert.ToString(Registry.GetValue(keyname, "DHCPDefaultgateway", ""));
                    }
                    else
                    {
                        string[] sValue = (string[])Registry.GetValue(keyname, "IPAddress", "");
                        IPAddress = sValue[0];
                        string[] sValue2 = (string[])Registry.GetValue(keyname, "Subnetmask", "");
                        SubnetMask = sValue2[0];
                        string[] sValue3 = (string[])Registry.GetValue(keyname, "Defaultgateway", "");
                        DefaultGateway = sValue3[0];
                    }
                }
                catch (Exception)
                {
                }
            }
            else if (TDevMan.CPUType == TCPUType.cpuIMX6)
            {
                subkey = @"Comm\ENET1\Parms\TCPIP";
                string keyname = hkey + "\\" + subkey;
                try
                {
                    int i = Convert.ToInt32(Registry.GetValue(keyname, "EnableDHCP", "1"));
                    if (i > 0)
                    {
                        IPType = TIPType.ipDHPC;
                    }
                    else
                    {
                        IPType = TIPType.ipManual;
                    }

                    if (IPType == TIPType.ipDHPC)
                    {
                        // The cpuIMX6 branch and the fallback branch cast DHCP values to string[]
                        // instead, so a missing DHCP value throws and the remaining wired fields
                        // keep their earlier contents.
                        string[] sValue = (string[])Registry.GetValue(keyname, "DHCPIPAddress", "");
                        IPAddress = sValue[0];
                        string[] sValue2 = (string[])Registry.GetValue(keyname, "DHCPSubnetmask", "");
                        SubnetMask = sValue2[0];
                        string[] sValue3 = (string[])Registry.GetValue(keyname, "DHCPDefaultgateway", "");
                        DefaultGateway = sValue3[0];
                    }
                    else
                    {
                        string[] sValue = (string[])Registry.GetValue(keyname, "IPAddress", "");
                        IPAddress = sValue[0];
                        string[] sValue2 = (string[])Registry.GetValue(keyname, "Subnetmask", "");
                        SubnetMask = sValue2[0];
                        string[] sValue3 = (string[])Registry.GetValue(keyname, "Defaultgateway", "");
                        DefaultGateway = sValue3[0];
                    }
                }
                catch (Exception)
                {
                }
            }
            else
            {
                subkey = @"Comm\AX88772B1\Parms\TCPIP";
                string keyname = hkey + "\\" + subkey;
                try
                {
                    int i = Convert.ToInt32(Registry.GetValue(keyname, "EnableDHCP", "1"));
                    if (i > 0)
                    {
                        IPType = TIPType.ipDHPC;
                    }
                    else
                    {
                        IPType = TIPType.ipManual;
                    }

                    if (IPType == TIPType.ipDHPC)
                    {
                        string[] sValue = (string[])Registry.GetValue(keyname, "DHCPIPAddress", "");
                        IPAddress = sValue[0];
                        string[] sValue2 = (string[])Registry.GetValue(keyname, "DHCPSubnetmask", "");
                        SubnetMask = sValue2[0];
                        string[] sValue3 = (string[])Registry.GetValue(keyname, "DHCPDefaultgateway", "");
                        DefaultGateway = sValue3[0];
                    }
                    else
                    {
                        string[] sValue = (string[])Registry.GetValue(keyname, "IPAddress", "");
                        IPAddress = sValue[0];
                        string[] sValue2 = (string[])Registry.GetValue(keyname, "Subnetmask", "");
                        SubnetMask = sValue2[0];
                        string[] sValue3 = (string[])Registry.GetValue(keyname, "Defaultgateway", "");
                        DefaultGateway = sValue3[0];
                    }
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
