using System;
using System.Text;

namespace EASendMail
{
    /// <summary>
    /// A mutable character buffer that can also be read and written one byte at a time, where each
    /// byte maps to the char with the same code.
    /// </summary>
    internal class TextBuffer
    {
        protected StringBuilder buffer = new StringBuilder();

        public TextBuffer()
        {
        }

        /// <summary>
        /// Returns the index within this buffer of the first occurrence of the specified character
        /// </summary>
        public int IndexOfChar(char ch)
        {
            // Returns -1 when the character is absent or the buffer is empty.
            int nIndex = -1;
            int len = buffer.Length;

            for (int i = 0; i < len; i++)
            {
                if (ch == buffer[i])
                {
                    nIndex = i;
                    break;
                }
            }

            return nIndex;
        }

        /// <summary>
        /// Returns the index within this buffer of the first occurrence of the specified character
        /// </summary>
        public int IndexOfByte(byte ch)
        {
            // Convert.ToChar maps a byte 0 to 255 to the char with that code, so 0x41 is found as
            // 'A'.
            return IndexOfChar(Convert.ToChar(ch));
        }

        /// <summary>
        /// Returns the index within this buffer of the last occurrence of the specified character
        /// </summary>
        public int LastIndexOfChar(char ch)
        {
            int nIndex = -1;
            int len = buffer.Length;

            // Scans from the end so the first match found is the last one; an empty buffer skips
            // the loop and returns -1.
            for (int i = len - 1; i >= 0; i--)
            {
                if (ch == buffer[i])
                {
                    nIndex = i;
                    break;
                }
            }

            return nIndex;
        }

        /// <summary>
        /// Returns the index within this buffer of the last occurrence of the specified character.
        /// </summary>
        public int LastIndexOfByte(byte ch)
        {
            return LastIndexOfChar(Convert.ToChar(ch));
        }

        /// <summary>
        /// Returns the length of this buffer
        /// </summary>
        public int Length()
        {
            return buffer.Length;
        }

        /// <summary>
        /// Removes all characters from this buffer
        /// </summary>
        public void Clear()
        {
            buffer.Remove(0, buffer.Length); //从第0个开始 remove length-0 个子符
        }

        /// <summary>
        /// Removes the specified range of characters from this buffer
        /// </summary>
        public void RemoveRange(int start, int len)
        {
            // Throws ArgumentOutOfRangeException when start plus len exceeds the length.
            buffer.Remove(start, len);
        }

        /// <summary>
        /// Inserts the string representation of the specified string into this buffer at the specified position
        /// </summary>
        public void InsertString(int index, string value)
        {
            buffer.Insert(index, value);
        }

        /// <summary>
        /// Inserts the string representation of the specified char into this buffer at the specified position
        /// </summary>
        public void InsertChar(int index, char value)
        {
            char[] dest = new char[1];
            dest[0] = value;
            // Inserted as a one-element array, which has the same effect as inserting the single
            // character.
            buffer.Insert(index, dest);
        }

        /// <summary>
        /// Inserts the string representation of the specified byte into this buffer at the specified position
        /// </summary>
        public void InsertByte(int index, byte value)
        {
            char[] dest = new char[1];
            dest[0] = Convert.ToChar(value);
            buffer.Insert(index, dest);
        }

        /// <summary>
        /// Ensures that the capacity of this buffer is at least equal to the specified minimum.
        /// </summary>
        public void EnsureCapacity(int capacity)
        {
            buffer.EnsureCapacity(capacity);
        }

        /// <summary>
        /// Create and returns a new buffer using a sub section of the current buffer
        /// </summary>
        /// <param name="start">The beginning index, inclusive.</param>
        /// <param name="len">The number of characters to take.</param>
        public TextBuffer SubBuffer(int start, int len)
        {
            TextBuffer psb = new TextBuffer();
            // The new buffer holds its own copy of the text, so later edits to either buffer do
            // not affect the other.
            psb.AppendString(Substring(start, len));
            return psb;
        }

        public TextBuffer SubBufferFrom(int start)
        {
            TextBuffer psb = new TextBuffer();
            psb.AppendString(SubstringFrom(start));
            return psb;
        }

        public string Substring(int start, int len)
        {
            return buffer.ToString(start, len);
        }

        public string SubstringFrom(int start)
        {
            // A start equal to the length gives an empty string; a start beyond it throws.
            return buffer.ToString(start, buffer.Length - start);
        }

        /// <summary>
        /// Appends a string representation of the specified string to the end of this buffer
        /// </summary>
        public void AppendString(string value)
        {
            buffer.Append(value);
        }

        /// <summary>
        /// Appends a string representation of the specified string to the end of this buffer
        /// </summary>
        public void AppendSubstring(string value, int nIndex, int len)
        {
            // Throws if nIndex plus len runs past the end of value.
            buffer.Append(value.Substring(nIndex, len));
        }

        /// <summary>
        /// Appends a string representation of the specified char to the end of this buffer
        /// </summary>
        public void AppendChar(char value)
        {
            buffer.Append(value);
        }

        /// <summary>
        /// Appends a string representation of the specified byte to the end of this buffer
        /// </summary>
        public void AppendByte(byte value)
        {
            // Bytes are widened one-to-one, so this buffer round-trips data only in the 0 to 255
            // range.
            buffer.Append(Convert.ToChar(value));
        }

        /// <summary>
        /// Returns the char at the specified index
        /// </summary>
        public char CharAt(int index)
        {
            return buffer[index];
        }

        /// <summary>
        /// Returns the byte at the specified index
        /// </summary>
        public byte ByteAt(int index)
        {
            char ch = buffer[index];            
            // Convert.ToByte throws OverflowException for a char above 255, so this is only valid
            // for text added as bytes or Latin-1 chars.
            return Convert.ToByte(ch);            
        }

        /// <summary>
        /// Creates a string that represents the characters in this buffer
        /// </summary>
        public override string ToString()
        {
            return buffer.ToString();
        }
    }
}
