namespace Elronex.Device.M1.Bt.Messages {
  using System.IO;
  using VarintEncodingBase;

  /// <summary>
  /// Extended response in which the basic and the extended information each appear only when set.
  /// </summary>
  public class M1BluetoothDeviceInfoExtendedResponse : Message {
    
    public M1BluetoothDeviceInfoExtendedResponse() {
    }
    
    private bool updated;
    
    // lock object shared by all instances of this message type for synchronizing writes
    private static readonly object M1BluetoothDeviceInfoExtendedResponseSyncLock = new object();
    
    public const int STATUS_FIELD_NUMBER = 1;
    private OperationStatus? m_status;
    public bool HasStatus {
      get { return m_status != null; }
    }
    // OperationStatus of request
    public OperationStatus status {
      get { return m_status ?? new OperationStatus(); }
      set {
        lock (M1BluetoothDeviceInfoExtendedResponseSyncLock) {          
          if (m_status != value) {
            m_status = value;
            updated = true;
          }
        }
      }
    }
    
    public const int SERIALIZEDDEVICEINFOPROTO_FIELD_NUMBER = 2;
    private byte[] m_serializedDeviceInfoProto;
    public bool HasSerializedDeviceInfoProto {
      get { return m_serializedDeviceInfoProto != null; }
    }
    /// <summary>
    /// Setting the field to null removes field 2 from the output; writing an empty array instead
    /// would still send it.
    /// </summary>
    public void ClearSerializedDeviceInfoProto() {
      lock (M1BluetoothDeviceInfoExtendedResponseSyncLock) {
        m_serializedDeviceInfoProto = null;
        // The size is marked stale without comparing, so the cache is recomputed even when the
        // field was already null.
        updated = true;
      }
    }
    public byte[] serializedDeviceInfoProto {
      // Reading an unset field returns a new empty array, not null, so use
      // HasSerializedDeviceInfoProto to tell unset from empty.
      get { return m_serializedDeviceInfoProto ?? new byte[0]; }
      set {
        lock (M1BluetoothDeviceInfoExtendedResponseSyncLock) {          
          if (m_serializedDeviceInfoProto != value) {
            m_serializedDeviceInfoProto = value;
            updated = true;
          }
        }
      }
    }
    
    public const int SERIALIZEDEXTENDEDDEVICEINFOPROTO_FIELD_NUMBER = 3;
    private byte[] m_serializedExtendedDeviceInfoProto;
    /// <summary>
    /// Presence means not null, so an empty array that was set is still written with length zero.
    /// </summary>
    public bool HasSerializedExtendedDeviceInfoProto {
      get { return m_serializedExtendedDeviceInfoProto != null; }
    }
    public void ClearSerializedExtendedDeviceInfoProto() {
      lock (M1BluetoothDeviceInfoExtendedResponseSyncLock) {
        m_serializedExtendedDeviceInfoProto = null;
        updated = true;
      }
    }
    public byte[] serializedExtendedDeviceInfoProto {
      get { return m_serializedExtendedDeviceInfoProto ?? new byte[0]; }
      set {
        lock (M1BluetoothDeviceInfoExtendedResponseSyncLock) {          
          if (m_serializedExtendedDeviceInfoProto != value) {
            m_serializedExtendedDeviceInfoProto = value;
            updated = true;
          }
        }
      }
    }
    
    public const int ERRORMESSAGE_FIELD_NUMBER = 4;
    private string m_errorMessage;
    public bool HasErrorMessage {
      get { return !string.IsNullOrEmpty(m_errorMessage); }
    }
    public string errorMessage {
      get { return string.IsNullOrEmpty(m_errorMessage) ? "" : m_errorMessage; }
      set {
        lock (M1BluetoothDeviceInfoExtendedResponseSyncLock) {          
          if (m_errorMessage != value) {
            m_errorMessage = value;
            updated = true;
          }
        }
      }
    }
    
    public override void WriteTo(Stream output) {
      // take the lock, so our size field cannot change
      lock (M1BluetoothDeviceInfoExtendedResponseSyncLock) {
        // get the complete serialized size first
        // this will make sure that the size attribute stored with the object is correct
        int serializedSize = SerializedSize();
        CodedOutputStream encodedOutput = CodedOutputStream.newInstance(output, serializedSize);

        Write(encodedOutput);

        // make sure output has been completely written on exit
        encodedOutput.flush();
      }
    }
    
    // write message delimited, which means that first the message size has to be written as a varint, then the actual message
    public override void WriteDelimitedTo(Stream output, int address) {
      // Synchronize, because we need to make sure that the message size is correct and the output is consistent
      lock (M1BluetoothDeviceInfoExtendedResponseSyncLock) {
        int sizeWithoutAddress = SerializedSize();
        int addressFieldByteSize = CodedOutputStream.computeUInt32SizeNoTag(address);
        int combinedSize = sizeWithoutAddress + addressFieldByteSize;
        int delimitedSize = combinedSize + CodedOutputStream.computeInt32SizeNoTag(combinedSize);
        
        CodedOutputStream encodedOutput = CodedOutputStream.newInstance(output, delimitedSize);
        encodedOutput.writeInt32NoTag(combinedSize);   // used by framework for message routing, not present in .proto
        encodedOutput.writeUInt32NoTag(address);

        // write actual message
        Write(encodedOutput);

        // make sure output has been completely written on exit
        encodedOutput.flush();
      }
    }

    public override byte[] GetBytes() {
      // take the lock, so our size field cannot change
      lock (M1BluetoothDeviceInfoExtendedResponseSyncLock) {
        byte[] bytes;
        using (MemoryStream stream = new MemoryStream()) {
          WriteTo(stream);
          stream.Seek(0, SeekOrigin.Begin);
          bytes = new byte[stream.Length];
          stream.Read(bytes, 0, (int) stream.Length);
        }
        return bytes;
      }
    }
    
    public override byte[] GetBytesDelimited(int address) {
      // take the lock, so our size field cannot change
      lock (M1BluetoothDeviceInfoExtendedResponseSyncLock) {
        byte[] bytes;
        using (MemoryStream stream = new MemoryStream()) {
          WriteDelimitedTo(stream, address);
          stream.Seek(0, SeekOrigin.Begin);
          bytes = new byte[stream.Length];
          stream.Read(bytes, 0, (int) stream.Length);
        }
        return bytes;
      }
    }

    protected override void Write(CodedOutputStream output) {
      // take the lock, so our size field cannot change
      lock (M1BluetoothDeviceInfoExtendedResponseSyncLock) {
       output.writeEnum(1, (int)status);
       // Unlike the basic response, the byte fields are written only when present; SerializedSize
       // applies the same checks.
       if (HasSerializedDeviceInfoProto) {
        output.writeBytes(2, serializedDeviceInfoProto);
       }
       if (HasSerializedExtendedDeviceInfoProto) {
        output.writeBytes(3, serializedExtendedDeviceInfoProto);
       }
       if (HasErrorMessage) {
        output.writeString(4, errorMessage);
       }
       WriteUnknownFields(output);
      }
    }
    
    // This is where our object size is calculated and stored in memoizedSerializedSize. We need to take the lock for that.
    protected override int SerializedSize() {
      int unknownFieldsSize = UnknownFieldsSerializedSize;
      int serializedSize = memoizedSerializedSize;
      
      if (serializedSize != -1 && !updated) {
        return serializedSize + unknownFieldsSize;
      }

      // take the lock, so our size field cannot change
      lock (M1BluetoothDeviceInfoExtendedResponseSyncLock) {
        serializedSize = 0;
        serializedSize += CodedOutputStream.computeEnumSize(1, (int)status);
        // These checks must stay in step with Write, because WriteTo sizes its buffer from this
        // total.
        if (HasSerializedDeviceInfoProto) {
          serializedSize += CodedOutputStream.computeBytesSize(2, serializedDeviceInfoProto);
        }
        if (HasSerializedExtendedDeviceInfoProto) {
          serializedSize += CodedOutputStream.computeBytesSize(3, serializedExtendedDeviceInfoProto);
        }
        if (HasErrorMessage) {
          serializedSize += CodedOutputStream.computeStringSize(4, errorMessage);
        }

        memoizedSerializedSize = serializedSize;
        updated = false;
      }
      
      return serializedSize + unknownFieldsSize;
    }
    
    public static M1BluetoothDeviceInfoExtendedResponse ParseM1BluetoothDeviceInfoExtendedResponse(byte[] bytes) {
      return ParseM1BluetoothDeviceInfoExtendedResponse(CodedInputStream.newInstance(bytes));
    }

    public static M1BluetoothDeviceInfoExtendedResponse ParseM1BluetoothDeviceInfoExtendedResponse(byte[] bytes, int offset, int length) {
      return ParseM1BluetoothDeviceInfoExtendedResponse(CodedInputStream.newInstance(bytes, offset, length));
    }

    public static M1BluetoothDeviceInfoExtendedResponse ParseM1BluetoothDeviceInfoExtendedResponse(Stream stream) {
      return ParseM1BluetoothDeviceInfoExtendedResponse(CodedInputStream.newInstance(stream));
    }

    private static M1BluetoothDeviceInfoExtendedResponse ParseM1BluetoothDeviceInfoExtendedResponse(CodedInputStream input) {
      M1BluetoothDeviceInfoExtendedResponse result = new M1BluetoothDeviceInfoExtendedResponse();

      for (int tag = input.readTag(); tag != 0; tag = input.readTag()) {
        switch (tag) {
          // The tags are 8, 18, 26 and 34, for fields 1 to 4; fields 2 and 3 are bytes and field 4
          // is a string.
          case 8: {
            result.status = (OperationStatus)input.readEnum();
            break;
          }
          case 18: {
            // A field of zero length on the wire still sets a non-null array, so it counts as
            // present when written again.
            result.serializedDeviceInfoProto = input.readBytes();
            break;
          }
          case 26: {
            result.serializedExtendedDeviceInfoProto = input.readBytes();
            break;
          }
          case 34: {
            result.errorMessage = input.readString();
            break;
          }
          default: {
            result.ParseUnknownField(tag, input);
            break;
          }
        }
      }

      return result;
    }

    // Builder class used to parse this message from a coded input stream
    public sealed class M1BluetoothDeviceInfoExtendedResponseBuilder : MessageBuilder<M1BluetoothDeviceInfoExtendedResponse> {

      protected override M1BluetoothDeviceInfoExtendedResponse Parse(CodedInputStream input) {
        return M1BluetoothDeviceInfoExtendedResponse.ParseM1BluetoothDeviceInfoExtendedResponse(input);
      }

    }
    
    /// <summary>
    /// -1 means no size has been computed yet.
    /// </summary>
    private int memoizedSerializedSize = -1;	// -1 means: not memoized
  }
}
