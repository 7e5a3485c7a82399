/*
 * Runs the device's background engine. Init detects the CPU, loads parameters and totals, opens
 * the internal Modbus port on COM1 and starts sixteen Modbus TCP polling threads. Start then
 * launches the loops for slot polling, RS-485 polling, process calculation, file writing and NTP
 * sync. These loops share the static Param, the buses and the Modbus table, and the slot, RS-485
 * and calculation loops raise a flag on each pass that SetWatchDog checks, stopping the hardware
 * watchdog toggling when one goes stale. Other helpers build analog-input gain words, sync FTP and
 * HTTP registry settings, back up the archive and apply updates dropped into the archive folder,
 * rebooting when needed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading;
using System.Xml.Serialization;
using System.Reflection;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using System.Drawing.Drawing2D;
using System.Drawing;
using ZalroVik;
using System.IO.Ports;

namespace LorroBex
{
    /// <summary>
    /// Keeps its state in static members, so every thread started here reads and writes the same
    /// Param, buses and flags without an instance.
    /// </summary>
    public class TDevMan
    {
        /// <summary>
        /// Filled by LoadTempModule in Start and passed to GetTemp; on IMX6 CPUs neither call is
        /// made here, so it stays IntPtr.Zero.
        /// </summary>
        public static IntPtr HProc = IntPtr.Zero;
        public static XmlSerializer CF;
        public static bool ParamLoading = false;
        public static int TotReset;
        public static TCPUType CPUType;
        /// <summary>
        /// Set by SetWatchDog when a loop's flag goes stale; once true, SetWatchDog stops calling
        /// WSet and WClear.
        /// </summary>
        public static bool Reset;
        public static bool RemoteMode;
        public static bool MenuMode;
        public static bool BarkodeMode;
        public static int ScreenSaverCounter;
        public static int ModuleTemp = 0;
        public static int CoreTemp = 0;
        /// <summary>
        /// Bit mask of TDeviceErrors: bit n is set while error n is active, written through
        /// setDeviceError and read by both getDeviceError overloads.
        /// </summary>
        public static int DeviceStatus = 0;
        public static System.Threading.Thread TouchScreen;
        public static System.Threading.Thread UDPThread;
        public static int I = 0;
        private static IntPtr H = IntPtr.Zero;
        public static TParam Param;
        public static TTOTStruct Totals = new TTOTStruct();
        public static ZalroVik.TModbus IntBus;
        public static ZalroVik.TModbus ExtBus;
        /// <summary>
        /// One thread per Modbus analog channel, 16 in all, each running ExtTCPBusSender; each
        /// thread's Name holds its channel index.
        /// </summary>
        public static Thread[] ExtTCPBus;
        /// <summary>
        /// Used on COM2 instead of ExtBus when the serial parameters select slave mode; see
        /// InitExternalPort.
        /// </summary>
        public static TNativeSlave Modbus485Slave;
        private static System.Threading.Thread Worker;
        private static System.Threading.Thread ExtWorker;
        private static System.Threading.Thread Writer;
        private static System.Threading.Thread Process;
        private static System.Threading.Thread Switches;
        private static System.Threading.Thread TimeSyncer;
        private static System.Threading.Thread testThread;
        private static System.Threading.Thread Watchdog;
        public static ZalroVik.TAlarm Alarm;
        public static List<double> Par;
        public static bool OK;
        public static object locker = new object();
        /// <summary>
        /// Held by FileWriter while Totals is written to file.
        /// </summary>
        public static object lockerTOT = new object();
        /// <summary>
        /// Held by FileWriter while CheckUpdate and CheckParam run.
        /// </summary>
        public static object lockerParam = new object();
        /// <summary>
        /// Request flag for FileWriter: when it is true on a 5 s pass, Param is stamped, written
        /// and reassigned, and the flag is cleared. Backup sets it after a successful run.
        /// </summary>
        public static bool Write;
        public static TModbusTable ModbusTable;
        public static ZalroVik.TUDPClient WiredUDPClient = new ZalroVik.TUDPClient();
        public static ZalroVik.TUDPClient WirelessUDPClient = new ZalroVik.TUDPClient();
        /// <summary>
        /// Becomes true after the first successful NTP sync in ReadTime; nothing here sets it back
        /// to false.
        /// </summary>
        public static bool NTPSuccess = false;

        [DllImport("io.dll")]
        public static extern void EnableWifi(int State);
        [DllImport("io.dll")]
        public static extern bool ReadTPD(int Address, int Count, [Out] Byte[] Buffer);
        [DllImport("io.dll")]
        public static extern int GetCPUType();
        [DllImport("io.dll")]
        public static extern void DisplayPort(int State);
        [DllImport("io.dll")]
        public static extern int Tus();
        [DllImport("coredll.dll")]
        private static extern void keybd_event(Byte bVk, Byte bScan, Int32 dwFlags, Int32 dwExtraInfo);
        [DllImport("io.dll")]
        public static extern void WSet();
        [DllImport("io.dll")]
        public static extern void PWMData(Boolean State);
        [DllImport("io.dll")]
        public static extern void SetCOM2();
        [DllImport("io.dll")]
        public static extern void WClear();
        [DllImport("io.dll", SetLastError = true)]
        public static extern int LoadDriver(string lpSubKey);
        [DllImport("io.dll", SetLastError = true)]
        public static extern int UnloadDriver(string lpSubKey);
        [DllImport("io.dll")]
        public static extern int ReadTouchScreen(IntPtr H, int I, ref int X, ref int Y, ref int Op);
        /// <summary>
        /// Fills HProc; called only from Start and only when the CPU is not IMX6.
        /// </summary>
        [DllImport("io.dll")]
        public static extern bool LoadTempModule(ref IntPtr HProc);
        [DllImport("io.dll")]
        public static extern bool GetTemp(IntPtr HProc, ref int Module, ref int Core);
        //New Touch
        [DllImport("io.dll")]
        public static extern IntPtr InitTouchScreen(ref int I);
        [DllImport("io.dll")]
        public static extern int DeInitTouchScreen(int I);
        [DllImport("io.dll")]
        public static extern int ReadGT9110(IntPtr H, int I, ref int X, ref int Y, ref int Op);
        [DllImport("io.dll")]
        public static extern bool InitGT9110(IntPtr H, ref int I);
        [DllImport("io.dll")]
        public static extern int DeInitGT9110(int I);
        [DllImport("coredll")]
        private static extern bool SetCursorPos(int X, int Y);
        [DllImport("coredll.dll")]
        private static extern void mouse_event(Int32 dwFlags,
                                                  Int32 dx, Int32 dy,
                                                  Int32 dwData, Int32 dwExtraInfo);
        [DllImport("io.dll", SetLastError = true)]
        public static extern bool AddUser(string userName, string password);
        [DllImport("io.dll", SetLastError = true)]
        public static extern bool InitWatchdog();
        [DllImport("io.dll", SetLastError = true)]
        public static extern bool RefreshWatchdog(int timeMs);

        /// <summary>
        /// Maps a slot index to a byte by counting down from 4: slot 0 gives 4 and slot 3 gives 1.
        /// </summary>
        public static Byte SlotAddress(int S)
        {
            return (Byte)(4 - S);
        }

        /// <summary>
        /// Reads the value, falling back to defValue when it is absent, converts it to int, and
        /// writes value only if the two differ. Returns true when a write happened, which the
        /// callers use to decide on a reboot. E.g. a missing AllowAnonymous with defValue 1 and
        /// value 0 reads as 1, is written as 0, and returns true.
        /// </summary>
        private static bool setReg(string keyName, string valueName, int value, int defValue)
        {
            int val = Convert.ToInt32(Registry.GetValue(keyName, valueName, defValue.ToString()));
            if (val != value)
            {
                Registry.SetValue(keyName, valueName, value);
                return true;
            }
            return false;
        }

        /// <summary>
        /// String form of setReg: the value is compared as a string and, if it differs, written
        /// with RegistryValueKind.String; it returns true only when a write happened.
        /// </summary>
        private static bool setRegStr(string keyName, string valueName, string value, string defValue)
        {
            string val = Convert.ToString(Registry.GetValue(keyName, valueName, defValue.ToString()));
            if (val != value)
            {
                Registry.SetValue(keyName, valueName, value, RegistryValueKind.String);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Turns off anonymous FTP access, turns on FTP authentication and sets the user lists for
        /// FTP and for the HTTP root virtual directory. Each setting is written only if it differs,
        /// and the device reboots only if at least one was written. Calling this at every Init with
        /// the settings already in place therefore returns without rebooting.
        /// </summary>
        public static void EnablePasswordProtection()
        {
            string HKEY = "HKEY_LOCAL_MACHINE";
            string keypart2 = "Comm\\" + "FTPD";

            string keyName = HKEY + "\\" + keypart2;
            // Results are collected with |=, which still evaluates every call, so each setting is
            // applied even after an earlier one reported a change.
            bool reboot = false;
            reboot |= setReg(keyName, "AllowAnonymousUpload", 0, 1);
            reboot |= setReg(keyName, "AllowAnonymous", 0, 1);
            reboot |= setReg(keyName, "UseAuthentication", 1, 0);
            reboot |= setRegStr(keyName, "UserList", "ADMIN", "");
            keypart2 = "Comm\\HTTPD\\VROOTS\\/";
            keyName = HKEY + "\\" + keypart2;
            reboot |= setReg(keyName, "a", 1, 0);
            reboot |= setRegStr(keyName, "UserList", "Admin", "");
            if (reboot)
            {
                TUtils.SaveReg();
                System.Threading.Thread.Sleep(5000);
                TUtils.Reboot();
            }
        }

        /// <summary>
        /// Mirror of EnablePasswordProtection with each target and default swapped, so a value
        /// missing from the registry counts as the protected setting and is rewritten. Like that
        /// method, it reboots only when some value changed.
        /// </summary>
        public static void DisbablePasswordProtection()
        {
            string HKEY = "HKEY_LOCAL_MACHINE";
            string keypart2 = "Comm\\" + "FTPD";

            string keyName = HKEY + "\\" + keypart2;
            bool reboot = false;
            reboot |= setReg(keyName, "AllowAnonymousUpload", 1, 0);
            reboot |= setReg(keyName, "AllowAnonymous", 1, 0);
            reboot |= setReg(keyName, "UseAuthentication", 0, 1);
            reboot |= setRegStr(keyName, "UserList", "", "ADMIN");
            keypart2 = "Comm\\HTTPD\\VROOTS\\/";
            keyName = HKEY + "\\" + keypart2;
            reboot |= setReg(keyName, "a", 0, 1);
            reboot |= setRegStr(keyName, "UserList", "", "Admin");
            if (reboot)
            {
                TUtils.SaveReg();
                System.Threading.Thread.Sleep(5000);
                TUtils.Reboot();
            }
        }

        /// <summary>
        /// Each TDeviceErrors value selects one bit, 2 to the power of its number: an error with
        /// value 3 gives 8. The bit is set with OR and cleared with AND NOT, leaving the other bits
        /// untouched.
        /// </summary>
        public static void setDeviceError(TDeviceErrors err, bool state)
        {
            var val = (int)Math.Pow(2, (int)err);
            if (state)
            {
                DeviceStatus |= val;
            }
            else
            {
                DeviceStatus &= ~val;
            }
        }

        /// <summary>
        /// Checks error numbers 0 to 3 and joins the names of the active ones with a dash. With
        /// bits 0 and 2 set, the result is the name of error 0, a dash, then the name of error 2.
        /// With no bits set, it returns an empty string.
        /// </summary>
        public static string getDeviceError()
        {
            string ret = "";
            for (int err = 0; err < 4; err++)
            {
                var error = (TDeviceErrors)err;
                if (getDeviceError(error))
                {
                    if (ret.Length > 0)
                    {
                        ret += "-";
                    }
                    ret += error.ToString();
                }
            }
            return (ret);
        }

        /// <summary>
        /// Tests the same power-of-two bit that setDeviceError sets or clears.
        /// </summary>
        public static bool getDeviceError(TDeviceErrors err)
        {
            var val = (int)Math.Pow(2, (int)err);
            return ((DeviceStatus & val) > 0);
        }

        /// <summary>
        /// Runs forever on the UDPThread started by Start. It re-reads Param every 5 s, so a
        /// changed device tag or IP address reaches both UDP clients without a restart.
        /// </summary>
        public static void CheckUDPs()
        {
            while (true)
            {
                CheckUDPClient(WiredUDPClient, Param.DeviceTag, Param.Network.IPAddress);
                CheckUDPClient(WirelessUDPClient, Param.DeviceTag, Param.Network.WifiIPAddress);
                Thread.Sleep(5000);
            }
        }

        /// <summary>
        /// Touches the client only where it differs from the parameters: the tag is copied, and
        /// SetIP is called only when the address changed.
        /// </summary>
        public static void CheckUDPClient(ZalroVik.TUDPClient UDPClient, string Tag, string IP)
        {
            if (Tag != UDPClient.Tag)
            {
                UDPClient.Tag = Tag;
            }

            if (UDPClient.UDPIP != IP)
            {
                UDPClient.SetIP(IP, false);
            }
        }

        public static void SetWifi(int State)
        {
            EnableWifi(State);
        }

        /// <summary>
        /// Unloads the device registered as NSD1:, waits 1 s, then loads the driver from the SDIO1
        /// built-in key.
        /// </summary>
        public static void ResetDisk()
        {
            UnloadDriver("NSD1:");
            System.Threading.Thread.Sleep(1000);
            LoadDriver(@"Drivers\BuiltIn\SDIO1");
        }

        private void button3_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Returns the sample rate as a count of 100 ms steps: s100ms gives 1, s2sec gives 20 and
        /// s1min gives 600. An unlisted rate falls back to 1.
        /// </summary>
        public static int GetInterval(TSampleRate S)
        {
            switch (S)
            {
                case TSampleRate.s100ms:
                    return (1);
                case TSampleRate.s500ms:
                    return (5);
                case TSampleRate.s1sec:
                    return (10);
                case TSampleRate.s2sec:
                    return (20);
                case TSampleRate.s5sec:
                    return (50);
                case TSampleRate.s10sec:
                    return (100);
                case TSampleRate.s15sec:
                    return (150);
                case TSampleRate.s30sec:
                    return (300);
                case TSampleRate.s1min:
                    return (600);
                default:
                    return (1);
            }
        }

        /// <summary>
        /// Per-rate lookup table of widths; an unlisted rate gives 1.
        /// </summary>
        public static int GetMaxScreenWidth(TSampleRate S)
        {
            switch (S)
            {
                case TSampleRate.s100ms:
                    return (3);
                case TSampleRate.s500ms:
                    return (4);
                case TSampleRate.s1sec:
                    return (7);
                case TSampleRate.s2sec:
                    return (8);
                case TSampleRate.s5sec:
                    return (9);
                case TSampleRate.s10sec:
                    return (11);
                case TSampleRate.s15sec:
                    return (14);
                case TSampleRate.s30sec:
                    return (15);
                case TSampleRate.s1min:
                    return (17);
                default:
                    return (1);
            }
        }

        /// <summary>
        /// Returns true when a connection to the server completes within the 5000 timeout and false
        /// on any exception. It writes no log entry and does not change NTPSuccess.
        /// </summary>
        public static bool checkServer(string Server)
        {
            try
            {
                NTPClient Clock = new NTPClient(Server);
                Clock.TimeServer = Server;
                Clock.Connect(true, true, 5000);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Runs forever on the TimeSyncer thread. While time sync is off, it only polls the setting
        /// once a second. Once sync is on, it makes one attempt, logs the outcome, and then sleeps
        /// 24 hours whether the attempt worked or not, so a failure is next retried a day later.
        /// </summary>
        public static void ReadTime()
        {
            // Created once with the server configured at thread start; TimeServer is reassigned
            // from Param before each attempt, so an address change applies at the next try.
            NTPClient Clock = new NTPClient(Param.TimeServer);
            while (true)
            {
                Thread.Sleep(1000);
                if (Param.TimeSync == TOnOff.opON)
                {
                    string host = Param.TimeServer;
                    TILog log = new ZalroVik.TILog();

                    try
                    {
                        Clock.TimeServer = host;
                        Clock.Connect(true, true, 30000);
                        log.Date = System.DateTime.Now.ToOADate();
                        log.Def = TUtils.Lang("NTP Zaman eşleme başarıyla tamamlandı", "NTP Time sync was completed successfully");
                        TILogMan.AddILog(ref log);

                        // Reached only when Connect returned without throwing, so the date set
                        // here and NTPSuccess follow a successful sync only.
                        GCNF.SetDateTime(System.DateTime.Now);
                        NTPSuccess = true;
                    }
                    catch (Exception)
                    {
                        log.Date = System.DateTime.Now.ToOADate();
                        log.Def = TUtils.Lang("NTP Zaman eşleme yapılırken hata oluştu", "NTP An error occured while time was being synchronized");
                        TILogMan.AddILog(ref log);
                    }

                    // 1000*60*60*24 is 86,400,000 ms, which still fits in an int.
                    Thread.Sleep(1000 * 60 * 60 * 24);
                }
            }
        }

        /// <summary>
        /// Starts SetWatchDog as a foreground thread at highest priority. This is separate from
        /// Start, so the caller decides when watching begins.
        /// </summary>
        public static void StartWatchDog()
        {
            Watchdog = new System.Threading.Thread(SetWatchDog);
            Watchdog.Priority = ThreadPriority.Highest;
            Watchdog.Start();
        }


        /// <summary>
        /// Needs Init to have run first, because the loops read Param, IntBus, ExtBus and the
        /// Modbus table. TouchScreen and UDPThread are background threads; the others are
        /// foreground threads.
        /// </summary>
        public static void Start()
        {
            // Temperatures are read only on non-IMX6 CPUs; on IMX6 this method and FileWriter
            // leave ModuleTemp and CoreTemp untouched.
            if (CPUType != TCPUType.cpuIMX6)
            {
                LoadTempModule(ref HProc);
                // An initial reading, so the temperatures are filled before FileWriter's first
                // refresh, which comes only after about a minute.
                GetTemp(HProc, ref ModuleTemp, ref CoreTemp);
            }

            TouchScreen = new System.Threading.Thread(ReadTouch);
            TouchScreen.Priority = System.Threading.ThreadPriority.Highest;
            TouchScreen.IsBackground = true;
            TouchScreen.Start();

            UDPThread = new System.Threading.Thread(CheckUDPs);
            UDPThread.Priority = ThreadPriority.Lowest;
            UDPThread.IsBackground = true;
            UDPThread.Start();


            testThread = new System.Threading.Thread(testWork);
            testThread.Priority = ThreadPriority.Lowest;
            testThread.Start();

            Worker = new System.Threading.Thread(Sender);
            Worker.Priority = System.Threading.ThreadPriority.Highest;
            Worker.Start();

            ExtWorker = new System.Threading.Thread(ExtSender);
            ExtWorker.Priority = System.Threading.ThreadPriority.Highest;
            ExtWorker.Start();


            Switches = new System.Threading.Thread(ReadSwitches);
            Switches.Start();

            Writer = new System.Threading.Thread(FileWriter);
            Writer.Priority = System.Threading.ThreadPriority.Normal;
            Writer.Start();


            Process = new System.Threading.Thread(PVHSP);
            Process.Start();

            TimeSyncer = new System.Threading.Thread(ReadTime);
            TimeSyncer.Priority = ThreadPriority.BelowNormal;
            TimeSyncer.Start();
        }
        /// <summary>
        /// Reconfigures COM2 from Param.SerialParam. Both ExtBus and the native slave are closed,
        /// then only one of them is opened according to ModbusType: master on ExtBus, or slave on
        /// Modbus485Slave with the configured address.
        /// </summary>
        public static void InitExternalPort()
        {
            var serialParam = Param.SerialParam;
            //Closing the comport if it's open for the new settings
            Modbus485Slave.Close();
            ExtBus.Close();
            ExtBus.Configure("COM2", serialParam.GetBaudRate(),
                serialParam.GetParity(), 8, serialParam.GetStop());

            //Working for the new port
            Modbus485Slave.Close();
            ExtBus.Close();
            if (serialParam.ModbusType == TModbusType.mdbMaster)
            {
                ExtBus.Configure("COM2", serialParam.GetBaudRate(),
                serialParam.GetParity(), 8, serialParam.GetStop());
            }
            else
            {
                // The slave takes its own parity and stop-bit enums. Parity is cast directly, and
                // stop bits map Two to two, OnePointFive to onePointFive and anything else to one.
                Modbus485Slave.Configure(2, serialParam.GetBaudRate(),
                (NParity)serialParam.GetParity(), 8, serialParam.GetStop() == StopBits.Two ? NStopBits.two :
                serialParam.GetStop() == StopBits.OnePointFive ? NStopBits.onePointFive : NStopBits.one, serialParam.Adres);
            }

            // Set in both modes, so ExtBus keeps its external diagnostics object either way.
            ExtBus.Diag = ZalroVik.TDiagMan.Diag.External;
        }

        /// <summary>
        /// Swaps in parameters from file while keeping live source values. Current values go to a
        /// buffer sized like the Modbus table, Param is replaced and initialised, the source groups
        /// are rebuilt, and the buffer is read back into them. The write to the buffer must come
        /// before Param is replaced, since it captures the sources built from the old parameters.
        /// The read must come after AssignSourceGroups, so the values land in the new groups.
        /// </summary>
        public static void LoadParam()
        {
            //Getting an exact clone of the parameters read from the file
            var param = TParam.LoadFromFile(CF);

            //Save the old values for future transfer to the new sources
            var buf = new byte[ModbusTable.Table.Length];
            TSourceManager.WriteToBuffer(buf);

            // Initialised before being assigned, so other threads reading Param only ever see the
            // new object after Init has run on it.
            param.Init();

            //Assign the new parameters to the global definitions
            Param = param;

            Form1.SetGroup(TScreen.Group, true);

            //Sources are created according to the new parameters
            TSourceInit.AssignSourceGroups();

            //Now all cleared sources are assigned to the newly created sources
            TSourceManager.ReadFromBuffer(buf, ref TSourceManager.SourceGroups, 0);

            TSourceInit.AssignValues();
        }

        /// <summary>
        /// cpu270 and cpu320 share model 1, TEGRA2 is 2, IMX6 is 3, and anything else gives 0.
        /// </summary>
        public static int getModelNumber()
        {
            switch (CPUType)
            {
                case TCPUType.cpu270:
                case TCPUType.cpu320:
                    return (1);
                case TCPUType.cpuTEGRA2:
                    return (2);
                case TCPUType.cpuIMX6:
                    return (3);
                default:
                    return (0);
            }
        }

        /// <summary>
        /// Must run before Start and StartWatchDog, since it builds the serializer, parameter set,
        /// totals, alarm, Modbus table and buses the loops rely on.
        /// </summary>
        public static void Init()
        {
            CF = new XmlSerializer(typeof(TParam));

            // Maps the raw value from io.dll to a TCPUType; an unrecognised value is treated as
            // cpu270.
            int CPUTvalue = GetCPUType();
            if (CPUTvalue == 0x11)
            {
                CPUType = TCPUType.cpu270;
            }
            else if (CPUTvalue == 0x2)
            {
                CPUType = TCPUType.cpu320;
            }
            else if (CPUTvalue == 0x411FC09)
            {
                CPUType = TCPUType.cpuTEGRA2;
            }
            else if (CPUTvalue == 0x200)
            {
                CPUType = TCPUType.cpuIMX6;
            }
            else
            {
                CPUType = TCPUType.cpu270;
            }


            // Created and handed to TRegister before the parameters are loaded.
            ModbusTable = new TModbusTable();
            ModbusTable.Init();
            TRegister.ModbusTable = ModbusTable;
            RemoteMode = false;
            Reset = false;
            Alarm = new ZalroVik.TAlarm();
            Param = TParam.LoadFromFile(CF);
            Param.Init();
            Totals.LoadFromFile();

            IntBus = new ZalroVik.TModbus();

            // The internal bus is fixed at COM1, 38400 baud, even parity, 8 data bits and one stop
            // bit. The external bus on COM2 takes its settings in InitExternalPort.
            IntBus.Configure("COM1", 38400, System.IO.Ports.Parity.Even, 8, StopBits.One);

            IntBus.Diag = TDiagMan.Diag.Internal;

            ExtBus = new TModbus();

            Modbus485Slave = new TNativeSlave();

            // These threads start here rather than in Start, so they begin polling as soon as Init
            // runs. Each gets its index as Name, which ExtTCPBusSender parses to pick its channel.
            ExtTCPBus = new Thread[16];

            for (int I = 0; I < 16; I++)
            {
                ExtTCPBus[I] = new System.Threading.Thread(ExtTCPBusSender);
                ExtTCPBus[I].Priority = ThreadPriority.AboveNormal;
                ExtTCPBus[I].Name = I.ToString();
                ExtTCPBus[I].Start();
            }

            Write = false;
            Par = new List<double>();

            MenuMode = false;
            // Overrides whatever device type was loaded from file.
            Param.DeviceType = ZalroVik.TDeviceType.ProDisplay;

            // Either branch may reboot the device from inside Init when the registry is out of
            // step with this setting.
            if (Param.passwordProtection == TOnOff.opON)
            {
                EnablePasswordProtection();
            }
            else
            {
                DisbablePasswordProtection();
            }
        }

        /// <summary>
        /// Resets the parameters through Param.Default; nothing here writes them to file or sets
        /// Write.
        /// </summary>
        public static void Factory()
        {
            Param.Default();
        }

        private bool AskPassword(int User, TOperations O)
        {
            return (true);
        }

        /// <summary>
        /// Builds a 16-bit word as HB*256+LB. HB is the same for every type, and LB takes one of
        /// two bit patterns by thermocouple group, with unlisted types using the second pattern.
        /// E.g. HB 01010111 (87) and LB 01110001 (113) give 87*256+113 = 22385.
        /// </summary>
        public static short FindTCGain(TTCTypes Type)
        {
            short LB, HB;

            switch (Type)
            {
                case TTCTypes.tcB:
                case TTCTypes.tcR:
                case TTCTypes.tcS:
                case TTCTypes.tcT:
                    LB = TUtils.Binary("01110001");
                    break;
                case TTCTypes.tcE:
                case TTCTypes.tcJ:
                case TTCTypes.tcK:
                case TTCTypes.tcL:
                case TTCTypes.tcN:
                case TTCTypes.tcU:
                case TTCTypes.tcL2:
                    LB = TUtils.Binary("01110010");
                    break;
                default:
                    LB = TUtils.Binary("01110010");
                    break;
            }
            HB = TUtils.Binary("01010111");
            return (short)(HB * 256 + LB);
        }



        /// <summary>
        /// Works like FindTCGain, but both bytes depend on the type, and within each case the two
        /// patterns end in the same three bits. NI_100, PT_100, NI_200 and unlisted types all
        /// produce the same word.
        /// </summary>
        public static short FindRTGain(TRTTypes Type)
        {
            short LB;
            short HB = 0;
            switch (Type)
            {
                case TRTTypes.NI_100:
                    HB = TUtils.Binary("01110010");
                    LB = TUtils.Binary("01010010");
                    break;
                case TRTTypes.PT_50:
                case TRTTypes.R50:
                case TRTTypes.R53:
                    HB = TUtils.Binary("01110001");
                    LB = TUtils.Binary("01010001");
                    break;
                case TRTTypes.PT_100:
                case TRTTypes.NI_200:
                    HB = TUtils.Binary("01110010");
                    LB = TUtils.Binary("01010010");
                    break;
                case TRTTypes.NI_500:
                    HB = TUtils.Binary("01110011");
                    LB = TUtils.Binary("01010011");
                    break;
                case TRTTypes.PT_500:
                case TRTTypes.NI_1000:
                    HB = TUtils.Binary("01110100");
                    LB = TUtils.Binary("01010100");
                    break;
                case TRTTypes.PT_1000:
                    HB = TUtils.Binary("01110110");
                    LB = TUtils.Binary("01010110");
                    break;
                default:
                    HB = TUtils.Binary("01110010");
                    LB = TUtils.Binary("01010010");
                    break;
            }
            return (short)(HB * 256 + LB);
        }

        /// <summary>
        /// Picks a three-bit code from thresholds that double from 18. Values below 18 give 000,
        /// and each doubling adds one, up to 111 below 2304. Values of 2304 or more also give 111,
        /// and negative values give 000. E.g. 100 lies between 72 and 144, so it gives 011.
        /// </summary>
        public static string MVtoGain(double MV)
        {
            string Str;
            if (MV < 18)
                Str = "000";
            else if (MV < 36)
                Str = "001";
            else if (MV < 72)
                Str = "010";
            else if (MV < 144)
                Str = "011";
            else if (MV < 288)
                Str = "100";
            else if (MV < 576)
                Str = "101";
            else if (MV < 1152)
                Str = "110";
            else if (MV < 2304)
                Str = "111";
            else
                Str = "111";
           
            return Str;
        }

        /// <summary>
        /// Returns the gain word for a channel. Thermocouple and RTD inputs delegate with Linz cast
        /// to the type enum. Other inputs compute a value, map it through MVtoGain and append the
        /// three bits to a five-bit prefix; only OHM fills the high byte.
        /// </summary>
        public static short InptToGain(int Slot,TAInputType I, int Linz, double MinInput,double MaxInput)
        {
            short HB;
            short LB;
            double MV;
            // Max becomes the larger magnitude of the two range ends, so a range of -50 to 30 uses
            // 50.
            double Min = Math.Abs(MinInput);
            double Max = Math.Abs(MaxInput);
            if (Min > Max)
                Max = Min;

            switch (I)
            {
                case TAInputType.inpTC:
                    return (FindTCGain((TTCTypes)Linz));
                case TAInputType.inpRT:
                    return (FindRTGain((TRTTypes)Linz));
                case TAInputType.inpOHM:
                    // Uses MaxInput as given, not Max: e.g. 20000 gives 20000*2500/40000 = 1250,
                    // which is code 110.
                    MV = (MaxInput * (2500) / (MaxInput + 20000));
                    HB = TUtils.Binary("01110" + MVtoGain(MV));
                    LB = TUtils.Binary("01010" + MVtoGain(MV));
                    return (short)(HB * 256 + LB);
                case TAInputType.inpMV:
                    LB = TUtils.Binary("01110" + MVtoGain(Max));
                    HB = 0;
                    return (short)(HB * 256 + LB);
                case TAInputType.inpMA:
                    // E.g. a range up to 20 gives 20*51 = 1020, code 110, so LB is 01000110.
                    MV = (Max * 51);
                    LB = TUtils.Binary("01000" + MVtoGain(MV));
                    HB = 0;
                    return (short)(HB * 256 + LB);

                case TAInputType.inpVOLT: {
                        // E.g. a range up to 10 gives 1000, code 110. The prefix depends on the
                        // slot's channel count, so Slot must index an existing entry of
                        // Param.Slot.
                        MV = Max * 100;
                        if (Param.Slot[Slot].CC > 3) {
                            LB = TUtils.Binary("00110" + MVtoGain(MV));
                        } else {
                            LB = TUtils.Binary("01000" + MVtoGain(MV));
                        }
                        HB = 0;
                        return (short)(HB * 256 + LB);
                    }
                default:
                    LB = TUtils.Binary("01110010");
                    HB = 0;
                    return (short)(HB * 256 + LB);
            }
        }

        /// <summary>
        /// Calculation loop run on the Process thread. After a 3 s start delay, it sleeps 50 ms per
        /// pass and measures the milliseconds since the previous pass as difTime. It then updates
        /// slot channels, the 12 time sources, math values, Modbus channels, and finally the 16 PID
        /// and 16 profile controllers. Values are computed before the faults, alarms and totals
        /// that read them, so each pass uses fresh values.
        /// </summary>
        public static void PVHSP()
        {
            bool first = true;

            int time = System.Environment.TickCount;
            int difTime;
            int oldCalc = time;
            int counter = 0;

            Thread.Sleep(3000);

            // Setting the counter to 0 brings this loop under SetWatchDog, which skips negative
            // counters; the flag is then raised on each pass.
            TWatchdog.FlagCounter[(int)TWatchdog.watchdogFlagType.Calculation] = 0;
            while (true)
            {
                try
                {
                    TWatchdog.watchdogFlags[(int)TWatchdog.watchdogFlagType.Calculation] = true;

                    Thread.Sleep(50);
                    // TickCount is masked to 31 bits, so it stays non-negative and wraps from
                    // 0x7FFFFFFF to 0.
                    time = System.Environment.TickCount & 0x7FFFFFFF;


                    // On the first pass oldCalc equals time, so difTime is 0 and nothing is
                    // integrated over the startup delay.
                    if (first)
                    {
                        oldCalc = time;
                    }

                    if (time >= oldCalc)
                    {
                        difTime = time - oldCalc;
                    }
                    else
                    {
                        // Handles the 31-bit wrap: e.g. oldCalc 0x7FFFFFF0 and time 0x10 give 0x10
                        // - 0x7FFFFFF0 + 0x80000000 = 0x20, which is 32 ms.
                        difTime = (int)(time - oldCalc + 0x7FFFFFFFL + 1L);
                    }

                    //Foreach channel card calculate the pv and fault values.
                    for (int I = 0; I < 4; I++)
                    {
                        // Channel counts per slot type: analog input uses the slot's CC, scaled
                        // input 8, relay 6, digital output 16, in/out the first 8 DOUT entries,
                        // and analog output 4. Other types are skipped.
                        switch (Param.Slot[I].Type)
                        {
                            case TSlotType.cAIN:
                                for (int J = 0; J < Param.Slot[I].CC; J++)
                                {
                                    Param.Slot[I].AIN[J].PVHSP();
                                    Param.Slot[I].AINAlarm1[J].PVHSP(Param.Slot[I].AIN[J], difTime);
                                    Param.Slot[I].AINAlarm2[J].PVHSP(Param.Slot[I].AIN[J], difTime);
                                    Param.Slot[I].AINFault[J].PVHSP(Param.Slot[I].AIN[J]);
                                    Param.Slot[I].AINTOT[J].PVHSP(Param.Slot[I].AIN[J], difTime);
                                }
                                break;
                            case TSlotType.cAINS:
                                for (int J = 0; J < 8; J++)
                                {
                                    Param.Slot[I].AINS[J].PVHSP();
                                    Param.Slot[I].AINSAlarm1[J].PVHSP(Param.Slot[I].AINS[J], difTime);
                                    Param.Slot[I].AINSAlarm2[J].PVHSP(Param.Slot[I].AINS[J], difTime);
                                    Param.Slot[I].AINSFault[J].PVHSP(Param.Slot[I].AINS[J]);
                                    Param.Slot[I].AINSTOT[J].PVHSP(Param.Slot[I].AINS[J], difTime);
                                }
                                break;
                            case TSlotType.cRELAY:
                                for (int J = 0; J < 6; J++)
                                {
                                    Param.Slot[I].Relay[J].PVHSP();
                                }

                                break;
                            case TSlotType.cDOUT:

                                for (int J = 0; J < 16; J++)
                                {
                                    Param.Slot[I].DOUT[J].PVHSP();
                                }

                                break;
                            case TSlotType.cINOUT:

                                for (int J = 0; J < 8; J++)
                                {
                                    Param.Slot[I].DOUT[J].PVHSP();
                                }

                                break;
                            case TSlotType.cAOUT:
                                for (int J = 0; J < 4; J++)
                                {
                                    Param.Slot[I].AOUT[J].PVHSP();
                                }

                                break;
                            default:
                                break;
                        }

                    }

                    var currTime = System.DateTime.Now;

                    //Calculate scedured pulse sources.

                    for (int I = 0; I < 12; I++)
                    {
                        // Every time source gets the same DateTime, taken once for the pass.
                        Param.RTCSources[I].PVHSP(currTime);
                    }

                    //Foreach math card calculate the pv and fault values.
                    for (int I = 0; I < 16; I++)
                    {
                        Param.MathAnalog[I].PVHSP();
                    }
                    for (int I = 0; I < 16; I++)
                    {
                        Param.MathAnalogFault[I].PVHSP(Param.MathAnalog[I]);
                    }

                    for (int I = 0; I < 16; I++)
                    {
                        Param.MathDigital[I].PVHSP();
                    }
                    for (int I = 0; I < 16; I++)
                    {
                        Param.MathDigitalFault[I].PVHSP(Param.MathDigital[I]);
                    }

                    for (int I = 0; I < 16; I++)
                    {
                        Param.MathAlarm1[I].PVHSP(Param.MathAnalog[I], difTime);
                    }
                    for (int I = 0; I < 16; I++)
                    {
                        Param.MathAlarm2[I].PVHSP(Param.MathAnalog[I], difTime);
                    }

                    for (int I = 0; I < 16; I++)
                    {
                        Param.MathTOT[I].PVHSP(Param.MathAnalog[I], difTime);
                    }

                    // Copies the temperatures read by Start and FileWriter for use by the math
                    // editor.
                    MATHEDITOR.CoreTemp = TDevMan.CoreTemp;
                    MATHEDITOR.ModuleTemp = TDevMan.ModuleTemp;

                    for (int I = 0; I < 16; I++)
                    {
                        Param.ModbusAnalog[I].PVHSP();
                    }

                    for (int I = 0; I < 16; I++)
                    {
                        Param.ModbusAnalogFault[I].PVHSP(Param.ModbusAnalog[I]);
                    }

                    for (int I = 0; I < 16; I++)
                    {
                        Param.ModbusAlarm1[I].PVHSP(Param.ModbusAnalog[I], difTime);
                    }
                    for (int I = 0; I < 16; I++)
                    {
                        Param.ModbusAlarm2[I].PVHSP(Param.ModbusAnalog[I], difTime);
                    }

                    for (int I = 0; I < 16; I++)
                    {
                        Param.ModbusTOT[I].PVHSP(Param.ModbusAnalog[I], difTime);
                    }



                    //Foreach controller calculate 
                    for (int I = 0; I < 16; I++)
                    {
                        Param.PID[I].PVHSP(difTime);
                    }

                    for (int I = 0; I < 16; I++)
                    {
                        Param.Profile[I].PVHSP(difTime);
                    }

                    // Counts passes modulo 20, so the block below runs once every 20 passes, which
                    // with the 50 ms sleep is no more often than once per second.
                    counter = (counter + 1) % 20;

                    if (counter == 0)
                    {
                        TSourceManager.SaveAsHtml(@"\Windows\www\wwwpub\default.htm", null);
                        TEMailSender.CheckSources();

                        //check group start - stop and alarm conditions
                        TGroups.CheckBatches();

                        // Copies the current source values into the Modbus table.
                        TSourceManager.WriteToBuffer(ModbusTable.Table);
                        MemoryInfo.GetMemoryStatus(ref MATHEDITOR.MemInfo);
                    }
                }
                finally
                {
                    // Runs at the end of every pass, so the next difTime is measured from this
                    // pass's reading.
                    oldCalc = time;
                    first = false;

                }

            }
        }



        private static void testWork()
        {
            while (true)
            {
                // Holds TRecorder.ErrorLocker for 1 s at a time, so any other code locking it can
                // wait up to a second.
                lock (TRecorder.ErrorLocker)
                {
                Thread.Sleep(1000);
                }
                Thread.Sleep(10); // a thread waiting for the lock takes it between holds
            }
        }

        /// <summary>
        /// Polls the four I/O slots over IntBus round-robin, one request per 50 ms pass, raising
        /// its watchdog flag on each pass.
        /// </summary>
        private static void Sender()
        {
            int ErrorCount = 0;
            TModbusMessage M = new TModbusMessage();
            int Slot = -1;

          
            TWatchdog.FlagCounter
                [(int)TWatchdog.watchdogFlagType.SlotExternalDraw] = 0;

            while (true)
            {
                TWatchdog.watchdogFlags
                    [(int)TWatchdog.watchdogFlagType.SlotExternalDraw] = true;

                Thread.Sleep(50);

                // Advances to the next non-empty slot, trying at most four. E.g. from slot 1, with
                // slot 2 empty and slot 3 filled, Slot becomes 3. When all slots are empty, the
                // loop ends on an empty slot and the check below skips the send.
                for (int I = 0; I < 4; I++)
                {
                    Slot = (Slot + 1) % 4;
                    if ((Param.Slot[Slot].Type) != TSlotType.cEMPTY)
                    {
                        break;
                    }
                }

                if ((Param.Slot[Slot].Type) != TSlotType.cEMPTY)
                {
                    Param.Slot[Slot].FindSlotMessage(M, Slot);
                    IntBus.SendMessage(M);
                    TModbusResult Result = M.Result;

                    // TakeData receives the message whether or not the reply was mrOK.
                    Param.Slot[Slot].TakeData(M);

                    if (Result != ZalroVik.TModbusResult.mrOK)
                    {
                        ErrorCount += 1;
                    }
                }
            }
        }

        /// <summary>
        /// One instance runs per Modbus analog channel. On each 100 ms pass, if its channel uses
        /// Modbus TCP and no lower-numbered channel is in the same group, it sends the channel's
        /// request. It then hands the reply to every channel in the group, itself included, so each
        /// group is polled once, by its lowest-numbered member.
        /// </summary>
        private static void ExtTCPBusSender()
        {
            // The thread Name set in Init gives the channel index, 0 to 15.
            int Number = System.Convert.ToInt32(System.Threading.Thread.CurrentThread.Name);
            ZalroVik.TModbusAnalog MA;
            // Each thread has its own TCP master and message object, so the 16 threads share no
            // connection state here.
            TTCPModbusMaster TCPModbusMaster = new TTCPModbusMaster();
            ZalroVik.TModbusMessage M = new ZalroVik.TModbusMessage();

            while (true)
            {
                Thread.Sleep(100);
                // Re-read on each pass, so a channel switched to or from TCP takes effect on the
                // next pass.
                MA = Param.ModbusAnalog[Number];

                try
                {
                    if (MA.ModConType == ZalroVik.TModbusConnectionType.modbusTCP)
                    {
                        bool Controlled = false;
                        for (int I = 0; I < Number; I++)
                        {
                            if (MA.InSameGroup(Param.ModbusAnalog[I]))
                            {
                                Controlled = true;
                                break;
                            }
                        }
                        if (!Controlled)
                        {
                            MA.FindMessage(M);

                            TCPModbusMaster.SendMessage(ref M);

                            for (int I = 0; I < 16; I++)
                            {
                                if (MA.InSameGroup(Param.ModbusAnalog[I]))
                                {
                                    ZalroVik.TModbusResult r = M.Result;
                                    Param.ModbusAnalog[I].TakeData(M);
                                }
                            }
                        }
                    }
                }
                catch (System.Exception)
                {
                    //All threrds can not be stopped and started each channel change the communication parameter
                }
            }
        }


        /// <summary>
        /// Polls RS-485 Modbus channels over ExtBus, one request per 100 ms pass. It searches up to
        /// 16 channels onward from the last one served for a 485 channel that leads its group,
        /// meaning no lower-numbered channel is in the same group. It sends that channel's request
        /// and passes the reply to every channel in the group.
        /// </summary>
        private static void ExtSender()
        {

            int ErrorCount = 0;

            ZalroVik.TModbusAnalog MA;
            TModbusMessage M = new TModbusMessage();
            int Slave = -1;

            TWatchdog.FlagCounter
                [(int)TWatchdog.watchdogFlagType.ExternalSerialDraw] = 0;

            while (true)
            {
                TWatchdog.watchdogFlags
                    [(int)TWatchdog.watchdogFlagType.ExternalSerialDraw] = true;

                Thread.Sleep(100);
                bool Found = false;
                MA = null;

                for (int i = 0; i < 16; i++)
                {


                    // Continues from the previous pick, so group leaders are served in turn: with
                    // leaders 2 and 9, the picks alternate 2, 9, 2.
                    Slave = (Slave + 1) % 16;
                    MA = Param.ModbusAnalog[Slave];
                    if (MA.ModConType == TModbusConnectionType.modbus485)
                    {
                        bool Controlled = false;
                        for (int I = 0; I < Slave; I++)
                        {
                            if (MA.InSameGroup(Param.ModbusAnalog[I]))
                            {
                                Controlled = true;
                                break;
                            }
                        }
                        if (!Controlled)
                        {
                            Found = true;
                            break;
                        }
                    }
                }
                // When no 485 group leader exists, nothing is sent on this pass.
                if (Found)
                {
                    MA.FindMessage(M);
                    ExtBus.SendMessage(M);
                    for (int I = 0; I < 16; I++)
                    {
                        if (MA.InSameGroup(Param.ModbusAnalog[I])) {
                            TModbusResult Result = M.Result;
                            
                            Param.ModbusAnalog[I].TakeData(M);
                            if (Result != ZalroVik.TModbusResult.mrOK)
                            {
                                ErrorCount++;
                            }
                        }
                    }
                }
            }
        }

        // Returnvalue: 
        // 1: 1 Day
        // 7: 1 Week
        // 30 Month

        public static int BackupPeriod()
        {
            // Any other value counts as a month.
            switch (Param.Archive.BackupPeriod)
            {
                case TBackupPeriod.bpOneDay:
                    return (1);
                case TBackupPeriod.bpOneWeek:
                    return (7);
                case TBackupPeriod.bpOneMonth:
                    return (30);
                default:
                    return (30);
            }
        }
        /// <summary>
        /// Copies the archive folder to BackupPath/Archive/ once the configured number of days has
        /// passed since LastBackupDate. The flood type returns at once. Any failure is swallowed
        /// without updating LastBackupDate, so the next call tries again.
        /// </summary>
        public static void Backup()
        {
            if (Param.Archive.BackupType == TBackupType.buFlood)
            {
                return;
            }
            try
            {
                long DayDiff = System.DateTime.Now.Ticks - Param.Archive.LastBackupDate.Ticks;
                // Ticks are 100 ns each, so dividing by 86400 and then by 10,000,000 yields whole
                // days: 36 hours gives 1.
                DayDiff /= 86400L;
                DayDiff /= 10000000L;
                int Period = BackupPeriod();
                string Path = Param.Archive.BackupPath + "/Archive/";

                if (DayDiff >= Period)
                {
                    //Check the availability of the backup directory
                    if (!System.IO.Directory.Exists(Path))
                    {
                        try
                        {
                            System.IO.Directory.CreateDirectory(Path);
                        }
                        catch (Exception)
                        {
                            return;
                        }
                    }
                    //And now subdir sync is performed

                    try
                    {
                        var Dir = new TDirSychronization();

                        Dir.DestinationDir = Path;


                        var SyncDate = System.DateTime.Now;

                        // If a sync date is read from the destination, the sync starts from it
                        // with Complete false; otherwise Complete is true.
                        if (TUtils.ReadSyncDate(Path, ref SyncDate))
                        {
                            Dir.Complete = false;
                            Dir.SyncStartDate = SyncDate;
                        }
                        else
                        {
                            Dir.Complete = true;
                        }



                        Dir.SourceDir = TUtils.ArchivePath();
                        Dir.SychronizeThread();

                        // Set only after SychronizeThread returns without throwing; Write makes
                        // FileWriter save the new date.
                        Param.Archive.LastBackupDate = System.DateTime.Now;

                        Write = true;
                    }
                    catch (System.Exception)
                    {
                    }
                }
            }
            catch (System.Exception)
            {

            }
        }

        /// <summary>
        /// Ensures the Update folder exists in the archive path, and reboots when Complete.txt
        /// there has a size of 8. FileWriter calls this every 5 s under lockerParam.
        /// </summary>
        public static void CheckUpdate()
        {
            string UpdatePath = TUtils.ArchivePath() + "Update/";
            string UpdateComplete = UpdatePath + "Complete.txt";

            if (!System.IO.Directory.Exists(UpdatePath))
            {
                System.IO.Directory.CreateDirectory(UpdatePath);
            }

            if (System.IO.Directory.Exists(UpdatePath) && (TUtils.FileSize(UpdateComplete) == 8))
            {
                TUtils.Reboot();
            }
        }

        /// <summary>
        /// Applies a remote configuration. When UpdateParam/Complete.txt has size 8, every file in
        /// UpdateParam is copied over the one of the same name in the archive folder and deleted
        /// from UpdateParam. The device then logs the change and reboots. Complete.txt is among the
        /// files moved, so the folder no longer triggers after the restart. On an error, a failure
        /// is logged and no reboot occurs; files moved before the error stay moved.
        /// </summary>
        public static void CheckParam()
        {
            string UpdatePath = TUtils.ArchivePath() + "UpdateParam/";
            string BuiltPath = TUtils.ArchivePath();
            string UpdateComplete = UpdatePath + "Complete.txt";

            if (!System.IO.Directory.Exists(UpdatePath))
            {
                System.IO.Directory.CreateDirectory(UpdatePath);
            }

            if (System.IO.Directory.Exists(UpdatePath) && (TUtils.FileSize(UpdateComplete) == 8))
            {
                string[] files = System.IO.Directory.GetFiles(UpdatePath);
                if (files != null)
                {
                    if (files.Length > 0)
                    {
                        try
                        {
                            for (int I = 0; I < files.Length; I++)
                            {
                                System.IO.File.Copy(files[I], BuiltPath + System.IO.Path.GetFileName(files[I]), true);
                                System.IO.File.Delete(files[I]);
                            }

                            var log = new ZalroVik.TILog();

                            log.Date = System.DateTime.Now.ToOADate();
                            log.Def = TUtils.Lang("Uzaktan konfigürasyon yuklendi!!!", "Configuration uploaded remotely!!!");
                            TILogMan.AddILog(ref log);
                            TUtils.Reboot();
                        }
                        catch (Exception)
                        {
                            var log = new ZalroVik.TILog();
                            log.Date = System.DateTime.Now.ToOADate();
                            log.Def = TUtils.Lang("Konfigürasyon güncelleme başarızız oldu", "Configuration update was failed");
                            TILogMan.AddILog(ref log);
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Housekeeping loop on the Writer thread, one pass every 5 s. Every 12th pass, about once
        /// a minute, it refreshes temperatures (not on IMX6), writes totals under lockerTOT, writes
        /// diagnostics if enabled and saves profiles. On every pass it saves parameters when Write
        /// is set and checks for dropped updates.
        /// </summary>
        private static void FileWriter()
        {
            int B = 0;
            while (true)
            {
                Thread.Sleep(5000);
                B = (B + 1) % 12;

                if (B == 0)
                {
                    if (CPUType != TCPUType.cpuIMX6)
                    {
                        GetTemp(HProc, ref ModuleTemp, ref CoreTemp);
                    }

                    lock (lockerTOT)
                    {
                        Totals.WriteToFile();
                    }

                    if (Param.serialDiagnostic == TOnOff.opON)
                    {
                        TDiagMan.Write();
                    }

                    TProfileMan.SaveToFile();
                }

                if (Write)
                {
                    // ConfigurationDate is stamped in ticks before writing, so the saved file
                    // carries the time of this save.
                    Param.ConfigurationDate = DateTime.Now.Ticks;
                    Param.WriteToFileXXX();
                    TSourceInit.AssignValues();
                    Write = false;
                }

                lock (lockerParam)
                {
                    CheckUpdate();
                    CheckParam();
                }
            }
        }

        /// <summary>
        /// Runs every 50 ms. For each watchdog flag type, a raised flag is lowered and its counter
        /// reset, while a flag still lowered increases its counter unless the counter is negative.
        /// When a counter passes flagWait for its type, Reset is set, the WATCHDOG error bit is
        /// raised and an exception leaves the loop, so WSet and WClear stop being called. The same
        /// loop drives a LED pattern through PWMData.
        /// </summary>
        private static void SetWatchDog()
        {
            bool B = false;
            int led = 15;
            Byte fade = 0;
            Byte faden = 0;

            while (true)
            {
                Thread.Sleep(50);

                for (int I = 0; I < (int)TWatchdog.watchdogFlagType.Count; I++)
                {
                    if ((!TWatchdog.watchdogFlags[I]) && (TWatchdog.FlagCounter[I] >= 0))
                    {
                        TWatchdog.FlagCounter[I]++;
                        if (TWatchdog.FlagCounter[I] > TWatchdog.flagWait[I])
                        {
                            Reset = true;
                            setDeviceError(TDeviceErrors.WATCHDOG, true);
                            throw new Exception("Set Watchdog" + ((TWatchdog.watchdogFlagType)I).ToString());
                        }
                    }
                    else
                    {
                        TWatchdog.watchdogFlags[I] = false;
                        TWatchdog.FlagCounter[I] = 0;
                    }
                }

                // B flips on each 50 ms tick: true ticks step the LED and call WSet, false ticks
                // call WClear, so the pattern advances every 100 ms.
                B = !B;

                if (B)
                {

                    // led starts at 15, so the first step wraps to 0 and loads the fade value; one
                    // full cycle is 16 steps, or 1.6 s.
                    led++;
                    if (led == 16)
                    {
                        led = 0;

                        fade = (byte)Form1.FadingValue;
                        // faden holds the inverted low four bits of fade: e.g. fade 0x3 gives 0xC.
                        faden = (byte)((~(fade)) & 0x0F);
                    }


                    // Steps 0-4 are on, 5 is off, 6-9 output bits 0-3 of fade, 10-13 output bits
                    // 0-3 of faden, and 15 is off. Step 14 makes no call, so the output keeps its
                    // step-13 state.
                    if (led < 5)
                    {
                        PWMData(true);

                    }
                    else if (led < 6)
                    {
                        PWMData(false);

                    }
                    else if (led < 10)
                    {


                        PWMData(((fade & (1 << (led - 6))) > 0));

                    }
                    else if (led < 14)
                    {

                        PWMData(((faden & (1 << (led - 10))) > 0));

                    }
                    else if (led == 15)
                    {

                        PWMData(false);

                    }
                    if (!Reset)
                        WSet();

                }
                else
                {
                    if (!Reset)
                        WClear();
                }
            }
        }

        /// <summary>
        /// Maps a raw touch point linearly from the calibration rectangle CP1-CP2 onto the screen
        /// rectangle P1-P2. E.g. with CP1.X 100, CP2.X 900, P1.X 40 and P2.X 600, a raw X of 500
        /// gives (400/800)*560+40 = 320. With the defaults below, the map is the identity.
        /// </summary>
        static void FindPoint(ref int X, ref int Y)
        {
            double PX;
            double PY;

            PX = ((X - CP1.X) / (double)(CP2.X - CP1.X)) * (P2.X - P1.X) + P1.X;
            PY = ((Y - CP1.Y) / (double)(CP2.Y - CP1.Y)) * (P2.Y - P1.Y) + P1.Y;

            X = (int)PX;
            Y = (int)PY;
        }

        /// <summary>
        /// Screen targets for calibration; together with CP1 and CP2 they define FindPoint's
        /// mapping.
        /// </summary>
        public static System.Drawing.Point P1 = new System.Drawing.Point(40, 40);
        public static System.Drawing.Point P2 = new System.Drawing.Point(600, 400);
        public static System.Drawing.Point CP1 = new System.Drawing.Point(40, 40);
        public static System.Drawing.Point CP2 = new System.Drawing.Point(600, 400);
        public static int CalState = -1;
        private static void ReadTouch()
        {
        }

        private static void ReadSwitches()
        {
        }

        public TDevMan()
        {
        }
    }
}
