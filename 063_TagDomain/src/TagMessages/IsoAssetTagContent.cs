/*
 * Holds at most one GlobalAssetTagMessage as the whole content of an asset tag and exposes it
 * through the list interface. Parse builds the content from raw transponder bytes. TagTypePayload
 * turns it back into bytes by emitting only that message's bytes, with no type or length header.
 * Adding or setting replaces the single message rather than growing a list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Tag.Domain.Exceptions;
using ELRONEX;

namespace Tag.Domain.TagMessages
{
	public class IsoAssetTagContent : ITagContent
	{
		private GlobalAssetTagMessage mMessage;
		private readonly int mTransponderMemorySize;

		#region Implementation of ITagMessageGroup

		public TagType TagType
		{
			get { return TagType.Asset; }
		}

		public List<byte> TagTypePayload
		{
			get
			{
				// Capacity is reserved at the memory size but the list is not padded, so its Count
				// equals the message length, or zero when no message is held.
				var bytes = new List<byte>(mTransponderMemorySize);
				if (mMessage != null)
				{
					bytes.AddRange(mMessage.Bytes);
				}
				return bytes;
			}
		}

		#endregion

		public IsoAssetTagContent(int transponderMemorySize)
		{
			mTransponderMemorySize = transponderMemorySize;
		}

		public IsoAssetTagContent(int transponderMemorySize, GlobalAssetTagMessage assetMessage)
		{
			mTransponderMemorySize = transponderMemorySize;
			mMessage = assetMessage;
		}

		public static ITagContent Parse(TagType tagType, List<byte> payload)
		{
			if (payload.Count == 0)
			{
				throw new TagContentsException(TagType.Unspecified, "No payload provided to parse!");
			}
			// Any tag type other than Asset is rejected; an empty payload is checked first and is
			// reported with TagType.Unspecified.
			if (tagType != TagType.Asset)
			{
				throw new TagContentsException(tagType, "Wrong DsfId");
			}
			// The payload length becomes the memory size, so a 12-byte read reserves a capacity of
			// 12 for later serialization.
			return new IsoAssetTagContent(payload.Count, new GlobalAssetTagMessage(payload.ToArray()));
		}


		#region Implementation of IList<ITagMessage>

		public int IndexOf(ITagMessage item)
		{
			throw new NotSupportedException();
		}

		public void Insert(int index, ITagMessage item)
		{
			throw new NotSupportedException();
		}

		public void RemoveAt(int index)
		{
			throw new NotSupportedException();
		}

		public bool IsReadOnly { get { throw new NotSupportedException(); } }

		public ITagMessage this[int index] 
		{ 
			get
			{
				if (index == 0)
				{
					return mMessage;
				}
				return null;
			} 
			set
			{
				// Only index 0 with a GlobalAssetTagMessage changes anything; other indexes or
				// message types are ignored without an error.
				var newMsg = value as GlobalAssetTagMessage;
				if (index == 0 && newMsg != null)
				{
					mMessage = newMsg;
				}
			} 
		}

		public void Add(ITagMessage item)
		{
			var msg = item as GlobalAssetTagMessage;
			if (msg != null)
			{
				mMessage = msg;
			}
		}

		public void Clear()
		{
			mMessage = null;
		}

		public bool Contains(ITagMessage item)
		{
			return ReferenceEquals(mMessage,item);
		}

		public void CopyTo(ITagMessage[] array, int arrayIndex)
		{
			array[arrayIndex] = mMessage;
		}

		public int Count{ get{ if (mMessage == null) { return 0; } return 1; } }

		public bool Remove(ITagMessage item)
		{
			if (ReferenceEquals(item, mMessage))
			{
				mMessage = null;
				return true;
			}
			return false;
		}

		public IEnumerator<ITagMessage> GetEnumerator()
		{
			// Yields no entry when the message is null, matching Count of 0.
			return (mMessage == null ? new ITagMessage[0] : new ITagMessage[] {mMessage}).AsEnumerable().GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		#endregion
	}
}
