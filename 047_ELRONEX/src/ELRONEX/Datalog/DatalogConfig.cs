/*
 * Holds a data-log configuration made of an optional time, session number and serial number plus a
 * list of sensor records. It encodes this in the same tagged varint format, with the time and each
 * sensor record nested as length-delimited submessages. Mutators flag the object updated under one
 * static lock shared by all instances. SerializedSize caches the known-field length but recomputes
 * it whenever submessages are present. ParseDatalogConfig rebuilds an instance tag by tag, using
 * the nested types' builders to decode submessages and appending one list entry per sensor-record
 * tag.
 */
using System;
using System.Collections.Generic;
using System.IO;
using VarintEncodingBase;

namespace ELRONEX.Datalog
{	
	public class DatalogConfig : Message
	{
		private static readonly object
		DatalogConfigSyncLock = new object();
		private bool updated = false;
		public const int UTCTIME_FIELD_NUMBER = 1;
		/// <summary>
		/// Unlike the scalar fields, this has no default: the getter returns null when the time is
		/// unset.
		/// </summary>
		private UtcTimeUnix m_utcTime;
		public const int SESSIONID_FIELD_NUMBER = 2;
		private uint? m_sessionID;
		public const int SENSORINFO_FIELD_NUMBER = 3;
		/// <summary>
		/// The sensorInfo property hands out this same list without copying, so readers see later
		/// additions and removals.
		/// </summary>
		private readonly List<ELRONEX.Sensor.SensorInfo>
		m_sensorInfo = new List<ELRONEX.Sensor.SensorInfo>();
		public const int SERIALNUMBER_FIELD_NUMBER = 4;
		private uint? m_serialNumber;
		public bool HasSerialNumber { get { return m_serialNumber != null; } }
		public void ClearSerialNumber() { lock (DatalogConfigSyncLock) { m_serialNumber = null; updated = true; } }
		/// <summary>
		/// An unset serial number reads as 0; HasSerialNumber separates that from an explicit 0,
		/// which is written.
		/// </summary>
		public uint serialNumber { get { return m_serialNumber ?? 0; } set { if (m_serialNumber != value) { lock (DatalogConfigSyncLock) { m_serialNumber = value; updated = true; } } } }
		public bool HasUtcTime { get { return m_utcTime != null; } }
		public UtcTimeUnix utcTime { get { return m_utcTime; } set { if (m_utcTime != value) { lock (DatalogConfigSyncLock) { m_utcTime = value; updated = true; } } } }
		public bool HasSessionID { get { return m_sessionID != null; } }
		public void ClearSessionID() { lock (DatalogConfigSyncLock) { m_sessionID = null; updated = true; } }
		public uint sessionID { get { return m_sessionID ?? 0; } set { if (m_sessionID != value) { lock (DatalogConfigSyncLock) { m_sessionID = value; updated = true; } } } }
		public IEnumerable<ELRONEX.Sensor.SensorInfo> sensorInfo { get { return m_sensorInfo; } }
		public bool HasSensorInfo { get { return m_sensorInfo.Count > 0; } }
		public void AddSensorInfoItem(ELRONEX.Sensor.SensorInfo item) { lock (DatalogConfigSyncLock) { m_sensorInfo.Add(item); updated = true; } }
		/// <summary>
		/// Removes only the first equal entry, and does nothing, leaving updated as it was, when
		/// the item is not in the list.
		/// </summary>
		public void RemoveSensorInfoItem(ELRONEX.Sensor.SensorInfo item) { if (m_sensorInfo.Contains(item)) { lock (DatalogConfigSyncLock) { m_sensorInfo.Remove(item); updated = true; } } }
		/// <summary>
		/// Indices at or beyond the count throw IndexOutOfRangeException; the read takes no lock.
		/// </summary>
		public ELRONEX.Sensor.SensorInfo GetSensorInfoAtIndex(int index) { if (m_sensorInfo.Count > index) { return m_sensorInfo[index]; } throw new IndexOutOfRangeException(); }
		public void ClearSensorInfo() { lock (DatalogConfigSyncLock) { m_sensorInfo.Clear(); updated = true; } }
		#region Stream I/O

		public sealed class DatalogConfigBuilder : MessageBuilder<DatalogConfig>
		{
			protected override DatalogConfig Parse(CodedInputStream input)
			{
				return ParseDatalogConfig(input);
			}
		};

		public override void WriteTo(Stream output)
		{
			lock (DatalogConfigSyncLock)
			{
				int size = SerializedSize();
				CodedOutputStream codedOutput = CodedOutputStream.newInstance(output, size);
				Write(codedOutput);
				codedOutput.flush();
			}
		}

		public override void WriteDelimitedTo(Stream output, int address)
		{
			lock (DatalogConfigSyncLock)
			{
				int payloadSize = SerializedSize() + CodedOutputStream.computeUInt32SizeNoTag(address);
				int size = payloadSize + CodedOutputStream.computeInt32SizeNoTag(payloadSize);
				CodedOutputStream codedOutput = CodedOutputStream.newInstance(output, size);
				codedOutput.writeInt32NoTag(payloadSize);
				codedOutput.writeUInt32NoTag(address);
				Write(codedOutput);
				codedOutput.flush();
			}
		}

		public override byte[] GetBytes()
		{
			lock (DatalogConfigSyncLock)
			{
				byte[] rv;
				using (MemoryStream outputStream = new MemoryStream())
				{
					WriteTo(outputStream);
					outputStream.Seek(0, SeekOrigin.Begin);
					rv = new byte[outputStream.Length];
					outputStream.Read(rv, 0, (int)outputStream.Length);
				}
				return rv;
			}
		}

		public override byte[] GetBytesDelimited(int address)
		{
			lock (DatalogConfigSyncLock)
			{
				byte[] rv;
				using (MemoryStream outputStream = new MemoryStream())
				{
					WriteDelimitedTo(outputStream, address);
					outputStream.Seek(0, SeekOrigin.Begin);
					rv = new byte[outputStream.Length];
					outputStream.Read(rv, 0, (int)outputStream.Length);
				}
				return rv;
			}
		}

		/// <summary>
		/// Writes field 1, then 2, then one field-3 entry per sensor record, then 4, matching
		/// SerializedSize; an empty list writes nothing for field 3.
		/// </summary>
		protected override void Write(CodedOutputStream output)
		{
			lock (DatalogConfigSyncLock)
			{
				if (HasUtcTime)
				{
					output.writeMessage(1, utcTime);
				}
				if (HasSessionID)
				{
					output.writeUInt32(2, (int)sessionID);
				}
				foreach (var sensorInfo in m_sensorInfo)
				{
					output.writeMessage(3, sensorInfo);
				}
				if (HasSerialNumber)
				{
					output.writeUInt32(4, (int)serialNumber);
				}
				WriteUnknownFields(output);
			}
		}
		#endregion
		#region Serialization
		private int memoizedSerializedSize = -1;
		protected override int SerializedSize()
		{
			int unknownFieldsSerializedSize = UnknownFieldsSerializedSize;
			int size = memoizedSerializedSize;
			// The cached size would miss edits inside nested sensor and time messages, so it is
			// used only when neither is present.
			if (size != -1 && !updated && !HasUtcTime && !HasSensorInfo) return size + unknownFieldsSerializedSize;

			lock (DatalogConfigSyncLock)
			{
				size = 0;
				if (HasUtcTime)
				{
					size += CodedOutputStream.computeMessageSize(1, utcTime);
				}
				if (HasSessionID)
				{
					size += CodedOutputStream.computeUInt32Size(2, (int)sessionID);
				}
				// Each record adds its own tag, length prefix and body size, so an n-entry list
				// costs n separate field-3 entries.
				foreach (var sensorInfo in m_sensorInfo)
				{
					size += CodedOutputStream.computeMessageSize(3, sensorInfo);
				}
				if (HasSerialNumber)
				{
					size += CodedOutputStream.computeUInt32Size(4, (int)serialNumber);
				}
				memoizedSerializedSize = size;
				updated = false;
			}
			return size + unknownFieldsSerializedSize;
		}

		public static DatalogConfig ParseDatalogConfig(byte[] bytes)
		{
			return ParseDatalogConfig(CodedInputStream.newInstance(bytes));
		}
		public static DatalogConfig ParseDatalogConfig(byte[] bytes, int offset, int length)
		{
			return ParseDatalogConfig(CodedInputStream.newInstance(bytes, offset, length));
		}
		public static DatalogConfig ParseDatalogConfig(Stream stream)
		{
			return ParseDatalogConfig(CodedInputStream.newInstance(stream));
		}
		/// <summary>
		/// Tags 0xa and 0x1a are fields 1 and 3 as length-delimited submessages, and 0x10 and 0x20
		/// are fields 2 and 4 as varints. Anything else goes to ParseUnknownField.
		/// </summary>
		private static DatalogConfig ParseDatalogConfig(CodedInputStream input)
		{
			DatalogConfig rv = new DatalogConfig();
			for (int tag = input.readTag(); tag != 0; tag = input.readTag())
			{
				switch (tag)
				{
					case 0xa:
						{
							rv.utcTime = input.readMessage<UtcTimeUnix>(new UtcTimeUnix.UtcTimeUnixBuilder());
							break;
						}
					case 0x10:
						{
							rv.sessionID = (uint)input.readUInt32();
							break;
						}
					case 0x1a:
						{
							// A repeated 0x1a tag appends rather than replaces, so three records
							// on the wire give a three-entry list in wire order.
							rv.AddSensorInfoItem(input.readMessage<ELRONEX.Sensor.SensorInfo>(new ELRONEX.Sensor.SensorInfo.SensorInfoBuilder()));
							break;
						}
					case 0x20:
						{
							// A repeated serial-number tag overwrites the earlier value, as do
							// tags for the other scalar fields.
							rv.serialNumber = (uint)input.readUInt32();
							break;
						}
					default:
						{
							rv.ParseUnknownField(tag, input);
							break;
						}
				}
			}

			return rv;
		}
		#endregion
	}
}
