using System;
using System.Collections.Generic;
using System.Collections;

namespace EASendMail
{
    /// <summary>
    /// This class represents a collection of MIME part. You cannot use MIMEPartCollection to return an array and then set its propreties.
    /// </summary>
    public class MimePartCollection : ArrayList
    {
        /// <summary>
        /// Create an empty instance of MimePartCollection
        /// </summary>
        public MimePartCollection()
            : base()
        {
        }
        /// <summary>
        /// Add a MIME part or attachment at the end of the collection
        /// </summary>
        /// <param name="value">instance of MimePart or Attachment</param>
        /// <returns>int, array index of added item</returns>
        public override int Add(Object value)
        {
            // The check compares full type names exactly, so only these two types are accepted and
            // a subclass of either is refused. A null value throws before the check is reached.
            String t = value.GetType().ToString();
            if (String.Compare(t, "EASendMail.MimePart") != 0 &&
                String.Compare(t, "EASendMail.Attachment") != 0)
            {
                throw new System.InvalidCastException("Parameter is invalid class type, object type must be MimePart or Attachment.");
            }

            return base.Add(value);
        }

        /// <summary>
        /// Add a MIME part at the end of the collection
        /// </summary>
        /// <param name="value">instance of MimePart</param>
        /// <returns>int, array index of added item</returns>
        public int Add(MimePart value)
        {
            // The typed overloads skip the name check, since the compiler has already fixed the
            // argument type.
            return (base.Add(value));
        }

        /// <summary>
        /// Add a Attachment at the end of the collection
        /// </summary>
        /// <param name="value">instance of Attachment</param>
        /// <returns>int, array index of added item</returns>
        public int Add(Attachment value)
        {
            return (base.Add(value));
        }


        /// <summary>
        /// Add a MIME part or attachment at specified index
        /// </summary>
        /// <param name="index">zero-based index</param>
        /// <param name="value">MimePart object or Attachment object</param>
        public override void Insert(int index, object value)
        {
            // Same exact type-name check as Add, so Insert cannot be used to get past the type
            // rule.
            String t = value.GetType().ToString();
            if (String.Compare(t, "EASendMail.MimePart") != 0 &&
                String.Compare(t, "EASendMail.Attachment") != 0)
            {
                throw new System.InvalidCastException("Parameter is invalid class type, object type must be MimePart or Attachment.");
            }

            base.Insert(index, value);
        }

        /// <summary>
        /// This function is not supported, please call Add or Insert function instead.
        /// </summary>
        /// <param name="c"></param>
        public override void AddRange(ICollection c)
        {
            // Ranges are refused because they would add items without passing through the type
            // check.
            throw new NotSupportedException();
        }
        /// <summary>
        /// This function is not supported, please call Add or Insert function instead.
        /// </summary>
        /// <param name="index"></param>
        /// <param name="c"></param>
        public override void InsertRange(int index, ICollection c)
        {
            throw new NotSupportedException();
        }


        /// <summary>
        /// Add a MIME part attachment at specified index
        /// </summary>
        public override Object this[int index]
        {
            set
            {
                // Replacing an item by index goes through the same type check, which keeps every
                // stored item a MimePart or Attachment.
                String t = value.GetType().ToString();
                if (String.Compare(t, "EASendMail.MimePart") != 0 &&
                    String.Compare(t, "EASendMail.Attachment") != 0)
                {
                    throw new System.InvalidCastException("Parameter is invalid class type, object type must be MimePart or Attachment.");
                }
                base[index] = value;
            }

            get
            {
                return base[index];
            }

        }

        /// <summary>
        /// Find the attachment file in MIME parts collection
        /// </summary>
        /// <param name="fileName">file name</param>
        /// <returns></returns>
        public int ExistAttachment(String fileName)
        {
            int iRet = -1;

            int iCount = 0;
            // Returns the index of the first part whose Name matches fileName ignoring case, or -1
            // when none matches or the collection is empty.
            for (iCount = 0; iCount < Count; iCount++)
            {
                // The 'as' cast makes part null if an item is not a MimePart, and reading
                // part.Name on null would throw.
                MimePart part = this[iCount] as MimePart;
                if (String.Compare(fileName, part.Name, true) == 0)
                {
                    iRet = iCount;
                    break;
                }
            }

            return iRet;
        }


    }
}
