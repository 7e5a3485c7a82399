/*
 * Tests the LorroBex and ZalroVik code in process. An SNTP client talks to a one-shot UDP server
 * thread, and source groups are built from slot cards. Totalisers go through their file, and
 * WinForms dialogs are driven by UiDriver. A Modbus RTU slave answers over a socat
 * pseudo-terminal, and a Modbus TCP poll goes to a device that never replies. Because the state is
 * static, most tests replace TDevMan.Param with a new TParam, and file tests call
 * TestArchive.Create first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using LorroBex;
using Xunit;
using ZalroVik;

namespace Tests
{
    public class LorroBexTests
    {
        /// <summary>Answers one SNTP request on 127.0.0.1:123 with the given first byte and transmit time.</summary>
        static Thread SntpServer(UdpClient server, byte first, DateTime utc)
        {
            Thread t = new Thread(() =>
            {
                IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
                server.Receive(ref from);
                // An SNTP packet is 48 bytes; byte 0 packs the leap indicator, version and mode,
                // and byte 1 is the stratum, set to 2 here.
                byte[] reply = new byte[48];
                reply[0] = first;
                reply[1] = 2;
                // Seconds since the NTP epoch of 1900 UTC; the low 32 bits go big-endian into the
                // receive timestamp at byte 32 and the transmit timestamp at byte 40, and the
                // fraction bytes stay zero.
                ulong seconds = (ulong)(utc - new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
                for (int i = 0; i < 4; i++)
                    reply[32 + i] = reply[40 + i] = (byte)(seconds >> (24 - 8 * i));
                server.Send(reply, reply.Length, from);
            });
            // A server left waiting for a request that never came must not keep the test host alive.
            t.IsBackground = true;
            t.Start();
            return t;
        }

        [Fact]
        public void NtpClientTakesTheServersTimeAndRefusesANonServerReply()
        {
            DateTime utc = new DateTime(2030, 1, 2, 3, 4, 5, DateTimeKind.Utc);
            using (UdpClient server = new UdpClient(new IPEndPoint(IPAddress.Loopback, 123)))
            {
                NTPClient clock = new NTPClient("127.0.0.1");
                // 0x1C is leap indicator 0, version 3, mode 4, which makes the packet a server's
                // reply.
                Thread t = SntpServer(server, 0x1C, utc);
                clock.Connect(false, true, 3000);
                t.Join();
                Assert.Equal(utc, clock.TransmitTimestamp.ToUniversalTime());
                // The server's time lies years ahead of the local clock, so the computed offset
                // must exceed a year.
                Assert.True(clock.LocalClockOffset > TimeSpan.FromDays(365));

                // Mode 3 is a client's packet, not a server's answer.
                t = SntpServer(server, 0x1B, utc);
                // 0x1B differs only in mode 3, and the client must refuse it by throwing.
                Assert.ThrowsAny<Exception>(() => clock.Connect(false, true, 3000));
                t.Join();
            }
            // Once the server is disposed nothing answers on port 123, so Connect must throw.
            Assert.ThrowsAny<Exception>(() => new NTPClient("127.0.0.1").Connect(false, true, 300));
        }

        [Fact]
        public void SourceGroupsFollowTheSlotCards()
        {
            TDevMan.Param = new TParam();
            TDevMan.Param.Slot[0].Type = TSlotType.cAIN;
            TDevMan.Param.Slot[0].CC = 3;
            TDevMan.Param.Slot[1].Type = TSlotType.cRELAY;
            TDevMan.Param.Slot[2].Type = TSlotType.cINOUT;
            TDevMan.Param.Slot[3].Type = TSlotType.cAINS;
            TDevMan.Param.Slot[0].AIN[1].Name = "OVEN";
            // AssignSourceGroups rebuilds the static SourceGroups table from the four slot types
            // set above.
            TSourceInit.AssignSourceGroups();

            TSourceGroup ain = TSourceManager.SourceGroups[(int)TSourceType.srcAIN, 0];
            Assert.True(ain.Exist);
            // CC 3 on the analog card gives channels 0 to 2, so channel 1 is the very AIN object
            // of the slot and channel 3 does not exist; slot 1 holds a relay card, so it has no
            // AIN group.
            Assert.Equal(3, ain.CC);
            Assert.Same(TDevMan.Param.Slot[0].AIN[1], TSourceManager.Source(new ESource(TSourceType.srcAIN, 0, 1)));
            Assert.Equal("OVEN", TSourceManager.Name(new ESource(TSourceType.srcAIN, 0, 1)));
            Assert.False(TSourceManager.IsSourceExists(new ESource(TSourceType.srcAIN, 0, 3)));
            Assert.False(TSourceManager.IsSourceExists(new ESource(TSourceType.srcAIN, 1, 0)));
            // With no CC set, the relay card in slot 1 gives 6 relay channels, and the in-out card
            // in slot 2 gives 8 digital inputs and 8 outputs.
            Assert.Equal(6, TSourceManager.SourceGroups[(int)TSourceType.srcRELAY, 1].CC);
            Assert.Equal(8, TSourceManager.SourceGroups[(int)TSourceType.srcDIN, 2].CC);
            Assert.Equal(8, TSourceManager.SourceGroups[(int)TSourceType.srcDOUT, 2].CC);
            // 8-channel inputs lie beyond the first 25 source types.
            Assert.True(TSourceManager.IsSourceExists(new ESource(TSourceType.srcAINS, 3, 7)));
            // Math analog channel 15 of group 0 exists with no card assigned to it.
            Assert.True(TSourceManager.IsSourceExists(new ESource(TSourceType.srcMATHANALOG, 0, 15)));

            List<TSourceGroup> inputs = new List<TSourceGroup>();
            // Collects the analog input groups of any record status; the relay group is not an
            // analog input, so it stays out.
            TSourceManager.SourceGroupList(inputs, TDAType.srcANALOG, TIOType.srcINPUT, TRecordStatus.recANY, false);
            Assert.Contains(ain, inputs);
            Assert.DoesNotContain(TSourceManager.SourceGroups[(int)TSourceType.srcRELAY, 1], inputs);
        }

        [Fact]
        public void SetGroupSwitchesTheShownGroupAndMarksItsReload()
        {
            TDevMan.Param = new TParam();
            // SetGroup(3, true) shows group 3 and marks it for reload, while with false group 0's
            // Reload stays false.
            Form1.SetGroup(3, true);
            Assert.Equal(3, TScreen.Group);
            Assert.True(TDevMan.Param.Groups.Group[3].Reload);
            Form1.SetGroup(0, false);
            Assert.False(TDevMan.Param.Groups.Group[0].Reload);
        }

        [Fact]
        public void TotalisersSurviveAWriteAndALoad()
        {
            TestArchive.Create();
            TDevMan.Param = new TParam();
            TDevMan.Param.MathTOT[2].PV = 12.5;
            TDevMan.Param.Slot[1].AINTOT[0].PV = 7;
            // The values are written to the fresh archive and then read into a new TParam, so only
            // what went through the file can show up; ModbusTOT, never set, reads 0.
            new TTOTStruct().WriteToFile();

            TDevMan.Param = new TParam();
            new TTOTStruct().LoadFromFile();
            Assert.Equal(12.5, TDevMan.Param.MathTOT[2].PV);
            Assert.Equal(7, TDevMan.Param.Slot[1].AINTOT[0].PV);
            Assert.Equal(0, TDevMan.Param.ModbusTOT[0].PV);
        }

        /// <summary>Types the password into the password dialog's second field.</summary>
        static System.Action<System.Windows.Forms.Form> TypePassword(string text)
        {
            // The field is found by Controls order among the KeyTextButtons, index 1.
            return form => System.Linq.Enumerable.ToList(System.Linq.Enumerable.OfType<KeyTextButton>(form.Controls))[1].Text = text;
        }

        [Fact]
        public void PasswordLogsInOnlyWithTheUsersPassword()
        {
            TestArchive.Create();
            TOLogMan.Init();
            TDevMan.Param = new TParam();
            TDevMan.Param.Lang = TLanguage.langEnglish;
            // No user is logged in at the start, and the refused password must leave CurrentUser
            // at -1.
            Security.CurrentUser = -1;
            bool result = true;
            string shown = null;
            // One step per timer tick: type a wrong password, press OK, read the last label's
            // text, which must contain "!", then press CANCEL so that Ask returns false.
            UiDriver.Drive(() => result = Password.Ask(0), TypePassword("99"), UiDriver.Press("OK"),
                form => shown = System.Linq.Enumerable.Last(System.Linq.Enumerable.OfType<System.Windows.Forms.Label>(form.Controls)).Text,
                UiDriver.Press("CANCEL"));
            Assert.False(result);
            Assert.Equal(-1, Security.CurrentUser);
            Assert.Contains("!", shown);

            // The user's own password and OK close the dialog, so Ask returns true and user 0
            // becomes the current user.
            UiDriver.Drive(() => result = Password.Ask(0), TypePassword("10"), UiDriver.Press("OK"));
            Assert.True(result);
            Assert.Equal(0, Security.CurrentUser);
            // The log-in is the operator log's entry.
            TOLog[] last = { new TOLog() };
            // Reads one operator log record from position 0, which must name the user who just
            // logged in.
            TOLogMan.ReadOLog(last, 0, 1);
            Assert.Equal("ADMIN", last[0].Operator);
        }

        [Fact]
        public void ASettingChangedOnAMenuScreenReachesParamXml()
        {
            TestArchive.Create();
            TOLogMan.Init();
            // CF is the serializer that LoadFromFile uses below; Write is cleared so the test can
            // see the menu raise it.
            TDevMan.CF = new System.Xml.Serialization.XmlSerializer(typeof(TParam));
            TDevMan.Param = new TParam();
            TDevMan.Param.Lang = TLanguage.langEnglish;
            TDevMan.Write = false;
            Security.CurrentUser = -1;
            System.Windows.Forms.Control find(System.Windows.Forms.Form form, string name) => form.Controls.Find(name, true)[0];
            // The E-MAIL button is clicked through OnClick and asks for a password; once logged
            // in, the e-mail screen gets port 2525, and its Save button is clicked.
            using (MainMenu menu = new MainMenu())
                UiDriver.Drive(() => UiDriver.Click(System.Linq.Enumerable.First(System.Linq.Enumerable.OfType<System.Windows.Forms.Button>(menu.Controls), b => b.Text == "E-MAIL")),
                    TypePassword("10"),
                    UiDriver.Press("OK"),
                    form => ((KeyTextButton)find(form, "textPort")).NumValue = 2525,
                    form => ((System.Windows.Forms.Button)find(form, "comSave")).PerformClick());

            // The file writer thread saves the parameters when the menu has raised Write.
            Assert.True(TDevMan.Write);
            // The test does the save itself, then reads Param.xml back through CF.
            TDevMan.Param.WriteToFileXXX();
            Assert.Equal(2525, TParam.LoadFromFile(TDevMan.CF).EMail.PortNo);
        }

        [Fact]
        public void RtuSlaveAnswersRegisterReadsThroughWin32Com()
        {
            string cwd = Environment.CurrentDirectory;
            using (PtyPair pty = new PtyPair())
            {
                // Link A is renamed COM2 in the working directory for the slave configured on port
                // 2; the original directory is restored in finally.
                Environment.CurrentDirectory = Path.GetDirectoryName(pty.A);
                File.Move(pty.A, "COM2");
                TNativeSlave slave = new TNativeSlave();
                try
                {
                    TDevMan.Param = new TParam();
                    TDevMan.Param.SerialParam.Adres = 5;
                    TRegister.ModbusTable = new TModbusTable();
                    TRegister.ModbusTable.Init();
                    // Table bytes 2 and 3 are the two bytes that register 401 answers with.
                    TRegister.ModbusTable.Table[2] = 0x34;
                    TRegister.ModbusTable.Table[3] = 0x12;
                    // Port 2, 38400 baud, even parity, 8 data bits, one stop bit and address 5:
                    // the same line settings that OpenB uses.
                    slave.Configure(2, 38400, NParity.even, 8, NStopBits.one, 5);
                    Assert.True(slave.Started);

                    using (SerialPort master = pty.OpenB())
                    {
                        // Register 401 holds table bytes 2 and 3, byte 2 sent first.
                        byte[] ask = PtyPair.WithCrc(5, 3, 0x01, 0x91, 0, 1);
                        master.Write(ask, 0, ask.Length);
                        Assert.Equal(PtyPair.WithCrc(5, 3, 2, 0x34, 0x12), PtyPair.Read(master, 7));

                        // Another slave's address gets no answer; an unknown function an exception reply.
                        ask = PtyPair.WithCrc(6, 3, 0x01, 0x91, 0, 1);
                        master.Write(ask, 0, ask.Length);
                        // The pause lets the slave pass over the frame for address 6 before the
                        // next frame arrives, so the read below sees only the exception reply.
                        Thread.Sleep(200);
                        ask = PtyPair.WithCrc(5, 5, 0, 1, 0xFF, 0);
                        master.Write(ask, 0, ask.Length);
                        // Function 5 gets an exception reply: the function with its high bit set,
                        // 0x85, and code 1, 5 bytes with the CRC.
                        Assert.Equal(PtyPair.WithCrc(5, 0x85, 1), PtyPair.Read(master, 5));
                    }
                }
                finally
                {
                    slave.Close();
                    Environment.CurrentDirectory = cwd;
                }
            }
        }

        [Fact]
        public void ModbusTcpInputGivesUpOnADeviceThatNeverAnswers()
        {
            // The device takes the connection and the request, and sends nothing back.
            TcpListener device = new TcpListener(IPAddress.Parse("127.0.0.5"), 502);
            device.Start();
            try
            {
                TModbusAnalog input = new TModbusAnalog
                {
                    DeviceAddress = 1, RegAddress = 100, RegCount = 1, IP = "127.0.0.5", Timeout = 300,
                    RegType = TRegisterType.regInteger, ModConType = TModbusConnectionType.modbusTCP
                };
                TModbusMessage M = new TModbusMessage();
                input.FindMessage(M);
                bool answered = true;
                // The poll runs on a background thread so that a poll that never returns cannot
                // hold the test host; answered starts true, so only a false return passes.
                Thread poll = new Thread(() => answered = new TTCPModbusMaster().SendMessage(ref M)) { IsBackground = true };
                poll.Start();
                // 10 seconds is far beyond the input's Timeout of 300, so this fails only if the
                // poll waits with no limit.
                Assert.True(poll.Join(10000), "the poll still waits for the reply");
                Assert.False(answered);
            }
            finally
            {
                device.Stop();
            }
        }
    }
}
