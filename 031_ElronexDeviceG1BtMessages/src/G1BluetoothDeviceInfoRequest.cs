namespace Elronex.Device.G1.Bt.Messages {
  using System.IO;
  using VarintEncodingBase;

  /// <summary>
  /// Request for one paired unit's information; its only field is the device, written as embedded
  /// message field 1.
  /// </summary>
  public class G1BluetoothDeviceInfoRequest : Message {
    
    public G1BluetoothDeviceInfoRequest() {
    }
    
    private bool updated;
    
    // lock object shared by all instances of this message type for synchronizing writes
    private static readonly object G1BluetoothDeviceInfoRequestSyncLock = new object();
    
    public const int DEVICE_FIELD_NUMBER = 1;
    private G1BluetoothDevice m_device;
    public bool HasDevice {
      get { return m_device != null; }
    }
    public G1BluetoothDevice device {
      get { return m_device; }
      set {
        lock (G1BluetoothDeviceInfoRequestSyncLock) {          
          // Reference comparison: assigning the same instance leaves the memoized size valid,
          // while any other instance marks it stale.
          if (m_device != value) {
            m_device = value;
            updated = true;
          }
        }
      }
    }
    
    public override void WriteTo(Stream output) {
      // take the lock, so our size field cannot change
      lock (G1BluetoothDeviceInfoRequestSyncLock) {
        // get the complete serialized size first
        // this will make sure that the size attribute stored with the object is correct
        int serializedSize = SerializedSize();
        // The buffer is sized from SerializedSize, so that call must come first and nothing may
        // change a field until the flush.
        CodedOutputStream encodedOutput = CodedOutputStream.newInstance(output, serializedSize);

        Write(encodedOutput);

        // make sure output has been completely written on exit
        encodedOutput.flush();
      }
    }
    
    // write message delimited, which means that first the message size has to be written as a varint, then the actual message
    public override void WriteDelimitedTo(Stream output, int address) {
      // Synchronize, because we need to make sure that the message size is correct and the output is consistent
      lock (G1BluetoothDeviceInfoRequestSyncLock) {
        // The size prefix counts the address varint plus the message body, but not itself.
        int sizeWithoutAddress = SerializedSize();
        int addressFieldByteSize = CodedOutputStream.computeUInt32SizeNoTag(address);
        int combinedSize = sizeWithoutAddress + addressFieldByteSize;
        // Example: a 20-byte body with address 300 (2-byte varint) gives combinedSize 22, and with
        // a 1-byte prefix delimitedSize is 23.
        int delimitedSize = combinedSize + CodedOutputStream.computeInt32SizeNoTag(combinedSize);
        
        CodedOutputStream encodedOutput = CodedOutputStream.newInstance(output, delimitedSize);
        // The prefix is written before the address, so a reader takes the length first and then
        // the address from inside that length.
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
      lock (G1BluetoothDeviceInfoRequestSyncLock) {
        // The lock is reentrant, so calling WriteTo from inside it on the same thread does not
        // deadlock.
        byte[] bytes;
        using (MemoryStream stream = new MemoryStream()) {
          WriteTo(stream);
          stream.Seek(0, SeekOrigin.Begin);
          bytes = new byte[stream.Length];
          // A MemoryStream holds everything in memory, so a single Read returns the whole length.
          stream.Read(bytes, 0, (int) stream.Length);
        }
        return bytes;
      }
    }
    
    public override byte[] GetBytesDelimited(int address) {
      // take the lock, so our size field cannot change
      lock (G1BluetoothDeviceInfoRequestSyncLock) {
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
      lock (G1BluetoothDeviceInfoRequestSyncLock) {
       // The device is written even when it is null; what the stream does with a null message
       // depends on CodedOutputStream.
       output.writeMessage(1, device);
       WriteUnknownFields(output);
      }
    }
    
    // This is where our object size is calculated and stored in memoizedSerializedSize. We need to take the lock for that.
    protected override int SerializedSize() {
      // Unknown fields are added on every call and never memoized, so fields kept from parsing
      // always count toward the size.
      int unknownFieldsSize = UnknownFieldsSerializedSize;
      int serializedSize = memoizedSerializedSize;
      
      // Fast path without the lock: it returns the cached size while no setter has flagged a
      // change since the last computation.
      if (serializedSize != -1 && !updated) {
        return serializedSize + unknownFieldsSize;
      }

      // take the lock, so our size field cannot change
      lock (G1BluetoothDeviceInfoRequestSyncLock) {
        serializedSize = 0;
        // This must match exactly what Write emits, or the buffer sized in WriteTo will be wrong.
        serializedSize += CodedOutputStream.computeMessageSize(1, device);

        memoizedSerializedSize = serializedSize;
        // The flag is cleared only after the new size is stored, so a change made before this
        // point is not lost.
        updated = false;
      }
      
      return serializedSize + unknownFieldsSize;
    }
    
    public static G1BluetoothDeviceInfoRequest ParseG1BluetoothDeviceInfoRequest(byte[] bytes) {
      return ParseG1BluetoothDeviceInfoRequest(CodedInputStream.newInstance(bytes));
    }

    public static G1BluetoothDeviceInfoRequest ParseG1BluetoothDeviceInfoRequest(byte[] bytes, int offset, int length) {
      return ParseG1BluetoothDeviceInfoRequest(CodedInputStream.newInstance(bytes, offset, length));
    }

    public static G1BluetoothDeviceInfoRequest ParseG1BluetoothDeviceInfoRequest(Stream stream) {
      return ParseG1BluetoothDeviceInfoRequest(CodedInputStream.newInstance(stream));
    }

    private static G1BluetoothDeviceInfoRequest ParseG1BluetoothDeviceInfoRequest(CodedInputStream input) {
      G1BluetoothDeviceInfoRequest result = new G1BluetoothDeviceInfoRequest();

      // A tag of 0 marks the end of input and ends the loop.
      for (int tag = input.readTag(); tag != 0; tag = input.readTag()) {
        switch (tag) {
          // Tag 10 is field 1 with wire type 2 (length-delimited): (1 << 3) | 2 = 10.
          case 10: {
            result.device = input.readMessage(new G1BluetoothDevice.G1BluetoothDeviceBuilder());
            break;
          }
          default: {
            // Unrecognised tags are kept, so writing the message again reproduces them.
            result.ParseUnknownField(tag, input);
            break;
          }
        }
      }

      return result;
    }

    // Builder class used to parse this message from a coded input stream
    public sealed class G1BluetoothDeviceInfoRequestBuilder : MessageBuilder<G1BluetoothDeviceInfoRequest> {

      protected override G1BluetoothDeviceInfoRequest Parse(CodedInputStream input) {
        return G1BluetoothDeviceInfoRequest.ParseG1BluetoothDeviceInfoRequest(input);
      }

    }
    
    /// <summary>
    /// It starts at -1, so the first SerializedSize call always computes the size.
    /// </summary>
    private int memoizedSerializedSize = -1;	// -1 means: not memoized
  }
}
