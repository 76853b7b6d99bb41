using System;
using System.Collections;
using System.Collections.Generic;
using Elronex.ErrorDetection;
using Tag.Domain.Exceptions;
using Tag.MultiIsoInterface;
using ELRONEX;

namespace Tag.Domain.TagMessages
{
	/// <summary>
	/// Message list stored as type, length, a 16-bit CRC (high byte first) and payload; an
	/// EndOfList entry is the type byte alone.
	/// </summary>
	public class Crc16SkipListTagContent : ITagContent
	{
		private readonly List<ITagMessage> mMessageList;
		private readonly int mTransponderMemorySize;
		private readonly Crc16Ccitt mCrc16;

		const int CRC_SIZE = 2; // 16-bits

		const int MESSAGE_TYPE_SIZE = 1; // 8-bits
		const int LENGTH_SIZE = 1; // 8-bits
		const int LENGTH_OFFSET = 1; // 1-byte after message type
		const int CRC_MSB_OFFSET = 2; // 2-bytes after message type on the RFID (should be MSB)
		const int CRC_LSB_OFFSET = 3; // 3-bytes after message type on the RFID (should be LSB)
		const int PAYLOAD_OFFSET = 4; // 4-bytes after message type on the RFID

		public Crc16SkipListTagContent(TagType tagType, int transponderMemorySize)
		{
			// CRC-CCITT seeded with 0xff; Parse uses the same seed, so changing one breaks reading
			// of the other.
			mCrc16 = new Crc16Ccitt(0xff);
			mMessageList = new List<ITagMessage>();
			TagType = tagType;
			mTransponderMemorySize = transponderMemorySize;
		}

		public TagType TagType { get; private set; }

		/// <summary>
		/// Gets the list of bytes that would represent the tag on a system tag. 
		/// </summary>
		/// <remarks>
		///     Ex. the system tag memory (in hex): 0x01 01 02 08 00 01 02 02 00 03 02 00......
		///     would be represented as 0x01 [0x01 0x02 0x08 0x00] 0x01 [0x02 0x02 0x2001] 0x02 [0x02000]
		/// </remarks>
		public List<byte> TagTypePayload
		{
			get
			{
				// Capacity is only a size hint; unlike SkipListTagContent, this payload is not
				// padded to the memory size.
				var bytes = new List<byte>(mTransponderMemorySize);
				foreach (var message in this)
				{
					bytes.Add((byte)message.MessageType);
					if (message.MessageType != MessageType.EndOfList)
					{
						var payload = message.Bytes;
						// The length byte counts the 2 CRC bytes plus the payload, e.g. 3 payload
						// bytes give 5. It is cast to a byte, so a payload over 253 bytes wraps.
						bytes.Add((byte) (payload.Count + 2));

						var crc = mCrc16.ComputeChecksum(payload.ToArray());
						bytes.Add((byte) ((crc >> 8) & 0xff));
						bytes.Add((byte) (crc & 0xff));
						bytes.AddRange(payload);
					}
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
			// Empty memory is refused rather than read as an empty list.
			if (payload.Count == 0)
			{
				throw new TagContentsException(TagType.Unspecified, "No payload provided to parse!");
			}

			var crcChecker = new Crc16Ccitt(0xff);
			int pos = 0;
			// The content takes its memory size from the read length so rewriting it gets the same
			// capacity.
			var tag = new Crc16SkipListTagContent(tagType, payload.Count);
			while (pos < payload.Count)
			{
				var msgType = (MessageType)payload[pos];
				switch (msgType)
				{
					case ELRONEX.MessageType.EndOfList:
						pos++;
						break;
					default:
						// Subtracts the CRC bytes, e.g. a length byte of 5 leaves 3 payload bytes.
						// A length under 2 or past the end makes GetRange throw ArgumentException,
						// not TagContentsException.
						var dataLen = payload[pos + LENGTH_OFFSET] - CRC_SIZE; // remove CRC_SIZE from message size
						var crc = (ushort) (payload[pos + 2] << 8);
						crc += payload[pos + 3]; // crc should be two bytes [2-bytes offset][1-byte offset]

						var bytes = payload.GetRange(pos + PAYLOAD_OFFSET, dataLen);
						var newCrc = crcChecker.ComputeChecksum(bytes.ToArray());
						ITagMessage msg;
						try
						{
							// Parser faults are wrapped so callers see a single exception type for
							// bad tag data.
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
						else if (crc != newCrc)
						{
							throw new TagContentsException(tagType, "Invalid crc for message");
						}
						tag.Add(msg);

						// Skips type, length, CRC and payload; for 3 payload bytes that is 1 + 1 +
						// 2 + 3 = 7.
						pos += (dataLen + CRC_SIZE) + MESSAGE_TYPE_SIZE + LENGTH_SIZE;
						break;
				}
			}
			return tag;
		}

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
