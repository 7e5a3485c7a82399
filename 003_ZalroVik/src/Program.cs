/*
 * Keeps a static grid of source groups, indexed by source type in the first dimension and slot in
 * the second, and answers lookups, status pages and buffer transfers from that grid.
 * CreateSourceGroups assigns the grid, and the methods that read SourceGroups index it directly,
 * so it must run first. SaveAsHtml walks the grid and hands each analog or digital group to
 * AddAnalogGroup or AddDigitalGroup, which append table rows to a shared StringBuilder.
 * WriteToBuffer packs a header and every group's values into bytes through SetBytes, and
 * ReadFromBuffer reads the values back in the same type-then-slot order, so both loops must keep
 * matching filters and sizes. The ESource helpers map a channel to its totalizer, alarm or fault
 * companion and check bounds before indexing.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.IO;
using System.Text;

namespace ZalroVik
{
    /// <summary>
    /// All members used from outside are static, so the grid and device fields are one shared state
    /// for the whole process; only WriteGroup is an instance method.
    /// </summary>
    public class TSourceManager
    {
        public static bool Initialized = false;
        /// <summary>
        /// Filled as [type, slot]; each cell is a TSourceGroup whose Sources may still be null, so
        /// callers test Sources before use.
        /// </summary>
        public static TSourceGroup[,] SourceGroups;
        public static TDeviceType DeviceType;
        public static Int32 Version = 0;
        public static Int64 ConfigurationDate = 0;
        /// <summary>
        /// Used in the page title and written as a fixed 12-byte field by WriteToBuffer, so
        /// characters past the twelfth never reach the buffer.
        /// </summary>
        public static string DeviceTag;
        public static Int32 DeviceStatus = 0;
        public static Int32 ModelNumber = 0;

        /// <summary>
        /// Set only through CreateSourceGroups(Int32); it then equals the grid's second dimension.
        /// </summary>
        public static Int32 MAX_SLOT;

        /// <summary>
        /// Lays the channels out eight per block: a row of names followed by a row of states, with
        /// blank cells padding the last block. For example, 10 sources give Math.Ceiling(10 / 8) =
        /// 2 blocks, and the second block holds 2 named cells and 6 blank ones. An empty array
        /// gives 0 blocks, so only the header row is written.
        /// </summary>
        public static void AddDigitalGroup(TSource[] Sources, string Header, StringBuilder SB)
        {
            SB.AppendLine("<tr>");
            SB.AppendLine("<th style=\"text-align:center;\" bgcolor=\"#BDB76B\"; colspan=\"8\"><FONT COLOR=\"white\" SIZE=\"2\">" + TUtils.HTMLEncodeSpecialChars(Header) + "</FONT></th>");
            SB.AppendLine("</tr>");

            // The cast to Double is what makes the division fractional; integer division would
            // give 1 for 10 sources and drop the last two channels.
            Int32 Rows = (Int32)Math.Ceiling((Double)Sources.Length / 8);
            for (Int32 x = 0; x < Rows; x++)
            {
                SB.AppendLine("<tr>");
                for (Int32 y = 0; y < 8; y++)
                {
                    var i = x * 8 + y;
                    if (i < Sources.Length)
                    {
                        // Each element must be a TDigitalSource; any other type throws
                        // InvalidCastException here and in the value row below.
                        var S = (TDigitalSource)Sources[i];
                        SB.AppendLine("<th style=\"text-align:center;\" ; width=\"100\"; bgcolor=\"#BDB76B\"><FONT COLOR=\"white\" SIZE=\"2\">" + TUtils.HTMLEncodeSpecialChars(S.Name) + "</FONT></th>");
                    }
                    else
                        SB.AppendLine("<th style=\"text-align:center;\" ; width=\"100\"; bgcolor=\"#BDB76B\"><FONT COLOR=\"white\" SIZE=\"2\"></FONT></th>");
                }
                SB.AppendLine("</tr>"); // field names
                SB.AppendLine("<tr>");
                for (Int32 y = 0; y < 8; y++)
                {
                    var i = x * 8 + y;
                    if (i < Sources.Length)
                    {
                        var S = (TDigitalSource)Sources[i];

                        // Any positive PV counts as on and shows OnMessage on red; zero or
                        // negative shows OffMessage on gray.
                        if (S.PV > 0)
                            SB.AppendLine("<th style=\"text-align:center;\" ; width=\"100\"; bgcolor=\"Red\"><FONT COLOR=\"white\" SIZE=\"2\">" + TUtils.HTMLEncodeSpecialChars(S.OnMessage) + "</FONT></th>");
                        else
                            SB.AppendLine("<th style=\"text-align:center;\" ;width=\"100\"; bgcolor=\"Gray\"><FONT COLOR=\"white\" SIZE=\"2\">" + TUtils.HTMLEncodeSpecialChars(S.OffMessage) + "</FONT></th>");
                    }
                    else
                        SB.AppendLine("<th style=\"text-align:center;\" ; width=\"100\"; bgcolor=\"#BDB76B\"><FONT COLOR=\"white\" SIZE=\"2\"></FONT></th>"); // values
                }
                SB.AppendLine("</tr>");
            }
        }

        /// <summary>
        /// Returns the display text for an alarm type, or an empty string for any type not listed,
        /// so callers always get a non-null string.
        /// </summary>
        public static string FindALRLongTypeString(TAlarmType T)
        {
            switch (T)
            {
                case TAlarmType.slrOFF: return "OFF";
                case TAlarmType.alrLOW: return "LOW";
                case TAlarmType.alrHIGH: return "HIGH";
                case TAlarmType.alrRATELOW: return "SLOW RATE";
                case TAlarmType.alrRATEHIGH: return "FAST RATE";
                default: return "";
            }
        }

        /// <summary>
        /// Writes a title row spanning eight columns, one row of column captions chosen by
        /// TUtils.Lang, and then one row per channel with its number, name, value, unit, totalizer
        /// value and unit, and the two alarm states. Every element must be a TAnalogSource, because
        /// of the cast in the loop.
        /// </summary>
        public static void AddAnalogGroup(TSource[] Sources, string Header, StringBuilder SB)
        {
            SB.AppendLine("<tr>");
            SB.AppendLine("<th style=\"text-align:center;\" bgcolor=\"#BDB76B\"; colspan=\"8\"><FONT COLOR=\"white\" SIZE=\"2\">" + TUtils.HTMLEncodeSpecialChars(Header) + "</FONT></th>");
            SB.AppendLine("</tr>");
            SB.AppendLine("<tr>");
            SB.AppendLine("<th width=\"100\"; bgcolor=\"#BDB76B\"><FONT COLOR=\"white\" SIZE=\"2\">" + TUtils.HTMLEncodeSpecialChars(TUtils.Lang("No", "No")) + "</FONT></th>");
            SB.AppendLine("<th width=\"100\"; bgcolor=\"#BDB76B\"><FONT COLOR=\"white\" SIZE=\"2\">" + TUtils.HTMLEncodeSpecialChars(TUtils.Lang("Kanal Adı", "Channel Name")) + "</FONT></th>");
            SB.AppendLine("<th width=\"100\"; bgcolor=\"#BDB76B\"><FONT COLOR=\"white\" SIZE=\"2\">" + TUtils.HTMLEncodeSpecialChars(TUtils.Lang("Ölçüm", "Value")) + "</FONT></th>");
            SB.AppendLine("<th width=\"100\"; bgcolor=\"#BDB76B\"><FONT COLOR=\"white\" SIZE=\"2\">" + TUtils.HTMLEncodeSpecialChars(TUtils.Lang("Birim", "Unit")) + "</FONT></th>");
            SB.AppendLine("<th width=\"100\"; bgcolor=\"#BDB76B\"><FONT COLOR=\"white\" SIZE=\"2\">" + TUtils.HTMLEncodeSpecialChars(TUtils.Lang("Toplayıcı", "Totalizer")) + "</FONT></th>");
            SB.AppendLine("<th width=\"100\"; bgcolor=\"#BDB76B\"><FONT COLOR=\"white\" SIZE=\"2\">" + TUtils.HTMLEncodeSpecialChars(TUtils.Lang("Birim", "Unit")) + "</FONT></th>");
            SB.AppendLine("<th width=\"100\"; bgcolor=\"#BDB76B\"><FONT COLOR=\"white\" SIZE=\"2\">" + TUtils.HTMLEncodeSpecialChars(TUtils.Lang("Alarm 1", "Alarm 1")) + "</FONT></th>");
            SB.AppendLine("<th width=\"100\"; bgcolor=\"#BDB76B\"><FONT COLOR=\"white\" SIZE=\"2\">" + TUtils.HTMLEncodeSpecialChars(TUtils.Lang("Alarm 2", "Alarm 2")) + "</FONT></th>");
            SB.AppendLine("</tr>");

            for (Int32 i = 0; i < Sources.Length; i++)
            {
                var S = Sources[i];
                var AS = (TAnalogSource)S;
                SB.AppendLine("<tr>");
                // Channel numbers are 1-based, so index 0 is shown as 1.
                SB.AppendLine("<th style=\"text-align:center;\" ; bgcolor=\"white\"><FONT COLOR=\"black\" SIZE=\"2\">" + (i + 1).ToString() + "</FONT></th>");
                SB.AppendLine("<th style=\"text-align:left;\" ; bgcolor=\"white\"><FONT COLOR=\"black\" SIZE=\"2\">" + TUtils.HTMLEncodeSpecialChars(S.Name) + "</FONT></th>");

                // A channel for which IsFault is true gets its value text on red and left-aligned;
                // otherwise the value is right-aligned on white.
                if (S.IsFault())
                    SB.AppendLine("<th style=\"text-align:left;\" ; bgcolor=\"Red\"><FONT COLOR=\"white\" SIZE=\"2\">" + TUtils.HTMLEncodeSpecialChars(S.GetPVString()) + "</FONT></th>");
                else
                    SB.AppendLine("<th style=\"text-align:right;\" ; bgcolor=\"white\"><FONT COLOR=\"black\" SIZE=\"2\">" + TUtils.HTMLEncodeSpecialChars(S.GetPVString()) + "</FONT></th>");

                SB.AppendLine("<th style=\"text-align:left;\" ; bgcolor=\"white\"><FONT COLOR=\"black\" SIZE=\"2\">" + TUtils.HTMLEncodeSpecialChars(AS.Unit) + "</FONT></th>");

                // TOT derives the totalizer companion of this channel and returns null when the
                // type has no totalizer mapping or the target group does not exist; both cases
                // print two "---" cells.
                var TT = TOT(S.Src);
                if (TT == null)
                {
                    SB.AppendLine("<th style=\"text-align:center;\"; bgcolor=\"white\"><FONT COLOR=\"black\" SIZE=\"2\">---</FONT></th>");
                    SB.AppendLine("<th style=\"text-align:center;\" ; bgcolor=\"white\"><FONT COLOR=\"black\" SIZE=\"2\">---</FONT></th>");

                }
                else
                {
                    // A totalizer whose Enable is opOFF shows "OFF" with "---" for the unit; an
                    // enabled one shows its PV formatted with TUtils.NokForm(TT.GetDP()).
                    if ((TT == null) || (TT.Enable == TOnOff.opOFF))
                    {
                        SB.AppendLine("<th style=\"text-align:center;\"; bgcolor=\"white\"><FONT COLOR=\"black\" SIZE=\"2\">OFF</FONT></th>");
                        SB.AppendLine("<th style=\"text-align:center;\" ; bgcolor=\"white\"><FONT COLOR=\"black\" SIZE=\"2\">---</FONT></th>");
                    }
                    else
                    {
                        SB.AppendLine("<th style=\"text-align:right;\" ; bgcolor=\"white\"><FONT COLOR=\"black\" SIZE=\"2\">" + TUtils.HTMLEncodeSpecialChars(TT.PV.ToString(TUtils.NokForm(TT.GetDP()))) + "</FONT></th>");
                        SB.AppendLine("<th style=\"text-align:left;\" ; bgcolor=\"white\"><FONT COLOR=\"black\" SIZE=\"2\">" + TT.Unit + "</FONT></th>");
                    }
                }

                // ALR1 and ALR2 return null when no alarm group exists for this channel, which
                // shows a gray OFF cell. Otherwise the alarm type text is shown on red when the
                // alarm's PV is positive and on gray when it is not.
                var A1 = ALR1(S.Src);
                if (A1 == null)
                    SB.AppendLine("<th style=\"text-align:center;\" ; bgcolor=\"gray\"><FONT COLOR=\"white\" SIZE=\"2\">OFF</FONT></th>");
                else
                {
                    if (A1.PV > 0)
                        SB.AppendLine("<th style=\"text-align:center;\" ; bgcolor=\"red\"><FONT COLOR=\"white\" SIZE=\"2\">" + TUtils.HTMLEncodeSpecialChars(FindALRLongTypeString(A1.Type)) + "</FONT></th>");
                    else
                        SB.AppendLine("<th style=\"text-align:center;\"; bgcolor=\"gray\"><FONT COLOR=\"white\" SIZE=\"2\">" + TUtils.HTMLEncodeSpecialChars(FindALRLongTypeString(A1.Type)) + "</FONT></th>");
                }

                var A2 = ALR2(S.Src);

                if (A2 == null)
                    SB.AppendLine("<th style=\"text-align:center;\" ; bgcolor=\"gray\"><FONT COLOR=\"white\" SIZE=\"2\">OFF</FONT></th>");
                else
                {
                    if (A2.PV > 0)
                        SB.AppendLine("<th style=\"text-align:center;\" ; bgcolor=\"red\"><FONT COLOR=\"white\" SIZE=\"2\">" + TUtils.HTMLEncodeSpecialChars(FindALRLongTypeString(A2.Type)) + "</FONT></th>");
                    else
                        SB.AppendLine("<th style=\"text-align:center;\" ; bgcolor=\"gray\"><FONT COLOR=\"white\" SIZE=\"2\">" + TUtils.HTMLEncodeSpecialChars(FindALRLongTypeString(A2.Type)) + "</FONT></th>");

                }
            }
        }


        /// <summary>
        /// Builds the full status page, writes it to FileName unless FileName is an empty string,
        /// and returns the builder in every case. If any step throws, the catch appends a short
        /// page that shows the exception message, and that builder is returned instead of the
        /// exception being raised.
        /// </summary>
        public static StringBuilder SaveAsHtml(string FileName, List<string> WBuffer)
        {
            StringBuilder Result = new StringBuilder();
            // The timestamp is taken once here, so the page title and the heading show the same
            // moment.
            var DeviceTitle = "E-PR-110-" + DeviceTag + "," + DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss");
            try
            {

                Result.AppendLine("<html>");
                Result.AppendLine("<head>");
                Result.AppendLine("<Title>" + DeviceTitle + "</Title>");
                Result.AppendLine("<p style=\"text-align:left;\"><span style=\"font-family:Arial;font-size:16px;font-style:normal;" +
                                            "font-weight:bold;text-decoration:none;text-transform:none;color:#0;background-color:white;\">" +
                                            TUtils.HTMLEncodeSpecialChars(DeviceTitle) + "</span></p>" +
                                            "<p style=\"font-family:arial,sans-serif;font-size:10px;\"></p>");
                Result.AppendLine("</head>");
                Result.AppendLine("<body bgcolor=white>");
                // This meta tag tells a browser to reload the page every 5 seconds, so a page that
                // is rewritten regularly appears live.
                Result.AppendLine("<meta http-equiv=\"refresh\" content=\"5\" >");
                // errors
                if ((WBuffer != null) && (WBuffer.Count > 0))
                {

                    // The alarm table and the PROCESS VALUES heading appear only when WBuffer is
                    // non-null and non-empty; each string becomes a numbered row, starting at 1.
                    Result.AppendLine("<h2 style=\"text-align:left;\"><span style=\"font-family:Arial;font-size:16px;font-style:normal;" +
                                                "font-weight:bold;text-decoration:none;text-transform:none;color:#0;background-color:white;\">" +
                                                TUtils.HTMLEncodeSpecialChars(TUtils.Lang("ALARMLAR", "ALARMS")) + "</span></p>" +
                                                "<p style=\"font-family:arial,sans-serif;font-size:10px;\"></h2>");
                    Result.AppendLine("<table border=\"1\"; bordercolor=\"#BDB76B\"; width=\"800\";bgcolor=\"#ffffff\"; cellspacing=1;>");
                    Result.AppendLine("<tr>");
                    Result.AppendLine("<th style=\"text-align:center;\" bgcolor=\"#BDB76B\"; width=\"100\"><FONT COLOR=\"white\" SIZE=\"2\">" + TUtils.HTMLEncodeSpecialChars(TUtils.Lang("No", "No")) + "</FONT></th>");
                    Result.AppendLine("<th style=\"text-align:center;\" bgcolor=\"#BDB76B\"; width=\"500\"><FONT COLOR=\"white\" SIZE=\"2\">" + TUtils.HTMLEncodeSpecialChars(TUtils.Lang("Tanım", "Definition")) + "</FONT></th>");
                    Result.AppendLine("</tr>");

                    for (Int32 i = 0; i < WBuffer.Count; i++)
                    {
                        Result.AppendLine("<tr>");
                        Result.AppendLine("<td style=\"text-align:center;\" bgcolor=\"white\"; ><FONT COLOR=\"black\" SIZE=\"2\">" + TUtils.HTMLEncodeSpecialChars((i + 1).ToString()) + "</FONT></td>");
                        Result.AppendLine("<td style=\"text-align:left;\" bgcolor=\"white\"; ><FONT COLOR=\"black\" SIZE=\"2\">" + TUtils.HTMLEncodeSpecialChars(WBuffer[i]) + "</FONT></td>");
                        Result.AppendLine("</tr>");
                    }
                    Result.AppendLine("</table>");

                    Result.AppendLine("<h2 style=\"text-align:left;\"><span style=\"font-family:Arial;font-size:16px;font-style:normal;" +
                                                "font-weight:bold;text-decoration:none;text-transform:none;color:#0;background-color:white;\">" +
                                                TUtils.HTMLEncodeSpecialChars(TUtils.Lang("PROSES DEĞERLERİ", "PROCESS VALUES")) + "</span></p>" +
                                                "<p style=\"font-family:arial,sans-serif;font-size:10px;\"></h2>");
                }

                // All groups share this one table; each Add*Group call appends its own title row,
                // so groups are stacked vertically.
                Result.AppendLine("<table border=\"1\"; bordercolor=\"#BDB76B\"; bgcolor=\"#ffffff\"; cellspacing=1;>");

                for (Int32 y = 0; y < SourceGroups.GetLength(1); y++)
                {
                    // Rows are the source types, one per TSourceType up to srcMODBUSDIGITALFAULT.
                    // Groups are listed slot by slot, and only analog and digital
                    // groups are rendered.
                    for (Int32 x = 0; x < SourceGroups.GetLength(0); x++)
                    {
                        // Groups not marked Exist are left out of the page, unlike the buffer
                        // methods, which only check for null.
                        if ((SourceGroups[x, y] != null) && (SourceGroups[x, y].Sources != null) && (SourceGroups[x, y].Exist))
                        {
                            var Header = SourceGroups[x, y].GroupName;

                            switch (SourceGroups[x, y].DAType)
                            {
                                case TDAType.srcANALOG:
                                    AddAnalogGroup(SourceGroups[x, y].Sources, Header, Result);
                                    break;
                                case TDAType.srcDIGITAL:
                                    AddDigitalGroup(SourceGroups[x, y].Sources, Header, Result);
                                    break;
                            }
                        }
                    }
                }
                Result.AppendLine("</table>");
                Result.AppendLine("</body>");
                Result.AppendLine("</html>");

                // A null FileName passes this test and reaches the FileStream constructor, which
                // throws; control then goes to the catch below.
                if (FileName != "")
                {
                    // FileMode.Create truncates an existing file, so each call replaces the
                    // previous page completely.
                    FileStream NFS = new FileStream(FileName, FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite);
                    TextWriter TW = new StreamWriter(NFS);
                    TW.WriteLine(Result);
                    TW.Flush();
                    TW.Close();
                }
                return Result;
            }
            catch (Exception ex)
            {
                // Result is not cleared before this point, so the error page is appended after any
                // HTML that was built before the exception.
                Result.AppendLine("<html>");
                Result.AppendLine("<head>");
                Result.AppendLine("<Title>" + DeviceTitle + "</Title>");
                Result.AppendLine("<p style=\"text-align:left;\"><span style=\"font-family:Arial;font-size:16px;font-style:normal;" +
                                            "font-weight:bold;text-decoration:none;text-transform:none;color:#0;background-color:white;\">" +
                                            TUtils.HTMLEncodeSpecialChars(ex.Message) + "</span></p>" +
                                            "<p style=\"font-family:arial,sans-serif;font-size:10px;\"></p>");
                Result.AppendLine("</head>");
                Result.AppendLine("</html>");

                return Result;
            }
        }

        /// <summary>
        /// Does anything only when FileName does not exist yet; an existing file is left untouched.
        /// The page it writes shows screen.bmp and reloads every 5 seconds. The finally block
        /// writes whatever Result holds, either the image page or the error page.
        /// </summary>
        public static void SaveAsBmp(string FileName)
        {
            if (!(File.Exists(FileName)))
            {
                StringBuilder Result = new StringBuilder();
                var DeviceTitle = "E-PR-110-" + DeviceTag + "," + DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss");

                try
                {

                    Result.AppendLine("<html>");
                    Result.AppendLine("<head>");
                    Result.AppendLine("<Title>" + DeviceTitle + "</Title>");
                    Result.AppendLine("<p style=\"text-align:left;\"><span style=\"font-family:Arial;font-size:16px;font-style:normal;" +
                                                "font-weight:bold;text-decoration:none;text-transform:none;color:#0;background-color:white;\">" +
                                                TUtils.HTMLEncodeSpecialChars(DeviceTitle) + "</span></p>" +
                                                "<p style=\"font-family:arial,sans-serif;font-size:10px;\"></p>");
                    Result.AppendLine("</head>");
                    Result.AppendLine("<body bgcolor=white>");
                    Result.AppendLine("<meta http-equiv=\"refresh\" content=\"5\" >");
                    Result.AppendLine("<img src=\"screen.bmp\" alt=\"\">");
                    Result.AppendLine("</body>");
                    Result.AppendLine("</html>");
                }
                catch (Exception ex)
                {
                    Result.AppendLine("<html>");
                    Result.AppendLine("<head>");
                    Result.AppendLine("<Title>" + DeviceTitle + "</Title>");
                    Result.AppendLine("<p style=\"text-align:left;\"><span style=\"font-family:Arial;font-size:16px;font-style:normal;" +
                                                "font-weight:bold;text-decoration:none;text-transform:none;color:#0;background-color:white;\">" +
                                                TUtils.HTMLEncodeSpecialChars(ex.Message) + "</span></p>" +
                                                "<p style=\"font-family:arial,sans-serif;font-size:10px;\"></p>");
                    Result.AppendLine("</head>");
                    Result.AppendLine("</html>");
                }
                finally
                {
                    // Runs on both paths, so a file is created even when building the page threw.
                    FileStream NFS = new FileStream(FileName, FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite);
                    TextWriter TW = new StreamWriter(NFS);
                    TW.WriteLine(Result);
                    TW.Flush();
                    TW.Close();

                }
            }

        }

        /// <summary>
        /// Maps the channel to its totalizer through TotSource and returns the element there, cast
        /// to TTOTParam. For example, srcAIN in slot 2, channel 5 leads to srcAINTOT in slot 2,
        /// channel 5. A null from TotSource fails IsSourceExists and yields null.
        /// </summary>
        public static TTOTParam TOT(ESource S)
        {
            var Temp = TotSource(S);
            if (IsSourceExists(Temp))
                return (TTOTParam)SourceGroups[(Int32)Temp.Type, Temp.SNo].Sources[Temp.CNo];
            else
                return null;
        }

        /// <summary>
        /// Same lookup as TOT, but through Alr1Source; the element found must be a TAlarmSource or
        /// the cast throws.
        /// </summary>
        public static TAlarmSource ALR1(ESource S)
        {
            var Temp = Alr1Source(S);
            if (IsSourceExists(Temp))
                return (TAlarmSource)SourceGroups[(Int32)Temp.Type, Temp.SNo].Sources[Temp.CNo];
            else
                return null;
        }

        /// <summary>
        /// Same as ALR1, but for the B alarm row chosen by Alr2Source.
        /// </summary>
        public static TAlarmSource ALR2(ESource S)
        {
            var Temp = Alr2Source(S);
            if (IsSourceExists(Temp))
                return (TAlarmSource)SourceGroups[(Int32)Temp.Type, Temp.SNo].Sources[Temp.CNo];
            else
                return null;
        }

        /// <summary>
        /// Copies Source into Dest in reverse order at position j and moves j past it.
        /// BitConverter.GetBytes uses the machine's byte order, so on a little-endian machine the
        /// result is most significant byte first. For example, Int32 1 gives {1,0,0,0}, Dest
        /// receives 0,0,0,1, and j grows by 4. Dest must hold at least j + Source.Length bytes, or
        /// the write throws IndexOutOfRangeException.
        /// </summary>
        public static void SetBytes(ref byte[] Dest, ref Int32 j, byte[] Source)
        {
            for (Int32 i = 0; i < Source.Length; i++)
            {
                Dest[j + i] = Source[Source.Length - i - 1];
            }
            j += Source.Length;
        }

        /// <summary>
        /// Walks the grid in the same type-then-slot order as WriteToBuffer and pairs each entry
        /// with a running byte count that starts at 0.
        /// </summary>
        public static void WriteModbusTable()
        {
            var TS = new List<string>();
            TS.Clear();
            Int32 CR = 0;

            for (Int32 y = 0; y < SourceGroups.GetLength(0); y++) // Satır sırası Source Type
            {
                for (Int32 x = 0; x < SourceGroups.GetLength(1); x++)
                {
                    if ((SourceGroups[y, x] != null) && (SourceGroups[y, x].Sources != null))
                    {
                        if (SourceGroups[y, x].DAType == TDAType.srcANALOG)
                        {
                            for (Int32 i = 0; i < SourceGroups[y, x].Sources.Length; i++)
                            {
                                TS.Add(SourceGroups[y, x].Sources[i].Name + "/" + CR.ToString());
                                // The steps follow the sizes WriteToBuffer uses: 4 bytes per
                                // analog float, 8 per totalizer value, and 4 per digital group
                                // packed into one UInt32.
                                CR += 4;
                            }
                        }
                        else if (SourceGroups[y, x].DAType == TDAType.srcTOTAL)
                        {
                            for (Int32 i = 0; i < SourceGroups[y, x].Sources.Length; i++)
                            {
                                TS.Add(SourceGroups[y, x].Sources[i].Name + "/" + CR.ToString());
                                CR += 8;
                            }
                        }
                        else if (SourceGroups[y, x].DAType == TDAType.srcDIGITAL)
                        {
                            // A digital group takes a single entry named after the group, because
                            // all its channels share one 32-bit word.
                            TS.Add(SourceGroups[y, x].GroupName + "/" + CR.ToString());
                            CR += 4;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Appends one group's values with the same encoding that WriteToBuffer uses inline: a
        /// Single for each analog channel, the PV as is for each totalizer channel, and one packed
        /// UInt32 for a digital group.
        /// </summary>
        void WriteGroup(TSourceGroup G, ref Int32 j, ref byte[] B)
        {
            if ((G != null) && (G.Sources != null))
            {
                if (G.DAType == TDAType.srcANALOG)
                {
                    for (Int32 i = 0; i < G.Sources.Length; i++)
                    {
                        var X = (Single)G.Sources[i].PV;
                        SetBytes(ref B, ref j, BitConverter.GetBytes(X));
                    }
                }
                else if (G.DAType == TDAType.srcTOTAL)
                {
                    for (Int32 i = 0; i < G.Sources.Length; i++)
                    {
                        var X = G.Sources[i].PV;
                        SetBytes(ref B, ref j, BitConverter.GetBytes(X));
                    }
                }
                else if (G.DAType == TDAType.srcDIGITAL)
                {
                    UInt32 X = GroupDigitalPV(G);
                    SetBytes(ref B, ref j, BitConverter.GetBytes(X));
                }
            }
        }

        /// <summary>
        /// Fills B with a device header and then, starting at byte 500, with the values of every
        /// group that has Sources. It returns the offset just past the last value, which equals the
        /// number of bytes used. B must be large enough for the whole grid, because SetBytes does
        /// no bounds check.
        /// </summary>
        public static Int32 WriteToBuffer(byte[] B)
        {
            Int32 j = 0;
            // The enum is cast to int so that DeviceType takes exactly 4 bytes.
            SetBytes(ref B, ref j, BitConverter.GetBytes((int)DeviceType));
            // The tag takes 12 bytes, one per char, padded with spaces. For example, "ABC" gives
            // 'A','B','C' and nine spaces; a null tag gives twelve spaces. Casting a char to byte
            // keeps only its low 8 bits.
            for (Int32 i = 0; i < 12; i++)
            {
                if ((DeviceTag == null) || (i >= DeviceTag.Length))
                    B[j + i] = (byte)' ';
                else
                    B[j + i] = (byte)DeviceTag[i];
            }
            j += 12;

            // ConfigurationDate is an Int64 and takes 8 bytes; Version takes 4.
            SetBytes(ref B, ref j, BitConverter.GetBytes(ConfigurationDate));
            SetBytes(ref B, ref j, BitConverter.GetBytes(Version));

            SetBytes(ref B, ref j, BitConverter.GetBytes(TAlarms.Filer.RNo));
            SetBytes(ref B, ref j, BitConverter.GetBytes(TDINLogs.Filer.RNo));
            SetBytes(ref B, ref j, BitConverter.GetBytes(TTotMan.Filer.RNo));
            SetBytes(ref B, ref j, BitConverter.GetBytes(TILogMan.Filer.RNo));
            SetBytes(ref B, ref j, BitConverter.GetBytes(TOLogMan.Filer.RNo));
            // Always writes 16 batch record slots; missing slots get Int32 zero, so the fields
            // after them keep a fixed position.
            for (Int32 i = 0; i < 16; i++)
            {
                if (i < TBatchMan.Files.Length)
                    SetBytes(ref B, ref j, BitConverter.GetBytes(TBatchMan.Files[i].RNo));
                else
                    SetBytes(ref B, ref j, BitConverter.GetBytes((Int32)0));
            }

            // The current DateTime ticks go in as an 8-byte Int64, stamping when the buffer was
            // built.
            SetBytes(ref B, ref j, BitConverter.GetBytes(DateTime.Now.Ticks));
            SetBytes(ref B, ref j, BitConverter.GetBytes(DeviceStatus));
            SetBytes(ref B, ref j, BitConverter.GetBytes(ModelNumber));

            // Values always start at byte 500, whatever the header's length, so ReadFromBuffer can
            // locate them at 500 + Offset.
            j = 500;            
            // This order (each type row, then each slot) and the null checks must match
            // ReadFromBuffer exactly; any mismatch shifts every value after it.
            for (Int32 y = 0; y < SourceGroups.GetLength(0); y++) // Satır sırası Source Type
            {
                for (Int32 x = 0; x < SourceGroups.GetLength(1); x++)
                {
                    if ((SourceGroups[y, x] != null) && (SourceGroups[y, x].Sources != null))
                    {
                        if (SourceGroups[y, x].DAType == TDAType.srcANALOG)
                        {
                            for (Int32 i = 0; i < SourceGroups[y, x].Sources.Length; i++)
                            {
                                var X = (Single)SourceGroups[y, x].Sources[i].PV;
                                SetBytes(ref B, ref j, BitConverter.GetBytes(X));
                            }
                        }
                        else if (SourceGroups[y, x].DAType == TDAType.srcTOTAL)
                        {
                            for (Int32 i = 0; i < SourceGroups[y, x].Sources.Length; i++)
                            {
                                var X = SourceGroups[y, x].Sources[i].PV;
                                SetBytes(ref B, ref j, BitConverter.GetBytes(X));
                            }
                        }
                        else if (SourceGroups[y, x].DAType == TDAType.srcDIGITAL)
                        {
                            UInt32 X = GroupDigitalPV(SourceGroups[y, x]);
                            SetBytes(ref B, ref j, BitConverter.GetBytes(X));
                        }
                    }
                }
            }
            // For example, a grid holding only one analog group of 4 channels returns 500 + 4 × 4
            // = 516.
            return j;
        }

        /// <summary>
        /// Decodes the value area written by WriteToBuffer into the grid passed in. The parameter
        /// hides the static field of the same name, so every access here, including the
        /// SetAnalogFault calls, targets the caller's grid. The header bytes below 500 + Offset are
        /// not read.
        /// </summary>
        public static void ReadFromBuffer(byte[] B, ref TSourceGroup[,] SourceGroups, Int32 Offset)
        {
            // Offset shifts the whole value area. For example, an Offset of 3 reads the first
            // value at byte 503.
            Int32 j = 500 + Offset;

            // Values
            for (Int32 y = 0; y < SourceGroups.GetLength(0); y++) // Satır sırası Source Type
            {
                // The grid passed in must have the same shape and the same Sources lengths as the
                // one that was written, or the reads fall out of step.
                for (Int32 x = 0; x < SourceGroups.GetLength(1); x++)
                {
                    if ((SourceGroups[y, x] != null) && (SourceGroups[y, x].Sources != null))
                    {
                        if (SourceGroups[y, x].DAType == TDAType.srcANALOG)
                        {
                            for (Int32 i = 0; i < SourceGroups[y, x].Sources.Length; i++)
                            {
                                // Each analog channel takes 4 bytes and each totalizer channel 8,
                                // matching the Single and the 8-byte value written by
                                // WriteToBuffer.
                                var X = TModbusMessage.TakeFloat(ref B, j);
                                SourceGroups[y, x].Sources[i].PV = X;
                                j += 4;
                            }
                        }
                        else if (SourceGroups[y, x].DAType == TDAType.srcTOTAL)
                        {
                            for (Int32 i = 0; i < SourceGroups[y, x].Sources.Length; i++)
                            {
                                var X = TModbusMessage.TakeDouble(ref B, j);
                                j += 8;
                                SourceGroups[y, x].Sources[i].PV = X;
                            }
                        }
                        else if (SourceGroups[y, x].DAType == TDAType.srcDIGITAL)
                        {
                            var X = TModbusMessage.TakeInt32(ref B, j);
                            j += 4;
                            SetGroupDigitalPV(SourceGroups[y, x], (UInt32)X);
                            // After the bits are applied to the digital group, four type rows also
                            // drive the fault flags of another row in the same slot: 18 to 15, 9
                            // to 8, 6 to 3, and 2 to 1. SetAnalogFault uses the same bit for the
                            // same channel index.
                            if (y == 18)
                                SetAnalogFault(SourceGroups[15, x], (UInt32)X);
                            else if (y == 9)
                                SetAnalogFault(SourceGroups[8, x], (UInt32)X);
                            else if (y == 6)
                                SetAnalogFault(SourceGroups[3, x], (UInt32)X);
                            else if (y == 2)
                                SetAnalogFault(SourceGroups[1, x], (UInt32)X);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Stores the slot count in MAX_SLOT and builds the shared grid with it; this must run
        /// before any method that reads SourceGroups.
        /// </summary>
        public static void CreateSourceGroups(Int32 MS)
        {
            MAX_SLOT = MS;
            CreateSourceGroups(ref SourceGroups, MAX_SLOT);
        }

        /// <summary>
        /// Replaces SGroups with a new grid that has one row for each TSourceType value from 0
        /// through srcMODBUSDIGITALFAULT and MAX_SLOT columns. Every cell gets a fresh
        /// TSourceGroup, so cells are never null afterwards, though their Sources can be. The
        /// MAX_SLOT parameter hides the static field here.
        /// </summary>
        public static void CreateSourceGroups(ref TSourceGroup[,] SGroups, Int32 MAX_SLOT)
        {
            // Kaynak Grupları
            // SATIR => Kanal kaynağı TSourceType
            SGroups = new TSourceGroup[(int)TSourceType.srcMODBUSDIGITALFAULT + 1, MAX_SLOT];
            for (Int32 j = 0; j < SGroups.GetLength(0); j++)
            {
                for (Int32 i = 0; i < MAX_SLOT; i++)
                    SGroups[j, i] = new TSourceGroup();
            }
        }

        /// <summary>
        /// Calls CreateBuffers only on groups that already have Sources; empty cells are skipped.
        /// </summary>
        public static void CreateBuffers(ref TSourceGroup[,] SGroups)
        {
            for (Int32 j = 0; j < SGroups.GetLength(0); j++)
            {
                for (Int32 i = 0; i < SGroups.GetLength(1); i++)
                {
                    if ((SGroups[j, i] != null) && (SGroups[j, i].Sources != null))
                        SGroups[j, i].CreateBuffers();
                }
            }
        }

        /// <summary>
        /// Visits only groups marked Exist and calls UnLock on their alarm channels.
        /// </summary>
        public static void UnLockAlarms()
        {
            for (Int32 i = 0; i < SourceGroups.GetLength(1); i++) // slot
            {
                for (Int32 j = 0; j < SourceGroups.GetLength(0); j++) // Source Types
                {
                    var G = SourceGroups[j, i];
                    if (G.Exist)
                    {
                        for (Int32 k = 0; k < G.Sources.Length; k++) // Each Channel
                        {
                            // This is an exact type test, so an object of a class derived from
                            // TAlarmSource is not unlocked.
                            if (G.Sources[k].GetType() == typeof(TAlarmSource))
                            {
                                var AS = (TAlarmSource)G.Sources[k];
                                AS.UnLock();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns true only when the source is non-null, its type and slot fall inside the grid,
        /// the group has Sources, CNo is below the group's CC, and the group is marked Exist.
        /// Because the &amp;&amp; operator stops at the first false test, a null S is never
        /// dereferenced.
        /// </summary>
        public static Boolean IsSourceExists(ESource S)
        {
            if ((S != null) && (((int)S.Type) < SourceGroups.GetLength(0)) && ((int)S.Type >= 0) &&
                (S.SNo >= 0) && (S.SNo < SourceGroups.GetLength(1)) &&
                (SourceGroups[(int)S.Type, S.SNo].Sources != null) && (S.CNo < SourceGroups[(int)S.Type, S.SNo].CC) &&
                SourceGroups[(int)S.Type, S.SNo].Exist)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Only srcDIN counts here; IsDigital accepts a much wider set of types.
        /// </summary>
        public static Boolean IsSourceDigital(ESource S)
        {
            return S.Type == TSourceType.srcDIN;
        }

        public static Boolean NameExists(String Name)
        {
            return true;
        }

        static Boolean CheckName(String Name)
        {
            return false;
        }

        /// <summary>
        /// Returns a new ESource with the same slot and channel, so the caller's object is never
        /// changed. The four listed fault types are replaced by their main type, and every other
        /// type is returned unchanged.
        /// </summary>
        public static ESource FaultMainSource(ESource S)
        {
            var Result = new ESource(S.Type, S.SNo, S.CNo);
            switch (Result.Type)
            {
                case TSourceType.srcAINFAULT: Result.Type = TSourceType.srcAIN; break;
                case TSourceType.srcMATHANALOGFAULT: Result.Type = TSourceType.srcMATHANALOG; break;
                case TSourceType.srcMATHDIGITALFAULT: Result.Type = TSourceType.srcMATHDIGITAL; break;
                case TSourceType.srcMODBUSANALOGFAULT: Result.Type = TSourceType.srcMODBUSANALOG; break;
            }
            return Result;
        }

        /// <summary>
        /// Builds a copy whose type is the totalizer row for one of four analog types, and returns
        /// null for every other type. TOT relies on IsSourceExists to turn that null into a null
        /// result.
        /// </summary>
        public static ESource TotSource(ESource S)
        {
            var Result = new ESource(S.Type, S.SNo, S.CNo);
            switch (Result.Type)
            {
                case TSourceType.srcAIN: Result.Type = TSourceType.srcAINTOT; break;
                case TSourceType.srcAINS: Result.Type = TSourceType.srcAINSTOT; break;
                case TSourceType.srcMATHANALOG: Result.Type = TSourceType.srcMATHTOT; break;
                case TSourceType.srcMODBUSANALOG: Result.Type = TSourceType.srcMODBUSTOT; break;
                default: return null;
            }
            return Result;
        }

        /// <summary>
        /// Same pattern as TotSource, selecting the A alarm rows; Alr2Source below does the same
        /// for the B rows.
        /// </summary>
        public static ESource Alr1Source(ESource S)
        {
            var Result = new ESource(S.Type, S.SNo, S.CNo);
            switch (Result.Type)
            {
                case TSourceType.srcAIN: Result.Type = TSourceType.srcAINALARMA; break;
                case TSourceType.srcAINS: Result.Type = TSourceType.srcAINSALARMA; break;
                case TSourceType.srcMATHANALOG: Result.Type = TSourceType.srcMATHANALOGALARMA; break;
                case TSourceType.srcMODBUSANALOG: Result.Type = TSourceType.srcMODBUSANALOGALARMA; break;
                default: return null;
            }
            return Result;
        }

        public static ESource Alr2Source(ESource S)
        {
            var Result = new ESource(S.Type, S.SNo, S.CNo);
            switch (Result.Type)
            {
                case TSourceType.srcAIN: Result.Type = TSourceType.srcAINALARMB; break;
                case TSourceType.srcAINS: Result.Type = TSourceType.srcAINSALARMB; break;
                case TSourceType.srcMATHANALOG: Result.Type = TSourceType.srcMATHANALOGALARMB; break;
                case TSourceType.srcMODBUSANALOG: Result.Type = TSourceType.srcMODBUSANALOGALARMB; break;
                default: return null;
            }
            return Result;
        }

        /// <summary>
        /// Returns the channel only when IsSourceExists passes, which includes the Exist flag;
        /// otherwise it returns null.
        /// </summary>
        public static TSource Source(ESource S)
        {
            if (IsSourceExists(S))
                return SourceGroups[(int)S.Type, S.SNo].Sources[S.CNo];
            else
                return null;
        }

        /// <summary>
        /// Unlike Source, this checks only bounds and Sources, not Exist, so it can return channels
        /// from groups that are not marked as existing.
        /// </summary>
        public static TSource SourceEx(ESource S)
        {
            if (IsReachable(S))
                return SourceGroups[(int)S.Type, S.SNo].Sources[S.CNo];
            else
                return null;
        }

        /// <summary>
        /// Same as SourceEx, but against a caller-supplied grid, which may itself be null.
        /// </summary>
        public static TSource SourceEx(ref TSourceGroup[,] SG, ESource S)
        {
            if (IsReachable(ref SG, S))
                return SG[(int)S.Type, S.SNo].Sources[S.CNo];
            else
                return null;
        }

        /// <summary>
        /// Packs a 4-bit ErrorPV for each of up to eight channels, starting at Offset, into one
        /// UInt32, and stops early at the end of Sources. For example, with Offset 8, channel 9
        /// with ErrorPV 3 is shifted by (9 - 8) × 4 = 4 and adds 0x30. The type and slot are not
        /// checked, so S must point inside the grid.
        /// </summary>
        public static UInt32 GroupErrorPV(ESource S, Int32 Offset)
        {
            var G = SourceGroups[(int)S.Type, S.SNo];
            UInt32 Result = 0;
            for (Int32 i = Offset; i < Offset + 8; i++)
            {
                if (i >= G.Sources.Length)
                    break;

                var E = G.Sources[i];
                var F = (UInt32)E.ErrorPV();
                // Each channel takes a 4-bit field, so eight channels fill the 32 bits. The shift
                // uses the index i - Offset, so each block of eight channels fills the same 32
                // bits.
                Result += (F << ((i - Offset) * 4));
            }
            return Result;
        }

        /// <summary>
        /// Reverses GroupErrorPV for the block of eight channels that starts at Offset. It sets
        /// Com, Fault, Ofl and Ufl on each channel and copies them onto the main source given by
        /// FaultMainSource. It returns at the first index past the end of Sources.
        /// </summary>
        public static void SetGroupErrorPV(TSourceGroup[,] Groups, ESource S, Int32 Offset, UInt32 Value)
        {
            var G = Groups[(int)S.Type, S.SNo];
            UInt32 Result = 0;
            for (Int32 i = Offset; i < Offset + 8; i++)
            {
                if (i >= G.Sources.Length)
                    return;

                var E = G.Sources[i];
                var F = (UInt32)E.ErrorPV();
                // Dividing by 2^((i - Offset)*4) moves channel i's nibble into the low bits. The bits mean:
                // bit 0 clear means a communication fault (Com is false), bit 1 is Fault, bit 2 is
                // overflow and bit 3 is underflow.
                Result = Value / (UInt32)(1 << ((i - Offset) * 4));
                // Worked case: a nibble of 6 (binary 0110) gives Com true because bit 0 is clear,
                // Fault true, Ofl true and Ufl false. Only the low four bits of the quotient are
                // tested, so the higher channels' bits do no harm.
                E.Com = ((Result & 1) == 0);
                E.Fault = ((Result & 2) != 0);
                E.Ofl = ((Result & 4) != 0);
                E.Ufl = ((Result & 8) != 0);

                // The main source's slot and channel are indexed without checks, so that group
                // must have Sources covering the same channel number.
                var MS = FaultMainSource(E.Src);
                var MSE = Groups[(int)MS.Type, MS.SNo].Sources[MS.CNo];

                MSE.Com = E.Com;
                MSE.Fault = E.Fault;
                MSE.Ofl = E.Ofl;
                MSE.Ufl = E.Ufl;
            }
        }

        /// <summary>
        /// Looks up the group at the source's type and slot and packs the whole group through the
        /// overload below.
        /// </summary>
        public static UInt32 GroupDigitalPV(ESource S, Int32 Offset)
        {
            var G = SourceGroups[(int)S.Type, S.SNo];
            return GroupDigitalPV(G);
        }

        /// <summary>
        /// Packs the group into a bitmask: bit i is set when channel i has GetPV() &gt; 0. For
        /// example, channels 0 and 2 on give binary 101 = 5. C# masks a 32-bit shift count to its
        /// low five bits, so the bits stay distinct only for groups of at most 32 channels.
        /// </summary>
        public static UInt32 GroupDigitalPV(TSourceGroup G)
        {
            UInt32 Result = 0;
            for (Int32 i = 0; i < G.Sources.Length; i++)
            {
                var E = G.Sources[i];
                var F = E.GetPV() > 0;
                if (F) Result += ((UInt32)(1) << i);
            }
            return Result;
        }

        public static void SetGroupDigitalPV(TSourceGroup[,] Groups, ESource S, Int32 Offset, UInt32 Value)
        {
            var G = Groups[(int)S.Type, S.SNo];
            SetGroupDigitalPV(G, Value);
        }

        /// <summary>
        /// Applies bit i of Value to channel i. A set bit raises Fault and leaves the other flags
        /// unchanged; a clear bit resets Fault, Ofl and Ufl and sets Com to true.
        /// </summary>
        public static void SetAnalogFault(TSourceGroup G, UInt32 Value)
        {
            for (Int32 i = 0; i < G.Sources.Length; i++)
            {
                var E = G.Sources[i];
                var M = (UInt32)1 << i;
                var R = Value & M;
                if (R != 0)
                {
                    E.Fault = true;
                }
                else
                {
                    E.Fault = false;
                    E.Ofl = false;
                    E.Ufl = false;
                    E.Com = true;
                }
            }
        }

        /// <summary>
        /// Sets channel i to 1 when bit i of Value is set and to 0 otherwise. For example, a Value
        /// of 5 turns on channels 0 and 2 and turns off the rest.
        /// </summary>
        public static void SetGroupDigitalPV(TSourceGroup G, UInt32 Value)
        {
            for (Int32 i = 0; i < G.Sources.Length; i++)
            {
                var E = G.Sources[i];
                var M = (UInt32)1 << i;
                var R = Value & M;
                if (R != 0)
                {
                    E.SetDigitalPV(1);
                }
                else
                {
                    E.SetDigitalPV(0);
                }
            }
        }

        /// <summary>
        /// The non-short-circuit | operator evaluates every comparison, but the result is the same
        /// as with ||; only these three types count as analog.
        /// </summary>
        public static Boolean IsAnalog(ESource E)
        {
            return ((E.Type == TSourceType.srcAIN) |
                    (E.Type == TSourceType.srcMATHANALOG) |
                    (E.Type == TSourceType.srcMODBUSANALOG));
        }

        /// <summary>
        /// Membership is exactly the twelve types listed; any other type, including the fault and
        /// totalizer rows, returns false.
        /// </summary>
        public static Boolean IsDigital(ESource E)
        {
            return ((E.Type == TSourceType.srcAINALARMA) |
                    (E.Type == TSourceType.srcAINALARMB) |
                    (E.Type == TSourceType.srcMATHANALOGALARMA) |
                    (E.Type == TSourceType.srcMATHANALOGALARMB) |
                    (E.Type == TSourceType.srcDIN) |
                    (E.Type == TSourceType.srcDOUT) |
                    (E.Type == TSourceType.srcRELAY) |
                    (E.Type == TSourceType.srcMATHDIGITAL) |
                    (E.Type == TSourceType.srcMODBUSANALOGALARMA) |
                    (E.Type == TSourceType.srcREALTIME) |
                    (E.Type == TSourceType.srcAOUTFAULT) |
                    (E.Type == TSourceType.srcMODBUSANALOGALARMB));
        }

        /// <summary>
        /// True only for the three totalizer types listed here.
        /// </summary>
        public static Boolean IsTot(ESource E)
        {
            return ((E.Type == TSourceType.srcAINTOT) |
                    (E.Type == TSourceType.srcMATHTOT) |
                    (E.Type == TSourceType.srcMODBUSTOT));
        }

        /// <summary>
        /// True only for the four fault types listed, which are the same four that FaultMainSource
        /// maps back.
        /// </summary>
        public static Boolean IsFault(ESource E)
        {
            return ((E.Type == TSourceType.srcAINFAULT) |
                    (E.Type == TSourceType.srcMATHANALOGFAULT) |
                    (E.Type == TSourceType.srcMATHDIGITALFAULT) |
                    (E.Type == TSourceType.srcMODBUSANALOGFAULT));
        }

        /// <summary>
        /// Uses the Exist-aware check, so a channel in a group that is not marked Exist is shown
        /// with the NO SOURCE text from TUtils.Lang.
        /// </summary>
        public static String Name(ESource S)
        {
            if (IsSourceExists(S))
                return Source(S).Name;
            else
                return TUtils.Lang("KAYNAK YOK", "NO SOURCE");
        }

        /// <summary>
        /// Checks bounds on type, slot and channel against Sources.Length, but does not check
        /// Exist; it returns false for a null S or when the group has no Sources.
        /// </summary>
        public static Boolean IsReachable(ESource S)
        {
            if (S != null)
                if ((S.SNo >= 0) &&
                    (S.SNo < SourceGroups.GetLength(1)) &&
                    ((int)S.Type >= 0) &&
                    ((int)S.Type < SourceGroups.GetLength(0)) &&
                    (SourceGroups[(int)S.Type, S.SNo].Sources != null))
                    return ((S.CNo >= 0) && (S.CNo < SourceGroups[(int)S.Type, S.SNo].Sources.Length));
            return false;
        }

        /// <summary>
        /// Same checks as the overload above, but against SG; a null SG also returns false.
        /// </summary>
        public static Boolean IsReachable(ref TSourceGroup[,] SG, ESource S)
        {
            if ((S != null) && (SG != null))
                if ((S.SNo >= 0) &&
                    (S.SNo < SG.GetLength(1)) &&
                    ((int)S.Type >= 0) &&
                    ((int)S.Type < SG.GetLength(0)) &&
                    (SG[(int)S.Type, S.SNo].Sources != null))
                    return ((S.CNo >= 0) && (S.CNo < SG[(int)S.Type, S.SNo].Sources.Length));
            return false;
        }

        /// <summary>
        /// The NameEx counterpart of Name: uses IsReachable, so it also names channels in groups
        /// that are not marked Exist.
        /// </summary>
        public static String NameEx(ESource S)
        {
            if (IsReachable(S))
                return SourceGroups[(int)S.Type, S.SNo].Sources[S.CNo].Name;
            else
                return TUtils.Lang("KAYNAK YOK", "NO SOURCE");
        }

        /// <summary>
        /// Clears Items and refills it with groups that exist and match the filters. The ANY values
        /// of DA, IO and Rec act as wildcards, and a false Total drops totalizer groups. The outer
        /// loop runs over slots, so all matching types of slot 0 come before those of slot 1.
        /// </summary>
        public static void SourceGroupList(List<TSourceGroup> Items, TDAType DA, TIOType IO, TRecordStatus Rec, Boolean Total)
        {
            Items.Clear();
            for (Int32 j = 0; j < SourceGroups.GetLength(1); j++)
            {
                for (Int32 i = 0; i < SourceGroups.GetLength(0); i++)
                {
                    if ((SourceGroups[i, j].Exist) && ((SourceGroups[i, j].DAType == DA) || (DA == TDAType.srcDAANY)) &&
                        ((SourceGroups[i, j].IOType == IO) || (IO == TIOType.srcIOANY)) &&
                        ((SourceGroups[i, j].Recordable == Rec) || (Rec == TRecordStatus.recANY)) &&
                        ((Total) || (SourceGroups[i, j].DAType != TDAType.srcTOTAL)))
                        Items.Add(SourceGroups[i, j]);
                }
            }
        }

        /// <summary>
        /// Fills Items with the names of the first CC channels of one group; a slot or type out of
        /// range leaves the list empty.
        /// </summary>
        public static void ChannelList(List<String> Items, Int32 Slot, TSourceType Type)
        {
            Items.Clear();
            if ((Slot >= 0) && (Slot < SourceGroups.GetLength(1)) &&
                ((int)Type >= 0) && ((int)Type < SourceGroups.GetLength(0)))
            {
                // CC is trusted as the count, so Sources must hold at least CC entries, or the
                // loop throws.
                Int32 Count = SourceGroups[(int)Type, Slot].CC;
                for (Int32 i = 0; i < Count; i++)
                {
                    Items.Add(SourceGroups[(int)Type, Slot].Sources[i].Name);
                }
            }
        }

        /// <summary>
        /// Returns the 1-based position of the first group whose Slot and Type match S, or 0 when
        /// there is none. For example, a match at Items[2] returns 3.
        /// </summary>
        public static Int32 FindIndex(List<TSourceGroup> Items, ESource S)
        {
            for (Int32 i = 0; i < Items.Count; i++)
            {
                if ((Items[i].Slot == S.SNo) && (Items[i].Type == S.Type))
                {
                    return i + 1;
                }
            }
            return 0;
        }
    }
}
