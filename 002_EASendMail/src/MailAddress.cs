using System;

namespace EASendMail
{
    /// <summary>
    /// This class represents a email address. 
    /// </summary>
    public class MailAddress
    {
        /// <summary>
        /// Create a new MailAddress instance with name and address
        /// </summary>
        /// <param name="name">display name</param>
        /// <param name="address">email address</param>
        public MailAddress(string name, string address)
        {
            Name = name;
            // Both values go through the setters, so a null name or address throws and each is
            // trimmed with its own character set.
            Address = address;
        }

        protected object m_innerTag = null;

        protected internal object InnerTag
        {
            get
            {
                return m_innerTag;
            }
            set
            {
                m_innerTag = value;
            }
        }

        /// <summary>
        /// Create a new MailAddress instance use specified string in format "Name {mailaddress}"
        /// </summary>
        /// <param name="address">string string in format "Name {address}"</param>
        public MailAddress(string address)
        {
            string oAddr = "";
            string oName = "";

            int i = address.IndexOf("<");
            // With no '<' the whole string is taken as the address and the name is left empty.
            if (i == -1)
                oAddr = address;
            else
            {
                oAddr = address.Substring(i + 1);
                oName = address.Substring(0, i);
            }

            Name = oName;
            Address = oAddr;

        }
        /// <summary>
        /// Quotes and whitespace are trimmed from names, and angle brackets and whitespace from
        /// addresses, but only at the ends and never in the middle.
        /// </summary>
        protected static char[] artrimname = { '\'', '\"', ' ', '\t', '\r', '\n' };
        protected static char[] artrimaddr = { '<', '>', ' ', '\t', '\r', '\n' };

        /// <summary>
        /// Create a new MailAddress instance use specified string in format "Name {mailaddress}"
        /// </summary>
        /// <param name="v">string in format "Name {address}"</param>
        /// <returns></returns>
        static public implicit operator MailAddress(string v)
        {
            return new MailAddress(v);
        }

        /// <summary>
        /// get domain part of the email address
        /// </summary>
        /// <returns></returns>
        public string GetAddressDomain()
        {
            string oDomain = "";
            // Uses the last '@', so a local part that itself contains '@' still gives the right
            // domain. An address with no '@' gives an empty domain.
            int i = m_address.LastIndexOf('@');
            if (i != -1)
                oDomain = m_address.Substring(i + 1);
            return oDomain;
        }


        protected string m_additional = "";

        /// <summary>
        /// get or set additional data
        /// </summary>
        public string Additional
        {
            get
            {
                return m_additional;
            }
            set
            {
                // A null value throws, although the exception names "Name" and not "Additional".
                if (value == null)
                    throw new System.ArgumentNullException("Name");

                // Stored trimmed, so ToRcptToString sees a whitespace-only value as empty and adds
                // no trailing parameters.
                m_additional = value.Trim();
            }
        }

        protected string m_name = "";

        /// <summary>
        /// get or set display name
        /// </summary>
        public string Name
        {
            get
            {
                return m_name;
            }
            set
            {
                if (value == null)
                    throw new System.ArgumentNullException("Name");

                m_name = value.Trim(artrimname);
            }
        }

        protected string m_address = "";
        /// <summary>
        /// get or set email address
        /// </summary>
        public string Address
        {
            get
            {
                return m_address;
            }
            set
            {
                if (value == null)
                    throw new System.ArgumentNullException("Address");

                m_address = value.Trim(artrimaddr);
            }
        }

        protected Certificate m_certificate = new Certificate();

        /// <summary>
        /// get or set recipient's certificate
        /// </summary>
        public Certificate Certificate
        {
            get
            {
                return m_certificate;
            }
            set
            {
                m_certificate = value;
            }
        }


        /// <summary>
        /// create a new MailAddress instance and return it
        /// </summary>
        /// <returns>MailAddress instance</returns>
        public MailAddress Copy()
        {
            MailAddress addr = new MailAddress(m_name, m_address);
            // The certificate object is shared with the original, not copied, so changes to it are
            // seen through both addresses.
            addr.Certificate = m_certificate;
            // Additional is set after construction because the two-argument constructor leaves it
            // empty.
            addr.Additional = Additional;
            addr.InnerTag = InnerTag;

            return addr;
        }

        /// <summary>
        /// convert this instance to RCPT TO command
        /// </summary>
        /// <returns>RCPT TO command</returns>
        public string ToRcptToString()
        {
            // The text after the address is appended raw to the RCPT TO command line, separated
            // from the address by one space.
            if (m_additional.Length == 0)
                return String.Format("RCPT TO:<{0}>\r\n", m_address);
            else
                return String.Format("RCPT TO:<{0}> {1}\r\n", m_address, m_additional);
        }


        /// <summary>
        /// return a string in the format "[display name] &lt;email address&gt;"
        /// </summary>
        /// <returns>string that represents [display name] &lt;email address&gt;</returns>
        public override string ToString()
        {
            if (m_name.Length != 0)
            {
                // The display name is quoted as it stands, without encoding or escaping;
                // ToEncodedString is the version that encodes the name.
                return String.Format("\"{0}\" <{1}>", m_name, m_address);
            }
            else
            {
                return String.Format("<{0}>", m_address);
            }
        }

        /// <summary>
        /// convert mailaddress to string in encoded format
        /// </summary>
        /// <param name="encodingType">encoding type</param>
        /// <param name="charset">charset name of the Windows code page, such as "windows-1250"</param>
        /// <returns></returns>
        public string ToEncodedString(HeaderEncodingType encodingType, string charset)
        {
            // Only the display name is encoded; the address is always written as plain text inside
            // angle brackets.
            if (m_name.Length != 0)
            {
                return String.Format("\"{0}\" <{1}>", MimeEncodingHelper.EncodeHeaderText(m_name, charset, encodingType), m_address);
            }
            else
            {
                return String.Format("<{0}>", m_address);
            }
        }

    }
}
