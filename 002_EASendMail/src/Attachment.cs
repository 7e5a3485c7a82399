/*
 * Models one MIME part and, through Attachment, a file attached to a mail. MimePart keeps raw
 * bytes and an encoded form in two fields and converts between them lazily. EncodedContent encodes
 * and caches the raw bytes under the current transfer encoding. UnencodeContent decodes the cached
 * encoded bytes when no raw bytes are present, choosing the decoder from the
 * Content-Transfer-Encoding header. Property setters write matching headers into the part's
 * HeaderCollection, and the Boundary setter inspects child parts to choose the multipart subtype.
 * Attachment fixes the encoding to base64, derives its name from a path or from headers, and loads
 * its bytes from a file or buffer.
 */
using System;
using System.Diagnostics;
using System.Text;

namespace EASendMail
{
    public class MimePart
    {
        /// <summary>
        /// Charset used by EncodedContent for the text encodings and for encoding an attachment
        /// name in headers.
        /// </summary>
        protected string m_charset = EASendMail.MimeEncodingHelper.GetDefaultCharsetName();
        protected HeaderCollection m_headerCollection = new HeaderCollection();
        // store a collection of attachment for multipart email
        protected internal MimePartCollection m_mimepartcollection = new MimePartCollection();
        protected HeaderEncodingType m_headerEncoding;
        protected bool m_isBodyText = true;
        protected string m_name = "";
        protected string m_cid = "";
        /// <summary>
        /// Raw bytes. An empty array together with a non-null encoded cache means the content must
        /// be decoded when read.
        /// </summary>
        protected byte[] m_unEncodedContent = new byte[0];
        /// <summary>
        /// Cache of the encoded bytes; null means EncodedContent must rebuild it from
        /// m_unEncodedContent. Setting UnencodeContent and both Load methods clear it.
        /// </summary>
        protected internal byte[] m_encodedContent;
        protected TransferEncodingType m_transferEncoding = TransferEncodingType.EncodingQuotedPrintable;
        protected string m_boundary = "";
        protected string m_reporttype = "";

        /// <summary>initialize one instance of MimePart</summary>
        public MimePart()
        {
            InitHeaders();
        }

        /// <summary>Gets or sets the character set used in header encoding.</summary>
        public virtual HeaderEncodingType HeaderEncoding
        {
            get { return m_headerEncoding; }
            set { m_headerEncoding = value; }
        }

        /// <summary>Gets or sets the name of the mime part display in email.</summary>
        public virtual string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        /// <summary>Gets or sets the report type when body is a delivery notification.</summary>
        public virtual string ReportType
        {
            get { return m_reporttype; }
            set { m_reporttype = value; }
        }

        /// <summary>Gets or sets the content id of the mime part.</summary>
        public virtual string ContentID
        {
            get { return m_cid; }
            set { m_cid = value; }
        }

        /// <overload>overload properties</overload>
        /// <summary>Get or set boundary</summary>
        public string Boundary
        {
            get
            {
                return m_boundary;
            }
            set
            {
                if (value == null)
                {
                    throw new NullReferenceException();
                }

                // The subtype starts as multipart/mixed, or multipart/report with report-type when
                // ReportType is non-blank. Child parts are then scanned in order and the first hit
                // wins. A PKCS#7 signature part gives multipart/signed, a part with a Content-ID
                // gives multipart/related, and a text/plain part followed later by a text/html
                // part gives multipart/alternative.
                m_boundary = value;
                string sub = "multipart/mixed";
                m_reporttype = m_reporttype.Trim();

                if (m_reporttype.Length > 0)
                {
                    sub = String.Format("multipart/report;\r\n\treport-type={0}", m_reporttype);
                }

                int i = 0;
                int nCount = MimeParts.Count;

                // With no child parts the boundary is stored, but Content-Type is left as it was.
                if (nCount == 0)
                {
                    return;
                }

                for (i = 0; i < nCount; i++)
                {
                    MimePart part = MimeParts[i] as MimePart;
                    String mimetype = part.Headers.GetValueOfKey("Content-Type").ToLower();

                    //detect multipart/signed
                    if (mimetype.IndexOf("application/x-pkcs7-signature") != -1)
                    {
                        sub = "multipart/signed;\r\n\tprotocol=\"application/x-pkcs7-signature\";\r\n\tmicalg=SHA1";
                        break;
                    }

                    // detect 'Content-ID' header
                    if (part.Headers.GetValueOfKey("Content-ID").Trim().Length > 0)
                    {
                        sub = "multipart/related";
                        break;
                    }

                    // detect 'multipart/alternative'
                    if (mimetype.IndexOf("text/plain") != -1 && i < nCount - 1)
                    {
                        for (int j = i + 1; j < nCount; j++)
                        {
                            MimePart p = MimeParts[j] as MimePart;
                            String m = p.Headers.GetValueOfKey("Content-Type").ToLower();

                            if (m.IndexOf("text/html") != -1)
                            {
                                sub = "multipart/alternative";
                                break;
                            }
                        }
                    }

                    if (String.Compare(sub, "multipart/alternative", true) == 0)
                    {
                        break;
                    }
                }


                // Example: with boundary b1 and a text/plain part followed by a text/html part,
                // the header becomes multipart/alternative;, then the fold separator, then
                // boundary="b1".
                string cType = String.Format("{0};{1}boundary=\"{2}\"", sub, EASendMail.MimeEncodingHelper.FoldSeparator, m_boundary);
                Headers.ReplaceHeader(new HeaderItem("Content-Type", cType));
            }
        }


        /// <summary>Gets the unencoded content of MimePart</summary>
        public byte[] UnencodeContent
        {
            get
            {
                // Decoding runs only when there are no raw bytes (null or empty) and an encoded
                // cache exists. It picks base64 or quoted-printable by a case-insensitive prefix
                // match on Content-Transfer-Encoding, takes 7bit bytes as they are, and treats any
                // other value as 8bit. It records the matching TransferEncoding, then drops the
                // cache so EncodedContent rebuilds it from the raw bytes.
                bool bUnencode = false;

                if (m_unEncodedContent == null)
                {
                    if (m_encodedContent != null)
                    {
                        bUnencode = true;
                    }
                }
                else if (m_unEncodedContent.Length == 0 && m_encodedContent != null)
                {
                    bUnencode = true;
                }

                if (bUnencode)
                {
                    String val = this.Headers.GetValueOfKey("Content-Transfer-Encoding").Trim();

                    if (String.Compare(val, 0, "base64", 0, "base64".Length, true) == 0)
                    {
                        m_transferEncoding = TransferEncodingType.EncodingBase64;
                        byte[] data = null;
                        // The decoder is called twice: the first call's return value sizes the
                        // array, and the second call fills it.
                        int dLen = EASendMail.MimeEncodingHelper.DecodeBase64Bytes(m_encodedContent, ref data);
                        data = new byte[dLen];
                        EASendMail.MimeEncodingHelper.DecodeBase64Bytes(m_encodedContent, ref data);
                        this.m_unEncodedContent = data;
                    }
                    else if (String.Compare(val, 0, "quoted-printable", 0, "quoted-printable".Length, true) == 0)
                    {
                        m_transferEncoding = TransferEncodingType.EncodingQuotedPrintable;
                        byte[] data = null;
                        int dLen = EASendMail.MimeEncodingHelper.DecodeQuotedPrintable(m_encodedContent, ref data);
                        data = new byte[dLen];
                        EASendMail.MimeEncodingHelper.DecodeQuotedPrintable(m_encodedContent, ref data);
                        this.m_unEncodedContent = data;
                    }
                    else if (String.Compare(val, 0, "7bit", 0, "7bit".Length, true) == 0)
                    {
                        m_transferEncoding = TransferEncodingType.Encoding7bit;
                        this.m_unEncodedContent = m_encodedContent;
                    }
                    else
                    {
                        m_transferEncoding = TransferEncodingType.Encoding8bit;
                        this.m_unEncodedContent = m_encodedContent;
                    }

                    m_encodedContent = null;
                }

                return m_unEncodedContent;
            }
            set
            {
                // Clears the cache so the next EncodedContent read encodes the new bytes. The
                // bytes are copied into a new array, so later changes to the caller's array don't
                // reach this part.
                m_encodedContent = null;

                if (value == null)
                {
                    throw new NullReferenceException();
                }

                m_unEncodedContent = new byte[value.Length];
                Buffer.BlockCopy(value, 0, m_unEncodedContent, 0, value.Length);
            }
        }


        /// <summary>Gets the length of the incoding content</summary>
        public virtual int EncodedLength
        {
            // Reading it builds and caches the encoded content if that hasn't been done yet.
            get { return this.EncodedContent.Length; }
        }

        /// <summary>save MimePart to physical file</summary>
        /// <param name="fileName">file to save</param>
        /// <param name="bOverwrite">whether overwriting file if same file existed</param>
        public virtual void SaveAs(string fileName, bool bOverwrite)
        {
            // With bOverwrite false, FileMode.CreateNew makes the constructor throw if the file
            // exists instead of replacing it.
            System.IO.FileStream stream = bOverwrite
                ? new System.IO.FileStream(fileName, System.IO.FileMode.Create, System.IO.FileAccess.Write)
                : new System.IO.FileStream(fileName, System.IO.FileMode.CreateNew, System.IO.FileAccess.Write);
            // Writes the unencoded bytes, going through UnencodeContent so that a part holding
            // only encoded bytes is decoded first.
            byte[] content = UnencodeContent;
            stream.Write(content, 0, content.Length);
            stream.Close();
        }


        /// <summary>Gets the encoded content of the MimePart
        /// <para>
        /// The encoding types include 7bit, 8bit, 8bitnowrap, quoted-printable and base64. 7bit and 8bit 
        /// format will wrap long lines of text.
        /// 8bitnowrap is not recommended. If you want a non-ASCII text content to have the best 
        /// compatibility of non-English encoding, EncodingQuotedPrintable is recommended.
        /// </para>
        /// </summary>
        public virtual byte[] EncodedContent
        {
            get
            {
                // Returns the cache when present; otherwise it encodes m_unEncodedContent
                // according to TransferEncoding and caches the result.
                if (m_encodedContent != null)
                {
                    return m_encodedContent;
                }

                // The 7bit and 8bit cases decode the raw bytes with the part's charset, wrap the
                // lines, then re-encode with the same charset. Quoted-printable and base64 work
                // directly from the bytes.
                Encoding enc = Encoding.GetEncoding(m_charset);
                string s = "";

                // Switch Transfer Encoding
                string sTemp = "";

                switch (TransferEncoding)
                {
                    case TransferEncodingType.Encoding7bit:
                        sTemp = enc.GetString(m_unEncodedContent, 0, m_unEncodedContent.Length);
                        s = EASendMail.MimeEncodingHelper.WrapText(sTemp, EASendMail.MimeEncodingHelper.LineLength, EASendMail.MimeEncodingHelper.NewLine);
                        break;


                    case TransferEncodingType.EncodingQuotedPrintable:
                        s = EASendMail.MimeEncodingHelper.EncodeQuotedPrintable(m_unEncodedContent, EASendMail.MimeEncodingHelper.LineLength, EASendMail.MimeEncodingHelper.NewLine,
                                        QuotedPrintableEncodingType.EncodingText);
                        break;
                    case TransferEncodingType.Encoding8bit:
                        sTemp = enc.GetString(m_unEncodedContent, 0, m_unEncodedContent.Length);
                        s = EASendMail.MimeEncodingHelper.WrapText(sTemp, EASendMail.MimeEncodingHelper.LineLength, EASendMail.MimeEncodingHelper.NewLine);
                        break;
                    case TransferEncodingType.Encoding8bitNoWrap:
                        // 8bitnowrap caches the raw array itself, with no wrapping or copy, so
                        // both fields refer to the same array.
                        m_encodedContent = m_unEncodedContent;
                        return m_encodedContent;

                    default:
                        break;
                }

                // Base64 has no case in the switch and is handled here, caching the encoder's
                // bytes with no charset round trip. Any other unmatched value leaves s empty and
                // caches zero bytes.
                if (TransferEncoding == TransferEncodingType.EncodingBase64)
                {
                    m_encodedContent = EASendMail.MimeEncodingHelper.EncodeBase64(m_unEncodedContent, EASendMail.MimeEncodingHelper.LineLength, EASendMail.MimeEncodingHelper.NewLine);
                    return m_encodedContent;
                }
                else
                {
                    m_encodedContent = enc.GetBytes(s);
                    return this.m_encodedContent;
                }
            }
        }

        /// <summary>Gets or sets whether MimePart is the body of email.
        /// If it is set true, it will be used as the body part of Mail.
        /// By default only first MIME part of email will be set as mail body.
        /// </summary>
        public virtual bool IsBodyText
        {
            get { return m_isBodyText; }
            set { m_isBodyText = value; }
        }

        /// <summary>Gets or sets Transfer Encoding method, common methods are 7bit, 8bit, quoted-printable, base64</summary>
        public virtual TransferEncodingType TransferEncoding
        {
            get
            {
                return m_transferEncoding;
            }
            set
            {
                // For a part with child parts the existing header is removed before the new one is
                // written.
                if (MimeParts.Count > 0)
                {
                    Headers.RemoveKey("Content-Transfer-Encoding");
                }

                string h = EASendMail.MimeEncodingHelper.GetTransferEncodingName(value);
                Headers.ReplaceHeader(new HeaderItem("Content-Transfer-Encoding", h));
                m_transferEncoding = value;
            }
        }


        /// <summary>Gets or sets the charset.</summary>
        public string Charset
        {
            get { return m_charset; }

            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException("Charset");
                }

                // GetEncoding is called only so that an unknown charset name throws before the
                // field changes; the name is then stored in lower case.
                System.Text.Encoding.GetEncoding(value);
                m_charset = value.ToLower();
            }
        }

        /// <summary>
        /// Called from the constructor, so every part starts with empty Content-Type,
        /// Content-Transfer-Encoding, Content-Disposition, Content-ID and Content-Location entries
        /// in that order.
        /// </summary>
        protected void InitHeaders()
        {
            HeaderItem item = null;
            //Headers
            //Content-Type header
            item = new HeaderItem("Content-Type", "");
            this.Headers.Add(item);
            //Content-Transfer-Encoding header
            item = new HeaderItem("Content-Transfer-Encoding", "");
            this.Headers.Add(item);
            //Content-Disposition header
            item = new HeaderItem("Content-Disposition", "");
            this.Headers.Add(item);
            //Content-ID header
            item = new HeaderItem("Content-ID", "");
            this.Headers.Add(item);
            //Content-Location header
            item = new HeaderItem("Content-Location", "");
            this.Headers.Add(item);
        }
        /// <summary>Access mimepart Header collection</summary>
        public HeaderCollection Headers
        {
            get { return m_headerCollection; }
        }
        /// <summary>Access Multi-Part MIME store collection.</summary>
        public MimePartCollection MimeParts
        {
            get { return m_mimepartcollection; }
        }
    }

    /// <summary> attachment object in email</summary>
    public class Attachment : MimePart
    {
        /// <summary>
        /// Set to false while Load runs and to true once the bytes are in place.
        /// </summary>
        protected bool m_fileLoaded = false;
        /// <summary>
        /// Holds the fileName passed to Load, full path included, while Name keeps only its last
        /// segment.
        /// </summary>
        protected string m_path = "";

        /// <summary> Create an instance of Attachment class</summary>
        /// <remarks>Base64 encoding is always used for an attachment.</remarks>
        public Attachment()
        {
            // Sets both the field and the header, so an attachment starts as base64 instead of
            // MimePart's quoted-printable default.
            m_transferEncoding = TransferEncodingType.EncodingBase64;
            Headers.ReplaceHeader(new HeaderItem("Content-Transfer-Encoding", "base64"));
        }


        /// <summary>Gets the Transfer Encoding method. Setting it always selects base64 for Attachment.</summary>
        public override TransferEncodingType TransferEncoding
        {
            get
            {
                return base.TransferEncoding;
            }
            set
            {
                // The requested value is ignored: base64 is always stored, and the header is
                // written without first being removed as in MimePart.
                m_transferEncoding = TransferEncodingType.EncodingBase64;
                Headers.ReplaceHeader(new HeaderItem("Content-Transfer-Encoding", "base64"));
            }
        }

        /// <summary>get or set attachment name</summary>
        public override string Name
        {
            get
            {
                // When no name is set, one is derived from the headers: filename from
                // Content-Disposition, else name from Content-Type, else the Content-Location
                // header's SubValue(null). The result is header-decoded with Charset, cut to the
                // text after the last slash or backslash, trimmed, and cleaned of characters not
                // allowed in Windows file names. It is then cached in m_name; an empty result is
                // derived again on the next read.
                if (m_name.Length == 0)
                {
                    // Load Content-Disposition Header
                    int nIndex = m_headerCollection.SearchKey("Content-Disposition");

                    if (nIndex != -1)
                    {
                        HeaderItem head = m_headerCollection[nIndex] as HeaderItem;
                        m_name = head.SubValue("filename");
                    }
                    // Load from content type if could not got it
                    if (m_name.Length <= 0)
                    {
                        nIndex = m_headerCollection.SearchKey("Content-Type");

                        if (nIndex != -1)
                        {
                            HeaderItem head = m_headerCollection[nIndex] as HeaderItem;
                            m_name = head.SubValue("name");
                        }

                        if (m_name.Length <= 0)
                        {
                            nIndex = m_headerCollection.SearchKey("Content-Location");

                            if (nIndex != -1)
                            {
                                HeaderItem head = m_headerCollection[nIndex] as HeaderItem;
                                m_name = head.SubValue(null);
                            }
                        }
                    }
                    //chop the path
                    if (m_name.Length > 0)
                    {
                        m_name = EASendMail.MimeEncodingHelper.DecodeHeaderValue((ByteCursor)m_name, this.Charset);
                        int nLast = m_name.LastIndexOfAny(new char[] { '\\', '/' });

                        if (nLast != -1)
                        {
                            m_name = m_name.Substring(nLast + 1);
                        }

                    }

                    //trim
                    m_name = m_name.Trim(new char[] { ' ', '\t', '\r', '\n' });
                    int nWinIndex = 0;

                    while ((nWinIndex = m_name.IndexOfAny(new char[] { ':', '<', '>', '?', '*', '|', '\\', '/', '\"' })) != -1)
                    {
                        // Replace swaps every occurrence of that character at once, so the loop
                        // runs once per distinct bad character. Example: a:b?c becomes a_b_c.
                        m_name = m_name.Replace(m_name[nWinIndex], '_');
                    }
                }

                return m_name;
            }
            set
            {
                if (value == null)
                {
                    throw new NullReferenceException();
                }

                // Split off long paths
                char[] sep = { '\\', '/' };
                // Keeps only the text after the last slash or backslash, so C:\docs\r.pdf becomes
                // r.pdf. That name then supplies the MIME type lookup and the encoded name and
                // filename parameters.
                int n = value.LastIndexOfAny(sep);

                if (n == -1)
                {
                    m_name = value.Trim();
                }
                else
                {
                    m_name = value.Substring(n + 1).Trim();
                }

                string mimeType = EASendMail.MimeEncodingHelper.GetContentType(m_name);
                string encName = EASendMail.MimeEncodingHelper.EncodeHeaderText(m_name, this.Charset, m_headerEncoding);
                string cType = String.Format("{0};{1}name=\"{2}\"", mimeType, EASendMail.MimeEncodingHelper.FoldSeparator, encName);
                string cDisposition = String.Format("{0};{1}filename=\"{2}\"", "attachment", EASendMail.MimeEncodingHelper.FoldSeparator, encName);
                Headers.ReplaceHeader(new HeaderItem("Content-Type", cType));

                // Content-Disposition is written only while Content-ID is empty, matching the
                // ContentID setter, which removes the disposition header.
                if (this.Headers.GetValueOfKey("Content-ID").Length == 0)
                {
                    Headers.ReplaceHeader(new HeaderItem("Content-Disposition", cDisposition));
                }
            }
        }

        /// <summary>Gets the disk path of attachment</summary>
        public string Path
        {
            get
            {
                return m_path;
            }
        }


        /// <summary>specify the Content-ID of attachment.
        /// <para>For HTML body, you could reference content via Content-ID header in the HTML string with a "cid:" source.</para>
        /// </summary>
        public override string ContentID
        {
            get { return m_cid; }
            set
            {
                if (value == null)
                {
                    throw new NullReferenceException();
                }

                // An empty value is ignored, so it can't clear an existing Content-ID. A non-empty
                // one is wrapped in angle brackets for the header, so img1 gives <img1>, while the
                // property returns the bare value.
                if (value.Length == 0)
                {
                    return;
                }

                string cId = String.Format("<{0}>", value);
                Headers.ReplaceHeader(new HeaderItem("Content-ID", cId));
                Headers.RemoveKey("Content-Disposition");
                m_cid = value;
            }
        }

        /// <summary>Gets the length of the incoding content</summary>
        public override int EncodedLength
        {
            get
            {
                // Builds and caches base64 straight from the raw bytes, the same way the
                // EncodedContent override does.
                if (m_encodedContent != null)
                {
                    return m_encodedContent.Length;
                }

                m_encodedContent = EASendMail.MimeEncodingHelper.EncodeBase64(m_unEncodedContent, EASendMail.MimeEncodingHelper.LineLength, EASendMail.MimeEncodingHelper.NewLine);
                return m_encodedContent.Length;
            }
        }

        /// <summary>Gets the encoded content of attachment</summary>
        public override byte[] EncodedContent
        {
            get
            {
                if (m_encodedContent != null)
                {
                    return m_encodedContent;
                }

                m_encodedContent = EASendMail.MimeEncodingHelper.EncodeBase64(m_unEncodedContent, EASendMail.MimeEncodingHelper.LineLength, EASendMail.MimeEncodingHelper.NewLine);
                return m_encodedContent;
            }
        }


        /// <summary>Convert attachment to string</summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            // Writes the header text, then NewLine, then the base64 body read as ASCII; reading
            // EncodedContent here builds the cache if it is missing.
            sb.Append(this.Headers.ToString());
            sb.Append(EASendMail.MimeEncodingHelper.NewLine);
            sb.Append(System.Text.Encoding.ASCII.GetString(this.EncodedContent, 0, EncodedContent.Length));
            return sb.ToString();
        }

        /// <summary>Load the attachment from disk file</summary>
        public void Load(string fileName)
        {
            // A name starting with http, ignoring case, goes to _LoadHttpFile, which always throws
            // NotSupportedException, so only local files load.
            this.m_encodedContent = null;
            String httpHeader = "http";

            if (String.Compare(fileName, 0, httpHeader, 0, httpHeader.Length, true) == 0)
            {
                _LoadHttpFile(fileName);
                return;
            }

            m_fileLoaded = false;
            // Opens with FileShare.Read so other readers may keep the file open, and sizes the
            // array to the file length before reading.
            System.IO.Stream sStream = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
            m_unEncodedContent = new byte[sStream.Length];
            sStream.Read(m_unEncodedContent, 0, (int)sStream.Length);
            sStream.Close();
            m_fileLoaded = true;
            // Setting Name after the bytes are in place rewrites Content-Type and, when no
            // Content-ID is set, Content-Disposition from the file name.
            Name = fileName;
            m_path = fileName;
        }

        //internal function
        public void Load(string fileName, byte[] content)
        {
            // Works like Load, but the bytes come from content and are copied. fileName only feeds
            // Name and Path and is never opened, and content must not be null.
            this.m_encodedContent = null;
            m_fileLoaded = false;
            m_unEncodedContent = new byte[content.Length];
            Buffer.BlockCopy(content, 0, m_unEncodedContent, 0, content.Length);
            m_fileLoaded = true;
            Name = fileName;
            m_path = fileName;
        }

        /// <summary>Loading an attachment from URL is not supported.</summary>
        protected void _LoadHttpFile(string fileName)
        {
            throw new NotSupportedException("Loading attachment from URL is not supported in .NET Compact Framework!");
        }

        /// <summary>Gets or sets whether MimePart is the body of email.
        /// If it is set true, it will be used as the body part of Mail.
        /// By default only first MIME part of email will be set as mail body.
        /// </summary>
        public override bool IsBodyText
        {
            get
            {
                // Always reports false for an attachment; the setter still stores the value in the
                // base field, which this getter never reads.
                return false;
            }
            set
            {
                base.IsBodyText = value;
            }
        }

    }
}
