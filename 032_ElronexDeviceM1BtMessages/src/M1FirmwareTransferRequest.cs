/*
 * Defines a four-field message for one firmware transfer: a 64-bit firmware size, a part count, a
 * file number and a FirmwareType. Each field is stored as a nullable value, and its setter marks
 * the cached size stale. Write and SerializedSize include all four fields whether set or not,
 * reading unset ones as 0 or FirmwareType_None. Parsing maps tags 8, 16, 24 and 32 to the setters
 * and sends other tags to ParseUnknownField. The nested builder lets
 * M1BluetoothFirmwareProgramRequest read these as its field-6 entries.
 */
using System.IO;
using System.Collections.Generic;

using VarintEncodingBase;

namespace Elronex.Device.M1.Bt.Messages {
  public class M1FirmwareTransferRequest : Message {
    /// <summary>
    /// Static, so this lock is shared by every M1FirmwareTransferRequest instance.
    /// </summary>
    private static readonly object M1FirmwareTransferRequestSyncLock = new object();

    private bool updated;

    /// <summary>
    /// The numeric values are what goes on the wire, so changing one changes what is sent and what
    /// is recognised.
    /// </summary>
    public enum FirmwareType {
      FirmwareType_None = 0,
      FirmwareType_CM_Display_Application = 1,
      FirmwareType_CM_Main_Application = 2,
      FirmwareType_CM_Display_Bootloader = 10,
      FirmwareType_CM_Main_Bootloader = 11,
      FirmwareType_LRR_Application = 20,
      FirmwareType_LRR_Application_UK = 21,
      FirmwareType_LRR_Application_CSMA = 23,
    }
    #region Fields
    public const int FIRMWARESIZE_FIELD_NUMBER = 1;
    private long? m_firmwareSize;
    public const int NUMBEROFPARTS_FIELD_NUMBER = 2;
    private int? m_numberOfParts;
    public const int FILENUMBER_FIELD_NUMBER = 3;
    private int? m_fileNumber;
    public const int TYPE_FIELD_NUMBER = 4;
    private FirmwareType? m_type;
    #endregion

    /// <summary>
    /// Has* only reports whether a value was assigned or parsed; it does not control output,
    /// because Write emits every field.
    /// </summary>
    public bool HasFirmwareSize { get { return m_firmwareSize != null; } }
    public long firmwareSize {
      get { return this.m_firmwareSize.GetValueOrDefault(); }
      set {
        if (m_firmwareSize != value) {
          lock (M1FirmwareTransferRequestSyncLock) {
            m_firmwareSize = value;
            updated = true;
          }
        }
      }
    }

    public bool HasNumberOfParts { get { return m_numberOfParts != null; } }
    public int numberOfParts {
      get { return this.m_numberOfParts.GetValueOrDefault(); }
      set {
        if (m_numberOfParts != value) {
          lock (M1FirmwareTransferRequestSyncLock) {
            m_numberOfParts = value;
            updated = true;
          }
        }
      }
    }

    public bool HasFileNumber { get { return m_fileNumber != null; } }
    public int fileNumber {
      get { return this.m_fileNumber.GetValueOrDefault(); }
      set {
        if (m_fileNumber != value) {
          lock (M1FirmwareTransferRequestSyncLock) {
            m_fileNumber = value;
            updated = true;
          }
        }
      }
    }

    public bool HasType { get { return m_type != null; } }
    public FirmwareType type {
      get { return this.m_type.GetValueOrDefault(); }
      set {
        if (m_type != value) {
          lock (M1FirmwareTransferRequestSyncLock) {
            m_type = value;
            updated = true;
          }
        }
      }
    }

    // Cached serialisation size
    private int memoizedSerializedSize = -1;

    public override void WriteTo(Stream output) {
      lock (M1FirmwareTransferRequestSyncLock) {
        int size = this.SerializedSize();
        CodedOutputStream codedOutput = CodedOutputStream.newInstance(output, size);
        this.Write(codedOutput);
        codedOutput.flush();
      }
    }

    /// <summary>
    /// Same framing as the other messages: a varint length covering the address and the body, then
    /// the varint address, then the body.
    /// </summary>
    public override void WriteDelimitedTo(Stream output, int address) {
      lock (M1FirmwareTransferRequestSyncLock) {
        int size = this.SerializedSize() + CodedOutputStream.computeUInt32SizeNoTag(((int)address));
        int totalBufferSize = size;
        totalBufferSize += CodedOutputStream.computeInt32SizeNoTag(size);
        CodedOutputStream codedOutput = CodedOutputStream.newInstance(output, totalBufferSize);
        codedOutput.writeInt32NoTag(size);
        codedOutput.writeUInt32NoTag(address);
        this.Write(codedOutput);
        codedOutput.flush();
      }
    }

    public override byte[] GetBytes() {
      lock (M1FirmwareTransferRequestSyncLock) {
        byte[] result = null;

        using (MemoryStream ms = new MemoryStream()) {
          this.WriteTo(ms);
          ms.Seek(0, SeekOrigin.Begin);
          result = new byte[ms.Length];
          ms.Read(result, 0, (int)ms.Length);
        }
        return result;
      }
    }

    public override byte[] GetBytesDelimited(int address) {
      lock (M1FirmwareTransferRequestSyncLock) {
        byte[] result = null;

        using (MemoryStream ms = new MemoryStream()) {
          this.WriteDelimitedTo(ms, address);
          ms.Seek(0, SeekOrigin.Begin);
          result = new byte[ms.Length];
          ms.Read(result, 0, (int)ms.Length);
        }
        return result;
      }
    }

    /// <summary>
    /// Calls the writer for every field, so an object with nothing set still writes four fields
    /// holding 0.
    /// </summary>
    protected override void Write(CodedOutputStream output) {
      lock (M1FirmwareTransferRequestSyncLock) {
        output.writeInt64(1, this.firmwareSize);
        output.writeInt32(2, this.numberOfParts);
        output.writeInt32(3, this.fileNumber);
        output.writeEnum(4, (int)this.type);

        WriteUnknownFields(output);
      }
    }

    /// <summary>
    /// Needs one compute call per field Write emits. Example: a firmwareSize of 70000 needs a
    /// 3-byte varint, so field 1 counts 4 bytes with its tag.
    /// </summary>
    protected override int SerializedSize() {
      // Do not lock here - locking occurs by size callers
      int size = UnknownFieldsSerializedSize;

      if (memoizedSerializedSize != -1
          && updated == false) {
        return memoizedSerializedSize + this.UnknownFieldsSerializedSize;
      }

      lock (M1FirmwareTransferRequestSyncLock) {
        size = 0;
        size += CodedOutputStream.computeInt64Size(1, this.firmwareSize);
        size += CodedOutputStream.computeInt32Size(2, this.numberOfParts);
        size += CodedOutputStream.computeInt32Size(3, this.fileNumber);
        size += CodedOutputStream.computeEnumSize(4, (int)this.type);

        memoizedSerializedSize = size;
        updated = false;
      }
      return memoizedSerializedSize + this.UnknownFieldsSerializedSize;
    }

    #region Static parseM1FirmwareTransferRequest 

    public static M1FirmwareTransferRequest ParseM1FirmwareTransferRequest(byte[] bytes) {
      return ParseM1FirmwareTransferRequest(CodedInputStream.newInstance(bytes));
    }

    public static M1FirmwareTransferRequest ParseM1FirmwareTransferRequest(byte[] bytes, int offset, int length) {
      return ParseM1FirmwareTransferRequest(CodedInputStream.newInstance(bytes, offset, length));
    }

    public static M1FirmwareTransferRequest ParseM1FirmwareTransferRequest(Stream stream) {
      CodedInputStream cis = CodedInputStream.newInstance(stream);
      return ParseM1FirmwareTransferRequest(cis);
    }

    /// <summary>
    /// Each tag is the field number times eight plus varint type 0, giving 8, 16, 24 and 32; a
    /// repeated tag replaces the earlier value.
    /// </summary>
    private static M1FirmwareTransferRequest ParseM1FirmwareTransferRequest(CodedInputStream input) {
      M1FirmwareTransferRequest result = new M1FirmwareTransferRequest();
      while (true) {
        int tag = input.readTag();
        switch (tag) {
          case 0: {
            return result;
          }
          default: {
            result.ParseUnknownField(tag, input);
            break;
          }
          case 8: {
            result.firmwareSize = input.readInt64();
            break;
          }
          case 16: {
            result.numberOfParts = input.readInt32();
            break;
          }
          case 24: {
            result.fileNumber = input.readInt32();
            break;
          }
          case 32: {
            // The integer is cast without a range check, so a number with no enum name is kept as
            // a bare FirmwareType value and written back unchanged.
            result.type = (FirmwareType)input.readEnum();
            break;
          }
        }
      }
    }
    #endregion

    /// <summary>
    /// M1BluetoothFirmwareProgramRequest uses this builder to parse each field-6 entry through
    /// readMessage.
    /// </summary>
    public sealed class M1FirmwareTransferRequestBuilder : MessageBuilder<M1FirmwareTransferRequest> {
      protected override M1FirmwareTransferRequest Parse(CodedInputStream input) {
        return ParseM1FirmwareTransferRequest(input);
      }
    }
  }
}
