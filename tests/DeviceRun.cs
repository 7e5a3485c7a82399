using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using System.Xml.Serialization;
using LorroBex;
using ZalroVik;

namespace Tests
{
    /// <summary>
    /// LorroBex.exe started as the user starts it, in a fresh working folder, with the stand-ins
    /// of stubs/ as its peers: the slot cards on COM1, a Modbus field device on COM2 and on
    /// Modbus-TCP, and a time server, all on this machine.
    /// </summary>
    public class DeviceRun : IDisposable
    {
        /// <summary>
        /// Work is a new temp folder for each run. Archive ends with a separator so that callers
        /// can append file names directly, and Backup is the backup target set in the
        /// configuration.
        /// </summary>
        public readonly string Work, Archive, Backup;
        /// <summary>
        /// Every started process in start order, so that Dispose can stop them.
        /// </summary>
        readonly List<Process> processes = new List<Process>();
        public const int FieldValue = 1234, TcpValue = 4321;
        /// <summary>When the error log first held the entry of TDevMan.Init's start-up refusal.</summary>
        public Task<DateTime> InitErrorLogged;

        internal static string Stubs()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(dir, "stubs")))
                dir = Path.GetDirectoryName(dir);
            return Path.Combine(dir, "stubs");
        }

        void Start(string file, string arguments)
        {
            // Relative names such as COM1 or slots resolve inside Work, because each process
            // starts with Work as its working directory.
            processes.Add(Process.Start(new ProcessStartInfo(file, arguments)
            {
                UseShellExecute = false, WorkingDirectory = Work, RedirectStandardOutput = true
            }));
        }

        public DeviceRun()
        {
            Work = Path.Combine(Path.GetTempPath(), "device" + Guid.NewGuid().ToString("N"));
            Archive = Path.Combine(Work, "SD Card", "Archive") + "/";
            Backup = Path.Combine(Work, "backup");
            Directory.CreateDirectory(Archive);

            TParam p = new TParam();
            p.Lang = TLanguage.langEnglish;
            p.DeviceTag = "REC-TEST";
            p.Slot[0].Type = TSlotType.cDIN;
            p.Slot[0].DIN[0].Recording = TOnOff.opON;
            // Slot 2's card type is left to the start-up scan; its first channel reads 4-20 mA as 0-100 %.
            p.Slot[1].AIN[0].Name = "TANK";
            p.Slot[1].AIN[0].Input = TAInputType.inpMA;
            p.Slot[1].AIN[0].RangeLow = 4;
            p.Slot[1].AIN[0].RangeHigh = 20;
            p.Slot[1].AIN[0].Span = 100;
            p.Slot[1].AIN[0].DP = 2;
            p.MathAnalog[0].Name = "LEVEL";
            p.MathAnalog[0].Equation = "DIN_C1 * 100";
            p.MathAnalog[0].Recording = TOnOff.opON;
            p.MathAlarm1[0].Type = TAlarmType.alrHIGH;
            p.MathAlarm1[0].Set = 50;
            p.ModbusAnalog[0].Name = "FLOW";
            p.ModbusAnalog[0].ModConType = TModbusConnectionType.modbusTCP;
            p.ModbusAnalog[0].IP = "127.0.0.1";
            p.ModbusAnalog[1].Name = "PRESS";
            p.ModbusAnalog[1].ModConType = TModbusConnectionType.modbus485;
            p.ModbusAnalog[1].DeviceAddress = 7;
            p.TimeSync = TOnOff.opON;
            p.TimeServer = "127.0.0.1";
            p.Network.IPAddress = "127.0.0.1";
            p.EMail.Recipients[0] = "ops@example.test";
            p.EMail.ServerName = "127.0.0.1";
            p.EMail.OnNewAlarm = TOnOff.opON;
            p.Archive.BackupPath = Backup;
            p.Archive.BackupPeriod = TBackupPeriod.bpOneDay;
            // A last backup far in the past, together with a one-day period, makes a backup due as
            // soon as the device checks.
            p.Archive.LastBackupDate = new DateTime(2020, 1, 1);
            using (FileStream f = File.Create(Archive + "Param.xml"))
                new XmlSerializer(typeof(TParam)).Serialize(f, p);

            // Runs in this test process before LorroBex starts, so the device finds yesterday's
            // trend already in place.
            WriteTrend(DateTime.Today.AddDays(-1).AddHours(10));

            string bin = AppDomain.CurrentDomain.BaseDirectory;
            File.Copy(Path.Combine(bin, "update.exe"), Path.Combine(Work, "update.exe"));
            Start("socat", "pty,raw,echo=0,link=COM1 pty,raw,echo=0,link=slots");
            Start("socat", "pty,raw,echo=0,link=COM2 pty,raw,echo=0,link=field");
            TestArchive.WaitFor(() => File.Exists(Path.Combine(Work, "COM1")) && File.Exists(Path.Combine(Work, "COM2")), 5000);
            string standin = Path.Combine(Stubs(), "modbus_standin.py");
            // Card 0 is digital and card 1 analog. Digital input 1 is on, and the analog input
            // reads 12 mA, which is 50 % of the 4-20 mA range set for TANK.
            Start("python3", standin + " slots slots --card 0:din --card 1:ain --din 1 --ma 12");
            Start("python3", standin + " slave field --value " + FieldValue);
            Start("python3", standin + " tcp 127.0.0.1 --value " + TcpValue);
            Start("python3", Path.Combine(Stubs(), "sntp_standin.py") + " 127.0.0.1");
            System.Threading.Thread.Sleep(500);
            Start("mono", Path.Combine(bin, "LorroBex.exe"));
            // Polls in the background from start-up, so that the moment the entry first appears is
            // recorded even if the test that reads it runs later.
            InitErrorLogged = Task.Run(() =>
            {
                TestArchive.WaitFor(() => ErrorLog().Contains("Source:TDevMan.Init"), 120000);
                return DateTime.Now;
            });
        }

        /// <summary>The device's error log (ErrorLogs/error.txt).</summary>
        public string ErrorLog()
        {
            string log = Path.Combine(Work, "ErrorLogs", "error.txt");
            return File.Exists(log) ? File.ReadAllText(log) : "";
        }

        /// <summary>
        /// TrendBits = 5 is written as each digital sample, so the export's bits 0..2 read 1, 0, 1.
        /// </summary>
        public const float TrendValue = 42.5f, TrendBits = 5;

        /// <summary>
        /// One minute of trend, written the way the recorder writes it, for the channels that the
        /// EUAS export reads: channel 1 of slot 3's analog card and slot 2's digital inputs.
        /// </summary>
        void WriteTrend(DateTime minute)
        {
            // Replaces the static configuration in this test process so that AssignSourceGroups
            // builds the sources these channels need. Slot indexes 2 and 1 are the third and
            // second slots.
            TDevMan.Param = new TParam();
            TDevMan.Param.Slot[2].Type = TSlotType.cAIN;
            TDevMan.Param.Slot[1].Type = TSlotType.cDIN;
            TSourceInit.AssignSourceGroups();
            TRecorder.Init();
            foreach (ESource S in new[] { new ESource(TSourceType.srcAIN, 2, 0), new ESource(TSourceType.srcDIN, 1, 0) })
            {
                TSourceBuffer B = new TSourceBuffer();
                B.CreateBuffers();
                for (int i = 0; i < B.Buffer.Length; i++)
                    B.Buffer[i] = S.Type == TSourceType.srcAIN ? TrendValue : TrendBits;
                B.TransferDate = minute;
                B.BufferReady = true;
                // Writes into Archive, the same folder that LorroBex later reads.
                TRecorder.FlushChannelBufferFromTCP(Archive, TSourceManager.Source(S), ref B);
            }
        }

        /// <summary>The records of one of the device's logs, newest first.</summary>
        public List<T> Log<T>(string name) where T : MyGenericRecord, new()
        {
            // Opens the log file in the archive directly and reads it while the device is still
            // running.
            TGenericFile<T> file = new TGenericFile<T> { FileName = Archive + name, MAX_RECORD_COUNT = 10000 };
            file.CheckData();
            T[] records = new T[file.Count()];
            for (int i = 0; i < records.Length; i++) records[i] = new T();
            // Skips the read for an empty log. The true argument gives newest-first order.
            if (records.Length > 0) file.Read(records, 0, records.Length, true);
            return new List<T>(records);
        }

        /// <summary>The device's status page (its web server's default.htm).</summary>
        public string StatusPage()
        {
            string page = Path.Combine(Work, @"\Windows\www\wwwpub\default.htm");
            return File.Exists(page) ? File.ReadAllText(page) : "";
        }

        public void Dispose()
        {
            for (int i = processes.Count - 1; i >= 0; i--)
                if (!processes[i].HasExited) processes[i].Kill();
        }
    }
}
