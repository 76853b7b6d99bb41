/*
 * Holds a message with an optional serial number, an optional nested time message, an optional
 * session id and a list of nested sensor messages, and converts it to and from protobuf-style
 * varint bytes. Setters and list mutators take a lock shared by all instances of the class and
 * raise a dirty flag, which SerializedSize reads to decide whether its cached payload size can be
 * reused. WriteTo and WriteDelimitedTo ask SerializedSize for the byte count, size an output
 * stream with it, then call Write to emit the fields. GetBytes and GetBytesDelimited run those
 * writers against a memory stream. ParseDatalogConfig goes the other way, reading tags until the
 * input yields 0 and routing each one to a setter.
 */
using System.Collections.Generic;

namespace ELRONEX.Datalog {

public class DatalogConfig : VarintEncodingBase.Message {
    #region Constructors
    public DatalogConfig() {}
    #endregion

    #region Sync Lock
    /// <summary>
    /// Static, so one lock serves every DatalogConfig instance. Methods nest inside it (GetBytes,
    /// then WriteTo, then SerializedSize and Write), which works because a C# lock is reentrant on
    /// the same thread.
    /// </summary>
    private static readonly object DatalogConfigSyncLock =
    new object();
    #endregion

    #region Builder
    /// <summary>
    /// Lets CodedInputStream.readMessage build a DatalogConfig when one is embedded in another
    /// message, the same way ParseDatalogConfig uses UtcTimeUnixBuilder for field 1.
    /// </summary>
    public sealed class DatalogConfigBuilder : VarintEncodingBase.MessageBuilder<DatalogConfig> {
        protected override DatalogConfig Parse(VarintEncodingBase.CodedInputStream input) {
            return ParseDatalogConfig(input);
        }
    }
    #endregion

    #region Constants
    /// <summary>
    /// These field numbers must match Write, SerializedSize and the tag cases in
    /// ParseDatalogConfig. Each tag there is the field number × 8 plus the wire type, so serial
    /// number 4 arrives as 32 and sensor info 3 as 26.
    /// </summary>
    public const int SERIALNUMBER_FIELD_NUMBER = 4;
    public const int UTCTIME_FIELD_NUMBER = 1;
    public const int SESSIONID_FIELD_NUMBER = 2;
    public const int SENSORINFO_FIELD_NUMBER = 3;
    #endregion

    /// <summary>
    /// Every mutation below sets this flag, and SerializedSize clears it after recomputing. A
    /// mutator that skipped it would let a stale memoized size be used.
    /// </summary>
    private bool updated = false;
    #region Properties
    private uint? m_serialNumber = null;
    public bool HasSerialNumber {
        get {
            return m_serialNumber != null;
        }
    } public void ClearSerialNumber() {
        lock (DatalogConfigSyncLock) {
            m_serialNumber = null;
            updated = true;
        }
    }
	/// <summary>
	/// Unset reads as 0, so use HasSerialNumber to tell unset from a real 0. Assigning the current
	/// value leaves updated untouched, but any assignment to an unset field, 0 included, marks it
	/// present.
	/// </summary>
	public uint serialNumber {
	    get { return m_serialNumber ?? 0; }
	    set {
            if (m_serialNumber != value || m_serialNumber == null) {
	        lock (DatalogConfigSyncLock) {
                m_serialNumber = value;
                updated = true;
            }}
        }
	}
    private ELRONEX.Datalog.UtcTimeUnix m_utcTime = null;
    public bool HasUtcTime {
        get {
            return m_utcTime != null;
        }
    }
	/// <summary>
	/// Compared by reference, so re-assigning the same instance does not set updated, and neither
	/// do edits made inside it. Assigning null unsets field 1.
	/// </summary>
	public ELRONEX.Datalog.UtcTimeUnix utcTime {
	    get { return m_utcTime; }
	    set {
            if (m_utcTime != value) {
	        lock (DatalogConfigSyncLock) {
                m_utcTime = value;
                updated = true;
            }}
        }
	}
    private uint? m_sessionID = null;
    public bool HasSessionID {
        get {
            return m_sessionID != null;
        }
    } public void ClearSessionID() {
        lock (DatalogConfigSyncLock) {
            m_sessionID = null;
            updated = true;
        }
    }
	/// <summary>
	/// Follows the same rules as serialNumber: it reads 0 when unset, and setting the current value
	/// does not mark the message dirty.
	/// </summary>
	public uint sessionID {
	    get { return m_sessionID ?? 0; }
	    set {
            if (m_sessionID != value || m_sessionID == null) {
	        lock (DatalogConfigSyncLock) {
                m_sessionID = value;
                updated = true;
            }}
        }
	}
    private readonly List<ELRONEX.Sensor.SensorInfo> m_sensorInfo = new List<ELRONEX.Sensor.SensorInfo>();
    /// <summary>
    /// Returns the backing list itself, typed as IEnumerable, so readers see later changes. Those
    /// changes should go through the Add, Remove and Clear methods so that updated stays in step.
    /// </summary>
    public IEnumerable<ELRONEX.Sensor.SensorInfo> sensorInfo {
        get { return m_sensorInfo; }
    }
    public bool HasSensorInfo {
        get { return m_sensorInfo.Count > 0; }
    }
    /// <summary>
    /// The item is not checked, so duplicates are kept. Each entry becomes one field-3 message in
    /// Write, in insertion order.
    /// </summary>
    public void AddSensorInfoItem(ELRONEX.Sensor.SensorInfo item) {
        lock (DatalogConfigSyncLock) {
            m_sensorInfo.Add(item);
            updated = true;
        }
    }
    /// <summary>
    /// Contains and Remove use the item's Equals. With duplicates, each call removes only the first
    /// match, and an absent item leaves updated unchanged.
    /// </summary>
    public void RemoveSensorInfoItem(ELRONEX.Sensor.SensorInfo item) {
        if (m_sensorInfo.Contains(item)) {
            lock (DatalogConfigSyncLock) {
                m_sensorInfo.Remove(item);
                updated = true;
            }
        }
    }
    /// <summary>
    /// An index at or above Count throws IndexOutOfRangeException here. A negative index passes
    /// this check and reaches the List indexer, which throws ArgumentOutOfRangeException instead.
    /// </summary>
    public ELRONEX.Sensor.SensorInfo GetSensorInfoAtIndex(int index) {
        if (m_sensorInfo.Count > index) {
            return m_sensorInfo[index];
        } else {
            throw new System.IndexOutOfRangeException();
        }
    }
    public void ClearSensorInfo() {
        lock (DatalogConfigSyncLock) {
            m_sensorInfo.Clear();
            updated = true;
        }
    }
    #endregion

    #region Methods Write Serialized Bytes
    /// <summary>
    /// Used internally to serialize and write the protobuf object
    /// </summary>
    public override void WriteTo(System.IO.Stream output) {
        // Holding the lock across sizing and writing keeps the size given to newInstance equal to
        // the bytes Write then produces.
        lock (DatalogConfigSyncLock) {
            int size = SerializedSize();
            VarintEncodingBase.CodedOutputStream output_ = VarintEncodingBase.CodedOutputStream.newInstance(output, size);
            Write(output_);
            output_.flush();
        }
    }
    /// <summary>
	/// Used internally to serialize and write the protobuf object preceeded by a header
    /// </summary>
    public override void WriteDelimitedTo(System.IO.Stream output, int address) {
        lock (DatalogConfigSyncLock) {
            // The frame is a varint length, then the address varint, then the payload, and the
            // length counts the address and payload but not itself. Example: a 5-byte payload with
            // address 1 gives preSize 5 + 1 = 6, its own varint adds 1 byte, and size is 7.
            int preSize = SerializedSize() + VarintEncodingBase.CodedOutputStream.computeUInt32SizeNoTag(address);
            int size = preSize;
            size += VarintEncodingBase.CodedOutputStream.computeInt32SizeNoTag(preSize);
            VarintEncodingBase.CodedOutputStream output_ = VarintEncodingBase.CodedOutputStream.newInstance(output, size);
            output_.writeInt32NoTag(preSize);
            output_.writeUInt32NoTag(address);
            Write(output_);
            output_.flush();
        }
    }
    /// <summary>
    /// Used internally to serialize and write the protobuf object into a byte array
    /// </summary>
    public override byte[] GetBytes() {
        lock (DatalogConfigSyncLock) {
            byte[] data;
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream()) {
                WriteTo(ms);
                // The rewind is needed because WriteTo leaves the position at the end, and reading
                // from there would copy nothing.
                ms.Seek(0, System.IO.SeekOrigin.Begin);
                data = new byte[ms.Length];
                ms.Read(data, 0, (int)ms.Length);
            }
            return data;
        }
    }
    /// <summary>
    /// Used internally to serialize and write the protobuf object preceeded by
    /// a header into a byte array
    /// </summary>
    public override byte[] GetBytesDelimited(int address) {
        lock (DatalogConfigSyncLock) {
            byte[] data;
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream()) {
                WriteDelimitedTo(ms, address);
                ms.Seek(0, System.IO.SeekOrigin.Begin);
                data = new byte[ms.Length];
                ms.Read(data, 0, (int)ms.Length);
            }
            return data;
        }
    }

	/// <summary>
	/// Used internally to write the payload protobuf object
	/// </summary>
	protected override void Write( VarintEncodingBase.CodedOutputStream output ) {
        lock (DatalogConfigSyncLock) {
            // Fields go out in the order 1, 2, 3, 4, each optional one only when its Has check
            // passes, so an unset field costs no bytes. SerializedSize tests the same conditions,
            // and the two must stay in step.
            if (this.HasUtcTime) {
                output.writeMessage(1, (VarintEncodingBase.Message)this.utcTime);
            }
            if (this.HasSessionID) {
                output.writeUInt32(2, (int)this.sessionID);
            }
            foreach (ELRONEX.Sensor.SensorInfo element in this.m_sensorInfo) {
                output.writeMessage(3, (VarintEncodingBase.Message)element);
            }
            if (this.HasSerialNumber) {
                output.writeUInt32(4, (int)this.serialNumber);
            }
            WriteUnknownFields(output);
        }
	}
    private int memoizedSerializedSize = -1;
    /// <summary>
    /// Used internally to sum the size of the payload protobuf object
    /// </summary>
    protected override int SerializedSize() {
        // Unknown-field bytes are read fresh on every call and are never part of the memo.
        int unknownSerializedSize = UnknownFieldsSerializedSize;
        int serializedSize = memoizedSerializedSize;
        // The memo does not see changes made inside nested utcTime or SensorInfo objects, so it is
        // used only when neither is present.
        if ((serializedSize != -1) && !updated && !this.HasUtcTime && !this.HasSensorInfo) {
            return serializedSize + unknownSerializedSize;
        }

        lock (DatalogConfigSyncLock) {
            serializedSize = 0;
            if (this.HasUtcTime) {
                serializedSize += VarintEncodingBase.CodedOutputStream.computeMessageSize(1, (VarintEncodingBase.Message)this.utcTime);
            }
            if (this.HasSessionID) {
                serializedSize += VarintEncodingBase.CodedOutputStream.computeUInt32Size(2, (int)this.sessionID);
            }
            foreach (ELRONEX.Sensor.SensorInfo element in this.m_sensorInfo) {
                serializedSize += VarintEncodingBase.CodedOutputStream.computeMessageSize(3, (VarintEncodingBase.Message)element);
            }
            if (this.HasSerialNumber) {
                serializedSize += VarintEncodingBase.CodedOutputStream.computeUInt32Size(4, (int)this.serialNumber);
            }
            // Stores the size without unknown fields. Clearing updated lets the next call reuse it
            // when no nested message is present.
            memoizedSerializedSize = serializedSize;
            updated = false;
        }
        return serializedSize + unknownSerializedSize;
    }
    #endregion

    #region Methods Factory Reading Serialized Bytes
    public static DatalogConfig ParseDatalogConfig(byte[] bytes) {
        VarintEncodingBase.CodedInputStream input = VarintEncodingBase.CodedInputStream.newInstance(bytes);
        return ParseDatalogConfig(input);
    }
    public static DatalogConfig ParseDatalogConfig(byte[] bytes, int offset, int length) {
        VarintEncodingBase.CodedInputStream input = VarintEncodingBase.CodedInputStream.newInstance(bytes, offset, length);
        return ParseDatalogConfig(input);
    }
    public static DatalogConfig ParseDatalogConfig(System.IO.Stream stream) {
        VarintEncodingBase.CodedInputStream input = VarintEncodingBase.CodedInputStream.newInstance(stream);
        return ParseDatalogConfig(input);
    }
    
    private static DatalogConfig ParseDatalogConfig(VarintEncodingBase.CodedInputStream input) {
        DatalogConfig ret = new DatalogConfig();
        int _tag;
        // The loop stops when readTag returns 0.
        while ((_tag = input.readTag()) != 0) {
            int tag = _tag;
            switch(tag) {
                // Tag 10 is field 1 with wire type 2 (length-delimited). If field 1 appears again,
                // it replaces the earlier utcTime.
                case 10: {
                    ret.utcTime = input.readMessage<ELRONEX.Datalog.UtcTimeUnix>(new ELRONEX.Datalog.UtcTimeUnix.UtcTimeUnixBuilder());
                    break;
                }
                // Tag 16 is field 2 as a varint, and a later occurrence overwrites the earlier
                // one.
                case 16: {
                    ret.sessionID = (uint)input.readUInt32();
                    break;
                }
                // Tag 26 is field 3, length-delimited. Each occurrence is appended, so the list is
                // built in stream order.
                case 26: {
                    ret.AddSensorInfoItem(input.readMessage<ELRONEX.Sensor.SensorInfo>(new ELRONEX.Sensor.SensorInfo.SensorInfoBuilder()));
                    break;
                }
                // Tag 32 is field 4 as a varint. Even a decoded 0 marks serialNumber present.
                case 32: {
                    ret.serialNumber = (uint)input.readUInt32();
                    break;
                }
                // Any other tag, including a known field number arriving with a different wire
                // type, is handed with the input to the base ParseUnknownField.
                default: {
                    ret.ParseUnknownField(_tag, input);
                    break;
                }
            }
        }
        return ret;
    }
    #endregion
}

}
