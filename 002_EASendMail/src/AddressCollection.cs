/*
 * Holds a list of MailAddress objects on top of ArrayList, turning comma-, semicolon- or
 * newline-separated text into separate addresses and rejecting elements that are neither a
 * MailAddress nor a string. Text passed to the constructors, the implicit conversion, Add(object)
 * and Insert is split by the protected Add(string), which tracks double quotes so a separator
 * inside a quoted display name does not split it. The indexer setter instead wraps a string in a
 * single MailAddress. SplitbyDomain groups a deep copy by case-insensitive domain, and the
 * ToString variants join addresses with a comma and the shared fold separator for use in a header.
 */
using System;
using System.Collections;
using System.Text;

namespace EASendMail
{
    /// <summary>AddressCollection is a strong-typed MailAddress class collection</summary>
    public class AddressCollection : ArrayList
    {
        /// <summary>
        /// Characters that end one address: comma, semicolon, newline, plus the double quote, which
        /// Add(string) uses as an on/off toggle rather than as a split point.
        /// </summary>
        private string _separator = ",;\n\"";

        /// <overload>Overloads Constructor</overload>
        /// <summary>Initialize an empty instance of AddressCollection class</summary>
        public AddressCollection() : base() { }

        /// <summary>construct an AddressCollection instance with one or more addresses separated by comma or semicolon</summary>
        public AddressCollection(string addresses)
        {
            // Splits the text with the default separators, so one string can produce several
            // addresses.
            Add(addresses);
        }

        //For protected acces
        protected internal AddressCollection(string addresses, bool b)
        {
            // When b is true the newline is left out of the separators for this one parse, so a
            // newline inside the text no longer starts a new address. A newline at either end of a
            // piece is still trimmed away.
            if (b)
            {
                _separator = ",;\"";
            }
            else
            {
                _separator = ",;\n\"";
            }

            Add(addresses);
            // Puts the default separator set back so that later Add(string) calls split on
            // newlines again.
            _separator = ",;\n\"";
        }

        /// <summary>
        /// Deletes every address whose domain equals the given one, ignoring case. After each
        /// removal the scan restarts at the same index, because RemoveAt shifts the next element
        /// into that slot. The loop ends once a pass finds no match. Example: domains [a, b, a, a]
        /// with domain a remove index 0, then index 1 twice, leaving [b].
        /// </summary>
        protected void _RemoveByDomain(string domain)
        {
            bool bfind = false;
            int from = 0;
            do
            {
                bfind = false;

                for (int i = from; i < Count; i++)
                {
                    MailAddress addr = this[i] as MailAddress;

                    if (String.Compare(domain, addr.GetAddressDomain(), true) == 0)
                    {
                        from = i;
                        RemoveAt(i);
                        bfind = true;
                        break;
                    }
                }
            }
            while (bfind);
        }


        /// <summary>
        /// Removes only the first element whose Address matches, ignoring case. An address that
        /// isn't present leaves the list unchanged.
        /// </summary>
        public void Remove(MailAddress addr)
        {
            for (int i = 0; i < Count; i++)
            {
                MailAddress e = this[i] as MailAddress;

                if (String.Compare(e.Address, addr.Address, true) == 0)
                {
                    RemoveAt(i);
                    return;
                }
            }
        }

        /// <summary>split the AddressCollection into servals AddressCollection class do commonly maintain that all recipients in every collection class are located to same domain.</summary>
        public AddressCollection[] SplitbyDomain()
        {
            // Works on a copy so the caller's list is left intact. Each pass takes the first
            // remaining address, gathers every later one with the same domain, then strips that
            // domain from the copy. Groups therefore come out in the order each domain first
            // appears. Example: addresses with domains a, b, A give two groups, [first, third] and
            // [second].
            ArrayList list = new ArrayList();
            AddressCollection copyList = this.Copy();
            MailAddress addr;
            AddressCollection aCollection;
            String domain;

            while (copyList.Count > 0)
            {
                aCollection = new AddressCollection();
                addr = copyList[0] as MailAddress;
                aCollection.Add(addr);
                copyList.RemoveAt(0);

                domain = addr.GetAddressDomain();

                for (int i = 0; i < copyList.Count; i++)
                {
                    MailAddress a = copyList[i] as MailAddress;

                    if (String.Compare(domain, a.GetAddressDomain(), true) == 0)
                    {
                        aCollection.Add(a);
                    }
                }

                // Clears the group's remaining addresses out of the copy so the next pass starts
                // on a new domain; the group's first address was already removed at index 0.
                copyList._RemoveByDomain(domain);

                list.Add(aCollection);
            }

            AddressCollection[] aAddressCollection = new AddressCollection[list.Count];

            for (int i = 0; i < list.Count; i++)
            {
                aAddressCollection[i] = list[i] as AddressCollection;
            }

            return aAddressCollection;
        }

        // This is internal function
        protected int Add(string value)
        {
            // Scans for separators. Each double quote flips bfind, and a comma, semicolon or
            // newline closes a piece only while bfind is false, so a quoted display name keeps its
            // commas. Each piece is trimmed of quotes, angle brackets and whitespace, and empty
            // pieces are skipped, so ",,a@x;" yields one address. Returns the index of the last
            // address added, or the prior Count if none was added.
            int nStart = 0;
            int i = 0;
            string sTemp = "";
            string sep = _separator;
            string sepnscape = "\"<> \t\r\n";
            bool bfind = false;
            char[] separy = sep.ToCharArray();
            char[] sepnscapeary = sepnscape.ToCharArray();
            int n = Count;

            while ((true))
            {
                i = value.IndexOfAny(separy, i);

                if (i == -1)
                {
                    sTemp = value.Substring(nStart);
                    sTemp = sTemp.Trim(sepnscapeary);

                    if (sTemp.Length > 0)
                    {
                        n = base.Add(new MailAddress(sTemp));
                    }

                    break;
                }

                char ch = value[i];

                if (ch == '\"')
                {
                    bfind = !bfind;
                }

                // A quote character itself never closes a piece, even the closing quote that has
                // just set bfind back to false.
                if (!bfind && ch != '\"')
                {
                    sTemp = value.Substring(nStart, i - nStart);
                    sTemp = sTemp.Trim(sepnscapeary);

                    if (sTemp.Length > 0)
                    {
                        n = base.Add(new MailAddress(sTemp));
                    }

                    // Moves past the separator so the next piece starts right after it.
                    i = i + 1;
                    nStart = i;
                }
                else
                {
                    i = i + 1;
                }
            }

            return n;
        }

        /// <summary>Convert string to AddressCollection</summary>
        public static implicit operator AddressCollection(string v)
        {
            AddressCollection addr = new AddressCollection();
            addr.Add(v);
            return addr;
        }

        /// <overload>Overloads a method</overload>
        /// <summary>add a mailaddress object to the AddressCollection</summary>
        public int Add(MailAddress value)
        {
            return base.Add(value);
        }

        /// <summary>add a mailaddress object to the AddressCollection</summary>
        public override int Add(Object value)
        {
            // The type is matched by its exact full name, so any other type throws
            // InvalidCastException. A string may add several addresses, and the return value is
            // the index of the last one added.
            string s = value.GetType().ToString();
            int rt = -1;
            if (String.Compare(s, "EASendMail.MailAddress") == 0)
            {
                rt = base.Add(value);
            }
            else if (String.Compare(s, "System.String") == 0)
            {
                rt = Add(value as String);
            }
            else
            {
                throw new InvalidCastException("Parameter is invalid class type, object type must be MailAddress or String.");
            }

            return rt;
        }

        /// <summary>Get or set specified element in the AddressCollection</summary>
        public override object this[int index]
        {
            get
            {
                return base[index];
            }
            set
            {
                // Unlike Add, a string assigned here becomes one MailAddress and is not split on
                // separators.
                string s = value.GetType().ToString();
                if (String.Compare(s, "EASendMail.MailAddress") == 0)
                {
                    base[index] = value;
                }
                else if (String.Compare(s, "System.String") == 0)
                {
                    base[index] = new MailAddress(value as String);
                }
                else
                {
                    throw new InvalidCastException("Parameter is invalid class type, object type must be MailAddress or String.");
                }
            }
        }

        /// <summary>inserts the element into a specific location in the AddressCollection</summary>
        public override void Insert(int index, object value)
        {
            string s = value.GetType().ToString();
            if (String.Compare(s, "EASendMail.MailAddress") == 0)
            {
                base.Insert(index, value);
            }
            else if (String.Compare(s, "System.String") == 0)
            {
                // Goes through the implicit conversion, so one string can insert several
                // addresses, which are placed starting at index in parsed order.
                AddressCollection list = (AddressCollection)(value as String);
                InsertRange(index, list);
            }
            else
            {
                throw new InvalidCastException("Parameter is invalid class type, object type must be MailAddress or String.");
            }
        }

        /// <summary>adds the elements of a ICollection to the end of the AddressCollection</summary>
        public override void AddRange(ICollection c)
        {
            string s;

            // Every element is checked before any is added, so a bad element leaves the collection
            // unchanged. Unlike Add, strings are rejected here.
            foreach (Object o in c)
            {
                s = o.GetType().ToString();

                if (String.Compare(s, "EASendMail.MailAddress") != 0)
                {
                    throw new InvalidCastException("Parameter is invalid class type, object type must be MailAddress.");
                }

            }

            base.AddRange(c);
        }

        // <summary>insert a range of object type into the call</summary>
        public override void InsertRange(int index, ICollection c)
        {
            string s;

            // Same check as AddRange: nothing is inserted unless every element is a MailAddress.
            foreach (Object o in c)
            {
                s = o.GetType().ToString();

                if (String.Compare(s, "EASendMail.MailAddress") != 0)
                {
                    throw new InvalidCastException("Parameter is invalid class type, object type must be MailAddress.");
                }
            }

            base.InsertRange(index, c);
        }

        /// <summary>convert the object into string</summary>
        public override string ToString()
        {
            // Puts a comma and the fold separator between entries so a header holding the result
            // can fold between addresses. An empty collection gives an empty string.
            StringBuilder sb = new StringBuilder();
            int i = 0;
            int nCount = Count;
            for (i = 0; i < nCount; i++)
            {
                MailAddress addr = this[i] as MailAddress;
                sb.Append(addr.ToString());

                if (i < nCount - 1)
                {
                    sb.Append(",");
                    sb.Append(EASendMail.MimeEncodingHelper.FoldSeparator);
                }
            }

            return sb.ToString();
        }


        /// <summary>convert the object into string</summary>
        public string ToString(int startIndex, int endIndex)
        {
            // endIndex is exclusive: (0, 2) renders elements 0 and 1, and startIndex >= endIndex
            // gives an empty string.
            StringBuilder sb = new StringBuilder();

            for (int i = startIndex; i < endIndex; i++)
            {
                MailAddress addr = this[i] as MailAddress;

                sb.Append(addr.ToString());

                // Puts a comma and a fold between entries but none after the last.
                if (i < endIndex - 1)
                {
                    sb.Append(",");
                    sb.Append(EASendMail.MimeEncodingHelper.FoldSeparator);
                }
            }

            return sb.ToString();
        }

        /// <summary>Convert the addresses to a string with encoded display names.</summary>
        public string ToEncodedString(HeaderEncodingType encodingType, string charset)
        {
            // Joins the same way as ToString, but each address renders its display name encoded
            // with the given header encoding and charset.
            StringBuilder sb = new StringBuilder();
            int i = 0;
            int nCount = Count;
            for (i = 0; i < nCount; i++)
            {
                MailAddress addr = this[i] as MailAddress;
                sb.Append(addr.ToEncodedString(encodingType, charset));

                if (i < nCount - 1)
                {
                    sb.Append(",");
                    sb.Append(EASendMail.MimeEncodingHelper.FoldSeparator);
                }
            }

            return sb.ToString();
        }

        public AddressCollection Copy()
        {
            // Fills a new collection with addr.Copy() of each element; SplitbyDomain depends on
            // this so it can remove entries without touching this list.
            int i = 0;
            int nCount = Count;
            AddressCollection rt = new AddressCollection();

            for (i = 0; i < nCount; i++)
            {
                MailAddress addr = this[i] as MailAddress;
                rt.Add(addr.Copy());
            }
            return rt;
        }
    }
}
