namespace Elronex.Device.M1.Bt.Messages {
  using System.IO;
  using VarintEncodingBase;

  /// <summary>
  /// Request for a unit's information, choosing basic, extended or both through
  /// requestedDeviceInfo.
  /// </summary>
  public class M1BluetoothDeviceInfoExtendedRequest : Message {
    
    public M1BluetoothDeviceInfoExtendedRequest() {
    }
    
    private bool updated;
    
    // lock object shared by all instances of this message type for synchronizing writes
    private static readonly object M1BluetoothDeviceInfoExtendedRequestSyncLock = new object();
    
    public const int DEVICE_FIELD_NUMBER = 1;
    private M1BluetoothDevice m_device;
    public bool HasDevice {
      get { return m_device != null; }
    }
    public M1BluetoothDevice device {
      get { return m_device; }
      set {
        lock (M1BluetoothDeviceInfoExtendedRequestSyncLock) {          
          if (m_device != value) {
            m_device = value;
            updated = true;
          }
        }
      }
    }
    
    /// <summary>
    /// These numbers are the values sent on the wire, so changing them changes what the peer
    /// receives.
    /// </summary>
    public enum RequestedDeviceInfo {
      OnlyDeviceInfo = 0,
      OnlyExtendedDeviceInfo = 1,
      Both = 2,
    }
    
    public const int REQUESTEDDEVICEINFO_FIELD_NUMBER = 2;
    private RequestedDeviceInfo? m_requestedDeviceInfo;
    public bool HasRequestedDeviceInfo {
      get { return m_requestedDeviceInfo != null; }
    }
    public RequestedDeviceInfo requestedDeviceInfo {
      // When unset, this reads as OnlyDeviceInfo (0), and that value is always written.
      get { return m_requestedDeviceInfo ?? new RequestedDeviceInfo(); }
      set {
        lock (M1BluetoothDeviceInfoExtendedRequestSyncLock) {          
          // Comparing nullable values means assigning the current value again does not invalidate
          // the cached size.
          if (m_requestedDeviceInfo != value) {
            m_requestedDeviceInfo = value;
            updated = true;
          }
        }
      }
    }
    
    public override void WriteTo(Stream output) {
      // take the lock, so our size field cannot change
      lock (M1BluetoothDeviceInfoExtendedRequestSyncLock) {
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
      lock (M1BluetoothDeviceInfoExtendedRequestSyncLock) {
        int sizeWithoutAddress = SerializedSize();
        int addressFieldByteSize = CodedOutputStream.computeUInt32SizeNoTag(address);
        int combinedSize = sizeWithoutAddress + addressFieldByteSize;
        // Example: a 10-byte body with address 5 (1 byte) gives combinedSize 11, and with a 1-byte
        // prefix delimitedSize is 12.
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
      lock (M1BluetoothDeviceInfoExtendedRequestSyncLock) {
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
      lock (M1BluetoothDeviceInfoExtendedRequestSyncLock) {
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
      lock (M1BluetoothDeviceInfoExtendedRequestSyncLock) {
       // Both fields are always written, even when unset, so the size computation adds both
       // without conditions.
       output.writeMessage(1, device);
       output.writeEnum(2, (int)requestedDeviceInfo);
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
      lock (M1BluetoothDeviceInfoExtendedRequestSyncLock) {
        serializedSize = 0;
        serializedSize += CodedOutputStream.computeMessageSize(1, device);
        // This must match Write: the enum varint for field 2 is always included.
        serializedSize += CodedOutputStream.computeEnumSize(2, (int)requestedDeviceInfo);

        memoizedSerializedSize = serializedSize;
        updated = false;
      }
      
      return serializedSize + unknownFieldsSize;
    }
    
    public static M1BluetoothDeviceInfoExtendedRequest ParseM1BluetoothDeviceInfoExtendedRequest(byte[] bytes) {
      return ParseM1BluetoothDeviceInfoExtendedRequest(CodedInputStream.newInstance(bytes));
    }

    public static M1BluetoothDeviceInfoExtendedRequest ParseM1BluetoothDeviceInfoExtendedRequest(byte[] bytes, int offset, int length) {
      return ParseM1BluetoothDeviceInfoExtendedRequest(CodedInputStream.newInstance(bytes, offset, length));
    }

    public static M1BluetoothDeviceInfoExtendedRequest ParseM1BluetoothDeviceInfoExtendedRequest(Stream stream) {
      return ParseM1BluetoothDeviceInfoExtendedRequest(CodedInputStream.newInstance(stream));
    }

    private static M1BluetoothDeviceInfoExtendedRequest ParseM1BluetoothDeviceInfoExtendedRequest(CodedInputStream input) {
      M1BluetoothDeviceInfoExtendedRequest result = new M1BluetoothDeviceInfoExtendedRequest();

      for (int tag = input.readTag(); tag != 0; tag = input.readTag()) {
        switch (tag) {
          case 10: {
            result.device = input.readMessage(new M1BluetoothDevice.M1BluetoothDeviceBuilder());
            break;
          }
          // Tag 16 is field 2 with wire type 0 (varint): (2 << 3) | 0 = 16.
          case 16: {
            // There is no range check, so a number outside the three defined values passes through
            // unchanged.
            result.requestedDeviceInfo = (RequestedDeviceInfo)input.readEnum();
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
    public sealed class M1BluetoothDeviceInfoExtendedRequestBuilder : MessageBuilder<M1BluetoothDeviceInfoExtendedRequest> {

      protected override M1BluetoothDeviceInfoExtendedRequest Parse(CodedInputStream input) {
        return M1BluetoothDeviceInfoExtendedRequest.ParseM1BluetoothDeviceInfoExtendedRequest(input);
      }

    }
    
    private int memoizedSerializedSize = -1;	// -1 means: not memoized
  }
}
