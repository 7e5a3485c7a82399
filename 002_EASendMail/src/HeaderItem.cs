using System;
using System.Text;
    
namespace EASendMail
{
    /// <summary>
    /// Email header item
    /// </summary>
    /// <remarks>
    /// Header item represents a email header key and value such as "Subject: This is a test email", 
    /// the HeaderKey is "Subject", and the HeaderValue is "This is a test email".
    /// </remarks>
    public class HeaderItem
    {
        /// <summary>
        /// create email header item from key value
        /// </summary>
        /// <param name="keyvalue">string: HeaderKey:HeaderValue</param>
        public HeaderItem(string keyvalue)
        {
            // Splits at the first colon only, so a value may itself contain colons: "Subject: a:b"
            // gives key "Subject" and value " a:b", which the HeaderValue setter trims to "a:b". A
            // null string throws here before any check.
            int index = keyvalue.IndexOf(":");
            // A string with no colon at all cannot be split and is rejected, although the
            // exception type used is ArgumentNullException.
            if (index == -1)
                throw new System.ArgumentNullException("HeaderItem", "Invalid header string!");

            // Assigning through the properties, not the fields, makes the key and value checks
            // apply to every constructor.
            HeaderKey = keyvalue.Substring(0, index);
            HeaderValue = keyvalue.Substring(index + 1);
        }
        /// <summary>
        /// create email header item from two string
        /// </summary>
        /// <param name="headerKey">string: HeaderKey</param>
        /// <param name="headerValue">string: HeaderValue</param>
        public HeaderItem(string headerKey, string headerValue)
        {
            HeaderKey = headerKey;
            HeaderValue = headerValue;
        }
        /// <summary>
        /// create email header item from two string
        /// </summary>
        /// <param name="headerKey">string: HeaderKey</param>
        /// <param name="headerValue">string: HeaderValue</param>
        /// <param name="showAnyway">Boolean: show value anyway even its invalid</param>
        public HeaderItem(string headerKey, string headerValue, bool showAnyway)
        {
            HeaderKey = headerKey;
            HeaderValue = headerValue;
            // The key and value are set first, so an invalid key or value throws before ShowAnyway
            // is stored.
            ShowAnyway = showAnyway;
        }
        /// <summary>
        /// create email header item from string, string must be in this format: HeaderKey:HeaderValue
        /// </summary>
        /// <param name="v">string, please format it as HeaderKey:HeaderValue</param>
        /// <returns></returns>
        static public implicit operator HeaderItem(string v)   // implicit string to HeaderItem conversion operator
        {
            // Any string assigned where a HeaderItem is expected goes through the one-argument
            // constructor, so a string with no colon throws at the point of assignment.
            HeaderItem header = new HeaderItem(v);
            return header;
        }
        protected bool m_showAnyway = false;

        protected string m_key = "";
        /// <summary>
        /// get or set HeaderKey
        /// </summary>
        public string HeaderKey
        {
            get
            {
                return m_key;
            }
            set
            {
                // Null, empty and whitespace-only keys are all rejected with the same exception
                // type.
                if (value == null)
                    throw new System.ArgumentNullException("HeaderKey");
                else if (value.Trim().Length == 0)
                    throw new System.ArgumentNullException("HeaderKey");

                // A CR or LF inside a key would end the header line early and let the rest be read
                // as a new header, so such keys are refused.
                if (value.IndexOfAny(new char[] { '\r', '\n' }) != -1)
                    throw new System.Exception("HeaderKey can't contain \\r or \\n .");

                // The stored key is trimmed, so " Subject " is kept as "Subject".
                m_key = value.Trim();
            }

        }

        /// <summary>
        /// get or set whether always show value anyway even its invalid
        /// </summary>
        public bool ShowAnyway
        {
            get
            {
                return m_showAnyway;
            }
            set
            {
                m_showAnyway = value;
            }
        }
        protected string m_value = "";
        /// <summary>
        /// get or set HeaderValue
        /// </summary>
        /// <remarks>
        /// If there is line break in the headervalue, we will add a tab in the next line.
        /// </remarks>
        public string HeaderValue
        {
            get
            {
                return m_value;
            }
            set
            {
                if (value == null)
                    throw new System.ArgumentNullException("HeaderValue");

                // Leading and trailing line breaks are trimmed first, so a folded value never
                // begins or ends with an empty continuation line.
                char[] charsToTrim = { ' ', '\t', '\r', '\n' };

                string m_value_temp = value.Trim(charsToTrim);
                StringBuilder sb = new StringBuilder(m_value_temp);
                for (int i = 0; i < sb.Length; i++)
                {
                    // A line break inside the value must be followed by a space or tab, or a mail
                    // reader would take the next line as a new header. For "a\nb" a tab is
                    // inserted, giving "a\n\tb"; "a\n b" is left as it is.
                    if ((sb[i] == '\n') &&
                        (i + 1 < sb.Length) &&
                        (sb[i + 1] != ' ') &&
                        (sb[i + 1] != '\t'))
                    {
                        sb.Insert(i + 1, "\t");
                        // Skips the tab just inserted so that it is not examined again; the loop
                        // bound uses sb.Length, which grows with each insertion.
                        i += 1;
                    }
                }

                m_value = sb.ToString();
            }
        }
        /// <summary>
        /// finding the sub value of the key in the header eg: Content-Type: text/plain;charset="UTF-8";mime="1.0"
        ///  Sub value for the key "charset" is UTF-8
        /// </summary>
        /// <param name="subKey">key of the sub value</param>
        /// <returns>string: sub value</returns>
        public string SubValue(string subKey)
        {
            string bareKeyValue = "";

            // A null subKey returns the main value before any parameters, such as "text/plain"
            // from the Content-Type example above; any other key looks up that named parameter.
            if (subKey == null)
                MimeEncodingHelper.GetFirstHeaderValue((ByteCursor)m_value, ref bareKeyValue);
            else
                MimeEncodingHelper.GetHeaderParameter((ByteCursor)m_value, subKey, ref bareKeyValue);

            return bareKeyValue;
        }
        /// <summary>
        /// Returns string in format: HeaderKey: HeaderValue
        /// </summary>
        /// <returns>returns HeaderKey: HeaderValue</returns>
        public override string ToString()
        {
            // Creates a 'KeyHeader: Value' string and returns it
            return string.Format("{0}: {1}", HeaderKey, HeaderValue);
        }

        /// <summary>
        /// Create a new HeaderItem instance and return it
        /// </summary>
        /// <returns></returns>
        public HeaderItem Copy()
        {
            // The copy passes through the constructor and property setters again, so it holds the
            // same trimmed and folded key and value.
            HeaderItem item = new HeaderItem(HeaderKey, HeaderValue, m_showAnyway);
            return item;
        }
    }
}
