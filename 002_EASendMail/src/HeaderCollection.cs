using System;
using System.Collections;
using System.Text;

namespace EASendMail
{
	/// <summary>
	/// HeaderCollection. strongly use HeaderInfo as element of Arraylist.
	/// </summary>
	public class HeaderCollection : ArrayList
	{
		///<summary>
		///HeaderCollection Ctor
		///</summary>
		public HeaderCollection():base()
		{
		}

		/// <summary>
		/// Add Header into Headercollection, how many Headers can be added is not limited 
		/// </summary>
		/// <param name="value">HeaderItem object</param>
		/// <returns>The index of Arraylist</returns>
		public int Add(HeaderItem value)
		{
			return base.Add(value);
		}

		/// <summary>
		/// Add Header into Headercollection by original text that include Name and Value
		/// </summary>
		/// <param name="keyvalue">header original text</param>
		/// <returns>The index of Arraylist</returns>
		public int	Add(String keyvalue)
		{
			HeaderItem item = new HeaderItem(keyvalue);
			
			return base.Add(item);
		}
		
		/// <summary>
		/// Add Header into Headercollection, key-value peer header
		/// </summary>
		/// <param name="headerKey">Header name key</param>
		/// <param name="headerValue">Header value</param>
		/// <returns>The index of Arraylist</returns>
		public int Add(String headerKey, String headerValue)
		{
			HeaderItem item = new HeaderItem(headerKey, headerValue);
			return base.Add(item);
		}

		/// <summary>
		/// Add header to arraylist, Override Arraylist..::.Add(Object)
		/// </summary>
		/// <param name="value">header value, must be HeaderItem</param>
		/// <returns>index of arraylist</returns>
		public override int Add(Object value)
		{
			// Checks the exact type name, so a subclass of HeaderItem is rejected too; a null
			// value throws NullReferenceException.
			String typename = value.GetType().ToString();
			if (String.Compare(typename, "EASendMail.HeaderItem") != 0)
				throw new System.InvalidCastException("Parameter is invalid class type, object type must be HeaderItem.");

			return base.Add(value);
		}
	

		/// <summary>
		/// Indexer .NET/C#, used to set or get element from container, Override Arraylist..::.get_this()			
		/// </summary>
		public override Object this[int index]
		{
			get
			{
				return  base[index];
			}
			set
			{
				String typename = value.GetType().ToString();
				if (String.Compare(typename, "EASendMail.HeaderItem") != 0)
					throw new System.InvalidCastException("Parameter is invalid class type, object type must be HeaderItem.");

				base[index] = value; 
			}
		}
	
		/// <summary>
		/// Add element to container at specified position, Override Arraylist..::.Insert()		
		/// </summary>
		/// <param name="index">insert position</param>
		/// <param name="value">element to add</param>
		public override void Insert(Int32 index, Object value)
		{
			String typename = value.GetType().ToString();
			if (String.Compare(typename, "EASendMail.HeaderItem") != 0)
				throw new System.InvalidCastException("Parameter is invalid class type, object type must be HeaderItem.");

			base.Insert(index, value);
		}

		/// <summary>
		/// Add range element in container at the end, Override Arraylist..::.AddRange()
		/// </summary>
		/// <param name="c">range element to add</param>
		public override void AddRange(System.Collections.ICollection c)
		{
			// Every element is checked before any is added, so a bad element leaves the collection
			// unchanged.
			foreach ( Object a in c )
			{
				String typename = a.GetType().ToString();
				if (String.Compare(typename, "EASendMail.HeaderItem") != 0)
					throw new System.InvalidCastException("Parameter is invalid class type, object type must be HeaderItem.");
			}
			base.AddRange(c);
		}
		
		/// <summary>
		/// Add range element in container at specified position, Override Arraylist..::.InsertRange()		
		/// </summary>
		/// <param name="index">insert position</param>
		/// <param name="c">range element to add</param>
		public override void InsertRange(Int32 index, System.Collections.ICollection c)
		{
			foreach ( Object a in c )
			{
				String typename = a.GetType().ToString();
				if (String.Compare(typename, "EASendMail.HeaderItem") != 0)
					throw new System.InvalidCastException("Parameter is invalid class type, object type must be HeaderItem.");
			}
			base.InsertRange(index, c);
		}


		/// <summary>
		/// HeaderCollection string from all headers
		/// </summary>
		/// <returns>string of all header collection </returns>
		public override string ToString()
		{
			StringBuilder str = new StringBuilder();

			int i=0;
			int n = this.Count;
			for (i=0; i < n; i++)
			{
				HeaderItem item = this[i] as HeaderItem;
				// Headers with an empty value are left out unless ShowAnyway is set; each written
				// header ends with a line break.
				if(item.HeaderValue.Length > 0 || item.ShowAnyway)
				{
					str.Append(item.ToString());
					str.Append(MimeEncodingHelper.NewLine);
				}
			}

			return str.ToString();
		}
		
		/// <summary>
		/// HeaderCollection string from all headers
		/// </summary>
		/// <param name="startIndex">split string collection from startIndex</param>
		/// <param name="endIndex">split string collection to endIndex</param>
		/// <returns>string of some headers in header collection </returns>
		public string ToString(int startIndex, int endIndex)
		{
			StringBuilder str = new StringBuilder();
			
			// endIndex is exclusive.
			for (int i=startIndex; i < endIndex; i++)
			{			
				HeaderItem item = this[i] as HeaderItem;
				if(item.HeaderValue.Length > 0 || item.ShowAnyway)
				{
					str.Append(item.ToString());
					str.Append(MimeEncodingHelper.NewLine);
				}
			}
			return str.ToString();
		}

		/// <summary>
		/// Copy HeaderCollection				
		/// </summary>
		/// <returns>copy result of this collection</returns>
		public HeaderCollection Copy()
		{
			int i=0;
			int n = this.Count;
			HeaderCollection collection = new HeaderCollection();
			
			for (i=0; i < n; i++)
			{
				HeaderItem item = this[i] as HeaderItem;
				// Items are copied one by one, so changing the copy's headers does not affect this
				// collection.
				collection.Add(item.Copy());
			}
			return collection;
		}

		/// <summary>
		/// Replace exist header with HeaderItem object
		/// </summary>
		/// <param name="item">HeaderItem object to replace</param>
		public void ReplaceHeader(HeaderItem item)
		{
			int i=0;
			int n = this.Count;
			for (i=0; i < n; i++)
			{
				HeaderItem item2 = this[i] as HeaderItem;
				// Only the first header with that name, ignoring case, is changed; if none match,
				// nothing is added.
				if ( String.Compare(item.HeaderKey, item2.HeaderKey, true) == 0 )
				{
					item2.HeaderValue = item.HeaderValue;
					break;
				}			
			}
		}

		/// <summary>
		/// Replace exist header with header key and header value
		/// </summary>
		/// <param name="headerKey">header key</param>
		/// <param name="headerValue">header value</param>
		public void ReplaceHeader(String headerKey, String headerValue)
		{
			int i=0;
			int n = this.Count;
			for (i=0; i < n; i++)
			{
				HeaderItem item = this[i] as HeaderItem;
				if ( String.Compare(item.HeaderKey, headerKey, true) == 0 )
				{
					item.HeaderValue = headerValue;
					break;
				}			
			}
		}

		/// <summary>
		/// Replace exist header with header of "HeaderKey:HeaderValue"
		/// </summary>
		/// <param name="keyvalue">Header of "HeaderKey:HeaderValue"</param>
		public void ReplaceHeader(String keyvalue)
		{
			HeaderItem newitem = new HeaderItem(keyvalue);
			
			int i=0;
			int n = this.Count;
			for (i=0; i < n; i++)
			{
				HeaderItem item = this[i] as HeaderItem;
				if ( String.Compare(newitem.HeaderKey, item.HeaderKey, true) == 0 )
				{
					item.HeaderValue = newitem.HeaderValue;
					break;
				}			
			}
		}

		/// <summary>
		/// Search index by specified mail header key ignore case
		/// </summary>
		/// <param name="headerKey">header key to search</param>
		/// <returns> return -1 if not found </returns>
		public int SearchKey(String headerKey)
		{
			int ret = -1;
			
			int i=0;
			int n = this.Count;
			for (i=0; i < n; i++)
			{
				HeaderItem item = this[i] as HeaderItem;
				if ( String.Compare(item.HeaderKey, headerKey, true) == 0 )
				{
					ret = i;
					break;
				}			
			}
			return ret;
		}

		/// <summary>
		/// Remove header by associated Header key
		/// </summary>
		/// <param name="headerKey">header key to remove</param>
		public void RemoveKey(String headerKey)
		{
			// Removes only the first match; duplicate headers with the same name remain.
			int index = SearchKey(headerKey);
			if ( index != -1 )
				RemoveAt(index);
		}

		/// <summary>
		/// Get respective header value by header key
		/// </summary>
		/// <param name="headerKey"> header key</param>
		/// <returns>respective header value</returns>		
		public String GetValueOfKey(String headerKey)
		{			
			// A missing header and an empty value both return an empty string; use SearchKey to
			// tell them apart.
			String value = "";

			int index = SearchKey(headerKey);
			if ( index != -1 )
			{
				HeaderItem item = this[index] as HeaderItem;
				value = item.HeaderValue;
			}
			
			return value;
		}
	}
}
