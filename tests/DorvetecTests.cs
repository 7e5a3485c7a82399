/*
 * Exercises the DORVETEC program's static state from end to end. Each test starts from
 * FreshSettings, which points TDevMan at a new temporary folder. It then changes parameters or
 * starts peer processes on loopback addresses, and checks what was saved, logged or fetched.
 * Background workers are polled with TestArchive.WaitFor until the expected state appears. They
 * are stopped or closed in finally blocks so that the next test starts quiet.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Serialization;
using DORVETEC;
using Xunit;

namespace Tests
{
    public class DorvetecTests
    {
        /// <summary>
        /// Gives each test its own GUID-named folder under the temp path, so no test reads
        /// parameters another one saved; LocalFolder is set before LoadParams and TLogs.Init are
        /// called.
        /// </summary>
        static void FreshSettings()
        {
            TDevMan.LocalFolder = Path.Combine(Path.GetTempPath(), "dv" + Guid.NewGuid().ToString("N"));
            TDevMan.LoadParams();
            TLogs.Init();
        }

        [Fact]
        public void SettingsSurviveSaveAndLoad()
        {
            FreshSettings();
            TDevMan.GeneralParam.Lang = ZalroVik.TLanguage.langTurkish;
            TDevMan.PortParam.Items[2].IPAddress = "127.0.0.1";
            TDevMan.SQLParam.Name = "127.0.0.1,1433";
            TDevMan.DeviceParam.Device[5].IP = "127.0.0.2";
            TDevMan.DeviceParam.Device[5].Tag = "KILN";
            TDevMan.DeviceParam.Device[5].TCPCom = true;
            TDevMan.SaveParams();

            // Loading again replaces the values assigned above with what SaveParams wrote, so the
            // asserts check the round trip.
            TDevMan.LoadParams();
            Assert.Equal(ZalroVik.TLanguage.langTurkish, TDevMan.GeneralParam.Lang);
            Assert.Equal("127.0.0.1", TDevMan.PortParam.Items[2].IPAddress);
            Assert.Equal("127.0.0.1,1433", TDevMan.SQLParam.Name);
            Assert.Equal("KILN", TDevMan.DeviceParam.Device[5].Tag);
            // ID was never assigned, yet device 5 reads back ID 5, its index in the Device array.
            Assert.Equal(5, TDevMan.DeviceParam.Device[5].ID);
            // TCPCom was set true before the save and reads false after the load, so that flag
            // does not come back from the file.
            Assert.False(TDevMan.DeviceParam.Device[5].TCPCom);
            Assert.StartsWith(TDevMan.SettingsPath(), TDevMan.DeviceParam.Device[5].MainDirectory());

            // In normal (client) mode the recorder data is the server's.
            TDevMan.GeneralParam.WorkingMode = TWorkingMode.modeClient;
            TDevMan.GeneralParam.ServerPath = "/srv/share";
            // In client mode DataPath is the ServerPath with a trailing slash added: /srv/share
            // gives /srv/share/.
            Assert.Equal("/srv/share/", TDevMan.DataPath());
        }

        [Fact]
        public void ProgramLogKeepsItsNewest1000Entries()
        {
            FreshSettings();
            // Worked example: 1005 entries go in and 1000 come back, newest first, so index 0 is
            // entry 1004, index 999 is entry 5, and entries 0 to 4 are gone.
            for (int i = 0; i < 1005; i++)
                TLogs.TCPLog.AddILog("Poll", "entry " + i);
            var entries = TLogs.TCPLog.Read();
            Assert.Equal(1000, entries.Count);
            Assert.Equal("entry 1004", entries[0].Def);
            Assert.Equal("entry 5", entries[999].Def);
            Assert.Equal("Poll", entries[0].Source);
        }

        [Fact]
        public void DeviceSearchFindsARecorderOnTheLoopback()
        {
            ZalroVik.TUDPClient recorder = new ZalroVik.TUDPClient { Tag = "OVEN-2" };
            recorder.SetIP("127.0.0.2", true);
            TUDPSearch search = new TUDPSearch();
            try
            {
                Assert.True(search.SetIP("127.0.0.1", true));
                // target is set to the recorder's endpoint so that Search sends its requests
                // there.
                search.target = new System.Net.IPEndPoint(System.Net.IPAddress.Parse("127.0.0.2"), 502);
                // Each round sends a search and allows 200 ms for an answer, until Dev lists a
                // device or 5 seconds pass.
                TestArchive.WaitFor(() => { search.Search(); Thread.Sleep(200); return search.Dev.Count > 0; }, 5000);
                Assert.Equal("OVEN-2", search.Dev[0].Tag);
                Assert.Equal("127.0.0.2", search.Dev[0].IP);
            }
            finally
            {
                // Each receive loop is ended with an empty datagram before its socket closes,
                // because a later socket may reuse the descriptor.
                TestArchive.EndReceiveLoop(search.socket);
                search.Close();
                TestArchive.EndReceiveLoop(recorder.socket);
                recorder.socket.Close();
            }
        }

        [Fact]
        public void AdapterCheckKnowsTheComputersAddresses()
        {
            var adapters = frmSelectNetwork.getAdapters();
            Assert.Contains(adapters, a => a.ip == "127.0.0.1");
            // checkIP accepts only an address that appears among the adapters, so the any-address
            // is refused.
            Assert.True(frmSelectNetwork.checkIP("127.0.0.1", adapters));
            Assert.False(frmSelectNetwork.checkIP("0.0.0.0", adapters));
        }

        [Fact]
        public void RecorderArchiveFromDiskGivesItsTagAndType()
        {
            FreshSettings();
            // Builds a recorder disk in a temp folder: an ALARM folder holding one file, and a
            // Param.xml written by XmlSerializer.
            string disk = Path.Combine(Path.GetTempPath(), "disk" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(disk, "ALARM"));
            File.WriteAllText(Path.Combine(disk, "ALARM", "note.txt"), "x");
            LorroBex.TParam p = new LorroBex.TParam { DeviceTag = "PRESS-7", DeviceType = ZalroVik.TDeviceType.PR100 };
            p.Security.User[0].Password = "4711";
            using (FileStream f = File.Create(Path.Combine(disk, "Param.xml")))
                new XmlSerializer(typeof(LorroBex.TParam)).Serialize(f, p);

            // Configure fills device 3 with the tag, type and security users from the disk's
            // Param.xml and copies ALARM into its archive directory; the bare temp folder, with no
            // Param.xml written by this test, gives false.
            Assert.True(RECORDERDEF.Configure(3, disk));
            TRDevice d = TDevMan.DeviceParam.Device[3];
            Assert.Equal("PRESS-7", d.Tag);
            Assert.Equal(ZalroVik.TDeviceType.PR100, d.Type);
            Assert.Equal("4711", d.PR100Param.Security.User[0].Password);
            Assert.True(File.Exists(Path.Combine(d.ArchiveDirectory(), "ALARM", "note.txt")));
            Assert.False(RECORDERDEF.Configure(4, Path.GetTempPath()));
        }
        /// <summary>
        /// Device 0 is aimed at RecorderRun's address and password and set active with Aktif = 1,
        /// on top of fresh settings with port item 0 on the loopback.
        /// </summary>
        static TRDevice PolledRecorder()
        {
            FreshSettings();
            TDevMan.PortParam.Items[0].IPAddress = "127.0.0.1";
            TRDevice d = TDevMan.DeviceParam.Device[0];
            d.IP = RecorderRun.Address;
            d.Password = RecorderRun.Password;
            d.Aktif = 1;
            return d;
        }

        [Fact]
        public void PollingStoresTheRecordersValuesLogsAndTrend()
        {
            // The finally below stops the readers before disposing RecorderRun kills the peer
            // processes.
            using (new RecorderRun())
            {
                TRDevice d = PolledRecorder();
                TCPModbusMaster.InitReaders();
                try
                {
                    var level = new ZalroVik.ESource(ZalroVik.TSourceType.srcMATHANALOG, 0, 0);
                    // Waits up to 30 seconds until parameters are loaded, the math analog buffer
                    // has been set within the last two minutes, writer 4 holds record 1, and
                    // channel 0 reads 42.5.
                    TestArchive.WaitFor(() => d.ParamLoaded && d.SourceBuffer(level).LastSetTime > DateTime.Now.AddMinutes(-2)
                        && d.Writers[4].RNo == 1 && d.SourceGroups[(int)level.Type, 0].Sources[0].PV == 42.5, 30000);
                    Assert.True(d.TCPCom);
                    Assert.Equal("1.2.3", d.Version);
                    Assert.Equal("REC-STANDIN", d.Tag);
                    Assert.Equal(1, d.LogCount[4]);
                    Assert.Equal("FLOW", d.SourceGroups[(int)level.Type, 0].Sources[1].Name);
                    Assert.Equal(1, d.SourceGroups[(int)ZalroVik.TSourceType.srcDIN, 0].Sources[2].PV);

                    var olog = new ZalroVik.TOLog[] { new ZalroVik.TOLog() };
                    Assert.True(((ZalroVik.TGenericFile<ZalroVik.TOLog>)d.Writers[4]).Read(olog, 1, 1, false));
                    Assert.Equal("LOGIN 1", olog[0].Def);

                    // The minute before the last buffer update must already have a trend file in
                    // the archive, and CheckFile confirms it.
                    DateTime minute = d.SourceBuffer(level).LastSetTime.AddMinutes(-1);
                    int sm = 0, sr = 0;
                    Assert.True(ZalroVik.TRecorder.CheckFile(level, minute, ref sm, ref sr, d.ArchiveDirectory()));
                    Assert.Contains("connected", TLogs.TCPLog.Read()[0].Def);
                }
                finally
                {
                    TCPModbusMaster.Stop();
                }
            }
        }

        [Fact]
        public void ConfigurationUploadIsReportedThroughConfSend()
        {
            // With recorder false only the FTP server runs, so this result comes from the FTP
            // worker alone.
            using (RecorderRun recorder = new RecorderRun(false))
            {
                TRDevice d = PolledRecorder();
                Directory.CreateDirectory(Path.Combine(recorder.Disk, "Archive", "UpdateParam"));
                Directory.CreateDirectory(d.ArchiveDirectory());
                File.WriteAllText(d.ArchiveDirectory() + "Param.xml", "<TParam />");
                // SendFile makes the worker started by InitFTP upload the archive's Param.xml into
                // UpdateParam, which is why both folders were created; confSend turns nonzero when
                // the upload ends, and 1 is the expected value.
                d.ParamUpload = TParamUploadState.SendFile;
                TDevMan.DeviceParam.InitFTP();
                TestArchive.WaitFor(() => d.confSend != 0);
                Assert.Equal(1, d.confSend);
                Assert.Equal("<TParam />", File.ReadAllText(Path.Combine(recorder.Disk, "Archive", "UpdateParam", "Param.xml")));
                // The newest FTP log entry must not contain the device password.
                Assert.DoesNotContain(RecorderRun.Password, TLogs.FTPLog.Read()[0].Def);
            }
        }
        [Fact]
        public void DatabaseIsCreatedOnceAndFoundTheSecondTime()
        {
            FreshSettings();
            TDevMan.SQLParam.Name = "127.0.0.1,1433";
            // A Python script runs as the database peer on port 1433 and is given one second to
            // start listening.
            System.Diagnostics.Process sql = System.Diagnostics.Process.Start("python3", Path.Combine(DeviceRun.Stubs(), "tds_standin.py"));
            try
            {
                Thread.Sleep(1000);
                // TDatabase is reached by reflection; its methods are called as static, with no
                // arguments, and return bool.
                Type db = typeof(TDevMan).Assembly.GetType("DORVETEC.TDatabase");
                Func<string, bool> call = name => (bool)db.GetMethod(name).Invoke(null, null);
                Assert.True(call("InitConnection"));
                Assert.True(call("CheckDataBase"));
                // A second CREATE DATABASE would be refused and logged.
                Assert.True(call("InitConnection"));
                Assert.Empty(TLogs.SQLLog.Read());
            }
            finally
            {
                // Kill ends the Python process even when an assert fails.
                sql.Kill();
            }
        }
    }
}
