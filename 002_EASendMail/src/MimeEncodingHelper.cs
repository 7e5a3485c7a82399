using System;
using System.Collections.Generic;
using System.Text;
using System.Net.Sockets;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Reflection;
using Microsoft.Win32;

namespace EASendMail
{
    /// <summary>
    /// Global function for library only
    /// </summary>
    class MimeEncodingHelper
    {
        /// <summary>
        /// Line width EncodeHeaderText passes to EncodeQuotedPrintable for Q encoded words; in
        /// header mode that function returns before wrapping, so this value only goes through its
        /// minimum-width clamp there.
        /// </summary>
        public static int LineLength = 76;

        /// <summary>
        /// CRLF line terminator; ParseIndexedHeaderField compares the start of each line against it
        /// to spot the blank line that ends a header block.
        /// </summary>
        public static string NewLine = "\r\n";

        /// <summary>
        /// Separator for folded header lines: CRLF followed by a tab, so the next line starts with
        /// whitespace and reads as a continuation of the same field.
        /// </summary>
        public static string FoldSeparator = "\r\n\t";

        /// <summary>
        /// Standard Base64 alphabet in value order, so EncodeBase64Block can index it directly with
        /// a 6-bit value: 0 gives 'A', 26 gives 'a', 52 gives '0', 62 gives '+' and 63 gives '/'.
        /// </summary>
        protected static byte[] Base64Alphabet = Encoding.Default.GetBytes(
            "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789+/");

        /// <summary>
        /// Salt text decoded once when the type initializes; ValidateSerialSegment always checks
        /// hashes against it.
        /// </summary>
        private static string RegistrationSalt = DecodeBase64Text("ezdFOUY2QjMyLTExMjAtNGQ1OC1BM0ExLUJEN0I4NjU0RUI3QX0=");

        /// <summary>
        /// Rows of charset name and Windows code page (as decimal text), searched top to bottom by
        /// GetCharsetName. Some code pages appear under more than one name, and some rows repeat,
        /// so only the first row for a code page is ever returned; for example 949 always yields
        /// "ks_c_5601", never "ks_c_5601-1987".
        /// </summary>
        protected static string[,] CharsetTable = new string[,]
                                        {
                                            {"DIN_66003", "20106"},
                                            {"NS_4551-1", "20108"},
                                            {"SEN_850200_B", "20107"},
                                            {"_autodetect", "50932"},
                                            {"_autodetect_kr", "50949"},
                                            {"big5", "950"},
                                            {"csISO2022JP", "50221"},
                                            {"euc-kr", "51949"},
                                            {"gb2312", "936"},
                                            {"hz-gb-2312", "52936"},
                                            {"ibm852", "852"},
                                            {"ibm866", "866"},
                                            {"irv", "20105"},
                                            {"iso-2022-jp", "50222"},
                                            {"iso-2022-jp", "50220"},
                                            {"iso-2022-kr", "50225"},
                                            {"euc-kr", "51949"},
                                            {"iso-8859-1", "28591"},
                                            {"iso-8859-2", "28592"},
                                            {"iso-8859-3", "28593"},
                                            {"iso-8859-4", "28594"},
                                            {"iso-8859-5", "28595"},
                                            {"iso-8859-6", "28596"},
                                            {"iso-8859-7", "28597"},
                                            {"iso-8859-8", "28598"},
                                            {"iso-8859-9", "28599"},
                                            {"iso-8859-15", "28605"},
                                            {"koi8-r", "20866"},
                                            {"ks_c_5601", "949"},
                                            {"ks_c_5601-1987", "949"},
                                            {"shift-jis", "932"},
                                            {"unicode", "1200"},
                                            {"unicodeFEFF", "1201"},
                                            {"utf-7", "65000"},
                                            {"utf-8", "65001"},
                                            {"windows-1250", "1250"},
                                            {"windows-1251", "1251"},
                                            {"windows-1252", "1252"},
                                            {"windows-1253", "1253"},
                                            {"windows-1254", "1254"},
                                            {"windows-1255", "1255"},
                                            {"windows-1256", "1256"},
                                            {"windows-1257", "1257"},
                                            {"windows-1258", "1258"},
                                            {"windows-874", "874"},
                                            {"GB18030", "54936"},
                                            {"hz-gb-2312", "52936"},
                                            {"x-euc", "51932"}
                                        };

        #region DLL Import

        /// <summary>
        /// P/Invoke of kernel32 GetComputerNameW: with CharSet.Unicode the buffer receives UTF-16
        /// text, nSize carries the buffer size in characters in and the written length out, and
        /// SetLastError lets Marshal.GetLastWin32Error report a failure.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern bool GetComputerNameW(
           [Out] IntPtr lpBuffer,
           [In, Out] ref uint nSize);


        /// <summary>
        /// Same calling convention as above for GetComputerNameExW, with NameType selecting which
        /// form of the computer name is written.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern bool GetComputerNameExW(
            int NameType,
            [Out] IntPtr lpBuffer,
            [In, Out] ref uint nSize);

        #endregion

        /// <summary>
        /// Get string value from encrypted value 
        /// </summary>
        /// <param name="encoded"></param>
        /// <returns></returns>
        protected internal static string DecodeBase64Text(string encoded)
        {
            // Convert.FromBase64String throws FormatException when the input is not valid Base64.
            byte[] data = Convert.FromBase64String(encoded);
            // The decoded bytes are turned into text with Encoding.Default, so any non-ASCII
            // result depends on the runtime's default encoding.
            return Encoding.Default.GetString(data, 0, data.Length);
        }

        /// <summary>
        /// Verify registration code
        /// </summary>
        /// <param name="code"></param>
        /// <param name="key"></param>
        /// <param name="enabled"></param>
        /// <returns></returns>
        protected internal static bool ValidateKey(string code, string key, bool enabled)
        {
            // Cheap rejections come first: a disabled check, an empty code or a code longer than
            // 2006 characters never reaches the hash.
            if (!enabled)
                return false;

            if (code.Length > 2006)
                return false;

            if (code.Length == 0)
                return false;

            // key is passed on as the salt argument, but ValidateSerialSegment replaces it with
            // RegistrationSalt before hashing.
            return ValidateSerialSegment(code, key, enabled);
        }

        /// <summary>
        /// Compute the MD5 hash and verify it with the veriry-string
        /// </summary>
        /// <param name="text">Code</param>
        /// <param name="salt">String r</param>
        /// <param name="expectedHash">Verify-string</param>
        /// <returns></returns>
        protected internal static bool VerifyHashedKey(string text, string salt, string expectedHash)
        {
            // Builds the hash input by interleaving: each text character is followed by the next
            // unused salt character while any remain, extra salt is dropped and extra text is
            // appended alone. Example: text "ABC" with salt "xy" gives "AxByC"; with salt "wxyz"
            // it gives "AwBxCy".
            StringBuilder sb = new StringBuilder();

            int i = 0, j = 0;
            while (i < text.Length)
            {
                sb.Append(text[i]);
                i++;

                if (j < salt.Length)
                {
                    sb.Append(salt[j]);
                    j++;
                }
            }

            // The interleaved string is hashed as Encoding.Default bytes, so characters outside
            // ASCII can produce different bytes, and a different hash, under another default
            // encoding.
            Encoding enc = Encoding.Default;

            byte[] data = enc.GetBytes(sb.ToString());

            // MD5 yields 16 bytes; Clear releases the provider once the hash has been taken.
            MD5CryptoServiceProvider md5hash = new MD5CryptoServiceProvider();
            byte[] result = md5hash.ComputeHash(data);
            md5hash.Clear();


            // Each hash byte becomes two uppercase hex digits, giving a 32-character string.
            StringBuilder strMd5 = new StringBuilder();

            for (i = 0; i < result.Length; i++)
            {
                byte b1 = result[i];
                strMd5.Append(b1.ToString("X2"));
            }

            string s = strMd5.ToString();

            // The comparison ignores case, so an expected hash written in lowercase hex matches as
            // well.
            if (String.Compare(expectedHash, s, true) == 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Verify registration code
        /// </summary>
        /// <param name="code"></param>
        /// <param name="salt"></param>
        /// <param name="enabled"></param>
        /// <returns></returns>
        protected internal static bool ValidateSerialSegment(string code, string salt, bool enabled)
        {
            // The last '-' splits the code: everything up to and including it is hashed,
            // everything after it is the expected hash.
            int i = code.LastIndexOf('-');
            if (i == -1)
            {
                return false;
            }

            // The five characters right before that dash must parse as an integer, or int.Parse
            // throws. Example: in "AB-00123-F00D" the last dash is at index 8, so characters 3 to
            // 7, "00123", give 123.
            string sCodeOrgHead = code.Substring(i - 5, 5);

            int hcd = int.Parse(sCodeOrgHead);
            // The parsed number must lie in 0..1000 and avoid the ranges and single values
            // rejected below: 123 passes, while 170, 450, 45 and 25 fail.
            if (hcd < 0 || hcd > 1000)
            {
                return false;
            }

            if (hcd >= 162 && hcd <= 185)
            {
                return false;
            }

            if (hcd >= 404 && hcd <= 570)
            {
                return false;
            }

            switch (hcd)
            {
                case 45:
                case 57:
                case 878:
                case 209:
                case 996:
                case 288:
                    return false;
            }

            if (hcd == 25 || hcd == 395)
            {
                return false;
            }

            // Example: "AB-00123-F00D" splits into "AB-00123-" and "F00D"; a code ending in '-'
            // leaves an empty second part and is rejected.
            string sCodePart1 = code.Substring(0, i + 1);
            string sCodePart2 = code.Substring(i + 1);

            // Whatever salt the caller passed, the hash is checked against RegistrationSalt.
            salt = RegistrationSalt;
            if (sCodePart2.Length == 0 || sCodePart1.Length == 0)
            {
                return false;
            }

            return VerifyHashedKey(sCodePart1, salt,
                      sCodePart2);
        }


        /// <summary>
        /// Validate license key
        /// </summary>
        /// <param name="license">License string</param>
        /// <param name="type">Type of this class</param>
        /// <returns></returns>
        protected internal static bool CheckTrialExpired(string license, System.Type type)
        {

            // Only a license string equal, ignoring case, to one fixed decoded value gets past
            // this point; any other value throws at once.
            if (String.Compare(license, DecodeBase64Text("VHJ5SXQ="), true) != 0)
                throw new Exception(DecodeBase64Text(""));

            // bOut becomes true when the module file's timestamp lies more than two days in the
            // future or more than 36 days in the past.
            bool bOut = false;
            try
            {

                // Looks for a module of the executing assembly whose name starts, ignoring case,
                // with a decoded prefix and takes its full path; if no module matches, the prefix
                // itself is used as a relative file name.
                Assembly assembly = Assembly.GetExecutingAssembly();

                Module[] modules = assembly.GetModules();
                string sFileName = DecodeBase64Text("RUFTZW5kTWFpbENG");
                foreach (Module m in modules)
                {
                    if (String.Compare(sFileName, 0, m.Name, 0, sFileName.Length, true) == 0)
                    {
                        sFileName = m.FullyQualifiedName;
                        break;
                    }
                }

                FileInfo f = new FileInfo(sFileName);

                DateTime dt;

                try
                {
                    // Example: a file last written 40 days ago plus 36 days is still 4 days before
                    // now, so it counts as expired; a file written 10 days ago passes both tests.
                    dt = f.LastWriteTime;

                    if (dt.Ticks > DateTime.Now.AddDays(2).Ticks)
                        bOut = true;

                    dt = dt.AddDays(36);
                    if (dt.Ticks < DateTime.Now.Ticks)
                    {
                        bOut = true;
                    }
                }
                catch (Exception)
                {
                    // If reading the last-write time throws, the creation time goes through the
                    // same two tests.
                    dt = f.CreationTime;
                    if (dt.Ticks > DateTime.Now.AddDays(2).Ticks)
                        bOut = true;

                    dt = dt.AddDays(36);
                    if (dt.Ticks < DateTime.Now.Ticks)
                    {
                        bOut = true;
                    }
                }
            }
            catch (Exception)
            {
            }

            // Any exception from module lookup or file access is swallowed above and leaves bOut
            // false; the method either throws here or returns false, so it never returns true.
            if (bOut)
            {
                throw new Exception(DecodeBase64Text(""));
            }

            return false;
        }

        




        /// <summary>
        /// Decode a header value that may hold RFC 2047 encoded words
        /// </summary>
        /// <param name="source">Source bytes</param>
        /// <param name="defaultCharset">Charset used outside encoded words</param>
        /// <returns></returns>
        public static string DecodeHeaderValue(ByteCursor source, string defaultCharset)
        {
            // An empty cursor yields "" without resolving any charset.
            if (source.Remaining == 0)
                return "";

            //  get rid of the new lines

            ByteCursor lineStart = source.Copy();
            // The array is sized to the raw input; unfolding only drops bytes or turns a two- or
            // three-byte fold into one space, so pos never passes its end.
            byte[] lineBytes = new byte[lineStart.Remaining];
            ByteCursor foundIndex = null;

            int pos = 0;

            bool isToken = true;

            // isToken is decided once for the whole value: if "=?" appears anywhere, folds are
            // removed outright so adjacent encoded words join; otherwise each fold becomes one
            // space.
            if (ByteCursor.FindSequence(lineStart, "=?") == null)
                isToken = false;

            while (!lineStart.IsAtEnd)
            {
                // A CR is always dropped, a CRLF not followed by space or tab is dropped as well,
                // and only a real fold also consumes its whitespace and may emit a space. Example:
                // "a\r\n b" becomes "a b" without encoded words and "ab" with them.
                if (lineStart.Current == '\r')
                {
                    lineStart = ByteCursor.Increment(lineStart); if (lineStart.Current != '\n') continue;

                    lineStart = ByteCursor.Increment(lineStart); if (lineStart.Current != ' ' && lineStart.Current != '\t') continue;

                    lineStart = ByteCursor.Increment(lineStart);

                    if (!isToken)
                    {
                        lineBytes[pos++] = (byte)' ';
                    }
                }
                else if (lineStart.Current == '\n')
                {
                    // A bare LF is treated like CRLF: dropped, and together with a following space
                    // or tab handled as a fold.
                    lineStart = ByteCursor.Increment(lineStart); if (lineStart.Current != ' ' && lineStart.Current != '\t') continue;

                    lineStart = ByteCursor.Increment(lineStart);

                    if (!isToken)
                    {
                        lineBytes[pos++] = (byte)' ';
                    }
                }
                else
                {
                    lineBytes[pos++] = (byte)lineStart.Current;

                    lineStart = ByteCursor.Increment(lineStart);
                }
            }

            Encoding decoder = null;

            try
            {

                // Encoding.GetEncoding throws for an unknown name; the exception is swallowed and
                // Encoding.Default takes over below.
                decoder = Encoding.GetEncoding(defaultCharset);
            }
            catch (System.Exception)
            {
            }

            if (decoder == null)
                decoder = Encoding.Default;

            // Without encoded words the unfolded bytes are decoded in one go with the default
            // charset.
            if (!isToken)
            {
                return decoder.GetString(lineBytes, 0, pos);
            }

            // Trims the array to the bytes actually written, so the cursor built below ends at the
            // last real byte instead of running into zero bytes left unused by unfolding.
            if (pos < lineBytes.Length)
            {
                byte[] nullGuard = new byte[pos];
                Buffer.BlockCopy(lineBytes, 0, nullGuard, 0, pos);
                lineBytes = nullGuard;
            }

            // From here lineStart marks each "=?" found and next marks where undecoded literal
            // text resumes.
            lineStart = (ByteCursor)lineBytes;

            ByteCursor next = lineStart;

            StringBuilder output = new StringBuilder();

            // Each pass handles one word of the form "=?charset?B?payload?=" or with Q: literal
            // text before it is appended with the current decoder, then the payload is decoded.
            // Any malformed word ends the loop, and everything from next on is appended as plain
            // text.
            while ((lineStart = ByteCursor.FindSequence(next, "=?")) != null)
            {
                // Distance gives the byte count from next up to the "=?" just found.
                int length = ByteCursor.Distance(lineStart, next);

                if (length > 0)
                    output.Append(decoder.GetString(next.Buffer, next.Position, length));

                lineStart = ByteCursor.Advance(lineStart, "=?".Length);

                // The charset name runs from after "=?" to the next '?'; without one the loop
                // stops.
                foundIndex = lineStart.IndexOf((byte)'?');

                if (foundIndex == null)
                    break;

                string charset = decoder.GetString(lineStart.Buffer, lineStart.Position, ByteCursor.Distance(foundIndex, lineStart));

                foundIndex = ByteCursor.Increment(foundIndex);

                try
                {
                    // For an unknown charset the decoder in use before stays in place, and the
                    // decoder chosen here is also used for literal text that follows the word.
                    decoder = Encoding.GetEncoding(charset);
                }
                catch (System.Exception)
                {
                }

                if (decoder == null)
                    decoder = Encoding.Default;

                bool isQuotedPrintable = false;

                // The encoding letter is matched case-insensitively; anything other than B or Q
                // ends decoding.
                if (foundIndex.CurrentLowerCase == 'b')
                {
                    isQuotedPrintable = false;
                }
                else if (foundIndex.CurrentLowerCase == 'q')
                {
                    isQuotedPrintable = true;
                }
                else
                {
                    break;
                }

                foundIndex = ByteCursor.Increment(foundIndex);

                // The letter must be followed by the '?' that opens the payload.
                if (foundIndex.Current != '?')
                    break;

                foundIndex = ByteCursor.Increment(foundIndex);

                lineStart = foundIndex.Copy();

                // The payload ends at the next "?="; an unterminated word stops the loop. An empty
                // payload adds nothing but its word is still consumed.
                foundIndex = ByteCursor.FindSequence(lineStart, "?=");

                if (foundIndex == null)
                    break;

                length = ByteCursor.Distance(foundIndex, lineStart);

                if (length > 0)
                {
                    byte[] nullGuard = new byte[ByteCursor.Distance(foundIndex, lineStart)];
                    Buffer.BlockCopy(lineStart.Buffer, lineStart.Position, nullGuard, 0, ByteCursor.Distance(foundIndex, lineStart));

                    if (isQuotedPrintable)
                    {
                        // Q payloads use '_' for space, so underscores become spaces before the
                        // =XX escapes are decoded.
                        int l = nullGuard.Length;
                        for (int i = 0; i < l; i++)
                        {
                            if (nullGuard[i] == '_')
                                nullGuard[i] = (byte)' ';
                        }

                        byte[] outGuard = null;
                        // The first call with a null output only counts the decoded bytes; the
                        // second fills an array of exactly that size. Example: "caf=C3=A9" counts
                        // 5 bytes.
                        int outLen = MimeEncodingHelper.DecodeQuotedPrintable(nullGuard, ref outGuard);

                        outGuard = new byte[outLen];

                        DecodeQuotedPrintable(nullGuard, ref outGuard);

                        output.Append(decoder.GetString(outGuard, 0, outGuard.Length));
                    }
                    else
                    {
                        byte[] outGuard = null;
                        // Same count-then-fill pattern for Base64; a payload with fewer than three
                        // Base64 characters decodes to nothing.
                        int outLen = MimeEncodingHelper.DecodeBase64Bytes(nullGuard, ref outGuard);

                        outGuard = new byte[outLen];

                        MimeEncodingHelper.DecodeBase64Bytes(nullGuard, ref outGuard);

                        output.Append(decoder.GetString(outGuard, 0, outGuard.Length));
                    }
                }

                // Steps past "?=" so the next search and any trailing literal text start after
                // this word.
                foundIndex = ByteCursor.Advance(foundIndex, "?=".Length);

                next = foundIndex.Copy();
            }

            // Text after the last complete word, or from a malformed word on, is appended as it
            // is.
            if (!next.IsAtEnd)
            {
                output.Append(decoder.GetString(next.Buffer, next.Position, next.Remaining));
            }

            return output.ToString();
        }

        /// <summary>
        /// Copy only the BASE64 characters of a buffer
        /// </summary>
        /// <param name="source"></param>
        /// <param name="output"></param>
        /// <returns>Returned the count of BASE64 characters</returns>
        public static int FilterBase64Chars(byte[] source, ref byte[] output)
        {
            // Keeps only A-Z, a-z, 0-9, '+', '/' and '=', in order, dropping line breaks and every
            // other byte. With a null output it only counts; otherwise output must hold at least
            // that many bytes. Example: "TW\r\nFu" gives "TWFu" and returns 4.
            int l = source.Length;
            int ret = 0;

            for (int i = 0; i < l; i++)
            {
                byte ch = source[i];
                if ((ch >= 'A' && ch <= 'Z') || (ch >= 'a' && ch <= 'z') ||
                    (ch >= '0' && ch <= '9') ||
                        ch == '+' || ch == '/' || ch == '=')
                {
                    if (output != null)
                        output[ret] = ch;

                    ret++;
                }
            }

            return ret;
        }

        /// <summary>
        /// Decodes count bytes of uuencoded text starting at offset, three output bytes per group
        /// of four characters, and returns the byte count; with a null output it only counts. The
        /// first significant character of each line is taken as its length character and is not
        /// decoded itself.
        /// </summary>
        public static int DecodeUuencoded(byte[] source, int offset, int count, ref byte[] output)
        {

            int result = 0;
            // A zero count returns 0 without reading the source.
            if (count == 0)
            {
                return result;
            }

            byte c1;
            // c2 holds the current line's length value; zero means that line's length character
            // has not been read yet.
            uint c2 = 0;

            int pos = 0;

            ByteCursor inBytes = (ByteCursor)source;

            inBytes = ByteCursor.Advance(inBytes, offset);

            // maxBytes marks offset + count, the end of the span to decode.
            ByteCursor maxBytes = inBytes.Copy();

            maxBytes = ByteCursor.Advance(maxBytes, count);

            while (ByteCursor.LessThan(inBytes, maxBytes))
            {
                // A fresh zeroed array per group, so a group cut short by the end of data or a
                // terminator decodes its missing characters as zero.
                byte[] outValues = new byte[4];

                pos = 0;

                do
                {
                    c1 = inBytes.Peek();
                    inBytes = ByteCursor.Increment(inBytes);

                    // '`' stands for the value zero; mapping it to 32 makes the subtraction below
                    // yield 0.
                    if (c1 == '`')
                    {
                        c1 = 32;
                    }
                    else if (c1 == 13 || c1 == 10)
                    {
                        // After a CR or LF one more byte is skipped, covering the LF of a CRLF
                        // pair; a zero byte there ends the group, otherwise the next significant
                        // character is read as the new line's length.
                        inBytes = ByteCursor.Increment(inBytes);

                        if (inBytes.Peek() == 0)
                            break;

                        c2 = 0;
                    }
                    else if (c1 == 0)
                    {
                        // A zero byte ends the current group.
                        break;
                    }

                    // Before a line's length character, bytes at or below space are skipped; after
                    // it, every character, including space, is decoded as its value minus 32.
                    if (c1 > 32 || c2 > 0)
                    {
                        c1 = (byte)(c1 - 32);

                        if (c2 == 0)
                        {
                            c2 = c1;
                        }
                        else
                        {
                            outValues[pos] = c1;
                            pos++;
                        }
                    }

                } while (ByteCursor.LessThan(inBytes, maxBytes) && pos < 4);

                if (output != null)
                {
                    // Four 6-bit values become three bytes. Example "0V%T": values 16, 54, 5, 52
                    // give (16<<2)+(54>>4) = 67 'C', (54<<4)+(5>>2) = 865 truncated to 97 'a', and
                    // (5<<6)+52 = 372 truncated to 116 't'.
                    output[result] = (byte)((outValues[0] << 2) + (outValues[1] >> 4));
                    output[result + 1] = (byte)((outValues[1] << 4) + (outValues[2] >> 2));
                    output[result + 2] = (byte)((outValues[2] << 6) + outValues[3]);
                }

                // The count grows by 3 for every group, including a final short one, so the result
                // is always a multiple of 3.
                result += 3;
            }

            return result;
        }

        /// <summary>
        /// Decode from BASE64 string to byte[] array
        /// </summary>
        /// <param name="source"></param>
        /// <param name="output"></param>
        /// <returns>Returned the lenth of byte[] array</returns>
        public static int DecodeBase64Bytes(byte[] source, ref byte[] output)
        {
            int l = 0;
            int pad = 0;
            int i;
            int ret = 0;

            byte[] lastThree = new byte[3];


            // Fewer than three source bytes, or fewer than three Base64 characters after
            // filtering, decode to nothing.
            if (source.Length < 3)
            {
                ret = 0;
                return ret;
            }

            byte[] b1 = null;

            // Two-pass filter: count with a null array, then copy into an array of exactly that
            // size.
            l = FilterBase64Chars(source, ref b1);

            if (l < 3)
            {
                ret = 0;
                return ret;
            }

            b1 = new byte[l];

            l = FilterBase64Chars(source, ref b1);

            // Counts at most two trailing '=' padding characters.
            for (pad = 0; pad < 2 && b1[l - pad - 1] == '='; pad++)
            {
            }

            // Example: "TWE=" has l = 4 and pad = 1, so ret = 4*3/4 - 1 = 2 bytes. With a null
            // output only this length is returned.
            ret = l * 3 / 4 - pad;

            if (output == null)
                return ret;

            int pos1 = 0;
            int pos2 = 0;

            byte[] in1 = new byte[4];
            byte[] out1 = new byte[3];

            // Every group but the last decodes straight into output, three bytes each.
            for (i = 0; i < l / 4 - 1; i++)
            {
                Buffer.BlockCopy(b1, pos1, in1, 0, 4);
                Base64Decode(in1, out1);

                pos1 += 4;

                Buffer.BlockCopy(out1, 0, output, pos2, 3);
                pos2 += 3;
            }

            // The last group is copied into a zeroed array, so fewer than four remaining
            // characters are read as zero values; '=' also counts as zero in Base64Decode.
            in1 = new byte[4];

            Buffer.BlockCopy(b1, pos1, in1, 0, Math.Min(4, l - pos1));

            Base64Decode(in1, lastThree);

            // Only 3 - pad bytes of the last group are written, and never past ret or the end of
            // output. Example: "TWE=" decodes its last group to three bytes and writes only the
            // first two, "Ma".
            for (i = 0; i < 3 - pad && i + pos2 < ret && i + pos2 < output.Length; i++)
            {
                output[i + pos2] = lastThree[i];
            }

            return ret;
        }

        /// <summary>
        /// Packs four characters as 6-bit values, first character highest, into 24 bits and splits
        /// them into three bytes, most significant first; characters outside the alphabet, '='
        /// included, add zero. Example: "TWFu" gives 19, 22, 5, 46, i.e. bytes 0x4D 0x61 0x6E
        /// ("Man").
        /// </summary>
        private static void Base64Decode(byte[] input, byte[] output)
        {
            uint result;
            result = 0;
            for (int i = 0; i < 4; i++)
            {
                result <<= 6;

                if (input[i] >= 0x41 && input[i] <= 0x5A)
                {
                    result += (uint)(input[i] - 0x41);
                }
                else if (input[i] >= 0x61 && input[i] <= 0x7A)
                {
                    result += (uint)(input[i] - 0x61 + 26);
                }
                else if (input[i] >= 0x30 && input[i] <= 0x39)
                {
                    result += (uint)(input[i] - 0x30 + 52);
                }
                else if (input[i] == 0x2B)
                {
                    result += 62;
                }
                else if (input[i] == 0x2F)
                {
                    result += 63;
                }
            }

            output[2] = (byte)(result & 0xFF);
            result >>= 8;
            output[1] = (byte)(result & 0xFF);
            result >>= 8;
            output[0] = (byte)(result & 0xFF);
            result >>= 8;
        }

        /// <summary>
        /// Replace each character outside letters, digits and ".-_" by its four hex digits
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public static string EncodeNonAlphanumeric(string source)
        {
            System.Text.StringBuilder output = new System.Text.StringBuilder();

            int i = 0;

            int l = source.Length;
            // Each character not in this set is written as four lowercase hex digits of its UTF-16
            // code unit with no prefix: ' ' becomes "0020", 'é' becomes "00e9", and a surrogate
            // pair gives two such groups.
            string direct = ".-_ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";

            for (i = 0; i < l; i++)
            {
                char ch = source[i];
                if (direct.IndexOf(ch) != -1)
                {
                    output.Append(ch);
                }
                else
                {
                    ushort t = Convert.ToUInt16(ch);
                    output.Append(t.ToString("x4"));
                }
            }

            return output.ToString();
        }

        /// <summary>
        /// Decodes quoted-printable bytes and returns the decoded length; a null output only
        /// counts, so callers run it twice, as DecodeHeaderValue does.
        /// </summary>
        public static int DecodeQuotedPrintable(byte[] source, ref byte[] output)
        {

            int ret = 0;
            int l = source.Length;
            int pos = 0;

            while (pos < l)
            {
                byte ch = source[pos++];

                // An '=' with nothing after it, or with only one byte after it, ends decoding and
                // those bytes are dropped.
                if (ch == '=')
                {
                    if (pos >= l)
                        break;

                    ch = source[pos++];

                    if (pos >= l)
                        break;

                    // '=' before CR or LF is a soft line break: nothing is emitted and the
                    // following LFs are skipped. If the next line then starts with two dots and
                    // more than three bytes remain, one dot is dropped, undoing SMTP dot-stuffing.
                    if (ch == '\r' || ch == '\n')
                    {
                        while (pos < l && source[pos] == '\n')
                        {
                            pos++;
                        }

                        if (pos + 3 < l && source[pos] == '.' && source[pos + 1] == '.')
                        {
                            pos++;
                        }

                        continue;
                    }

                    // XtoI returns 255 for any byte that is not a hex digit.
                    byte c1 = XtoI(ch);

                    if (pos >= l)
                        break;

                    ch = source[pos++];

                    if (pos > l)
                        break;

                    byte c2 = XtoI(ch);

                    // An invalid pair is copied through as the three literal bytes, so "=G1" stays
                    // "=G1", while "=3D" becomes (3 << 4) | 13 = 0x3D, '='.
                    if (c1 == 255 || c2 == 255)
                    {
                        if (output != null)
                        {
                            output[ret++] = (byte)'=';
                            output[ret++] = source[pos - 2];
                            output[ret++] = source[pos - 1];
                        }
                        else
                        {
                            ret += 3;
                        }
                    }
                    else
                    {
                        c1 <<= 4;

                        if (output != null)
                            output[ret] = (byte)(c1 | c2);

                        ret++;
                    }
                }
                else
                {
                    // Any other byte, plain line breaks included, is copied unchanged.
                    if (output != null)
                        output[ret] = ch;

                    ret++;
                }
            }

            return ret;
        }

        /// <summary>
        /// Maps a hex digit of either case to 0..15 and every other byte to 255, which
        /// DecodeQuotedPrintable treats as an invalid escape.
        /// </summary>
        private static byte XtoI(byte ch)
        {
            if (ch >= '0' && ch <= '9')
                return (byte)(ch - '0');
            else if (ch >= 'A' && ch <= 'F')
                return (byte)(ch - 'A' + 10);
            else if (ch >= 'a' && ch <= 'f')
                return (byte)(ch - 'a' + 10);
            else if (ch == '=')
                return 255;
            else
                return 255;
        }

        public static string BytesToUnicodeString(byte[] data)
        {
            StringBuilder output = new StringBuilder();
            int pos = 0;
            int l = data.Length;

            while (pos < l)
            {
                int c1 = data[pos];
                int c2 = 0;
                pos++;

                if (pos < l)
                {
                    c2 = data[pos];
                    pos++;
                }

                c1 <<= 8;
                c1 += c2;

                output.Append(Convert.ToChar(c1));
            }

            return output.ToString();
        }

        /// <summary>
        /// Read file to string
        /// </summary>
        /// <param name="fileName">File path</param>
        /// <param name="encoding">Encoding of the file</param>
        /// <returns></returns>
        public static string ReadFileText(string fileName, System.Text.Encoding encoding)
        {
            // A name starting with "http" in any case is not read and yields null; anything else
            // is opened as a local file, and FileStream throws if it cannot be opened.
            string http = "http";

            if (String.Compare(fileName, 0, http, 0, http.Length, true) == 0)
            {
                return null;
            }

            FileStream fs = new FileStream(fileName, FileMode.Open,
                FileAccess.Read, FileShare.Read);

            // The file length is cast to int, read with a single Read call and decoded whole with
            // the given encoding.
            byte[] buff = new byte[fs.Length];

            fs.Read(buff, 0, (int)fs.Length);
            fs.Close();

            return encoding.GetString(buff, 0, buff.Length);
        }

        /// <summary>
        /// Build Mail Message ID
        /// </summary>
        /// <param name="hostName"></param>
        /// <param name="mailStyle"></param>
        /// <param name="ticks"></param>
        /// <param name="code"></param>
        /// <returns></returns>
        public static string GenerateMessageId(string hostName, MailStyle mailStyle, long ticks, int code)
        {
            // The hash input is the decimal tick count followed by the decimal code; ticks 100 and
            // code 7 give "1007".
            string sTemp = String.Format("{0}{1}", ticks, code);

            MD5CryptoServiceProvider md5hash = new MD5CryptoServiceProvider();
            byte[] data = Encoding.Default.GetBytes(sTemp);

            byte[] result = md5hash.ComputeHash(data);
            md5hash.Clear();

            // 32 lowercase hex digits of the MD5 hash.
            StringBuilder strMd5 = new StringBuilder();

            for (int n = 0; n < result.Length; n++)
            {
                byte b = result[n];
                strMd5.Append(b.ToString("x2"));
            }

            // The code, as at least three lowercase hex digits, replaces characters 24 to 26; code
            // 10 gives "00a", and a code above 0xFFF gives more digits and a longer string.
            string sCode = code.ToString("x3");

            strMd5.Remove(24, 3);
            strMd5.Insert(24, sCode);

            // This style returns the hex string as the local part: "<hex@host>".
            if (mailStyle == MailStyle.EASendMailStyle)
            {
                return String.Format("<{0}@{1}>", strMd5.ToString(), hostName);
            }
            else if (mailStyle == MailStyle.OutlookExpressStyle)
            {
                // This style forces "00" at positions 0-1 and 22-23 and '$' at 12 and 21, then
                // keeps the first 30 characters, which still include the code at 24-26.
                strMd5[0] = '0';
                strMd5[1] = '0';

                strMd5[12] = '$';
                strMd5[21] = '$';
                strMd5[22] = '0';
                strMd5[23] = '0';

                strMd5.Remove(30, strMd5.Length - 30);

                return String.Format("<{0}@{1}>", strMd5.ToString(), hostName);
            }
            else if (mailStyle == MailStyle.OutlookStyle)
            {
                // This style keeps 28 characters, turns each decimal digit into a letter ('0' to
                // 'g' through '9' to 'p'), upper-cases the result and joins the host with '.'
                // instead of '@'; '5' becomes 'l' and then 'L', so the result holds no digits.
                strMd5.Remove(28, strMd5.Length - 28);

                string sChange = strMd5.ToString();

                strMd5.Remove(0, strMd5.Length);

                for (int i = 0; i < sChange.Length; i++)
                {
                    int v = sChange[i];
                    if (v >= 0x30 && v <= 0x39)
                        v = 0x67 + v - 0x30;

                    strMd5.Append(Convert.ToChar(v));
                }

                return String.Format("<{0}.{1}>", strMd5.ToString().ToUpper(), hostName);
            }

            // Any other style value returns "".
            return "";
        }

        /// <summary>
        /// Get Invalid Name for message-id
        /// </summary>
        /// <returns></returns>
        public static string GetLocalHostName()
        {
            // Always returns the same fixed host name, whatever machine it runs on.
            return "pocketpc.local";
        }

        /// <summary>
        /// Build message ID
        /// </summary>
        /// <param name="hostName"></param>
        /// <param name="mailStyle"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        public static string GenerateBoundaryId(string hostName, MailStyle mailStyle, int count)
        {
            // Low 32 bits of the current tick count, then '$', the count as ten zero-padded
            // digits, '@' and the host; count 7 gives "<n>$0000000007@host". Two calls within one
            // tick with the same count return the same string.
            long ticks = DateTime.Now.Ticks;
            uint host_id = (uint)ticks;
            string msgId = String.Format("{0}${1}@{2}", host_id, ((int)count).ToString("d10"), hostName);

            return msgId;
        }

        /// <summary>
        /// Combine a relative path with a base directory or URL.
        /// </summary>
        /// <param name="dirName"></param>
        /// <param name="baseUrl"></param>
        /// <returns></returns>
        public static string CombineUrlPath(string dirName, string baseUrl)
        {
            // Any ':' in dirName, such as a drive letter or a URL scheme, marks it as absolute and
            // it comes back unchanged.
            if (dirName.IndexOf(":") != -1)
            {
                return dirName;
            }

            string slash = "\\/";

            // Trailing slashes of both kinds are trimmed from the base so exactly one joiner is
            // added below.
            string url = baseUrl.TrimEnd(slash.ToCharArray());

            if (dirName.IndexOfAny(slash.ToCharArray()) == 0)
            {
                if (String.Compare(url, 0, "http://", 0, "http://".Length, true) == 0)
                {
                    int ipos = url.IndexOfAny(slash.ToCharArray(), "http://".Length);
                    if (ipos != -1)
                    {
                        url = url.Substring(0, ipos);
                    }
                }
                else if (String.Compare(url, 0, "https://", 0, "https://".Length, true) == 0)
                {
                    int ipos = url.IndexOfAny(slash.ToCharArray(), "https://".Length);
                    if (ipos != -1)
                    {
                        url = url.Substring(0, ipos);
                    }
                }
            }

            // Leading slashes are dropped; the joiner is '/' when the base contains '/', otherwise
            // '\'. Example: "a.png" with "C:\mail\" gives "C:\mail\a.png".
            string newDir = dirName.TrimStart(slash.ToCharArray());

            if (url.IndexOf('/') != -1)
            {
                return string.Format("{0}/{1}", url, newDir);
            }

            return string.Format("{0}\\{1}", url, newDir);
        }
        /// <summary>
        /// Change TransferEncodingType to string
        /// </summary>
        /// <param name="encodingType"></param>
        /// <returns></returns>
        public static string GetTransferEncodingName(TransferEncodingType encodingType)
        {
            // Any value not listed in the switch gives "7bit".
            string v = "7bit";
            switch (encodingType)
            {
                case TransferEncodingType.Encoding7bit:
                    v = "7bit";
                    break;
                case TransferEncodingType.EncodingBase64:
                    v = "base64";
                    break;
                case TransferEncodingType.EncodingQuotedPrintable:
                    v = "quoted-printable";
                    break;
                case TransferEncodingType.Encoding8bit:
                    v = "8bit";
                    break;
                // Both 8-bit variants produce the same "8bit" name.
                case TransferEncodingType.Encoding8bitNoWrap:
                    v = "8bit";
                    break;
            }

            return v;
        }

        /// <summary>
        /// Determine whether a byte should be encoded
        /// </summary>
        /// <param name="ch"></param>
        /// <param name="encodingType"></param>
        /// <returns></returns>
        protected static bool NeedsQuotedPrintable(byte ch, QuotedPrintableEncodingType encodingType)
        {

            // In every mode '=' and bytes above 126 need encoding; the modes differ only on
            // control bytes, and text mode lets CR, LF and tab through.
            if (encodingType == QuotedPrintableEncodingType.EncodingText)
            {
                //if encoding body, only encode '=', little than 32, and great than 126.
                return
                    ((ch == '=') ||
                    (ch > 126) ||
                    (ch < 32 && ch != '\r' && ch != '\n' && ch != '\t' && ch != ' '));
            }

            if (encodingType == QuotedPrintableEncodingType.EncodingHeader)
            {
                // Header mode encodes every byte below 32, tab and line breaks included.
                return
                    ((ch == '=') ||
                    (ch > 126) ||
                    (ch < 32));
            }

            // Any other mode lets tab through but encodes CR and LF.
            return
                ((ch == '=') ||
                (ch > 126) ||
                (ch < 32 && ch != '\t' && ch != ' '));
        }

        /// <summary>
        /// Encode header
        /// </summary>
        /// <param name="text"></param>
        /// <param name="charset"></param>
        /// <param name="encodingType"></param>
        /// <returns></returns>
        public static string EncodeHeaderText(string text, string charset, HeaderEncodingType encodingType)
        {
            HeaderEncodingType newType = encodingType;
            // Auto picks Base64 when RequiresHeaderEncoding says so and returns the text unchanged
            // otherwise, so Auto never produces Q words.
            if (newType == HeaderEncodingType.EncodingAuto)
            {
                newType = (RequiresHeaderEncoding(text, charset) ? HeaderEncodingType.EncodingBase64 :
                    HeaderEncodingType.EncodingNone);
            }

            if (newType == HeaderEncodingType.EncodingNone)
                return text;

            // GetEncoding throws for an unknown charset; this method has no fallback.
            Encoding enc = Encoding.GetEncoding(charset);
            byte[] bytes = enc.GetBytes(text);
            string os;


            if (newType == HeaderEncodingType.EncodingBase64)
            {
                os = "";

                Encoding asciiEnc = Encoding.GetEncoding(charset);
                // The bytes are decoded back with the same charset so chunks can be cut on
                // character boundaries and each chunk re-encoded on its own.
                string str = asciiEnc.GetString(bytes, 0, bytes.Length);

                int strLen = str.Length;
                int nStartIndex = 0;

                do
                {
                    StringBuilder sb = new StringBuilder();

                    // Each chunk gathers characters until a byte estimate reaches 40: a character
                    // below 0xFF counts 1, any other counts 2. Example: 50 ASCII characters give
                    // chunks of 40 and 10; 30 CJK characters give chunks of 20 and 10.
                    int bytecount = 0;

                    do
                    {
                        if (nStartIndex >= strLen)
                            break;

                        char ch = str[nStartIndex++];

                        if (ch < 0xFF)
                        {
                            bytecount++;
                        }
                        else
                        {
                            bytecount += 2;
                        }

                        sb.Append(ch);

                    } while (bytecount < 40);

                    if (sb.Length > 0)
                    {
                        string my = sb.ToString();

                        byte[] myBytes = asciiEnc.GetBytes(my);

                        // Width 1024 keeps EncodeBase64 from inserting line breaks inside a chunk
                        // this small, so each encoded word stays on one line.
                        byte[] out1 = MimeEncodingHelper.EncodeBase64(myBytes, 1024, MimeEncodingHelper.FoldSeparator);

                        // Each chunk becomes its own "=?charset?B?...?=" word.
                        os +=
                            string.Format("=?{0}?B?{1}?=", charset,
                            Encoding.ASCII.GetString(out1, 0, out1.Length));

                        // Words are joined with CRLF-tab folds, with no fold after the last word.
                        if (nStartIndex < strLen)
                        {
                            os += "\r\n\t";
                        }
                    }
                } while (nStartIndex < strLen);
            }
            else
            {
                // Spaces become '_' after the encoding, which writes a literal '_' as =5F.
                string sTemp =
                    MimeEncodingHelper.EncodeQuotedPrintable(bytes, MimeEncodingHelper.LineLength, MimeEncodingHelper.FoldSeparator, QuotedPrintableEncodingType.EncodingHeader).Replace(' ', '_');

                sTemp = sTemp.Trim("\r\n\t ".ToCharArray());

                // The whole Q result goes into a single encoded word, however long it is.
                os =
                    string.Format("=?{0}?Q?{1}?=", charset, sTemp);
            }

            return os;

        }

        /// <summary>
        /// Whether header need to be encoded
        /// </summary>
        /// <param name="text"></param>
        /// <param name="charset"></param>
        /// <returns></returns>
        public static bool RequiresHeaderEncoding(string text, string charset)
        {
            // Any text of 56 or more characters counts as needing encoding regardless of content,
            // so under Auto long plain headers also become Base64.
            if (text.Length >= 56)
            {
                return true;
            }

            Encoding enc = Encoding.GetEncoding(charset);
            byte[] bytes = enc.GetBytes(text);

            // A byte count different from the character count means the charset used multi-byte
            // sequences for some character.
            if (text.Length != bytes.Length)
                return true;

            int i = 0;
            int l = bytes.Length;

            for (i = 0; i < l; i++)
            {
                byte ch = bytes[i];
                // Single-byte text still needs encoding when any byte is a control byte or above
                // 126.
                if (ch > 126 || ch < 32)
                {
                    return true;
                }
            }

            return false;
        }


        /// <summary>
        /// Wrap a string
        /// </summary>
        /// <param name="data"></param>
        /// <param name="lineWidth"></param>
        /// <param name="separator"></param>
        /// <param name="charset"></param>
        /// <returns></returns>
        public static string WrapText(byte[] data, int lineWidth,
         string separator, string charset)
        {
            // Wraps data in pieces of lineWidth bytes, breaking after the last space, tab, ';',
            // ',', '?' or '!' of a piece and appending separator, or CRLF when it is null; without
            // such a character the piece is broken hard at the width. Null data gives "", and
            // widths below 10 are raised to 10.
            StringBuilder wrappedLines = new StringBuilder();
            if (data == null)
            {
                return wrappedLines.ToString();
            }

            string lineSeperator = separator == null ? "\r\n" : separator;

            if (lineWidth < 10)
            {
                lineWidth = 10;
            }

            char[] strSeperator = new char[] { ' ', '\t', ';', ',', '?', '!' };

            Encoding enc = System.Text.Encoding.GetEncoding(charset);

            int current = 0;
            while (current < data.Length)
            {
                // When fewer than lineWidth bytes remain, they are appended without a separator
                // and wrapping ends.
                if (data.Length - current < lineWidth)
                {
                    wrappedLines.Append(enc.GetString(data, current, data.Length - current));
                    break;
                }

                int length = lineWidth;

                string temp = enc.GetString(data, current, length);

                int newLinePos = -1;

                // Line breaks already in the piece are copied through, each up to and including
                // its LF, and current moves past them; a shortened remainder no longer fills the
                // width, so the outer loop starts a new piece from the new position.
                while ((newLinePos = temp.IndexOf("\n")) != -1)
                {
                    wrappedLines.Append(temp.Substring(0, newLinePos + 1));
                    temp = temp.Substring(newLinePos + 1);
                    current += newLinePos + 1;
                }

                if (temp.Length >= lineWidth)
                {
                    // When the byte at current + temp.Length + 1 is CR or LF, the full piece is
                    // appended without a separator.
                    if (current + temp.Length < data.Length - 1)
                    {
                        if (data[current + temp.Length + 1] == '\r' ||
                                data[current + temp.Length + 1] == '\n')
                        {
                            wrappedLines.Append(temp);
                            current += temp.Length;
                            continue;
                        }

                    }

                    // Example at width 10, "hello world again": the piece "hello worl" breaks
                    // after the space at index 5, giving "hello " plus separator; "world agai"
                    // gives "world " plus separator; "again" is shorter than 10 and is appended,
                    // so the result is "hello \r\nworld \r\nagain".
                    int seperatorpos = temp.LastIndexOfAny(strSeperator);

                    if (seperatorpos != -1)
                    {
                        wrappedLines.Append(temp.Substring(0, seperatorpos + 1));
                        wrappedLines.Append(lineSeperator);

                        current += seperatorpos + 1;
                    }
                    else
                    {
                        wrappedLines.Append(temp);
                        wrappedLines.Append(lineSeperator);
                        current += temp.Length;
                    }
                }
            }

            return wrappedLines.ToString();
        }

        /// <summary>
        /// Wrap a string
        /// </summary>
        /// <param name="text"></param>
        /// <param name="lineWidth"></param>
        /// <param name="separator"></param>
        /// <returns></returns>
        public static string WrapText(string text, int lineWidth, string separator)
        {
            // Same wrapping as the byte overload, but on the characters of text directly, with no
            // charset, so widths count characters.
            StringBuilder wrappedLines = new StringBuilder();
            if (text == null)
            {
                return wrappedLines.ToString();
            }

            string lineSeperator = separator == null ? "\r\n" : separator;

            if (lineWidth < 10)
            {
                lineWidth = 10;
            }

            char[] strSeperator = new char[] { ' ', '\t', ';', ',', '?', '!' };

            int current = 0;
            while (current < text.Length)
            {
                if (text.Length - current < lineWidth)
                {
                    wrappedLines.Append(text.Substring(current));
                    break;
                }

                int length = lineWidth;

                string temp = text.Substring(current, length);

                int newLinePos = -1;

                while ((newLinePos = temp.IndexOf("\n")) != -1)
                {
                    wrappedLines.Append(temp.Substring(0, newLinePos + 1));
                    temp = temp.Substring(newLinePos + 1);
                    current += newLinePos + 1;
                }

                if (temp.Length >= lineWidth)
                {
                    if (current + temp.Length < text.Length - 1)
                    {
                        if (text[current + temp.Length + 1] == '\r' ||
                        text[current + temp.Length + 1] == '\n')
                        {
                            wrappedLines.Append(temp);
                            current += temp.Length;
                            continue;
                        }
                    }

                    int seperatorpos = temp.LastIndexOfAny(strSeperator);

                    if (seperatorpos != -1)
                    {
                        wrappedLines.Append(temp.Substring(0, seperatorpos + 1));
                        wrappedLines.Append(lineSeperator);

                        current += seperatorpos + 1;
                    }
                    else
                    {
                        wrappedLines.Append(temp);
                        wrappedLines.Append(lineSeperator);

                        current += temp.Length;
                    }
                }
            }

            return wrappedLines.ToString();
        }

        /// <summary>
        /// Get the last part of URL
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static string GetFileNameFromPath(string path)
        {
            // Returns the trimmed text after the last '\' or '/', or the whole trimmed path when
            // there is none; "C:\a\b.txt" gives "b.txt", and a path ending in a slash gives "".
            string sRet = "";
            char[] separators;
            int end;
            char[] slash = new char[] { '\\', '/' };

            separators = slash;

            end = path.LastIndexOfAny(separators);

            if (end == -1)
            {
                sRet = path.Trim();
            }
            else
            {
                sRet = path.Substring(end + 1).Trim();
            }

            return sRet;
        }

        /// <summary>
        /// Write bytes to buffer
        /// </summary>
        /// <param name="ptr"></param>
        /// <param name="offset"></param>
        /// <param name="data"></param>
        public static void WriteIntPtr(IntPtr ptr, int offset, byte[] data)
        {
            // Writes data byte by byte to ptr + offset + i; the caller must own unmanaged memory
            // of at least offset + data.Length bytes.
            int i = 0;
            int l = data.Length;
            for (i = 0; i < l; i++)
            {
                Marshal.WriteByte(ptr, offset + i, data[i]);
            }
        }

        /// <summary>
        /// Encode bytes as BASE64, wrapped to the given line width
        /// </summary>
        /// <param name="data"></param>
        /// <param name="lineWidth"></param>
        /// <param name="separator"></param>
        /// <returns></returns>
        public static byte[] EncodeBase64(byte[] data, int lineWidth, string separator)
        {
            // Two passes: the first call with a null array only computes the encoded length, the
            // second fills an array of exactly that size. Null or empty data gives an empty array.
            byte[] bytData = null;
            int destLen = 0;

            MimeEncodingHelper.EncodeBase64Into(data, lineWidth, separator, ref bytData, ref destLen);

            bytData = new byte[destLen];

            MimeEncodingHelper.EncodeBase64Into(data, lineWidth, separator, ref bytData, ref destLen);

            return bytData;
        }

        /// <summary>
        /// Writes the Base64 form of data into output, adding separator whenever a line reaches
        /// lineWidth characters, and returns the length both through outputLength and as the
        /// result; with a null output nothing is written and only the length is computed.
        /// </summary>
        protected internal static int EncodeBase64Into(byte[] data, int lineWidth, string separator,
                    ref byte[] output, ref int outputLength)
        {
            if (data == null || data.Length == 0)
            {
                outputLength = 0;
                return outputLength;
            }

            string lineSeperator = separator == null ? "\r\n" : separator;

            // The separator is turned into bytes with Encoding.Default.
            byte[] seperator = Encoding.Default.GetBytes(lineSeperator);

            // Widths below 12 become 12, then the remainder modulo 4 is added rather than rounded
            // up: 13 becomes 14, 15 becomes 18, 76 stays 76. Breaks come only after whole
            // four-character groups, so a line can run past a width that isn't a multiple of 4.
            if (lineWidth < 12)
            {
                lineWidth = 12;
            }

            int num1 = (int)(lineWidth % 4);

            if (num1 != 0)
                lineWidth += num1;


            int l = data.Length;
            byte[] block = new byte[3];


            int startIndex = 0;
            int startIndex2 = 0;
            int curLine = 0;


            // Three-byte blocks are encoded here only while more than three bytes remain, so the
            // last block, full or short, always goes through the tail below; 6 bytes give one pass
            // here and a 3-byte tail.
            while (startIndex + 3 < l)
            {
                if (output != null)
                {
                    Buffer.BlockCopy(data, startIndex, block, 0, 3);
                    EncodeBase64Block(block, 3, output, startIndex2);
                }

                startIndex += 3;
                startIndex2 += 4;

                curLine += 4;

                // A separator follows every group that brings the line to the width, the final
                // group included, so output may end with it. Example: 57 bytes at width 76 give 19
                // groups, 76 characters, plus one CRLF, 78 bytes in all.
                if (curLine >= lineWidth)
                {
                    if (output != null)
                    {
                        Buffer.BlockCopy(seperator, 0, output, startIndex2,
                            seperator.Length);
                    }

                    startIndex2 += seperator.Length;

                    curLine = 0;
                }
            }


            if (l > startIndex)
            {
                if (output != null)
                {
                    // The tail block is a fresh zeroed array, so missing input bytes encode as
                    // zero bits before EncodeBase64Block pads with '='.
                    block = new byte[3];

                    Buffer.BlockCopy(data, startIndex, block, 0, l - startIndex);

                    EncodeBase64Block(block, l - startIndex,
                                        output, startIndex2);
                }

                startIndex2 += 4;

                curLine += 4;

                if (curLine >= lineWidth)
                {
                    if (output != null)
                    {
                        Buffer.BlockCopy(seperator, 0, output, startIndex2,
                            seperator.Length);
                    }

                    startIndex2 += seperator.Length;

                    curLine = 0;
                }
            }

            outputLength = startIndex2;

            return outputLength;
        }

        /// <summary>
        /// Packs three bytes into 24 bits and writes four characters from the last position
        /// backward, each from the low 6 bits; positions beyond l become '='. Example: a single
        /// 0x4D with l = 1 gives values 19 and 16, so "TQ==".
        /// </summary>
        protected static void EncodeBase64Block(byte[] inBuffer, int l, byte[] outBuffer, int outStartPos)
        {
            uint nBits;

            nBits = (uint)((inBuffer[0] << 16) + (inBuffer[1] << 8) + inBuffer[2]);

            for (int i = 3; i >= 0; i--)
            {
                if (i - l > 0)
                {
                    outBuffer[outStartPos + i] = Convert.ToByte('=');
                }
                else
                {
                    outBuffer[outStartPos + i] = Base64Alphabet[nBits & 0x3F];
                }

                nBits >>= 6;
            }
        }


        /// <summary>
        /// Figure out the Content-Type of a file
        /// </summary>
        /// <param name="fileName">File name</param>
        /// <returns></returns>
        public static string GetContentType(string fileName)
        {
            // Looks up the extension, dot included (such as ".pdf"), under HKEY_CLASSES_ROOT and
            // returns its "Content Type" value; no dot, a missing key or value, an empty value, or
            // any registry error gives "application/octet-stream".
            string defaultType = "application/octet-stream";

            string extentionFile = "";

            int pos = fileName.LastIndexOf('.');

            if (pos == -1)
            {
                return defaultType;
            }

            try
            {
                extentionFile = fileName.Substring(pos);

                // OpenSubKey returns null for a missing key; the exception GetValue then throws is
                // caught below, leaving the default in place.
                RegistryKey rk = Registry.ClassesRoot.OpenSubKey(extentionFile);

                defaultType = rk.GetValue("Content Type") as string;

                if (defaultType == null)
                    defaultType = "application/octet-stream";

            }
            catch (System.Exception)
            {
            }

            if (defaultType.Length == 0)
                defaultType = "application/octet-stream";

            return defaultType;
        }

        /// <summary>
        /// Checks whether a candidate quoted-printable line may end where it does. It returns true
        /// when the line is acceptable and sets length to the number of source characters it
        /// covers; it returns false after shortening the line by one or two characters, and
        /// EncodeQuotedPrintable then retries with the shorter line. softBreak is true when the
        /// caller will append '=' after the line, so one column must stay free.
        /// </summary>
        private static bool AdjustLineEnd(ref TextBuffer line, int lineWidth,
            ref int length, bool softBreak)
        {
            // An empty line is accepted and covers no characters.
            if (line.Length() == 0)
            {
                length = 0;
                return true;
            }

            char ch = line.CharAt(line.Length() - 1);

            // At a hard line end a trailing space, tab or '.' is replaced by its =XX escape,
            // provided the line still fits with two more characters: at width 76, "abc " becomes
            // "abc=20" with length 4. At a soft break it may stay, because '=' follows it.
            if (ch == ' ' || ch == '.' || ch == '\t')
            {
                if (!softBreak)
                {
                    if (line.Length() <= lineWidth - 2)
                    {
                        string head;
                        byte code = Convert.ToByte(ch);

                        head = String.Format("={0}", code.ToString("X2"));

                        length = line.Length();
                        line = line.SubBuffer(0, line.Length() - 1);

                        line.AppendString(head);
                        return true;
                    }

                    line = line.SubBuffer(0, line.Length() - 1);

                    return false;
                }
                else
                {
                    if (line.Length() <= lineWidth - 1)
                    {
                        length = line.Length();
                        return true;
                    }

                    line = line.SubBuffer(0, line.Length() - 1);

                    return false;

                }
            }

            // A line ending in '=' or in '=' plus one digit would split an escape, so the partial
            // escape is cut off and the caller retries.
            if (ch == '=')
            {
                line = line.SubBuffer(0, line.Length() - 1);
                return false;
            }

            if (line.Length() > 1)
            {
                ch = line.CharAt(line.Length() - 2);
                if (ch == '=')
                {
                    line = line.SubBuffer(0, line.Length() - 2);
                    return false;
                }
            }

            // A soft break needs room for the trailing '=': at width 76 the line may hold at most
            // 75 characters.
            if (softBreak)
            {
                if (line.Length() <= lineWidth - 1)
                {
                    length = line.Length();
                    return true;
                }

                line = line.SubBuffer(0, line.Length() - 1);
                return false;
            }

            length = line.Length();
            return true;

        }


        /// <summary>
        /// Get a Contet-Type/ MIME type and remove it from the header
        /// </summary>
        /// <param name="source"></param>
        /// <param name="result"></param>
        /// <returns></returns>
        public static bool GetFirstHeaderValue(ByteCursor source, ref string result)
        {
            // Returns the text before the first ';', or the whole value when there is none,
            // trimmed of spaces, line breaks, tabs and ';'. Example: "text/plain; charset=utf-8"
            // gives "text/plain". A null cursor gives false and "".
            result = "";
            if (source.IsNull())
                return (false);

            ByteCursor matchByte = source.IndexOf((byte)';');

            // extract the content-type
            if (matchByte == null)
                result = source.ToString();
            else
            {
                int len = ByteCursor.Distance(matchByte, source);
                result = source.ToString(len);
            }

            result = result.Trim(" \r\n\t;".ToCharArray());
            return (true);
        }

        public static bool GetHeaderParameter(ByteCursor source, string name, ref string result)
        {
            // Searches after each ';' for a parameter whose name matches case-insensitively and is
            // followed, after optional whitespace, by '='. Example: "text/plain;
            // charset=\"utf-8\"" with name "charset" gives "utf-8".
            result = "";

            if (source.IsNull() || name.Length == 0)
                return false;

            ByteCursor matchByte = source.Copy();

            if (matchByte.Remaining == 0)
                return false;

            while ((matchByte = matchByte.IndexOf((byte)';')) != null)
            {
                // Skips runs of ';' and whitespace, so empty parameters and folded lines don't
                // stop the match.
                while (matchByte.Current == ';' ||
                                        matchByte.Current == ' ' || matchByte.Current == '\t' ||
                                        matchByte.Current == '\r' || matchByte.Current == '\n')
                {
                    matchByte = ByteCursor.Increment(matchByte);
                }

                if (matchByte.IsAtEnd)
                    return false;

                // The name is compared as a prefix; a longer name such as "charsetx" fails later
                // because '=' does not follow it.
                if (ByteCursor.CompareBytesNIgnoreCase(matchByte, name, name.Length) == 0)
                {
                    matchByte = ByteCursor.Advance(matchByte, name.Length);

                    for (; ; )
                    {
                        if (matchByte.Current != ' ' && matchByte.Current != '\t' &&
                            matchByte.Current != '\r' && matchByte.Current != '\n')
                        {
                            break;
                        }

                        matchByte = ByteCursor.Increment(matchByte);
                    }

                    if (matchByte.IsAtEnd)
                        return false;

                    // Without '=' the search moves on to the next ';'.
                    if (matchByte.Current == '=')
                    {
                        matchByte = ByteCursor.Increment(matchByte);

                        for (; ; )
                        {
                            if (matchByte.Current != ' ' && matchByte.Current != '\t' &&
                                matchByte.Current != '\r' && matchByte.Current != '\n')
                            {
                                break;
                            }
                            matchByte = ByteCursor.Increment(matchByte);
                        }

                        // A parameter whose '=' ends the data is found but gets an empty value.
                        if (matchByte.IsAtEnd)
                            return true;

                        byte delimiter = (byte)';';

                        // A quoted value runs to the closing quote and may contain ';'; an
                        // unquoted one runs to the next ';' or the end.
                        if (matchByte.Current == '\"')
                        {
                            matchByte = ByteCursor.Increment(matchByte);

                            delimiter = (byte)'\"';
                        }

                        ByteCursor foundIndex = matchByte.IndexOf(delimiter);

                        if (foundIndex == null)
                            result = matchByte.ToString();
                        else
                        {
                            int len = ByteCursor.Distance(foundIndex, matchByte);

                            result = matchByte.ToString(len);
                        }

                        // The trim also removes leftover quotes and semicolons.
                        result = result.Trim(" \r\n\t;\"".ToCharArray());
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Get a simple header field and remove it from the header 
        /// </summary>
        /// <param name="source"></param>
        /// <param name="name"></param>
        /// <param name="value"></param>
        /// <param name="index"></param>
        /// <param name="endPos"></param>
        /// <returns></returns>
        public static bool ParseIndexedHeaderField(ByteCursor source, ref string name, ref string value,
             int index, ref int endPos)
        {
            // Finds field number index (0 for the first) in a header block by counting "name:"
            // lines, returns its name and its value with folded continuation lines, and sets
            // endPos to the offset from source just past the raw value. Example: "A: 1\r\nB:
            // 2\r\n\r\n" with index 1 gives name "B", value "2" and endPos 12, the start of the
            // blank line.
            ByteCursor p = source.Copy();

            int field_count = 0;
            bool bStart = true;
            value = "";
            name = "";

            if (p.IsNull())
                return false;

            if (p.Remaining == 0)
                return false;

            for (; ; )
            {
                // After the first field, each pass jumps to the next LF.
                if (!bStart)
                {

                    if (p.IsAtEnd)
                        return false;

                    p = p.IndexOf((byte)'\n');
                    if (p == null)
                        return false;
                }

                bStart = false;

                // A line starting with space or tab continues the previous field and is not
                // counted; a line that is CRLF by itself ends the header block and the search
                // fails.
                if (p.Current == '\n')
                {
                    p = ByteCursor.Increment(p);
                    if (p.Current == ' ')
                        continue;
                    if (p.Current == '\t')
                        continue;

                    if (ByteCursor.CompareBytesNIgnoreCase(p, MimeEncodingHelper.NewLine, MimeEncodingHelper.NewLine.Length) == 0)
                        return false;
                }

                // The name runs from the line start to the next ':' found from here on.
                ByteCursor found = p.IndexOf((byte)':');

                if (found == null)
                {
                    // Without any ':' the cursor moves one byte and the next pass looks for the
                    // next LF.
                    p = ByteCursor.Increment(p);
                }
                else
                {
                    int len = ByteCursor.Distance(found, p);
                    name = p.ToString(len);

                    p = found.Copy();

                    if (p.Current == ':')
                    {
                        p = ByteCursor.Increment(p);

                        // Fields are counted after each colon, and the loop stops when the count
                        // equals index.
                        if (field_count == index)
                            break;

                        field_count++;
                    }
                }
            }


            ByteCursor end = p.Copy();

            while (true)
            {
                // The value extends line by line while the following line starts with space or
                // tab, and ends just after the LF of its last line, or at the end of the data.
                ByteCursor foundIndex = end.IndexOf((byte)'\n');

                if (foundIndex == null)
                {
                    value = p.ToString();
                    break;
                }

                foundIndex = ByteCursor.Increment(foundIndex);

                if (foundIndex.Current != ' ' && foundIndex.Current != '\t')
                {
                    int len = ByteCursor.Distance(foundIndex, p);

                    value = p.ToString(len);
                    break;
                }

                end = foundIndex.Copy();

            }

            // endPos comes from the untrimmed value, so it points past the value's line break;
            // name and value are trimmed only afterwards.
            endPos = ByteCursor.Distance(p, source) + value.Length;

            name = name.Trim("\r\n\t ".ToCharArray());

            value = value.Trim("\r\n\t ".ToCharArray());

            return true;
        }

        /// <summary>
        /// Get a simple header field and remove it from the header 
        /// </summary>
        /// <param name="source"></param>
        /// <param name="name"></param>
        /// <param name="value"></param>
        /// <param name="startPos"></param>
        /// <param name="endPos"></param>
        /// <returns></returns>
        public static bool ParseHeaderField(ByteCursor source, string name, ref string value,
            ref int startPos, ref int endPos)
        {
            // Finds the first field whose line starts with name followed directly by ':', ignoring
            // case; the search moves line by line through SkipLine, skips continuation lines and
            // fails at an empty line or at the end.
            ByteCursor p = source.Copy();

            bool isStart = true;

            value = "";

            if (name.Length == 0)
                return false;

            if (p.IsNull())
                return false;

            while (true)
            {
                bool found = false;

                if (!isStart)
                {
                    if (p.IsAtEnd)
                        return false;

                    p = p.SkipLine();
                    if (p == null)
                        return false;

                    if (p.Current == ' ')
                        continue;

                    if (p.Current == '\t')
                        continue;

                    if (p.Current == '\r' || p.Current == '\n')
                        return false;
                }

                isStart = false;

                if (ByteCursor.CompareBytesNIgnoreCase(p, name, name.Length) == 0)
                {
                    // startPos is the cursor's Position in its buffer at the field name, while
                    // endPos below is counted from source.
                    startPos = p.Position;

                    p = ByteCursor.Advance(p, name.Length);

                    // A matching prefix not followed by ':', such as "To" against "To-Do:", is
                    // passed over and the search continues.
                    if (p.Current == ':')
                    {
                        found = true;
                    }
                }

                if (found)
                    break;
            }

            // The value starts right after the colon and gathers continuation lines as in
            // ParseIndexedHeaderField.
            p = ByteCursor.Increment(p);

            ByteCursor end = p.Copy();

            while (true)
            {
                ByteCursor foundIndex = end.SkipLine();

                if (foundIndex == null)
                {
                    value = p.ToString();
                    break;
                }

                if (foundIndex.Current != ' ' && foundIndex.Current != '\t')
                {
                    int len = ByteCursor.Distance(foundIndex, p);

                    value = p.ToString(len);
                    break;
                }

                end = foundIndex.Copy();

            }

            // endPos is the value's offset from source plus its raw length; trimming happens
            // afterwards.
            endPos = ByteCursor.Distance(p, source) + value.Length;

            value = value.Trim("\r\n \t".ToCharArray());

            return true;
        }

        /// <summary>
        /// Encode a buffer as Quoted-Printable format
        /// </summary>
        /// <param name="data"></param>
        /// <param name="lineWidth"></param>
        /// <param name="separator"></param>
        /// <param name="encodingType"></param>
        /// <returns></returns>
        public static string EncodeQuotedPrintable(byte[] data, int lineWidth,
            string separator, QuotedPrintableEncodingType encodingType)
        {
            if (data.Length == 0)
                return "";

            // Encoding runs in two stages: each byte that needs it is escaped into dstBytes, then,
            // except in header mode, the escaped text is cut into lines of at most lineWidth
            // characters using '=' soft breaks. A null separator means CRLF, and widths below 10
            // become 10.
            string lineSeperator = separator == null ? "\r\n" : separator;

            if (lineWidth < 10)
            {
                lineWidth = 10;
            }

            int totalLen = data.Length;

            int posFrom = 0;

            TextBuffer dstBytes = new TextBuffer();

            // Room for the worst case, every byte becoming three characters.
            dstBytes.EnsureCapacity(totalLen * 3);

            for (; posFrom < totalLen; posFrom++)
            {
                string sTemp = "";
                byte curByte = data[posFrom];

                // Written as =XX: '=', '_' in header mode, bytes above 126, a '.' as the very last
                // byte, and control bytes other than CR, LF and tab. Example: 0xE9 becomes "=E9".
                if ((curByte == '=') ||
                    (curByte == '_' && encodingType == QuotedPrintableEncodingType.EncodingHeader) ||
                    (curByte > 126) ||
                    (posFrom == totalLen - 1) && curByte == '.' ||
                    (curByte < 32 && curByte != '\r' && curByte != '\n' && curByte != '\t' && curByte != ' '))
                {
                    sTemp = String.Format("={0}", curByte.ToString("X2"));

                    dstBytes.AppendString(sTemp);
                }
                else
                {
                    // A CR or LF that is neither the first nor the last byte is copied; when a '.'
                    // follows it, the dot is written as =2E so no line of the body starts with a
                    // bare dot.
                    if (curByte == '\r' || curByte == '\n')
                    {
                        if (posFrom > 0 && posFrom < totalLen - 1)
                        {
                            if (data[posFrom + 1] == '.')
                            {
                                dstBytes.AppendByte(data[posFrom]);

                                posFrom++;
                                sTemp = String.Format("={0}", data[posFrom].ToString("X2"));
                                dstBytes.AppendString(sTemp);
                                continue;
                            }
                            else
                            {
                                dstBytes.AppendByte(data[posFrom]);
                                continue;
                            }
                        }
                    }

                    dstBytes.AppendByte(data[posFrom]);
                }
            }

            // Header mode returns the escaped text without wrapping.
            if (encodingType == QuotedPrintableEncodingType.EncodingHeader)
            {
                return dstBytes.SubstringFrom(0);
            }

            TextBuffer incomingLine = new TextBuffer();

            TextBuffer returnLine = new TextBuffer();

            incomingLine.EnsureCapacity(lineWidth + lineSeperator.Length + 1);

            int l = dstBytes.Length();

            int nSrcStartIndex = 0;

            // l counts escaped characters still to be placed and nSrcStartIndex is where they
            // start in dstBytes; the two move together as lines are emitted.
            int curLine = l;

            int seperatorLen = lineSeperator.Length;

            while (l > 0)
            {
                incomingLine.Clear();

                curLine = dstBytes.Length() - nSrcStartIndex;

                int length = l >= lineWidth ? lineWidth : curLine;

                // A '.' at the start of an output line is replaced in place by =2E; l grows by two
                // and the line is taken again.
                if (dstBytes.ByteAt(nSrcStartIndex) == '.')
                {
                    dstBytes.RemoveRange(nSrcStartIndex, 1);
                    dstBytes.InsertString(nSrcStartIndex, "=2E");

                    l += 2;
                    continue;
                }

                incomingLine.AppendString(dstBytes.Substring(nSrcStartIndex, length));

                //
                // only if more than 76 char
                //
                if (incomingLine.Length() < lineWidth)
                {
                    // When less than a full width remains, the rest is appended as is, then one
                    // separator, and wrapping ends, so wrapped output always ends with the
                    // separator.
                    returnLine.AppendString(dstBytes.SubstringFrom(nSrcStartIndex));
                    incomingLine.Clear();
                }

                if (incomingLine.Length() == 0)
                {
                    returnLine.AppendString(lineSeperator);
                    break;
                }

                // The inner loop retries from the same start until a line is emitted; each
                // continue follows a shortening of incomingLine.
                bool bRet = true;

                do
                {
                    int foundIndex = incomingLine.IndexOfChar('\r');

                    if (foundIndex == seperatorLen + lineWidth - 1)
                    {
                        if (incomingLine.ByteAt(foundIndex) == '\r')
                        {
                            incomingLine.RemoveRange(foundIndex, 1);
                            foundIndex = -1;
                        }
                    }

                    // No CR in the candidate: break after its last space with a soft '=', or,
                    // without a space, at most one short of the width through AdjustLineEnd.
                    if (foundIndex == -1)
                    {
                        // no '\r\n' 

                        if (incomingLine.Length() == seperatorLen + lineWidth)
                        {
                            incomingLine = incomingLine.SubBuffer(0, incomingLine.Length() - seperatorLen);
                        }

                        int iSpace = incomingLine.LastIndexOfChar(' ');

                        if (iSpace == -1)
                        {
                            // On false, AdjustLineEnd has removed a trailing character or a
                            // partial escape, and the shorter line is checked again.
                            if (!AdjustLineEnd(ref incomingLine, lineWidth, ref length, true))
                            {
                                continue;
                            }

                            returnLine.AppendString(incomingLine.SubstringFrom(0));
                            returnLine.AppendString("=");
                            returnLine.AppendString(lineSeperator);

                            l -= length;
                            nSrcStartIndex += length;
                            break;
                        }

                        // Cut just after the last space; if that still fills the width, the space
                        // is dropped and an earlier space is found on the next pass. Example at
                        // width 10: "aaaa bbbb cccc" gives "aaaa bbbb ", then "aaaa bbbb", then
                        // "aaaa " emitted as "aaaa =" plus separator; "bbbb cccc" is shorter than
                        // 10 and ends the output.
                        incomingLine = incomingLine.SubBuffer(0, (int)iSpace + 1);

                        if (incomingLine.Length() >= lineWidth)
                        {
                            incomingLine = incomingLine.SubBuffer(0, incomingLine.Length() - 1);
                            continue;
                        }

                        returnLine.AppendString(incomingLine.SubstringFrom(0));
                        returnLine.AppendString("=");
                        returnLine.AppendString(lineSeperator);

                        l -= incomingLine.Length();
                        nSrcStartIndex += incomingLine.Length();

                        break;
                    }
                    else if (foundIndex == 0)
                    {
                        //  this is a blank line
                        returnLine.AppendString(lineSeperator);

                        // The source line break is skipped as seperatorLen characters, so the CRLF
                        // in the data and the separator are taken to have the same length.
                        l -= seperatorLen;
                        nSrcStartIndex += seperatorLen;
                        break;
                    }
                    else
                    {
                        //  this is a complete line
                        incomingLine = incomingLine.SubBuffer(0, foundIndex);

                        // A complete line ends at its CR; AdjustLineEnd may escape a trailing
                        // space, tab or dot, and on false the trimmed line, now without a CR, is
                        // retried as a soft-broken line.
                        if (AdjustLineEnd(ref incomingLine, lineWidth, ref length, false))
                        {
                            returnLine.AppendString(incomingLine.SubstringFrom(0));
                            returnLine.AppendString(lineSeperator);
                            // Moves past the line and its break; length is the count before any
                            // escape was added, so the source offset stays correct.
                            l -= (length + seperatorLen);
                            nSrcStartIndex += (length + seperatorLen);
                            break;
                        }
                    }

                } while (bRet);
            }

            incomingLine.Clear();

            dstBytes.Clear();

            return returnLine.SubstringFrom(0);
        }

        public static string GetDefaultCharsetName()
        {
            // Maps the code page of Encoding.Default through CharsetTable; a code page not in the
            // table gives "utf-8".
            return MimeEncodingHelper.GetCharsetName(System.Text.Encoding.Default.CodePage);
        }

        public static string GetCharsetName(int cpg)
        {
            // Linear search where the first matching row wins, parsing each row's code page with
            // int.Parse on every call. Example: 949 gives "ks_c_5601", 1252 gives "windows-1252",
            // and 437 gives "utf-8".
            string rt = "utf-8";
            int l = MimeEncodingHelper.CharsetTable.GetLength(0);
            int i = 0;
            for (i = 0; i < l; i++)
            {
                if (cpg == int.Parse(MimeEncodingHelper.CharsetTable[i, 1]))
                {
                    rt = MimeEncodingHelper.CharsetTable[i, 0];
                    break;
                }
            }

            return rt;
        }
    }
}
