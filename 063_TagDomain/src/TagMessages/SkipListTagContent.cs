using System;
using System.Collections;
using System.Collections.Generic;
using Tag.Domain.Exceptions;
using Tag.MultiIsoInterface;
using ELRONEX;

namespace Tag.Domain.TagMessages
{
	/// <summary>
	/// Message list stored as type, one length byte and payload, padded with zeros to the memory
	/// size.
	/// </summary>
	public class SkipListTagContent : ITagContent
	{
		private readonly List<ITagMessage> mMessageList;
		private readonly int mTransponderMemorySize;

		public SkipListTagContent(TagType tagType, int transponderMemorySize)
		{
			mMessageList = new List<ITagMessage>();
			TagType = tagType;
			mTransponderMemorySize = transponderMemorySize;
		}

		#region Implementation of ITagTypeMessageGroup

		public TagType TagType { get; private set;}

		///<summary>
		/// Gets the list of bytes that would represent the tag on a tag. 
		///</summary>
		///<remarks>
		/// Ex. the tag memory (in hex): 0x01 01 02 08 00 01 02 02 00 03 02 00...... would be represented as 0x01 [0x01 0x02 0x08 0x00] 0x01 [0x02 0x02 0x2001] 0x02 [0x02000]
		///</remarks>
		public List<byte> TagTypePayload
		{
			get
			{
				var bytes = new List<byte>(mTransponderMemorySize);
				foreach (var message in this)
				{
					bytes.Add((byte)message.MessageType);
					if (message.MessageType != MessageType.EndOfList)
					{
						var payload = message.Bytes;
						// The length byte counts only the payload; a payload over 255 bytes wraps
						// when cast.
						bytes.Add((byte) payload.Count);
						bytes.AddRange(payload);
					}
				}
				// Pads to the capacity, which equals the memory size passed in; if messages exceed
				// it, the list grows past capacity and this loop never ends.
				while (bytes.Count != bytes.Capacity)
				{
					bytes.Add(0x00);
				}
				return bytes;
			}
		}

		/// <summary>
		/// Static method that turns a list of bytes into a tag using the passed in DataMessage objects
		/// </summary>
		/// <param name="payload">payload List<byte> to convert to a tag content</param>
		/// <param name="parser">ITagMessageParser object</param>
		/// <exception cref="TagContentsException">Thrown when told to find a message with a value we don't words with</exception>
		/// <remarks>
		///		Example data format: 06 02 ff 0b02 00 08 02 08 00 .............	
		///		method should iterate through, create DataMessages based on Message Type, and send the subarray range of bytes 
		///		to the DataMessage object's message body for processing... rinse and repeat until all bytes are read
		/// </remarks>
		public static ITagContent Parse(TagType tagType, List<byte> payload, ITagMessageParser parser)
		{
			if (payload.Count == 0)
			{
				throw new TagContentsException(TagType.Unspecified, "No payload provided to parse!");
			}
			int pos = 0;
			// Memory size is taken from the read length so a rewrite pads to the same size.
			var tag = new SkipListTagContent(tagType, payload.Count);
			while (pos < payload.Count)
			{
				var msgType = (MessageType)payload[pos];
				switch (msgType)
				{
                    // Zero padding is skipped one byte at a time only if EndOfList has the value
                    // 0; otherwise padding is read as messages.
                    case ELRONEX.MessageType.EndOfList:
						pos++;
						break;
					default:
						var dataLen = payload[pos + 1];
						// A length past the end of the payload makes GetRange throw
						// ArgumentException, not TagContentsException.
						var bytes = payload.GetRange(pos + 2, dataLen);
						ITagMessage msg;
						try
						{
							msg = parser.ParseTagMessage(msgType, bytes);
						}
						catch (Exception e)
						{
							throw new TagContentsException(tagType, "Error parsing data for tag", e);
						}
						
						if (msg == null)
						{
							throw new TagContentsException(tagType, "Invalid data found on tag");
						}
						tag.Add(msg);
						
						// Skips type and length bytes plus payload, e.g. a length of 2 advances by
						// 4.
						pos += 2 + dataLen;
						break;
				}
			}
			return tag;
		}
		#endregion

		#region Implementation of IList<ITagMessage>

		public void Add(ITagMessage item)
		{
			mMessageList.Add(item);
		}

		public void Clear()
		{
			mMessageList.Clear();
		}

		public bool Contains(ITagMessage item)
		{
			return mMessageList.Contains(item);
		}

		public void CopyTo(ITagMessage[] array, int arrayIndex)
		{
			mMessageList.CopyTo(array, arrayIndex);
		}

		public int Count
		{
			get { return mMessageList.Count; }
		}

		public bool IsReadOnly
		{
			get { return false; }
		}

		public bool Remove(ITagMessage item)
		{
			return mMessageList.Remove(item);
		}

		public IEnumerator<ITagMessage> GetEnumerator()
		{
			return mMessageList.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return mMessageList.GetEnumerator();
		}

		public int IndexOf(ITagMessage item)
		{
			return mMessageList.IndexOf(item);
		}

		public void Insert(int index, ITagMessage item)
		{
			mMessageList.Insert(index, item);
		}

		public void RemoveAt(int index)
		{
			mMessageList.RemoveAt(index);
		}

		public ITagMessage this[int index]
		{
			get { return mMessageList[index]; }
			set { mMessageList[index] = value; }
		}

		#endregion
	}
}
