/*
 * Builds small MIME messages with the mail library's own encoders and sends them through
 * SmtpClient.SendRawMail to an SmtpPeer on loopback, then checks the commands and DATA that the
 * peer recorded. A reply override on the peer drives the error case. Two checks need no network:
 * quoted-printable encoding of a display name, and refusal of a placeholder licence code.
 */
using System;
using System.Text;
using EASendMail;
using Xunit;

namespace Tests
{
    public class EASendMailTests
    {
        /// <summary>An HTML part built with the library's own MIME encoders, as SmtpMail builds its body.</summary>
        static byte[] BuildMessage(string html)
        {
            MimePart part = new MimePart();
            part.Headers.ReplaceHeader("Content-Type", "text/html; charset=\"utf-8\"");
            // Quoted-printable transfer encoding is what turns a body line that begins with a dot
            // into =2E, which the send test looks for.
            part.TransferEncoding = TransferEncodingType.EncodingQuotedPrintable;
            part.UnencodeContent = Encoding.UTF8.GetBytes(html);
            // The display name has non-ASCII letters, so EncodingAuto writes a quoted base64
            // encoded-word, whose prefix the send test checks. The part headers follow, then the
            // empty line that ends the header block.
            string head = "From: " + new MailAddress("Kayıt Cihazı <rec@example.test>").ToEncodedString(HeaderEncodingType.EncodingAuto, "utf-8") + "\r\n" + part.Headers + "\r\n";
            // ASCII is enough for both halves because the encoded header and the quoted-printable
            // body are 7-bit text.
            return Encoding.ASCII.GetBytes(head + Encoding.ASCII.GetString(part.EncodedContent));
        }

        [Fact]
        public void SendRawMailDeliversEnvelopeAndData()
        {
            using (SmtpPeer peer = new SmtpPeer())
            {
                // The second body line starts with a dot, and the assertions expect it in the
                // received data as =2E.
                new SmtpClient().SendRawMail(new SmtpServer("127.0.0.1", peer.Port),
                    BuildMessage("<p>line one</p>\r\n.starts with a dot"), new MailAddress("rec@example.test"),
                    new AddressCollection { new MailAddress("ops@example.test") });
                peer.Dispose();
                Assert.Contains("MAIL FROM:<rec@example.test>", peer.Commands);
                Assert.Contains("RCPT TO:<ops@example.test>", peer.Commands);
                Assert.Contains("Content-Transfer-Encoding: quoted-printable", peer.Data);
                Assert.Contains("From: \"=?utf-8?B?", peer.Data);
                Assert.Contains("=2Estarts with a dot", peer.Data);
                // QUIT must be the last recorded command; it is compared in upper case, so the
                // check does not depend on the case the client writes.
                Assert.Equal("QUIT", peer.Commands[peer.Commands.Count - 1].ToUpperInvariant());
            }
        }

        [Fact]
        public void AuthLoginSendsBase64Credentials()
        {
            using (SmtpPeer peer = new SmtpPeer())
            {
                SmtpServer server = new SmtpServer("127.0.0.1", peer.Port) { User = "user", Password = "secret" };
                new SmtpClient().SendRawMail(server, BuildMessage("x"), new MailAddress("a@b.test"),
                    new AddressCollection { new MailAddress("c@d.test") });
                peer.Dispose();
                // IndexOf returns -1 when AUTH LOGIN was never sent and 0 when it came first, so
                // auth > 0 requires at least one earlier command. The username and password must
                // be the next two lines, each the base64 of its ASCII bytes.
                int auth = peer.Commands.IndexOf("AUTH LOGIN");
                Assert.True(auth > 0);
                Assert.Equal(Convert.ToBase64String(Encoding.ASCII.GetBytes("user")), peer.Commands[auth + 1]);
                Assert.Equal(Convert.ToBase64String(Encoding.ASCII.GetBytes("secret")), peer.Commands[auth + 2]);
            }
        }

        [Fact]
        public void RejectedRecipientRaisesSmtpServerException()
        {
            using (SmtpPeer peer = new SmtpPeer())
            {
                // Only RCPT gets the 550 reply, and the send must then fail with
                // SmtpServerException.
                peer.Replies["RCPT"] = "550 no such user";
                SmtpServerException ex = Assert.Throws<SmtpServerException>(() =>
                    new SmtpClient().SendRawMail(new SmtpServer("127.0.0.1", peer.Port), BuildMessage("x"),
                        new MailAddress("a@b.test"), new AddressCollection { new MailAddress("c@d.test") }));
                // ErrorCode and Message are joined, so the check passes whichever of the two
                // carries 550.
                Assert.Contains("550", ex.ErrorCode + ex.Message);
            }
        }

        /// <summary>
        /// In the expected value, ç appears as its two UTF-8 bytes =C3=A7 and the space as '_',
        /// inside the quoted encoded-word.
        /// </summary>
        [Fact]
        public void QEncodedNameKeepsItsUnderscores()
        {
            // Q-encoding writes spaces as '_', so a literal '_' must go as =5F.
            Assert.Equal("\"=?utf-8?Q?Hat=5F1_=C3=A7al?=\" <rec@example.test>",
                new MailAddress("Hat_1 çal <rec@example.test>").ToEncodedString(HeaderEncodingType.EncodingQuotedPrintable, "utf-8"));
        }

        [Fact]
        public void LicenceCheckRefusesPlaceholderCode()
        {
            // Any exception type passes; the check is only that the constructor refuses the
            // placeholder text.
            Assert.ThrowsAny<Exception>(() => new SmtpMail("YOUR-EASENDMAIL-LICENSE-CODE"));
        }
    }
}
