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

            TDevMan.LoadParams();
            Assert.Equal(ZalroVik.TLanguage.langTurkish, TDevMan.GeneralParam.Lang);
            Assert.Equal("127.0.0.1", TDevMan.PortParam.Items[2].IPAddress);
            Assert.Equal("127.0.0.1,1433", TDevMan.SQLParam.Name);
            Assert.Equal("KILN", TDevMan.DeviceParam.Device[5].Tag);
            Assert.Equal(5, TDevMan.DeviceParam.Device[5].ID);
            Assert.False(TDevMan.DeviceParam.Device[5].TCPCom);
            Assert.StartsWith(TDevMan.SettingsPath(), TDevMan.DeviceParam.Device[5].MainDirectory());

            // In normal (client) mode the recorder data is the server's.
            TDevMan.GeneralParam.WorkingMode = TWorkingMode.modeClient;
            TDevMan.GeneralParam.ServerPath = "/srv/share";
            Assert.Equal("/srv/share/", TDevMan.DataPath());
        }

        [Fact]
        public void ProgramLogKeepsItsNewest1000Entries()
        {
            FreshSettings();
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
                search.target = new System.Net.IPEndPoint(System.Net.IPAddress.Parse("127.0.0.2"), 502);
                TestArchive.WaitFor(() => { search.Search(); Thread.Sleep(200); return search.Dev.Count > 0; }, 5000);
                Assert.Equal("OVEN-2", search.Dev[0].Tag);
                Assert.Equal("127.0.0.2", search.Dev[0].IP);
            }
            finally
            {
                search.Close();
                recorder.socket.Close();
            }
        }

        [Fact]
        public void AdapterCheckKnowsTheComputersAddresses()
        {
            var adapters = frmSelectNetwork.getAdapters();
            Assert.Contains(adapters, a => a.ip == "127.0.0.1");
            Assert.True(frmSelectNetwork.checkIP("127.0.0.1", adapters));
            Assert.False(frmSelectNetwork.checkIP("0.0.0.0", adapters));
        }

        [Fact]
        public void RecorderArchiveFromDiskGivesItsTagAndType()
        {
            FreshSettings();
            string disk = Path.Combine(Path.GetTempPath(), "disk" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(disk, "ALARM"));
            File.WriteAllText(Path.Combine(disk, "ALARM", "note.txt"), "x");
            LorroBex.TParam p = new LorroBex.TParam { DeviceTag = "PRESS-7", DeviceType = ZalroVik.TDeviceType.PR100 };
            p.Security.User[0].Password = "4711";
            using (FileStream f = File.Create(Path.Combine(disk, "Param.xml")))
                new XmlSerializer(typeof(LorroBex.TParam)).Serialize(f, p);

            Assert.True(RECORDERDEF.Configure(3, disk));
            TRDevice d = TDevMan.DeviceParam.Device[3];
            Assert.Equal("PRESS-7", d.Tag);
            Assert.Equal(ZalroVik.TDeviceType.PR100, d.Type);
            Assert.Equal("4711", d.PR100Param.Security.User[0].Password);
            Assert.True(File.Exists(Path.Combine(d.ArchiveDirectory(), "ALARM", "note.txt")));
            Assert.False(RECORDERDEF.Configure(4, Path.GetTempPath()));
        }
    }
}
