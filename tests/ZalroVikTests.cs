/*
 * Exercises ZalroVik's archive, status page, Modbus and UDP code against a fresh temporary
 * archive, a pseudo-terminal pair and loopback sockets. Operator log records go in through
 * TOLogMan and its writer thread. A separate TGenericFile reader over the same file name then
 * reads them back, finds them by hour and checks them for corruption. Modbus requests are built by
 * TModbusAnalog.FindMessage and sent by TModbus over the serial pair. A thread acting as the
 * device answers them, and TakeData decodes the reply.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Xunit;
using ZalroVik;

namespace Tests
{
    public class ZalroVikTests
    {
        /// <summary>An operator log record flushed to the archive by TOLogMan's writer thread.</summary>
        static TOLog WriteOLog()
        {
            // Create sets the archive path before Init runs, so each call starts from an empty
            // folder.
            TestArchive.Create();
            TOLogMan.Init();
            TOLog rec = new TOLog { Operator = "OPR", Def = "Parameters saved" };
            // rec.Date is read after this call, so the index file waited for is the one for the
            // record's own month.
            TOLogMan.AddOLog(ref rec);
            // Setting BufferFull signals the writer thread without waiting for more records. The
            // poll then waits, for up to the default 20 seconds, until the index file exists.
            TOLogMan.Filer.BufferFull.Set();
            TestArchive.WaitFor(() => File.Exists(TOLogMan.Filer.IndexFileName(DateTime.FromOADate(rec.Date))));
            return rec;
        }

        [Fact]
        public void LogRecordIsStoredAndReadBackFromDisk()
        {
            TOLog rec = WriteOLog();
            // The reader is separate from the writer and is given only its file name, yet it must
            // still find the record.
            TGenericFile<TOLog> reader = new TGenericFile<TOLog> { FileName = TOLogMan.Filer.FileName };
            reader.Init();
            Assert.Equal(0, reader.RNo);
            TOLog[] read = { new TOLog() };
            reader.Read(read, 0, 1, true);
            Assert.Equal(1, read[0].Valid);
            Assert.Equal("OPR", read[0].Operator);
            Assert.Equal("Parameters saved", read[0].Def);

            // The record's hour in the month's index file points at it.
            DateTime date = DateTime.FromOADate(rec.Date);
            Assert.EndsWith(date.ToString("yyyyMM") + ".idx", reader.IndexFileName(date));
            // Removing the minutes and seconds gives the start of the record's hour, so 14:37:22
            // becomes 14:00:00, and FindNo must return record 0 there.
            Assert.Equal(0, reader.FindNo(date.AddMinutes(-date.Minute).AddSeconds(-date.Second)));
            TOLog[] inHour = { new TOLog() };
            // A window of one minute either side of the record's time must yield exactly one
            // record.
            Assert.Equal(1, reader.Read(inHour, date.AddMinutes(-1), date.AddMinutes(1)));
        }

        [Fact]
        public void CorruptedRecordFailsItsChecksum()
        {
            WriteOLog();
            string data = TOLogMan.Filer.DataFileName(0);
            // The data file for number 0 is polled for separately, since only the index file was
            // waited for.
            TestArchive.WaitFor(() => File.Exists(data));
            byte[] bytes = File.ReadAllBytes(data);
            // Inverting all bits of byte 20 alters the stored record, so its checksum no longer
            // matches.
            bytes[20] ^= 0xFF;
            File.WriteAllBytes(data, bytes);

            TGenericFile<TOLog> reader = new TGenericFile<TOLog> { FileName = TOLogMan.Filer.FileName };
            TOLog[] read = { new TOLog() };
            // ReadData must report failure and leave Valid at 0 for the damaged record.
            Assert.False(reader.ReadData(read, 0, 0, 1));
            Assert.Equal(0, read[0].Valid);
        }

        [Fact]
        public void StatusPageListsGroupValues()
        {
            string dir = TestArchive.Create();
            // Two groups are created, and analog slot 0 is replaced by a group that holds only the
            // TEMP1 source.
            TSourceManager.CreateSourceGroups(2);
            TAnalogSource temp = new TAnalogSource { Name = "TEMP1", Unit = "C", PV = 21.5, DP = 1 };
            temp.Src.Set(TSourceType.srcAIN, 0, 0);
            TSourceManager.SourceGroups[(int)TSourceType.srcAIN, 0] = new TSourceGroup("ANALOG SLOT 1")
            {
                Sources = new TSource[] { temp }, DAType = TDAType.srcANALOG, CC = 1, Slot = 0, Type = TSourceType.srcAIN
            };
            // SaveAsHtml returns the page and also writes it to default.htm in the archive folder.
            // The checks cover the group title, the source name, the value at DP 1 and one fixed
            // piece of table markup.
            string html = TSourceManager.SaveAsHtml(dir + "default.htm", null).ToString();

            Assert.Contains("ANALOG SLOT 1", html);
            Assert.Contains("TEMP1", html);
            Assert.Contains("21.5", html);
            Assert.Contains("cellspacing=1;>", html);
            Assert.Contains("TEMP1", File.ReadAllText(dir + "default.htm"));
        }

        [Fact]
        public void ModbusReadRequestCarriesCrcAndReplyIsDecoded()
        {
            // The bus opens one end of the pseudo-terminal by name, and the test reads and writes
            // the other end as the device.
            using (PtyPair pty = new PtyPair())
            using (SerialPort device = pty.OpenB())
            {
                TModbus bus = new TModbus();
                bus.Configure(pty.A, 38400, Parity.Even, 8, StopBits.One);
                bus.Diag = new TSerialDiagnostic();
                TModbusAnalog input = new TModbusAnalog
                {
                    DeviceAddress = 1, RegAddress = 100, RegCount = 1, DP = 1,
                    RegType = TRegisterType.regInteger, ModConType = TModbusConnectionType.modbus485
                };
                byte[] request = null;
                // The device thread reads the 8-byte request: address, function, two address
                // bytes, two count bytes and the CRC.
                Thread answer = new Thread(() =>
                {
                    request = PtyPair.Read(device, 8);
                    Thread.Sleep(50);
                    // The reply is address 1, function 3 and byte count 4, then the four data
                    // bytes 0x0000012C = 300, followed by its CRC.
                    byte[] reply = PtyPair.WithCrc(1, 3, 4, 0, 0, 0x01, 0x2C);
                    device.Write(reply, 0, reply.Length);
                });
                answer.Start();
                TModbusMessage M = new TModbusMessage();
                input.FindMessage(M);
                bus.SendMessage(M);
                answer.Join();

                // With regInteger a single value takes two registers, so the request asks for 2
                // registers from address 100.
                Assert.Equal(PtyPair.WithCrc(1, 3, 0, 100, 0, 2), request);
                Assert.Equal(TModbusResult.mrOK, M.Result);
                Assert.Equal(1, bus.Diag.TotalOK);
                input.TakeData(M);
                // 300 with DP 1 decodes to 30.0.
                Assert.Equal(30.0, input.PV, 3);
                // Closing the bus sends nothing more.
                bus.Close();
                Thread.Sleep(100);
                Assert.Equal(0, device.BytesToRead);
            }
        }

        [Fact]
        public void RegisterCountFollowsTheValueType()
        {
            TModbusMessage M = new TModbusMessage();
            // Each FindMessage call rewrites the request in the same message, so one M serves both
            // value types.
            TModbusAnalog input = new TModbusAnalog { RegAddress = 7, RegCount = 2, ModConType = TModbusConnectionType.modbusTCP };
            input.RegType = TRegisterType.regUnsignedLong;
            // The MBAP length of 6 counts the unit, function, address and count bytes that follow
            // it.
            input.FindMessage(M);
            // MBAP header, unit, function 03, address 7, 2 values of 4 registers.
            Assert.Equal(new byte[] { 0, 0, 0, 0, 0, 6, 1, 3, 0, 7, 0, 8 }, M.Sent.ToArray());
            // A short takes one register, so two values ask for 2.
            input.RegType = TRegisterType.regShort;
            input.FindMessage(M);
            Assert.Equal(2, M.Sent[11]);
        }

        [Fact]
        public void UdpResponderAnswersWhoYouAreWithItsTag()
        {
            // The responder answers a UTF-16 WHOYOUARE datagram on port 502 with its Tag, also in
            // UTF-16.
            TUDPClient responder = new TUDPClient { Tag = "PR200-TEST" };
            responder.SetIP("127.0.0.1", true);
            Func<string, string> askAt = address =>
            {
                using (UdpClient pc = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
                {
                    pc.Client.ReceiveTimeout = 2000;
                    byte[] ask = Encoding.Unicode.GetBytes("WHOYOUARE");
                    IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
                    byte[] reply = null;
                    // Up to ten sends, each with a two-second receive timeout, give the responder
                    // time to bind. A timeout raises SocketException, which is swallowed so that
                    // the loop sends again.
                    for (int i = 0; i < 10 && reply == null; i++)
                    {
                        pc.Send(ask, ask.Length, new IPEndPoint(IPAddress.Parse(address), 502));
                        try { reply = pc.Receive(ref from); } catch (SocketException) { }
                    }
                    return reply == null ? null : Encoding.Unicode.GetString(reply);
                }
            };
            Assert.Equal("PR200-TEST", askAt("127.0.0.1"));

            // An address that is not this machine's cannot be bound.
            TUDPClient second = new TUDPClient();
            // This address is not assigned to this machine, so binding fails, and
            // ConnectionSuccess must turn false within the wait.
            second.SetIP("192.0.2.1", true);
            TestArchive.WaitFor(() => !second.ConnectionSuccess);

            // A new address moves the responder there, and the old worker leaves it listening.
            responder.SetIP("127.0.0.7", false);
            // The pause lets the responder bind at the new loopback address before it is asked
            // there.
            Thread.Sleep(500);
            Assert.Equal("PR200-TEST", askAt("127.0.0.7"));
            Assert.True(responder.ConnectionSuccess);
            // The receive loop is ended before the test closes the responder's socket itself.
            TestArchive.EndReceiveLoop(responder.socket);
            responder.socket.Close();
        }
    }
}
