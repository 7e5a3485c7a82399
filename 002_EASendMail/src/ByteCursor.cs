/*
 * Wraps a byte array with a movable read position so that parsers can walk raw message bytes.
 * Cursors made by implicit conversion from a byte array or a string (Encoding.Default) start at 0,
 * and the search methods return new cursors that share the same array rather than copies. The
 * static Increment, Advance and Decrement change the cursor passed in and return that same object,
 * so code that must keep its starting point calls Copy first, as the line and compare helpers do.
 * The line helpers build on IndexOfAny with CR and LF, and the comparisons treat a read at exactly
 * the end as byte 0.
 */
using System;

namespace EASendMail
{
	/// <summary>
	/// Buffer Structure, similar with vcblib
	/// </summary>
	internal class ByteCursor
	{
		private byte[] m_buffer = null;
		/// <summary>
		/// Movement helpers change this without checks, so it can pass Length; IsAtEnd uses &gt;=
		/// and so also counts positions past the end.
		/// </summary>
		private int m_position = 0;

		public ByteCursor()
		{
		}

		public byte[] Buffer
		{
			get	{ return m_buffer; }
		}

		public static implicit operator ByteCursor(byte[] b)
		{
			ByteCursor demoBuffer = new ByteCursor();
			demoBuffer.m_buffer = b;
			return demoBuffer;
		}

		public static implicit operator ByteCursor(string b)
		{
			ByteCursor demoBuffer = new ByteCursor();
			demoBuffer.m_buffer = System.Text.Encoding.Default.GetBytes(b);
			return demoBuffer;
		}

		public bool IsAtEnd { get	{ return m_position >= m_buffer.Length; } }
		public bool HasMore { get	{ return m_position < m_buffer.Length; } }
		public int Position { get{ return m_position; } }
		/// <summary>
		/// At exactly the end this yields 0 instead of reading the array, so loops can compare
		/// against CR, LF or another cursor's byte without a separate end check.
		/// </summary>
		public byte Current { get { if (m_position == m_buffer.Length) return 0; else return m_buffer[m_position]; } }
		public byte CurrentLowerCase
		{
			get 
			{
				if (m_position == m_buffer.Length)
					return 0;
				
				byte ch = m_buffer[m_position];
				// Only ASCII A-Z (0x41-0x5A) fold, by adding 0x20; e.g. 'Q' 0x51 becomes 'q' 0x71,
				// and every other byte is returned as it is.
				if (ch >= 0x41 && ch <= 0x5a)
					ch += (byte)(0x61 - 0x41);
				return ch; 
			} 
		}
		
		public bool IsNull() { return m_buffer == null; }
		public static bool GreaterThan(ByteCursor b, ByteCursor c)
		{
			// Array Equals is reference equality, so both cursors must share one array and not
			// just equal contents; otherwise ArgumentException is thrown.
			if(!b.m_buffer.Equals(c.m_buffer)) throw new ArgumentException();
			return b.m_position > c.m_position; 
		}
		
		public static bool GreaterThanOrEqual(ByteCursor b, ByteCursor c)
		{
			if(!b.m_buffer.Equals(c.m_buffer)) throw new ArgumentException();
			return b.m_position >= c.m_position; 
		}
		public static bool LessThan(ByteCursor b, ByteCursor c)
		{
			if(!b.m_buffer.Equals(c.m_buffer)) throw new ArgumentException();
			return b.m_position < c.m_position; 
		}
		public static bool LessThanOrEqual(ByteCursor b, ByteCursor c)
		{
			if(!b.m_buffer.Equals(c.m_buffer)) throw new ArgumentException();
			return b.m_position <= c.m_position; 
		}

		public byte Peek() { if (m_position == m_buffer.Length) return 0; else return m_buffer[m_position]; }
		/// <summary>
		/// Reads b bytes ahead of the position; the 0 result covers only the offset that lands
		/// exactly on Length.
		/// </summary>
		public byte Peek(int b) { if (m_position+b == m_buffer.Length) return 0; else return m_buffer[m_position+b]; }
		/// <summary>
		/// Mutates b itself and returns that same object, so callers that assign the result still
		/// hold the one moved cursor.
		/// </summary>
		public static ByteCursor Increment(ByteCursor b) { b.m_position++; return b;}
		public static ByteCursor Advance(ByteCursor b, int c) { b.m_position += c; return b; }	
		public static ByteCursor Decrement(ByteCursor b) { b.m_position--; return b; }
		
		/// <summary>
		/// Positions are subtracted without checking that both cursors share an array; e.g. a
		/// cursor at 10 minus a cursor at 4 gives 6.
		/// </summary>
		public static int Distance(ByteCursor b, ByteCursor c)
		{
			return b.m_position-c.m_position; 
		}		
		/// <summary>
		/// Returns a new cursor b bytes past this one on the same array; this cursor does not move.
		/// </summary>
		public ByteCursor Slice(int b)
		{
			ByteCursor temp = new ByteCursor();
			temp.m_buffer = m_buffer;
			temp.m_position = m_position + b;
			return temp; 
		}
		/// <summary>
		/// The copy shares the array, so a SetCurrent through either is seen by both, but moving
		/// one does not move the other.
		/// </summary>
		public ByteCursor Copy()
		{
			ByteCursor temp = new ByteCursor();
			temp.m_buffer = m_buffer;
			temp.m_position = m_position;
			return temp;
		}
		
				
		public int Remaining { get { return m_buffer.Length-m_position;	} }

		public ByteCursor IndexOf(char v) {
			return IndexOf(Convert.ToByte(v));
		}

		public ByteCursor LastIndexOf(char v) {
			return LastIndexOf(Convert.ToByte(v));
		}
		// if return value not null, then index store at value.Position, array at value.Buffer
		// otherwise the buffer not find
		public ByteCursor LastIndexOf(byte v)
		{
			ByteCursor dbuffer = null;
			
            int cc = m_buffer.Length;
            // Scans from the last byte back to the current position inclusive, so a match before
            // Position is never found.
            for (int i = cc - 1; i >= m_position; i--)
			{
				if (m_buffer[i] == v)
				{
                   dbuffer = new ByteCursor();
				   dbuffer.m_position = i;
				   dbuffer.m_buffer = m_buffer;
				   break;
				}
			}
			return dbuffer;
		}


		// if return value not null, then index store at value.Position, array at value.Buffer
		// otherwise the buffer not find
		public ByteCursor IndexOf(byte v)
		{
			ByteCursor dbuffer = null;
			int cc = m_buffer.Length;
			// The search starts at the current position, not at 0, and a hit is a new cursor on
			// the shared array.
			for (int i = m_position; i < cc; i++)
			{
				if (m_buffer[i] == v)
				{
				   dbuffer = new ByteCursor();
				   dbuffer.m_position = i;
				   dbuffer.m_buffer = m_buffer;
				   break;
				}
			}
			return dbuffer;
		}

		// if return value not null, then index store at value.Position, array at value.Buffer
		// otherwise the buffer not find
		public ByteCursor IndexOfAny(byte[] v)
		{
			ByteCursor dbuffer = null;
		
			int cc = m_buffer.Length;
			int lenv = v.Length;
			// Each byte in order is tested against every candidate, so the earliest position
			// holding any of them wins; e.g. searching "\r\n" in "ab\ncd\r" from 0 returns
			// position 2.
			for (int i = m_position; i < cc; i++)
			{
				byte c = m_buffer[i];
				for (int j = 0; j < lenv; j++)
				{
					if (c == v[j])
					{
					   dbuffer = new ByteCursor();
					   dbuffer.m_position = i;
					   dbuffer.m_buffer = m_buffer;
					   return dbuffer;
					}
				}
			}
			return dbuffer;
		}

		public ByteCursor IndexOfAny(string v)
		{
			byte[] bytename = System.Text.Encoding.Default.GetBytes(v); 
			return IndexOfAny(bytename);
		}
		
		public ByteCursor SkipLine()
		{
			// Accepts CRLF, a lone CR or a lone LF; e.g. for "ab\r\ncd" from 0, the CR at 2 and LF
			// at 3 are passed, giving position 4. Returns null when no line break remains.
			ByteCursor nexttemp = IndexOfAny("\r\n");
			if (nexttemp == null)
				return null;
			if (nexttemp.Current == '\r')
			{
				nexttemp = Increment(nexttemp);
				if (nexttemp.Current == '\n')
					nexttemp = Increment(nexttemp);
			}
			else
				nexttemp = Increment(nexttemp);
		
			return nexttemp;
		}
		
		public ByteCursor FindLineEnd()
		{
			// Returns a cursor on the CR or LF itself, or null if neither follows.
			ByteCursor nexttemp = IndexOfAny("\r\n");			
			return nexttemp;
		}
	

		public ByteCursor SeekBlankLine()
		{
			// At least the current line is always passed before testing, then the loop stops at
			// the first line starting with CR or LF; e.g. for "A: b\r\n\r\nbody" from 0 it returns
			// 6, the blank line's CR.
			ByteCursor temp = Copy();
			ByteCursor nexttemp;
			
			do
			{
				// At the end, Current reads 0, so the loop goes on until FindLineEnd returns null
				// and the method gives null.
				nexttemp = temp.FindLineEnd();
				if (nexttemp == null)
					break;
				
				if (nexttemp.Current == '\r')
				{
					nexttemp = Increment(nexttemp);
					if (nexttemp.Current == '\n')
						nexttemp = Increment(nexttemp);
				}
				else
					nexttemp = Increment(nexttemp);
				
				temp = nexttemp;

			} while (temp.Current != '\r' && temp.Current != '\n');
			
			if (nexttemp == null)
				return null;

			return temp;
		}

		public ByteCursor SeekBlankLineEnd()
		{
			ByteCursor temp = Copy();
			ByteCursor nexttemp;
			
			do
			{
				nexttemp = temp.FindLineEnd();
				if (nexttemp == null)
					break;

				if (nexttemp.Current == '\r')
				{
					nexttemp = Increment(nexttemp);
					if (nexttemp.Current == '\n')
						nexttemp = Increment(nexttemp);
				}
				else
					nexttemp = Increment(nexttemp);
				
				temp = nexttemp;
			} while (temp.Current != '\r' && temp.Current != '\n');
			
			// After the loop, temp sits on the blank line, and that line's own break is passed
			// too; in the example above the result is 8, the first body byte.
			if (temp.Current == '\r')
			{
				temp = Increment(temp);
				if (temp.Current == '\n')
					temp = Increment(temp);
			}
			else
				temp = Increment(temp);
			
			// Checked after the skip because the skip only moves the local temp; nothing is
			// returned when no blank line was found.
			if (nexttemp == null)
				return null;

			return temp;
		}
		public ByteCursor SeekBlankLineStart()
		{
			ByteCursor temp = Copy();
			ByteCursor nexttemp;
			ByteCursor returnvalue = null;
			
			do
			{
				nexttemp = temp.FindLineEnd();
					
				if (nexttemp == null)
					break;

                // Copy is needed because Increment below moves nexttemp in place; the saved cursor
                // keeps the break that ended the latest non-blank line, 4 in the example above.
                returnvalue = nexttemp.Copy();

				if (nexttemp.Current == '\r')
				{
					nexttemp = Increment(nexttemp);
					if (nexttemp.Current == '\n')
						nexttemp = Increment(nexttemp);
				}
				else
					nexttemp = Increment(nexttemp);
				
				temp = nexttemp;
			} while (temp.Current != '\r' && temp.Current != '\n');
			
			if (nexttemp == null)
				return null;

			return returnvalue;
		}

		public static int CompareBytes(ByteCursor b, string c) 
		{
			ByteCursor c_c = System.Text.Encoding.Default.GetBytes(c);
			return CompareBytes(b, c_c);
		}
		
		public static int CompareBytes(ByteCursor b, ByteCursor c)
		{
			
			// Copies keep the callers' cursors where they are, since Increment mutates.
			ByteCursor b_c = b.Copy();
			ByteCursor c_c = c.Copy();
			
			// Runs while the bytes match and b has bytes left; c may reach its end first, where
			// its Current reads 0.
			for (; b_c.Current == c_c.Current && b_c.HasMore ; b_c=Increment(b_c), c_c=Increment(c_c))
			{}
			
			if ( b_c.Current == c_c.Current && b_c.IsAtEnd)
				return 0;
	
			// The sign is positive when b sorts first: b "ab" vs c "abc" gives 1, b "abc" vs c
			// "ab" gives -1, and b "abc" vs c "abd" stops at 'c' vs 'd' and gives 1 through the
			// last test.
			if ( b_c.HasMore && c_c.IsAtEnd)
				return -1;

			if ( c_c.HasMore && b_c.IsAtEnd)
				return 1;

			if (b_c.Current <= c_c.Current)
				return 1;
			else
				return -1;		
		}

		public static int CompareBytesIgnoreCase(ByteCursor b, string c)
		{
			ByteCursor c_c = System.Text.Encoding.Default.GetBytes(c);
			return CompareBytesIgnoreCase(b, c_c);
		}
		
		public static int CompareBytesIgnoreCase(ByteCursor b, ByteCursor c)
		{
			ByteCursor b_c = b.Copy();
			ByteCursor c_c = c.Copy();
			
			// Same steps as CompareBytes but through CurrentLowerCase, so only ASCII letters fold.
			for (; b_c.CurrentLowerCase == c_c.CurrentLowerCase && b_c.HasMore ; b_c=Increment(b_c), c_c=Increment(c_c))
			{}
			
			if ( b_c.CurrentLowerCase == c_c.CurrentLowerCase && b_c.IsAtEnd)
				return 0;

			if ( b_c.HasMore && c_c.IsAtEnd)
				return -1;

			if ( c_c.HasMore && b_c.IsAtEnd)
				return 1;

			if (b_c.CurrentLowerCase <= c_c.CurrentLowerCase)
				return 1;
			else
				return -1;		
		}
		public static int CompareBytesN(ByteCursor b, string c, int v)
		{
			ByteCursor c_c = System.Text.Encoding.Default.GetBytes(c);
			return CompareBytesN(b, c_c, v);
		}

		
		public static int CompareBytesN(ByteCursor b, ByteCursor c, int v)
		{
			ByteCursor b_c = b.Copy();
			ByteCursor c_c = c.Copy();
			
			// count starts at 1, so the loop advances at most v-1 times and the test below checks
			// the v-th byte; e.g. b "HELO x", c "HELO", v 4 stops at index 3 with count 4, where
			// 'O' matches, giving 0.
			int count = 1;
			for (; b_c.Current == c_c.Current && b_c.HasMore && count < v ; b_c=Increment(b_c), c_c=Increment(c_c), count++)
			{}
			
			if ( b_c.Current == c_c.Current && count == v)
				return 0;
	
			// Also 0 when both cursors ran out together after at least one step; e.g. "AB" vs "AB"
			// with v 5 ends with both at the end and count 3.
			if (b_c.IsAtEnd && c_c.IsAtEnd  && count > 1)
				return 0;
		
			if ( b_c.HasMore && c_c.IsAtEnd)
				return -1;

			if ( c_c.HasMore && b_c.IsAtEnd)
				return 1;

			if (b_c.Current <= c_c.Current)
				return 1;
			else
				return -1;		
		}
		public static int CompareBytesNIgnoreCase(ByteCursor b, string c, int v)
		{
			ByteCursor c_c = System.Text.Encoding.Default.GetBytes(c);
			return CompareBytesNIgnoreCase(b, c_c, v);
		}
		
		public static ByteCursor FindSequence(ByteCursor b, string c)	
		{
			ByteCursor v = System.Text.Encoding.Default.GetBytes(c);

			// Tries every start from b's position to the end of the array, comparing the whole
			// needle through v.Remaining; the first match is returned as a new cursor, b does not
			// move, and null means no start matched.
			ByteCursor ret = b.Copy();
			for (; !ret.IsAtEnd; ret = Increment(ret))
			{
				if (CompareBytesN(ret, v, v.Remaining) == 0)
					return ret;
			}
			return null;
		}
		public static int CompareBytesNIgnoreCase(ByteCursor b, ByteCursor c, int v)
		{
			ByteCursor b_c = b.Copy();
			ByteCursor c_c = c.Copy();
			
			int count = 1;
			// Same steps as CompareBytesN but with ASCII case folding.
			for (; b_c.CurrentLowerCase == c_c.CurrentLowerCase && b_c.HasMore && count < v ; b_c=Increment(b_c), c_c=Increment(c_c), count++)
			{}
			
			if ( b_c.CurrentLowerCase == c_c.CurrentLowerCase && count == v)
				return 0;

			if ( b_c.IsAtEnd && c_c.IsAtEnd  && count > 1)
				return 0;
		
			if ( b_c.HasMore && c_c.IsAtEnd)
				return -1;

			if ( c_c.HasMore && b_c.IsAtEnd)
				return 1;

			if (b_c.CurrentLowerCase <= c_c.CurrentLowerCase)
				return 1;
			else
				return -1;		
		}

		public override string ToString()
		{
			// Decodes from the current position to the end of the array with Encoding.Default.
			return System.Text.Encoding.Default.GetString(m_buffer, m_position, Remaining);
		}

		protected internal void SetCurrent(byte b)
		{
			// Writes into the shared array, so every cursor on it sees the new byte.
			m_buffer[m_position] = b;
		}

		public string ToString(int b)
		{
			// Clamps the length to the bytes left; e.g. 10 requested with 4 remaining decodes 4.
			if ( m_buffer.Length-m_position < b )
				b = m_buffer.Length-m_position;
			return System.Text.Encoding.Default.GetString(m_buffer, m_position, b);
		}
	}
}
