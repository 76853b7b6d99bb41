using System.Collections;
using System.Collections.Generic;
using ELRONEX;

namespace Tag.Domain.TagMessages
{
	/// <summary>
	/// Class that represents an empty tag content since it doesn't hold any ITagMessages
	/// </summary>
	public class EmptyTagContent : ITagContent
	{
		#region Implementation of ITagContent

		/// <summary>
		/// Always Unspecified; it holds no messages.
		/// </summary>
		public TagType TagType { get { return TagType.Unspecified; } }

		///<summary>
		/// Gets the list of bytes that would represent the tag on a tag. 
		///</summary>
		///<remarks>
		/// Ex. the tag memory (in hex): 0x01 01 02 08 00 01 02 02 00 03 02 00...... would be represented as 0x01 [0x01 0x02 0x08 0x00] 0x01 [0x02 0x02 0x2001] 0x02 [0x02000]
		///</remarks>
		/// <remarks>
		///    	This class should never be used to write anything to the tag. Therefore it will return an empty list.
		/// </remarks>
		public List<byte> TagTypePayload { get { return mBytes; } }
	
		#endregion

		#region Implementation of IList<ITagMessage>

		public int IndexOf(ITagMessage item)
		{
			return -1;
		}

		/// <summary>
		/// Mutators do nothing, so the content stays empty; IsReadOnly is true to match.
		/// </summary>
		public void Insert(int index, ITagMessage item)
		{
		}

		public void RemoveAt(int index)
		{
		}

		public ITagMessage this[int index]
		{
			// Returns null for any index instead of throwing.
			get { return null; }
			set { }
		}

		public void Add(ITagMessage item)
		{
		}

		public void Clear()
		{
		}

		public bool Contains(ITagMessage item)
		{
			return false;
		}

		public void CopyTo(ITagMessage[] array, int arrayIndex)
		{
		}

		public int Count{get { return 0; }}

		public bool IsReadOnly { get { return true; } }

		public bool Remove(ITagMessage item)
		{
			return false;
		}

		public IEnumerator<ITagMessage> GetEnumerator()
		{
			yield break;
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			yield break;
		}

		readonly List<byte> mBytes = new List<byte>();
		#endregion
	}
}
