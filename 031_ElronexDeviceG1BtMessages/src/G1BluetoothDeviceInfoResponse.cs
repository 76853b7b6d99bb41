namespace Elronex.Device.G1.Bt.Messages {
  using System.IO;
  using VarintEncodingBase;

  /// <summary>
  /// Response carrying the status, the serialized information bytes and an optional error text.
  /// </summary>
  public class G1BluetoothDeviceInfoResponse : Message {
    
    public G1BluetoothDeviceInfoResponse() {
    }
    
    private bool updated;
    
    // lock object shared by all instances of this message type for synchronizing writes
    private static readonly object G1BluetoothDeviceInfoResponseSyncLock = new object();
    
    public const int STATUS_FIELD_NUMBER = 1;
    private OperationStatus? m_status;
    public bool HasStatus {
      get { return m_status != null; }
    }
    // OperationStatus of request
    public OperationStatus status {
      // When the status is unset, the default enum value (0) is returned and written.
      get { return m_status ?? new OperationStatus(); }
      set {
        lock (G1BluetoothDeviceInfoResponseSyncLock) {          
          // Comparing nullable values means setting the value the status already has leaves the
          // cached size untouched.
          if (m_status != value) {
            m_status = value;
            updated = true;
          }
        }
      }
    }
    
    public const int SERIALIZEDPROTO_FIELD_NUMBER = 2;
    private byte[] m_serializedProto;
    public bool HasSerializedProto {
      get { return m_serializedProto != null; }
    }
    public byte[] serializedProto {
      // An unset value reads as an empty array, so Write always emits field 2, even when nothing
      // was set.
      get { return m_serializedProto ?? new byte[0]; }
      set {
        lock (G1BluetoothDeviceInfoResponseSyncLock) {          
          // Reference comparison: an array with the same contents but a different instance still
          // marks the size stale, and changing the array's contents in place does not.
          if (m_serializedProto != value) {
            m_serializedProto = value;
            updated = true;
          }
        }
      }
    }
    
    public const int ERRORMESSAGE_FIELD_NUMBER = 3;
    private string m_errorMessage;
    public bool HasErrorMessage {
      // Null and "" count the same, so an empty error text is never written.
      get { return !string.IsNullOrEmpty(m_errorMessage); }
    }
    // an optional error message in case something failed
    public string errorMessage {
      // Never returns null; unset and empty both read as "".
      get { return string.IsNullOrEmpty(m_errorMessage) ? "" : m_errorMessage; }
      set {
        lock (G1BluetoothDeviceInfoResponseSyncLock) {          
          if (m_errorMessage != value) {
            m_errorMessage = value;
            updated = true;
          }
        }
      }
    }
    
    public override void WriteTo(Stream output) {
      // take the lock, so our size field cannot change
      lock (G1BluetoothDeviceInfoResponseSyncLock) {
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
      lock (G1BluetoothDeviceInfoResponseSyncLock) {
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
      lock (G1BluetoothDeviceInfoResponseSyncLock) {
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
      lock (G1BluetoothDeviceInfoResponseSyncLock) {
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
      lock (G1BluetoothDeviceInfoResponseSyncLock) {
       // Status and bytes are always written, while the error text is written only when present;
       // SerializedSize follows the same rules.
       output.writeEnum(1, (int)status);
       output.writeBytes(2, serializedProto);
       if (HasErrorMessage) {
        output.writeString(3, errorMessage);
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
      lock (G1BluetoothDeviceInfoResponseSyncLock) {
        serializedSize = 0;
        // These must mirror the conditions in Write one for one; if they drift apart, the sized
        // buffer will not match the bytes written.
        serializedSize += CodedOutputStream.computeEnumSize(1, (int)status);
        serializedSize += CodedOutputStream.computeBytesSize(2, serializedProto);
        if (HasErrorMessage) {
          serializedSize += CodedOutputStream.computeStringSize(3, errorMessage);
        }

        memoizedSerializedSize = serializedSize;
        updated = false;
      }
      
      return serializedSize + unknownFieldsSize;
    }
    
    public static G1BluetoothDeviceInfoResponse ParseG1BluetoothDeviceInfoResponse(byte[] bytes) {
      return ParseG1BluetoothDeviceInfoResponse(CodedInputStream.newInstance(bytes));
    }

    public static G1BluetoothDeviceInfoResponse ParseG1BluetoothDeviceInfoResponse(byte[] bytes, int offset, int length) {
      return ParseG1BluetoothDeviceInfoResponse(CodedInputStream.newInstance(bytes, offset, length));
    }

    public static G1BluetoothDeviceInfoResponse ParseG1BluetoothDeviceInfoResponse(Stream stream) {
      return ParseG1BluetoothDeviceInfoResponse(CodedInputStream.newInstance(stream));
    }

    private static G1BluetoothDeviceInfoResponse ParseG1BluetoothDeviceInfoResponse(CodedInputStream input) {
      G1BluetoothDeviceInfoResponse result = new G1BluetoothDeviceInfoResponse();

      for (int tag = input.readTag(); tag != 0; tag = input.readTag()) {
        switch (tag) {
          // Field 1 as a varint gives tag 8; field 2 as bytes gives 18; field 3 as a string gives
          // 26.
          case 8: {
            // The enum is cast from the wire value without checking, so a value this version does
            // not define is kept as a plain number.
            result.status = (OperationStatus)input.readEnum();
            break;
          }
          case 18: {
            // Setting a field during the parse marks the size stale, so the first write after a
            // parse always recomputes it.
            result.serializedProto = input.readBytes();
            break;
          }
          case 26: {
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
    public sealed class G1BluetoothDeviceInfoResponseBuilder : MessageBuilder<G1BluetoothDeviceInfoResponse> {

      protected override G1BluetoothDeviceInfoResponse Parse(CodedInputStream input) {
        return G1BluetoothDeviceInfoResponse.ParseG1BluetoothDeviceInfoResponse(input);
      }

    }
    
    private int memoizedSerializedSize = -1;	// -1 means: not memoized
  }
}
