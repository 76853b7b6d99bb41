/*
 * Defines a request and a response message in protobuf-style varint form. The request carries one
 * unsigned cell address, and the response carries a cell address plus a raw byte payload. Both
 * classes follow one pattern: setters lock a static per-class object and set a dirty flag,
 * SerializedSize caches the payload size until that flag is set, and the public writers size an
 * output stream from SerializedSize before Write emits the fields. Neither Write consults the Has
 * properties, so an unset address is written as 0 and unset data as an empty bytes field. The
 * static Parse methods read tags until 0 and dispatch on each tag's value.
 */
namespace ELRONEX.Scba.G1 {

public class LoggedDataRequest : VarintEncodingBase.Message {
    #region Constructors
    public LoggedDataRequest() {}
    #endregion

    #region Sync Lock
    /// <summary>
    /// Static, so one lock covers all LoggedDataRequest instances. The public writers take it and
    /// then call SerializedSize and Write, which take it again; this relies on C# locks being
    /// reentrant on the same thread.
    /// </summary>
    private static readonly object LoggedDataRequestSyncLock =
    new object();
    #endregion

    #region Builder
    /// <summary>
    /// Lets CodedInputStream.readMessage produce a LoggedDataRequest when one is embedded in
    /// another message.
    /// </summary>
    public sealed class LoggedDataRequestBuilder : VarintEncodingBase.MessageBuilder<LoggedDataRequest> {
        protected override LoggedDataRequest Parse(VarintEncodingBase.CodedInputStream input) {
            return ParseLoggedDataRequest(input);
        }
    }
    #endregion

    #region Constants
    /// <summary>
    /// Field 1 encoded as a varint gives tag 1 × 8 + 0 = 8, which is the case
    /// ParseLoggedDataRequest matches.
    /// </summary>
    public const int CELLADDRESS_FIELD_NUMBER = 1;
    #endregion

    /// <summary>
    /// The cellAddress setter sets this flag, and SerializedSize clears it after recomputing. While
    /// it is clear and the memo is not -1, the cached size is returned.
    /// </summary>
    private bool updated = false;
    #region Properties
    private uint? m_cellAddress = null;
    public bool HasCellAddress {
        get {
            return m_cellAddress != null;
        }
    }
	/// <summary>
	/// Unset reads as 0. The setter marks the message dirty only when the value changes or the
	/// field was unset, so assigning the same address twice leads to only one recomputation.
	/// </summary>
	public uint cellAddress {
	    get { return m_cellAddress ?? 0; }
	    set {
            if (m_cellAddress != value || m_cellAddress == null) {
	        lock (LoggedDataRequestSyncLock) {
                m_cellAddress = value;
                updated = true;
            }}
        }
	}
    #endregion

    #region Methods Write Serialized Bytes
    /// <summary>
    /// Used internally to serialize and write the protobuf object
    /// </summary>
    public override void WriteTo(System.IO.Stream output) {
        lock (LoggedDataRequestSyncLock) {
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
        lock (LoggedDataRequestSyncLock) {
            // The length prefix covers the address varint and the payload but not itself. Example:
            // cellAddress 300 costs a 1-byte tag plus a 2-byte varint, so the payload is 3 bytes.
            // With address 5 (1 byte), preSize is 4, its own varint is 1 byte, and size is 5.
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
        lock (LoggedDataRequestSyncLock) {
            byte[] data;
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream()) {
                WriteTo(ms);
                // The stream is rewound to 0 because WriteTo leaves it positioned after the last
                // written byte.
                ms.Seek(0, System.IO.SeekOrigin.Begin);
                // The array is sized to the whole stream, so it holds exactly the bytes WriteTo
                // produced and nothing more.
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
        lock (LoggedDataRequestSyncLock) {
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
        lock (LoggedDataRequestSyncLock) {
            // There is no HasCellAddress check, so field 1 is written even when unset, as 0. A
            // request parsed back from those bytes therefore reports HasCellAddress as true.
            output.writeUInt32(1, (int)this.cellAddress);
            WriteUnknownFields(output);
        }
	}
    private int memoizedSerializedSize = -1;
    /// <summary>
    /// Used internally to sum the size of the payload protobuf object
    /// </summary>
    protected override int SerializedSize() {
        int unknownSerializedSize = UnknownFieldsSerializedSize;
        int serializedSize = memoizedSerializedSize;
        // The memo is reused only when a size has been computed before and no setter has run
        // since. Unknown-field bytes are added fresh on every call.
        if ((serializedSize != -1) && !updated) {
            return serializedSize + unknownSerializedSize;
        }

        lock (LoggedDataRequestSyncLock) {
            serializedSize = 0;
            // Counted unconditionally to match Write's unconditional field 1. If the two disagree,
            // the stream WriteTo sizes will not fit the bytes Write emits.
            serializedSize += VarintEncodingBase.CodedOutputStream.computeUInt32Size(1, (int)this.cellAddress);
            memoizedSerializedSize = serializedSize;
            updated = false;
        }
        return serializedSize + unknownSerializedSize;
    }
    #endregion

    #region Methods Factory Reading Serialized Bytes
    public static LoggedDataRequest ParseLoggedDataRequest(byte[] bytes) {
        VarintEncodingBase.CodedInputStream input = VarintEncodingBase.CodedInputStream.newInstance(bytes);
        return ParseLoggedDataRequest(input);
    }
    public static LoggedDataRequest ParseLoggedDataRequest(byte[] bytes, int offset, int length) {
        VarintEncodingBase.CodedInputStream input = VarintEncodingBase.CodedInputStream.newInstance(bytes, offset, length);
        return ParseLoggedDataRequest(input);
    }
    public static LoggedDataRequest ParseLoggedDataRequest(System.IO.Stream stream) {
        VarintEncodingBase.CodedInputStream input = VarintEncodingBase.CodedInputStream.newInstance(stream);
        return ParseLoggedDataRequest(input);
    }
    
    /// <summary>
    /// Tag 8 sets cellAddress, and if it repeats, the last value wins. Every other tag goes to the
    /// base ParseUnknownField, and the loop ends when readTag returns 0.
    /// </summary>
    private static LoggedDataRequest ParseLoggedDataRequest(VarintEncodingBase.CodedInputStream input) {
        LoggedDataRequest ret = new LoggedDataRequest();
        int _tag;
        while ((_tag = input.readTag()) != 0) {
            int tag = _tag;
            switch(tag) {
                case 8: {
                    ret.cellAddress = (uint)input.readUInt32();
                    break;
                }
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

public class LoggedDataResponse : VarintEncodingBase.Message {
    #region Constructors
    public LoggedDataResponse() {}
    #endregion

    #region Sync Lock
    /// <summary>
    /// This lock is separate from LoggedDataRequest's, so the two classes never block each other,
    /// while all LoggedDataResponse instances share this one.
    /// </summary>
    private static readonly object LoggedDataResponseSyncLock =
    new object();
    #endregion

    #region Builder
    public sealed class LoggedDataResponseBuilder : VarintEncodingBase.MessageBuilder<LoggedDataResponse> {
        protected override LoggedDataResponse Parse(VarintEncodingBase.CodedInputStream input) {
            return ParseLoggedDataResponse(input);
        }
    }
    #endregion

    #region Constants
    /// <summary>
    /// Numbering starts at 2, so a field-1 tag in the input goes to ParseUnknownField. The tags are
    /// 2 × 8 + 0 = 16 for the address varint and 3 × 8 + 2 = 26 for the length-delimited data.
    /// </summary>
    public const int CELLADDRESS_FIELD_NUMBER = 2;
    public const int CELLDATA_FIELD_NUMBER = 3;
    #endregion

    private bool updated = false;
    #region Properties
    private uint? m_cellAddress = null;
    public bool HasCellAddress {
        get {
            return m_cellAddress != null;
        }
    }
	public uint cellAddress {
	    get { return m_cellAddress ?? 0; }
	    set {
            if (m_cellAddress != value || m_cellAddress == null) {
	        lock (LoggedDataResponseSyncLock) {
                m_cellAddress = value;
                updated = true;
            }}
        }
	}
    /// <summary>
    /// Null means unset. The getter substitutes a new empty array on each call, so callers and
    /// Write never receive null.
    /// </summary>
    private byte[] m_cellData = null;
    public bool HasCellData {
        get {
            return m_cellData != null;
        }
    }
	/// <summary>
	/// Compared by reference, so assigning the same array again does not set updated. An array's
	/// length cannot change, so editing its contents in place leaves the cached size correct.
	/// </summary>
	public byte[] cellData {
	    get { return m_cellData ?? new byte[]{}; }
	    set {
            if (m_cellData != value) {
	        lock (LoggedDataResponseSyncLock) {
                m_cellData = value;
                updated = true;
            }}
        }
	}
    #endregion

    #region Methods Write Serialized Bytes
    /// <summary>
    /// Used internally to serialize and write the protobuf object
    /// </summary>
    public override void WriteTo(System.IO.Stream output) {
        lock (LoggedDataResponseSyncLock) {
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
        lock (LoggedDataResponseSyncLock) {
            // Uses the same framing as the request: a varint of preSize, the address varint, then
            // the payload. Example: cellAddress 2 costs 2 bytes, and 4 data bytes cost 6 (tag,
            // length, data), so the payload is 8. With address 1, preSize is 9 and size is 10.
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
        // The lock is taken here and again inside WriteTo, and reentrancy lets both levels hold
        // it, so the bytes copied out come from one consistent state.
        lock (LoggedDataResponseSyncLock) {
            byte[] data;
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream()) {
                WriteTo(ms);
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
        lock (LoggedDataResponseSyncLock) {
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
        lock (LoggedDataResponseSyncLock) {
            // Both fields are always written: an unset address as 0, and unset data as a
            // zero-length bytes field through the getter's empty array. A response parsed from
            // these bytes therefore reports HasCellAddress as true.
            output.writeUInt32(2, (int)this.cellAddress);
            output.writeBytes(3, this.cellData);
            WriteUnknownFields(output);
        }
	}
    private int memoizedSerializedSize = -1;
    /// <summary>
    /// Used internally to sum the size of the payload protobuf object
    /// </summary>
    protected override int SerializedSize() {
        int unknownSerializedSize = UnknownFieldsSerializedSize;
        int serializedSize = memoizedSerializedSize;
        // The cache is used only after a first computation and only while no setter has set
        // updated. The unknown-field size is always added on top.
        if ((serializedSize != -1) && !updated) {
            return serializedSize + unknownSerializedSize;
        }

        lock (LoggedDataResponseSyncLock) {
            serializedSize = 0;
            // This must mirror Write: both fields are counted unconditionally, and
            // computeBytesSize receives the getter's value, so unset data is sized as an empty
            // field.
            serializedSize += VarintEncodingBase.CodedOutputStream.computeUInt32Size(2, (int)this.cellAddress);
            serializedSize += VarintEncodingBase.CodedOutputStream.computeBytesSize(3, this.cellData);
            memoizedSerializedSize = serializedSize;
            updated = false;
        }
        return serializedSize + unknownSerializedSize;
    }
    #endregion

    #region Methods Factory Reading Serialized Bytes
    public static LoggedDataResponse ParseLoggedDataResponse(byte[] bytes) {
        VarintEncodingBase.CodedInputStream input = VarintEncodingBase.CodedInputStream.newInstance(bytes);
        return ParseLoggedDataResponse(input);
    }
    public static LoggedDataResponse ParseLoggedDataResponse(byte[] bytes, int offset, int length) {
        VarintEncodingBase.CodedInputStream input = VarintEncodingBase.CodedInputStream.newInstance(bytes, offset, length);
        return ParseLoggedDataResponse(input);
    }
    public static LoggedDataResponse ParseLoggedDataResponse(System.IO.Stream stream) {
        VarintEncodingBase.CodedInputStream input = VarintEncodingBase.CodedInputStream.newInstance(stream);
        return ParseLoggedDataResponse(input);
    }
    
    /// <summary>
    /// Tag 16 sets the address and tag 26 the data, and a later occurrence of either replaces the
    /// earlier one. Any other tag is passed to ParseUnknownField, and the loop ends when readTag
    /// returns 0.
    /// </summary>
    private static LoggedDataResponse ParseLoggedDataResponse(VarintEncodingBase.CodedInputStream input) {
        LoggedDataResponse ret = new LoggedDataResponse();
        int _tag;
        while ((_tag = input.readTag()) != 0) {
            int tag = _tag;
            switch(tag) {
                case 16: {
                    ret.cellAddress = (uint)input.readUInt32();
                    break;
                }
                case 26: {
                    ret.cellData = (byte[])input.readBytes();
                    break;
                }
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
