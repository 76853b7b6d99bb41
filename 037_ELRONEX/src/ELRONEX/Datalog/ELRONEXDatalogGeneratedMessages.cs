/*
 * Encodes and decodes two datalog messages in a varint, tag-based wire format. One is a response
 * carrying a block number and block bytes. The other is a periodic record with an optional time,
 * an optional session ID and a list of sensor readings. Each class changes fields through setters
 * that take a lock shared by every instance of that class and set an updated flag, which makes
 * SerializedSize recompute its cached byte count. WriteTo and WriteDelimitedTo size the message,
 * then call Write to emit fields in field-number order. Static parse methods read tags until a
 * zero tag and fill a new instance through the same setters.
 */
namespace ELRONEX.Datalog
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.IO;
	using VarintEncodingBase;

	public class DatalogDataResponse : Message
	{
		/// <summary>
		/// Set by every field change and cleared when SerializedSize recomputes; while false, a
		/// computed memoizedSerializedSize is reused as is.
		/// </summary>
		private bool updated = false;
		public const int BLOCKNUMBER_FIELD_NUMBER = 2;
		private uint? m_blockNumber = null;
		public bool HasBlockNumber { get { return m_blockNumber != null; } }
		public uint blockNumber
		{
			// Unset reads as 0, but Write emits the field anyway, so unset and zero serialise
			// identically and both parse back with HasBlockNumber true.
			get { return m_blockNumber ?? 0; }
			set
			{
				if (m_blockNumber != value)
				{
					lock (DatalogDataResponseSyncLock)
					{
						m_blockNumber = value;
						updated = true;
					}
				}
			}
		}

		public const int BLOCKDATA_FIELD_NUMBER = 3;
		private byte[] m_blockData = null;
		public bool HasBlockData { get { return m_blockData != null; } }
		public byte[] blockData
		{
			// Returns a new empty array when unset, so Write always has a value to emit; writing
			// into that array changes nothing stored.
			get { return m_blockData ?? new byte[0]; }
			set
			{
				// Arrays compare by reference here, so assigning a different array with identical
				// contents still marks the message updated.
				if (m_blockData != value)
				{
					lock (DatalogDataResponseSyncLock)
					{
						m_blockData = value;
						updated = true;
					}
				}
			}
		}

		public override void WriteTo(Stream output)
		{
			lock (DatalogDataResponseSyncLock)
			{
				// The lock is re-entrant for the calling thread, so the nested locks in
				// SerializedSize and Write do not block, and no setter can run between sizing and
				// writing.
				int messageSize = this.SerializedSize();
				var outputStream = CodedOutputStream.newInstance(output, messageSize);
				Write(outputStream);
				outputStream.flush();
			}
		}
		public override void WriteDelimitedTo(Stream output, int address)
		{
			lock (DatalogDataResponseSyncLock)
			{
				// The length prefix covers the address varint plus the body. For a 5-byte body and
				// address 1: messageSize is 1 + 5 = 6, the prefix adds 1 byte, totalSize is 7, and
				// the output is 6, 1, then the body.
				int messageSize = this.SerializedSize() + CodedOutputStream.computeUInt32SizeNoTag(address);
				int totalSize = messageSize;
				totalSize += CodedOutputStream.computeInt32SizeNoTag(messageSize);
	
				var outputStream = CodedOutputStream.newInstance(output, totalSize);
				outputStream.writeInt32NoTag(messageSize);
				outputStream.writeUInt32NoTag(address);
				Write(outputStream);
				outputStream.flush();
			}
		}
		public override byte[] GetBytes()
		{
			lock (DatalogDataResponseSyncLock)
			{
				byte[] buffer;
				using (var tmpStream = new MemoryStream())
				{
					// WriteTo flushes into the MemoryStream, which is rewound so its whole content
					// can be copied into an array of exactly its length.
					WriteTo(tmpStream);
					tmpStream.Seek(0, SeekOrigin.Begin);
					buffer = new byte[tmpStream.Length];
					tmpStream.Read(buffer, 0, (int)tmpStream.Length);
				}
				return buffer;
			}
		}
		public override byte[] GetBytesDelimited(int address)
		{
			lock (DatalogDataResponseSyncLock)
			{
				byte[] buffer;
				using (var tmpStream = new MemoryStream())
				{
					// Same capture as GetBytes, but with the length-and-address framing of
					// WriteDelimitedTo.
					WriteDelimitedTo(tmpStream, address);
					tmpStream.Seek(0, SeekOrigin.Begin);
					buffer = new byte[tmpStream.Length];
					tmpStream.Read(buffer, 0, (int)tmpStream.Length);
				}
				return buffer;
			}
		}
		protected override void Write(CodedOutputStream output)
		{
			lock (DatalogDataResponseSyncLock)
			{
				// Neither field has a Has check, so defaults 0 and an empty array reach the wire;
				// the uint is cast to int for the coded-stream call.
				output.writeUInt32(DatalogDataResponse.BLOCKNUMBER_FIELD_NUMBER, (int)blockNumber);
				output.writeBytes(DatalogDataResponse.BLOCKDATA_FIELD_NUMBER, blockData);
				// Fields kept by ParseUnknownField are re-emitted after the known ones.
				WriteUnknownFields(output);
			}
		}
		/// <summary>
		/// Static, so a single lock serialises access across every DatalogDataResponse instance,
		/// not just one message.
		/// </summary>
		private static readonly object DatalogDataResponseSyncLock = new object();
		/// <summary>
		/// -1 means not yet computed; the cached value covers only known fields, and unknown-field
		/// size is added on every call.
		/// </summary>
		private int memoizedSerializedSize = -1;
		protected override int SerializedSize()
		{
			int unknownSize = this.UnknownFieldsSerializedSize;
			int size = memoizedSerializedSize;
			// This fast path reads the cache without taking the lock.
			if (size != -1 && !updated)
			{
				return size + unknownSize;
			}
			lock (DatalogDataResponseSyncLock)
			{
				size = 0;
				size += CodedOutputStream.computeUInt32Size(DatalogDataResponse.BLOCKNUMBER_FIELD_NUMBER, (int)blockNumber);
				size += CodedOutputStream.computeBytesSize(DatalogDataResponse.BLOCKDATA_FIELD_NUMBER, blockData);
				memoizedSerializedSize = size;
				updated = false;
			}
			return size + unknownSize;
		}
		public static DatalogDataResponse ParseDatalogDataResponse(byte[] bytes)
		{
			var input = CodedInputStream.newInstance(bytes);
			return ParseDatalogDataResponse(input);
		}
		public static DatalogDataResponse ParseDatalogDataResponse(byte[] bytes, int offset, int length)
		{
			var input = CodedInputStream.newInstance(bytes, offset, length);
			return ParseDatalogDataResponse(input);
		}
		public static DatalogDataResponse ParseDatalogDataResponse(Stream stream)
		{
			var input = CodedInputStream.newInstance(stream);
			return ParseDatalogDataResponse(input);
		}
		private static DatalogDataResponse ParseDatalogDataResponse(CodedInputStream input)
		{
			var result = new DatalogDataResponse();
			// readTag yields 0 at end of input, ending the loop. A tag is the field number shifted
			// left by three plus the wire type: 0x10 is field 2 as a varint, and 0x1a is field 3
			// as length-delimited.
			for (int tag = input.readTag(); tag != 0; tag = input.readTag())
			{
				switch (tag)
				{
				case 0x10:
					// Going through the setter marks the field present and updated, even when the
					// value read is 0.
					result.blockNumber = (uint)input.readUInt32();
					break;
				case 0x1a:
					result.blockData = input.readBytes();
					break;
				default:
					// Unrecognised tags are stored on the message so Write can emit them again.
					result.ParseUnknownField(tag, input);
					break;
				}
			}
			return result;
		}

		/// <summary>
		/// Exposes the parser as a MessageBuilder so this message can be read as a nested field,
		/// the way UtcTimeUnixBuilder is used below.
		/// </summary>
		public sealed class DatalogDataResponseBuilder : MessageBuilder<DatalogDataResponse>
		{
			protected override DatalogDataResponse Parse(CodedInputStream input)
			{
				return DatalogDataResponse.ParseDatalogDataResponse(input);
			}
		}
	}

	public class DatalogPeriodic : Message
	{
		private bool updated = false;
		public const int UTCTIME_FIELD_NUMBER = 1;
		private UtcTimeUnix m_utcTime = null;
		public bool HasUtcTime { get { return m_utcTime != null; } }
		public UtcTimeUnix utcTime
		{
			// No default object: returns null when unset, so callers check HasUtcTime first.
			get { return m_utcTime; }
			set
			{
				if (m_utcTime != value)
				{
					lock (DatalogPeriodicSyncLock)
					{
						m_utcTime = value;
						updated = true;
					}
				}
			}
		}

		public const int SESSIONID_FIELD_NUMBER = 2;
		private uint? m_sessionID = null;
		public bool HasSessionID { get { return m_sessionID != null; } }
		/// <summary>
		/// Returns the session ID to absent, so Write omits field 2 and sessionID reads 0 again.
		/// </summary>
		public void ClearSessionID()
		{
			lock (DatalogPeriodicSyncLock)
			{
				m_sessionID = null;
				updated = true;
			}
		}
		public uint sessionID
		{
			get { return m_sessionID ?? 0; }
			set
			{
				if (m_sessionID != value)
				{
					lock (DatalogPeriodicSyncLock)
					{
						m_sessionID = value;
						updated = true;
					}
				}
			}
		}

		public const int SENSORVALUES_FIELD_NUMBER = 3;
		private readonly List<int> m_sensorValues = new List<int>();
		public IEnumerable<int> sensorValues { get { return m_sensorValues; } }
		public bool HasSensorValues { get { return m_sensorValues.Any(); } }
		public void AddSensorValuesItem(int item)
		{
			lock (DatalogPeriodicSyncLock)
			{
				m_sensorValues.Add(item);
				updated = true;
			}
		}
		/// <summary>
		/// List.Remove drops only the first match, so [4, 4] becomes [4] after one call; an absent
		/// value leaves the updated flag untouched.
		/// </summary>
		public void RemoveSensorValuesItem(int item)
		{
			if (m_sensorValues.Contains(item))
			{
				lock (DatalogPeriodicSyncLock)
				{
					m_sensorValues.Remove(item);
					updated = true;
				}
			}
		}
		public int GetSensorValuesAtIndex(int index)
		{
			// An index at or past Count raises IndexOutOfRangeException.
			if (m_sensorValues.Count > index)
			{
				return m_sensorValues[index];
			}
			throw new IndexOutOfRangeException();
		}
		public void ClearSensorValues()
		{
			lock (DatalogPeriodicSyncLock)
			{
				m_sensorValues.Clear();
				updated = true;
			}
		}

		public override void WriteTo(Stream output)
		{
			lock (DatalogPeriodicSyncLock)
			{
				int messageSize = this.SerializedSize();
				var outputStream = CodedOutputStream.newInstance(output, messageSize);
				Write(outputStream);
				outputStream.flush();
			}
		}
		public override void WriteDelimitedTo(Stream output, int address)
		{
			lock (DatalogPeriodicSyncLock)
			{
				int messageSize = this.SerializedSize() + CodedOutputStream.computeUInt32SizeNoTag(address);
				int totalSize = messageSize;
				totalSize += CodedOutputStream.computeInt32SizeNoTag(messageSize);
	
				var outputStream = CodedOutputStream.newInstance(output, totalSize);
				outputStream.writeInt32NoTag(messageSize);
				outputStream.writeUInt32NoTag(address);
				Write(outputStream);
				outputStream.flush();
			}
		}
		public override byte[] GetBytes()
		{
			lock (DatalogPeriodicSyncLock)
			{
				byte[] buffer;
				using (var tmpStream = new MemoryStream())
				{
					WriteTo(tmpStream);
					tmpStream.Seek(0, SeekOrigin.Begin);
					buffer = new byte[tmpStream.Length];
					tmpStream.Read(buffer, 0, (int)tmpStream.Length);
				}
				return buffer;
			}
		}
		public override byte[] GetBytesDelimited(int address)
		{
			lock (DatalogPeriodicSyncLock)
			{
				byte[] buffer;
				using (var tmpStream = new MemoryStream())
				{
					WriteDelimitedTo(tmpStream, address);
					tmpStream.Seek(0, SeekOrigin.Begin);
					buffer = new byte[tmpStream.Length];
					tmpStream.Read(buffer, 0, (int)tmpStream.Length);
				}
				return buffer;
			}
		}
		protected override void Write(CodedOutputStream output)
		{
			lock (DatalogPeriodicSyncLock)
			{
				// Unlike DatalogDataResponse, fields 1 and 2 are written only when set.
				if (HasUtcTime)
				{
					output.writeMessage(DatalogPeriodic.UTCTIME_FIELD_NUMBER, utcTime);
				}
				if (HasSessionID)
				{
					output.writeUInt32(DatalogPeriodic.SESSIONID_FIELD_NUMBER, (int)sessionID);
				}
				// Each reading gets its own 0x18 tag (unpacked form); the packed form is only
				// accepted when parsing.
				foreach (int element in m_sensorValues)
				{
					output.writeInt32(DatalogPeriodic.SENSORVALUES_FIELD_NUMBER, element);
				}
				WriteUnknownFields(output);
			}
		}
		private static readonly object DatalogPeriodicSyncLock = new object();
		private int memoizedSerializedSize = -1;
		protected override int SerializedSize()
		{
			int unknownSize = this.UnknownFieldsSerializedSize;
			int size = memoizedSerializedSize;
			if (size != -1 && !updated)
			{
				return size + unknownSize;
			}
			lock (DatalogPeriodicSyncLock)
			{
				size = 0;
				if (HasUtcTime)
				{
					size += CodedOutputStream.computeMessageSize(DatalogPeriodic.UTCTIME_FIELD_NUMBER, utcTime);
				}
				if (HasSessionID)
				{
					size += CodedOutputStream.computeUInt32Size(DatalogPeriodic.SESSIONID_FIELD_NUMBER, (int)sessionID);
				}
				int sensorValuesSize = 0;
				foreach (int element in m_sensorValues)
				{
					sensorValuesSize += CodedOutputStream.computeInt32SizeNoTag(element);
				}
				size += sensorValuesSize;
				// Each element's tag, field 3 as a varint (0x18), fits in one byte, so Count adds
				// one byte per element. Example: values 5 and 300 take 1 and 2 bytes, plus 2 tag
				// bytes, for 5 in total.
				size += m_sensorValues.Count;
				memoizedSerializedSize = size;
				updated = false;
			}
			return size + unknownSize;
		}
		public static DatalogPeriodic ParseDatalogPeriodic(byte[] bytes)
		{
			var input = CodedInputStream.newInstance(bytes);
			return ParseDatalogPeriodic(input);
		}
		public static DatalogPeriodic ParseDatalogPeriodic(byte[] bytes, int offset, int length)
		{
			var input = CodedInputStream.newInstance(bytes, offset, length);
			return ParseDatalogPeriodic(input);
		}
		public static DatalogPeriodic ParseDatalogPeriodic(Stream stream)
		{
			var input = CodedInputStream.newInstance(stream);
			return ParseDatalogPeriodic(input);
		}
		private static DatalogPeriodic ParseDatalogPeriodic(CodedInputStream input)
		{
			var result = new DatalogPeriodic();
			for (int tag = input.readTag(); tag != 0; tag = input.readTag())
			{
				switch (tag)
				{
				// Tag 10 is field 1 as length-delimited; the nested bytes are parsed by the
				// UtcTimeUnix builder.
				case 10:
					result.utcTime = input.readMessage<UtcTimeUnix>(new UtcTimeUnix.UtcTimeUnixBuilder());
					break;
				case 0x10:
					result.sessionID = (uint)input.readUInt32();
					break;
				// 0x18 carries one unpacked reading; 0x1a is the packed form, a byte length
				// followed by back-to-back varints.
				case 0x18:
					result.AddSensorValuesItem(input.readInt32());
					break;
				case 0x1a:
					{
						int limit = input.readRawVarint32();
						// pushLimit bounds reads to the packed block so the loop stops at its end,
						// and popLimit restores the outer bound. Both forms append to the same
						// list in arrival order.
						int oldLimit = input.pushLimit(limit);
						while (input.getBytesUntilLimit() > 0)
						{
							result.AddSensorValuesItem(input.readInt32());
						}
						input.popLimit(oldLimit);
					}
					break;
				default:
					result.ParseUnknownField(tag, input);
					break;
				}
			}
			return result;
		}

		/// <summary>
		/// Lets DatalogPeriodic be read as a nested message through the MessageBuilder interface.
		/// </summary>
		public sealed class DatalogPeriodicBuilder : MessageBuilder<DatalogPeriodic>
		{
			protected override DatalogPeriodic Parse(CodedInputStream input)
			{
				return DatalogPeriodic.ParseDatalogPeriodic(input);
			}
		}
	}

}
