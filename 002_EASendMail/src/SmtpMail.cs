using System;
using System.Text;
using EASendMail;

namespace EASendMail
{
    public enum EncryptionAlgorithmType
    {
        /// <summary>
        /// Later members take implicit values 1 to 3, so inserting or reordering renumbers them.
        /// </summary>
        ENCRYPTION_ALGORITHM_RC2 = 0,
        ENCRYPTION_ALGORITHM_RC4,
        ENCRYPTION_ALGORITHM_DES,
        ENCRYPTION_ALGORITHM_3DES
    }

    public enum MailPriority {
        Normal = 0,
        High = 1,
        Low = 2
    }

    /// <summary>
    /// One e-mail message: the envelope addresses SmtpClient sends MAIL FROM and RCPT TO for, and
    /// the headers and HTML body it sends after DATA.
    /// </summary>
    public class SmtpMail : MimePart
    {
        protected MailAddress m_from = new MailAddress("");
        protected MailAddress m_returnPath = new MailAddress("");
        protected AddressCollection m_to = new AddressCollection();
        protected string m_subject = "";
        protected string m_htmlBody = "";
        protected DeliveryNotificationOptions m_deliveryNotification = DeliveryNotificationOptions.None;
        static int m_messageCount = 0;

        /// <summary>Create a mail; the licence code is checked here and a refused code throws.</summary>
        public SmtpMail(string licenseCode)
        {
            if (!MimeEncodingHelper.ValidateKey(licenseCode, "", true))
                MimeEncodingHelper.CheckTrialExpired(licenseCode, GetType());
        }

        /// <summary>Gets or sets the sender of the mail (the From header).</summary>
        public MailAddress From
        {
            get { return m_from; }
            set { m_from = (value == null) ? new MailAddress("") : value; }
        }

        /// <summary>Gets or sets the envelope sender; an empty address means From is used.</summary>
        public MailAddress ReturnPath
        {
            get { return m_returnPath; }
            set { m_returnPath = (value == null) ? new MailAddress("") : value; }
        }

        /// <summary>Gets or sets the recipients of the To header.</summary>
        public AddressCollection To
        {
            get { return m_to; }
            set { m_to = (value == null) ? new AddressCollection() : value; }
        }

        /// <summary>Gets a copy of the envelope recipients (RCPT TO).</summary>
        public AddressCollection Recipients
        {
            get { return m_to.Copy(); }
        }

        /// <summary>Gets or sets the subject.</summary>
        public string Subject
        {
            get { return m_subject; }
            set { m_subject = (value == null) ? "" : value; }
        }

        /// <summary>Gets or sets the HTML body.</summary>
        public string HtmlBody
        {
            get { return m_htmlBody; }
            set { m_htmlBody = (value == null) ? "" : value; }
        }

        /// <summary>Gets or sets the delivery status notification asked for in RCPT TO.</summary>
        public DeliveryNotificationOptions DeliveryNotification
        {
            get { return m_deliveryNotification; }
            set { m_deliveryNotification = value; }
        }

        /// <summary>
        /// Gets the whole message as sent after DATA: the headers, a blank line and the HTML body,
        /// quoted-printable encoded so that no line starts with a dot.
        /// </summary>
        public override byte[] EncodedContent
        {
            get
            {
                string body = m_htmlBody.Replace("\r\n", "\n").Replace("\n", "\r\n");
                Headers.ReplaceHeader(new HeaderItem("Content-Type",
                    String.Format("text/html;{0}charset=\"{1}\"", MimeEncodingHelper.FoldSeparator, m_charset)));
                TransferEncoding = TransferEncodingType.EncodingQuotedPrintable;
                UnencodeContent = Encoding.GetEncoding(m_charset).GetBytes(body);

                DateTime now = DateTime.Now;
                TimeSpan zone = TimeZone.CurrentTimeZone.GetUtcOffset(now);
                HeaderCollection head = new HeaderCollection();
                head.Add("Date", now.ToString("ddd, dd MMM yyyy HH:mm:ss ", System.Globalization.CultureInfo.InvariantCulture) +
                    (zone < TimeSpan.Zero ? "-" : "+") + zone.ToString("hhmm"));
                head.Add("From", m_from.ToEncodedString(m_headerEncoding, m_charset));
                head.Add("To", m_to.ToEncodedString(m_headerEncoding, m_charset));
                head.Add("Subject", MimeEncodingHelper.EncodeHeaderText(m_subject, m_charset, m_headerEncoding));
                head.Add("Message-ID", MimeEncodingHelper.GenerateMessageId(MimeEncodingHelper.GetLocalHostName(),
                    MailStyle.EASendMailStyle, now.Ticks, System.Threading.Interlocked.Increment(ref m_messageCount) & 0xFFF));
                head.Add("MIME-Version", "1.0");

                byte[] text = Encoding.ASCII.GetBytes(head.ToString() + Headers.ToString() + MimeEncodingHelper.NewLine);
                byte[] content = base.EncodedContent;
                byte[] all = new byte[text.Length + content.Length];
                Buffer.BlockCopy(text, 0, all, 0, text.Length);
                Buffer.BlockCopy(content, 0, all, text.Length, content.Length);
                return all;
            }
        }
    }
}
