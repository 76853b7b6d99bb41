using System;
using System.IO;
using VarintEncodingBase;

namespace Elronex.Device.G1.Bt.Messages
{
  /// <summary>
  /// Request asking a device for its configuration; it carries only the target device.
  /// </summary>
  public class G1BluetoothConfigRequest : Message {
    #region Members
    /// <summary>
    /// Static lock shared by all instances, so serialising one request blocks serialising every
    /// other.
    /// </summary>
    private static readonly object  G1BluetoothConfigRequestSyncLock  =  new object();
    private bool updated = false;    public const Int32 DEVICE_FIELD_NUMBER = 1;
    private G1BluetoothDevice m_device;
    public bool HasDevice {
      get {
        return m_device != null;
      }
    }
    /// <summary>
    /// Returns null when unset, unlike the enum and bytes properties that fall back to defaults.
    /// </summary>
    public G1BluetoothDevice device {
      get {
        return this.m_device;
      } set {
        if (this.m_device  !=  value) {
          lock (G1BluetoothConfigRequestSyncLock) {
            this.m_device = value;
            updated = true;
          }
        }
      }
    }

    #endregion
        private int memoizedSerializedSize = -1;

        /// <summary>
    /// Writes the protocol message to the supplied stream. 
    /// Synchronized.
    /// </summary>
    public override void WriteTo(Stream output) {
      // The size computed here sets the buffer for the coded stream, so Write and SerializedSize
      // must stay in step.
      lock  (G1BluetoothConfigRequestSyncLock) {
        int size  =  SerializedSize();
        CodedOutputStream codedOutput  =  CodedOutputStream.newInstance(output, size);
        Write(codedOutput);
        codedOutput.flush();
      }
    }

    /// <summary>
    /// Writes the protocol message to the supplied stream, prefixed by the
    /// serialized size of the protocol message and the supplied address.
    /// Synchronized.
    /// </summary>
    public override void WriteDelimitedTo(Stream output, int address) {
      lock  (G1BluetoothConfigRequestSyncLock) {
        // Body plus the address varint; the length prefix itself is added on the next line.
        int size  =  SerializedSize() + CodedOutputStream.computeUInt32SizeNoTag(address);
        int totalBufferSize  =  size + CodedOutputStream.computeInt32SizeNoTag(size);
        CodedOutputStream codedOutput  =  CodedOutputStream.newInstance(output, totalBufferSize);
        // Length first, then the address, then the body.
        codedOutput.writeInt32NoTag(size);
        codedOutput.writeUInt32NoTag(address);
        Write(codedOutput);
        codedOutput.flush();
      }
    }

    /// <summary>
    /// Serializes the protocol message into a byte array.
    /// Synchronized.
    /// </summary>
    public override byte[] GetBytes() {
      lock  (G1BluetoothConfigRequestSyncLock) {
        byte[] bytes;
        using (MemoryStream stream = new MemoryStream()) {
          WriteTo(stream);
          stream.Seek(0, SeekOrigin.Begin);
          bytes = new byte[stream.Length];
          stream.Read(bytes, 0, (int)(stream.Length));
        }
        return bytes;
      }
    }

    /// <summary>
    /// Serializes the protocol message, prefixed by its size and the supplied address, into a byte array.
    /// Synchronized.
    /// </summary>
    public override byte[] GetBytesDelimited(int address)
    {
      lock (G1BluetoothConfigRequestSyncLock)
      {
        byte[] bytes;
        using (MemoryStream stream = new MemoryStream())
        {
          WriteDelimitedTo(stream, address);
          stream.Seek(0, SeekOrigin.Begin);
          bytes = new byte[stream.Length];
          stream.Read(bytes, 0, (int)(stream.Length));
        }
        return bytes;
      }
        }

        protected override void Write(VarintEncodingBase.CodedOutputStream output)
        {
            lock (G1BluetoothConfigRequestSyncLock)
            {
                // Field 1 is written even when device is null, so what goes on the wire then
                // depends on writeMessage.
                output.writeMessage(1, device);
                WriteUnknownFields(output);
            }
        }

        protected override int SerializedSize()
        {
            int UnknownFieldsSize = UnknownFieldsSerializedSize;
            int size = memoizedSerializedSize;
            // The memoized value is reused only while device is unchanged since the last
            // computation.
            if ((size != -1) && !updated)
            {
                return size + UnknownFieldsSize;
            }
            lock (G1BluetoothConfigRequestSyncLock)
            {
                size = 0;
                // Has to match the single writeMessage call in Write.
                size += CodedOutputStream.computeMessageSize(1, device);
                memoizedSerializedSize = size;
                updated = false;
            }
            return size + UnknownFieldsSize;
        }

    public static G1BluetoothConfigRequest ParseG1BluetoothConfigRequest(byte[] bytes) {
      return ParseG1BluetoothConfigRequest(CodedInputStream.newInstance(bytes));
        }

    public static G1BluetoothConfigRequest ParseG1BluetoothConfigRequest(byte[] bytes, int offset, int length) {
      return ParseG1BluetoothConfigRequest(CodedInputStream.newInstance(bytes, offset, length));
    }

    public static G1BluetoothConfigRequest ParseG1BluetoothConfigRequest(Stream stream)
    {
      return ParseG1BluetoothConfigRequest(CodedInputStream.newInstance(stream));
    }

    /// <summary>
    /// Parses an G1BluetoothConfigRequest from the supplied CodedInputStream.
    /// </summary>
    private static G1BluetoothConfigRequest ParseG1BluetoothConfigRequest(CodedInputStream input) {
      G1BluetoothConfigRequest result  =  new G1BluetoothConfigRequest();
      int tag;
      for (tag  =  input.readTag(); tag  !=  0; tag  =  input.readTag()) {
        switch (tag) {
          // 10 is field 1 with the length-delimited wire type; any other tag is kept as an unknown
          // field.
          case 10: {
              result.device = input.readMessage<G1BluetoothDevice>(new G1BluetoothDevice.G1BluetoothDeviceBuilder());
              break;
            }
          default: {
              System.Diagnostics.Debug.Write("Adding to Unknown Fields - " + tag);
              result.ParseUnknownField(tag, input);
              break;
            }
        }
      }

      return result;
    }

        public sealed class G1BluetoothConfigRequestBuilder : MessageBuilder<G1BluetoothConfigRequest>
        {
            protected override G1BluetoothConfigRequest Parse(VarintEncodingBase.CodedInputStream input)
            {
                return G1BluetoothConfigRequest.ParseG1BluetoothConfigRequest(input);
            }
        }

    #region Extensions
    #endregion
  }
  
}
