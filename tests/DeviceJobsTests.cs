using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;
using ZalroVik;

namespace Tests
{
    /// <summary>The recorder's jobs, each reaching its result in a running LorroBex.exe.</summary>
    public class DeviceJobsTests : IClassFixture<DeviceRun>
    {
        /// <summary>
        /// Shared by all tests in the class, so every test sees the same device process and working
        /// folder.
        /// </summary>
        readonly DeviceRun device;
        /// <summary>
        /// Limit passed to each TestArchive.WaitFor here. It is generous because the device reaches
        /// some results only after start-up and its first cycles.
        /// </summary>
        const int Minute = 120000;

        public DeviceJobsTests(DeviceRun run)
        {
            device = run;
        }

        /// <summary>The value shown for a channel on the status page.</summary>
        string PageValue(string channel)
        {
            // Finds the header cell whose FONT text is exactly the channel name and captures the
            // FONT text of the next header cell. Returns null until the page exists and has that
            // row.
            Match m = Regex.Match(device.StatusPage(), ">" + channel + @"</FONT></th>\s*<th[^>]*><FONT[^>]*>([^<]*)<");
            return m.Success ? m.Groups[1].Value : null;
        }

        [Fact]
        public void StartUpBuildsTheGroupsAndShowsTheirValues()
        {
            TestArchive.WaitFor(() => PageValue("LEVEL") == "100", Minute);
            Assert.Contains("REC-TEST", device.StatusPage());
            Assert.True(File.Exists(device.Archive + "Version.txt"));
        }

        [Fact]
        public void SlotCardInputReachesItsSourceAndRaisesTheAlarm()
        {
            // The card in slot 1 is digital with its first input recording, so the raised input is
            // logged in DLOG under its source name.
            TestArchive.WaitFor(() => device.Log<TAlarm>("DLOG").Any(a => a.Def.StartsWith("DIN_C1")), Minute);
            // The analog card is found at start, calibrated by its own counts: 12 mA is half of 4-20 mA.
            TestArchive.WaitFor(() => PageValue("TANK") == "50.00", Minute);
            // LEVEL at 100 is above the high alarm set point of 50 that DeviceRun configures, so
            // the math alarm goes to state 1.
            TestArchive.WaitFor(() => device.Log<TAlarm>("ALARM").Any(a => a.Type == (int)TSourceType.srcMATHANALOGALARMA && a.State == 1), Minute);
            // The alarm is mailed; in this build the mail licence check refuses it, and that is logged.
            TestArchive.WaitFor(() => device.Log<TILog>("ILOG").Any(l => l.Def.Contains("E-Mail Error")), Minute);
        }

        [Fact]
        public void RecordedChannelGetsItsTrendFile()
        {
            DateTime today = DateTime.Now;
            string file = TRecorder.FileName(device.Archive, new ESource(TSourceType.srcMATHANALOG, 0, 0), today);
            TestArchive.WaitFor(() => File.Exists(file) && new FileInfo(file).Length > 16, Minute);
        }

        [Fact]
        public void ExternalModbusInputsFollowTheirDevices()
        {
            TestArchive.WaitFor(() => PageValue("PRESS") == DeviceRun.FieldValue.ToString(), Minute);
            TestArchive.WaitFor(() => PageValue("FLOW") == DeviceRun.TcpValue.ToString(), Minute);
        }

        [Fact]
        public void DiscoveryAnswersWithTheDeviceTag()
        {
            using (UdpClient pc = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
            {
                // Each try waits at most one second for a reply. A timeout raises a
                // SocketException, which is swallowed so that WaitFor sends the question again.
                pc.Client.ReceiveTimeout = 1000;
                // The question and the reply are UTF-16 text, so the tag is decoded with the same
                // encoding.
                byte[] ask = Encoding.Unicode.GetBytes("WHOYOUARE");
                string tag = null;
                TestArchive.WaitFor(() =>
                {
                    pc.Send(ask, ask.Length, new IPEndPoint(IPAddress.Loopback, 502));
                    IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
                    try { tag = Encoding.Unicode.GetString(pc.Receive(ref from)); } catch (SocketException) { }
                    return tag != null;
                }, Minute);
                Assert.Equal("REC-TEST", tag);
            }
        }

        [Fact]
        public void ClockIsSynchronisedWithTheTimeServer()
        {
            TestArchive.WaitFor(() => device.Log<TILog>("ILOG").Any(l => l.Def.StartsWith("NTP Time sync was completed")), Minute);
        }

        [Fact]
        public void AnErrorRaisedAtStartReachesTheErrorLogAtOnce()
        {
            // Blocks until the fixture's background task has seen the TDevMan.Init entry. It holds
            // the moment the log was first seen to contain it.
            DateTime logged = device.InitErrorLogged.Result;
            Match entry = Regex.Match(device.ErrorLog(), @"Date:(\S+ \S+)\s+Source:TDevMan\.Init");
            DateTime raised = DateTime.ParseExact(entry.Groups[1].Value, "dd/MM/yy HH:mm:ss", CultureInfo.InvariantCulture);
            // The entry's own timestamp must lie no more than five seconds before the test process
            // first saw it in error.txt.
            Assert.InRange((logged - raised).TotalSeconds, 0, 5);
        }

        [Fact]
        public void ArchiveIsBackedUpAndTheDailyExportWritten()
        {
            DateTime yesterday = DateTime.Today.AddDays(-1);
            // The export and the backup are due for yesterday, because WriteTrend put yesterday's
            // 10:00 minute into the archive before the device started.
            string zip = device.Archive + yesterday.ToString("yyyMMdd") + "U01.zip";
            TestArchive.WaitFor(() => File.Exists(zip), Minute);
            // The row of a recorded second: the analog channel, then the digital inputs' bits 0..2.
            string csv = device.Archive + yesterday.ToString("yyyMMdd") + "U01.csv";
            // A second inside that written minute. Its fields after the first three are the values
            // that WriteTrend stored.
            string row = File.ReadAllLines(csv).First(l => l.StartsWith(yesterday.ToString("dd.MM.yyyy") + ";10:00:30;"));
            // The digital bits come from TrendBits = 5, binary 101, so bits 0, 1 and 2 read 1, 0
            // and 1.
            Assert.Equal(new[] { "42.500", "0.000", "0.000", "1", "0", "1" }, row.Split(';').Skip(3).Take(6));
            // The backup waits for the export, and then holds it whole.
            TestArchive.WaitFor(() => File.Exists(Path.Combine(device.Backup, "Archive", "Sync.txt")), Minute);
            // Equal lengths show that the backup copied the export after it was complete, not
            // while it was being written.
            Assert.Equal(new FileInfo(csv).Length, new FileInfo(Path.Combine(device.Backup, "Archive", Path.GetFileName(csv))).Length);
            Assert.True(Directory.Exists(Path.Combine(device.Backup, "Archive", "ALARM")));
        }
    }
}
