/*
 * Defines two messages that write themselves as tagged varint fields through CodedOutputStream and
 * rebuild themselves from CodedInputStream. M1BluetoothFirmwareUpdateDevice holds one
 * M1BluetoothDevice and a list of integer file numbers. M1BluetoothFirmwareProgramRequest holds a
 * request id, a list of those device entries, a part size, a list of M1FirmwareTransferRequest
 * messages and an optional reset timeout. Every write path calls SerializedSize before Write, and
 * the computed size is cached until a mutator sets the updated flag. Parsing reads tags in a loop,
 * sends known tags to the setters and adders and the rest to ParseUnknownField, and nested
 * builders let a parent read its children through readMessage.
 */
using System.IO;
using System;
using System.Collections.Generic;

using VarintEncodingBase;

namespace Elronex.Device.M1.Bt.Messages {
  public class M1BluetoothFirmwareUpdateDevice : Message {
    /// <summary>
    /// Static, so one lock is shared by every instance of this class; C# locks are re-entrant on
    /// the same thread, so GetBytes, WriteTo, Write and SerializedSize can nest their locks without
    /// deadlocking.
    /// </summary>
    private static readonly object M1BluetoothFirmwareUpdateDeviceSyncLock = new object();

    /// <summary>
    /// Every mutator sets this, and SerializedSize clears it after recomputing; the cached size is
    /// reused only while this is false and the cache is no longer -1.
    /// </summary>
    private bool updated;

    #region Fields
    /// <summary>
    /// Each tag is the field number times eight plus the wire type, so device, which is field 1 and
    /// length-delimited (type 2), is parsed under tag 10.
    /// </summary>
    public const int DEVICE_FIELD_NUMBER = 1;
    private M1BluetoothDevice m_device;
    public const int FILENUMBERS_FIELD_NUMBER = 2;
    private readonly List<int> m_fileNumbers = new List<int>();
    #endregion

    public bool HasDevice { get { return m_device != null; } }
    public M1BluetoothDevice device {
      get { return m_device; }
      set {
        // Compares references, so assigning the same instance again leaves the cached size valid.
        if (m_device != value) {
          lock (M1BluetoothFirmwareUpdateDeviceSyncLock) {
            m_device = value;
            updated = true;
          }
        }
      }
    }

    /// <summary>
    /// Returns the backing list itself, so any later Add, Remove or Clear invalidates an
    /// enumeration that is still running.
    /// </summary>
    public IEnumerable<int> fileNumbers { get { return m_fileNumbers; } }
    public bool HasFileNumbers { get { return m_fileNumbers.Count > 0; } }

    /// <summary>
    /// Duplicates are kept, and Write emits each value as its own field-2 entry.
    /// </summary>
    public void AddFileNumbersItem(int item) {
      lock (M1BluetoothFirmwareUpdateDeviceSyncLock) {
        m_fileNumbers.Add(item);
        updated = true;
      }
    }
    /// <summary>
    /// List.Remove drops only the first match, so one call removes one copy of a repeated number;
    /// an absent value changes nothing and keeps the cache.
    /// </summary>
    public void RemoveFileNumbersItem(int item) {
      if (m_fileNumbers.Contains(item)) {
        lock (M1BluetoothFirmwareUpdateDeviceSyncLock) {
          m_fileNumbers.Remove(item);
          updated = true;
        }
      }
    }

    /// <summary>
    /// An index at or past Count throws IndexOutOfRangeException here; a negative index passes this
    /// check, and the list indexer then throws ArgumentOutOfRangeException instead.
    /// </summary>
    public int GetFileNumbersAtIndex(int index) {
      if (m_fileNumbers.Count > index) {
        return m_fileNumbers[index];
      } else {
        throw new IndexOutOfRangeException();
      }
    }
    public void ClearFileNumbers() {
      lock (M1BluetoothFirmwareUpdateDeviceSyncLock) {
        m_fileNumbers.Clear();
        updated = true;
      }
    }
    // Cached serialisation size
    private int memoizedSerializedSize = -1;

    /// <summary>
    /// SerializedSize runs first, which also refreshes the cache, and the body is then written with
    /// no prefix.
    /// </summary>
    public override void WriteTo(Stream output) {
      lock (M1BluetoothFirmwareUpdateDeviceSyncLock) {
        int size = this.SerializedSize();
        CodedOutputStream codedOutput = CodedOutputStream.newInstance(output, size);
        this.Write(codedOutput);
        codedOutput.flush();
      }
    }

    /// <summary>
    /// Layout: a varint length, then a varint address, then the body, where the length counts the
    /// address bytes plus the body. Example: a 20-byte body with address 3 gives a length of 21,
    /// because the address takes one byte; the prefix takes one byte, for 22 bytes in all.
    /// </summary>
    public override void WriteDelimitedTo(Stream output, int address) {
      lock (M1BluetoothFirmwareUpdateDeviceSyncLock) {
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

    /// <summary>
    /// Writes into a MemoryStream, rewinds it and copies its whole length into a new array.
    /// </summary>
    public override byte[] GetBytes() {
      lock (M1BluetoothFirmwareUpdateDeviceSyncLock) {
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

    /// <summary>
    /// Same as GetBytes, but the array starts with the length and address prefix.
    /// </summary>
    public override byte[] GetBytesDelimited(int address) {
      lock (M1BluetoothFirmwareUpdateDeviceSyncLock) {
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
    /// Calls writeMessage for field 1 whether or not HasDevice is true. Each file number is then
    /// written as a separate unpacked field-2 varint, and retained unknown fields come last.
    /// </summary>
    protected override void Write(CodedOutputStream output) {
      lock (M1BluetoothFirmwareUpdateDeviceSyncLock) {
        output.writeMessage(1, device);
        if (m_fileNumbers.Count > 0) {
          foreach (int element in m_fileNumbers) {
            output.writeInt32(2, element);
          }
        }

        WriteUnknownFields(output);
      }
    }

    protected override int SerializedSize() {
      // Do not lock here - locking occurs by size callers
      int size = UnknownFieldsSerializedSize;

      // The cache excludes unknown-field bytes, and they are added back on each return.
      if (memoizedSerializedSize != -1
          && updated == false) {
        return memoizedSerializedSize + this.UnknownFieldsSerializedSize;
      }

      lock (M1BluetoothFirmwareUpdateDeviceSyncLock) {
        size = 0;
        size += CodedOutputStream.computeMessageSize(1, device);
        int dataSize = 0;
        foreach (int element in m_fileNumbers) {
          dataSize += CodedOutputStream.computeInt32SizeNoTag(element);
        }
        size += dataSize;
        // Each element gets one tag byte, because tag 16 fits in one byte. Example: the numbers 5
        // and 300 take 1 and 2 varint bytes, so dataSize is 3, this line adds 2, and the field
        // totals 5.
        size += m_fileNumbers.Count;

        memoizedSerializedSize = size;
        updated = false;
      }
      return memoizedSerializedSize + this.UnknownFieldsSerializedSize;
    }

    #region Static parseM1BluetoothFirmwareUpdateDevice 

    public static M1BluetoothFirmwareUpdateDevice ParseM1BluetoothFirmwareUpdateDevice(byte[] bytes) {
      return ParseM1BluetoothFirmwareUpdateDevice(CodedInputStream.newInstance(bytes));
    }

    public static M1BluetoothFirmwareUpdateDevice ParseM1BluetoothFirmwareUpdateDevice(byte[] bytes, int offset, int length) {
      return ParseM1BluetoothFirmwareUpdateDevice(CodedInputStream.newInstance(bytes, offset, length));
    }

    public static M1BluetoothFirmwareUpdateDevice ParseM1BluetoothFirmwareUpdateDevice(Stream stream) {
      CodedInputStream cis = CodedInputStream.newInstance(stream);
      return ParseM1BluetoothFirmwareUpdateDevice(cis);
    }

    /// <summary>
    /// Runs until a tag of 0 is read. C# matches case labels regardless of their order, so default
    /// receives only unmatched tags. A repeated device tag overwrites the earlier value through the
    /// setter.
    /// </summary>
    private static M1BluetoothFirmwareUpdateDevice ParseM1BluetoothFirmwareUpdateDevice(CodedInputStream input) {
      M1BluetoothFirmwareUpdateDevice result = new M1BluetoothFirmwareUpdateDevice();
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
          case 10: {
            // Tag 10 is field 1, length-delimited; the builder parses the nested device bytes.
            result.device = input.readMessage(new M1BluetoothDevice.M1BluetoothDeviceBuilder());
            break;
          }
          case 16: {
            // Tag 16 is one file number in unpacked varint form.
            result.AddFileNumbersItem(input.readInt32());
            break;
          }
          // Tag 18 is field 2 in packed form: a byte length followed by back-to-back varints.
          // pushLimit stops the loop at the end of that run, and popLimit restores the outer
          // bound. Both forms can appear in one message, and both append to the same list.
          case 18: {
            int limit = input.readRawVarint32();
            int oldLimit = input.pushLimit((int)limit);
            while (input.getBytesUntilLimit() > 0) {
              result.AddFileNumbersItem(input.readInt32());
            }
            input.popLimit(oldLimit);
            break;
          }
        }
      }
    }
    #endregion

    /// <summary>
    /// Lets a parent parse this message through readMessage, as tag 18 of
    /// M1BluetoothFirmwareProgramRequest does.
    /// </summary>
    public sealed class M1BluetoothFirmwareUpdateDeviceBuilder : MessageBuilder<M1BluetoothFirmwareUpdateDevice> {
      protected override M1BluetoothFirmwareUpdateDevice Parse(CodedInputStream input) {
        return ParseM1BluetoothFirmwareUpdateDevice(input);
      }
    }
  }
  public class M1BluetoothFirmwareProgramRequest : Message {
    /// <summary>
    /// Separate from the locks of the child message classes.
    /// </summary>
    private static readonly object M1BluetoothFirmwareProgramRequestSyncLock = new object();

    private bool updated;

    #region Fields
    /// <summary>
    /// Field numbers are not contiguous (1, 2, 5, 6, 10), and the parser's tags follow from them:
    /// partSize gives 5×8=40 and resetTimeout gives 10×8=80.
    /// </summary>
    public const int REQUESTID_FIELD_NUMBER = 1;
    private byte[] m_requestId;
    public const int DEVICES_FIELD_NUMBER = 2;
    private readonly List<M1BluetoothFirmwareUpdateDevice> m_devices = new List<M1BluetoothFirmwareUpdateDevice>();
    public const int PARTSIZE_FIELD_NUMBER = 5;
    private int? m_partSize;
    public const int FILETRANSFERS_FIELD_NUMBER = 6;
    private readonly List<M1FirmwareTransferRequest> m_fileTransfers = new List<M1FirmwareTransferRequest>();
    public const int RESETTIMEOUT_FIELD_NUMBER = 10;
    private int? m_resetTimeout;
    #endregion

    public bool HasRequestId { get { return m_requestId != null; } }
    public byte[] requestId {
      // An unset id reads as an empty array, so Write always passes field 1 a value.
      get { return this.m_requestId ?? new byte[0]; }
      set {
        // Compares array references, not contents, so an equal but distinct array still marks the
        // size stale.
        if (m_requestId != value) {
          lock (M1BluetoothFirmwareProgramRequestSyncLock) {
            m_requestId = value;
            updated = true;
          }
        }
      }
    }

    public IEnumerable<M1BluetoothFirmwareUpdateDevice> devices { get { return m_devices; } }
    public bool HasDevices { get { return m_devices.Count > 0; } }

    public void AddDevicesItem(M1BluetoothFirmwareUpdateDevice item) {
      lock (M1BluetoothFirmwareProgramRequestSyncLock) {
        m_devices.Add(item);
        updated = true;
      }
    }
    public void RemoveDevicesItem(M1BluetoothFirmwareUpdateDevice item) {
      if (m_devices.Contains(item)) {
        lock (M1BluetoothFirmwareProgramRequestSyncLock) {
          m_devices.Remove(item);
          updated = true;
        }
      }
    }

    public M1BluetoothFirmwareUpdateDevice GetDevicesAtIndex(int index) {
      if (m_devices.Count > index) {
        return m_devices[index];
      } else {
        throw new IndexOutOfRangeException();
      }
    }
    public void ClearDevices() {
      lock (M1BluetoothFirmwareProgramRequestSyncLock) {
        m_devices.Clear();
        updated = true;
      }
    }
    public bool HasPartSize { get { return m_partSize != null; } }
    public int partSize {
      get { return this.m_partSize.GetValueOrDefault(); }
      set {
        // Lifted comparison: null differs from 0, so assigning 0 to an unset part size still
        // stores it and makes HasPartSize true. Write emits field 5 either way.
        if (m_partSize != value) {
          lock (M1BluetoothFirmwareProgramRequestSyncLock) {
            m_partSize = value;
            updated = true;
          }
        }
      }
    }

    public IEnumerable<M1FirmwareTransferRequest> fileTransfers { get { return m_fileTransfers; } }
    public bool HasFileTransfers { get { return m_fileTransfers.Count > 0; } }

    public void AddFileTransfersItem(M1FirmwareTransferRequest item) {
      lock (M1BluetoothFirmwareProgramRequestSyncLock) {
        m_fileTransfers.Add(item);
        updated = true;
      }
    }
    public void RemoveFileTransfersItem(M1FirmwareTransferRequest item) {
      if (m_fileTransfers.Contains(item)) {
        lock (M1BluetoothFirmwareProgramRequestSyncLock) {
          m_fileTransfers.Remove(item);
          updated = true;
        }
      }
    }

    public M1FirmwareTransferRequest GetFileTransfersAtIndex(int index) {
      if (m_fileTransfers.Count > index) {
        return m_fileTransfers[index];
      } else {
        throw new IndexOutOfRangeException();
      }
    }
    public void ClearFileTransfers() {
      lock (M1BluetoothFirmwareProgramRequestSyncLock) {
        m_fileTransfers.Clear();
        updated = true;
      }
    }
    public bool HasResetTimeout { get { return m_resetTimeout != null; } }

    /// <summary>
    /// resetTimeout is the only field here that can be unset again; clearing it drops field 10 from
    /// the output.
    /// </summary>
    public void ClearResetTimeout() {
      lock (M1BluetoothFirmwareProgramRequestSyncLock) {
        m_resetTimeout = null;
        updated = true;
      }
    }
    public int resetTimeout {
      get { return this.m_resetTimeout.GetValueOrDefault(); }
      set {
        if (m_resetTimeout != value) {
          lock (M1BluetoothFirmwareProgramRequestSyncLock) {
            m_resetTimeout = value;
            updated = true;
          }
        }
      }
    }
    // Cached serialisation size
    private int memoizedSerializedSize = -1;

    public override void WriteTo(Stream output) {
      lock (M1BluetoothFirmwareProgramRequestSyncLock) {
        int size = this.SerializedSize();
        CodedOutputStream codedOutput = CodedOutputStream.newInstance(output, size);
        this.Write(codedOutput);
        codedOutput.flush();
      }
    }

    public override void WriteDelimitedTo(Stream output, int address) {
      lock (M1BluetoothFirmwareProgramRequestSyncLock) {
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
      lock (M1BluetoothFirmwareProgramRequestSyncLock) {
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
      lock (M1BluetoothFirmwareProgramRequestSyncLock) {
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
    /// Fields go out in the order 1, 2, 5, 6, 10. Each device and each transfer becomes its own
    /// length-delimited entry, and of the scalar fields only resetTimeout is skipped when unset.
    /// </summary>
    protected override void Write(CodedOutputStream output) {
      lock (M1BluetoothFirmwareProgramRequestSyncLock) {
        output.writeBytes(1, requestId);
        if (m_devices.Count > 0) {
          foreach (M1BluetoothFirmwareUpdateDevice element in m_devices) {
            output.writeMessage(2, element);
          }
        }
        output.writeInt32(5, this.partSize);
        if (m_fileTransfers.Count > 0) {
          foreach (M1FirmwareTransferRequest element in m_fileTransfers) {
            output.writeMessage(6, element);
          }
        }
        if (HasResetTimeout) {
          output.writeInt32(10, this.resetTimeout);
        }

        WriteUnknownFields(output);
      }
    }

    /// <summary>
    /// Must match Write field by field, because WriteTo and WriteDelimitedTo size their output from
    /// this result.
    /// </summary>
    protected override int SerializedSize() {
      // Do not lock here - locking occurs by size callers
      int size = UnknownFieldsSerializedSize;

      if (memoizedSerializedSize != -1
          && updated == false) {
        return memoizedSerializedSize + this.UnknownFieldsSerializedSize;
      }

      lock (M1BluetoothFirmwareProgramRequestSyncLock) {
        size = 0;
        size += CodedOutputStream.computeBytesSize(1, this.requestId);
        foreach (M1BluetoothFirmwareUpdateDevice element in m_devices) {
          size += CodedOutputStream.computeMessageSize(2, element);
        }
        size += CodedOutputStream.computeInt32Size(5, this.partSize);
        foreach (M1FirmwareTransferRequest element in m_fileTransfers) {
          size += CodedOutputStream.computeMessageSize(6, element);
        }
        if (HasResetTimeout) {
          size += CodedOutputStream.computeInt32Size(10, this.resetTimeout);
        }

        memoizedSerializedSize = size;
        updated = false;
      }
      return memoizedSerializedSize + this.UnknownFieldsSerializedSize;
    }

    #region Static parseM1BluetoothFirmwareProgramRequest 

    public static M1BluetoothFirmwareProgramRequest ParseM1BluetoothFirmwareProgramRequest(byte[] bytes) {
      return ParseM1BluetoothFirmwareProgramRequest(CodedInputStream.newInstance(bytes));
    }

    public static M1BluetoothFirmwareProgramRequest ParseM1BluetoothFirmwareProgramRequest(byte[] bytes, int offset, int length) {
      return ParseM1BluetoothFirmwareProgramRequest(CodedInputStream.newInstance(bytes, offset, length));
    }

    public static M1BluetoothFirmwareProgramRequest ParseM1BluetoothFirmwareProgramRequest(Stream stream) {
      CodedInputStream cis = CodedInputStream.newInstance(stream);
      return ParseM1BluetoothFirmwareProgramRequest(cis);
    }

    /// <summary>
    /// This parser has no packed branch. Tags 18 and 50 read child messages through their builders
    /// and append them, and repeated scalar tags overwrite earlier values.
    /// </summary>
    private static M1BluetoothFirmwareProgramRequest ParseM1BluetoothFirmwareProgramRequest(CodedInputStream input) {
      M1BluetoothFirmwareProgramRequest result = new M1BluetoothFirmwareProgramRequest();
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
          case 10: {
            result.requestId = input.readBytes();
            break;
          }
          case 18: {
            result.AddDevicesItem(input.readMessage(new M1BluetoothFirmwareUpdateDevice.M1BluetoothFirmwareUpdateDeviceBuilder()));
            break;
          }
          case 40: {
            result.partSize = input.readInt32();
            break;
          }
          case 50: {
            result.AddFileTransfersItem(input.readMessage(new M1FirmwareTransferRequest.M1FirmwareTransferRequestBuilder()));
            break;
          }
          case 80: {
            result.resetTimeout = input.readInt32();
            break;
          }
        }
      }
    }
    #endregion

    public sealed class M1BluetoothFirmwareProgramRequestBuilder : MessageBuilder<M1BluetoothFirmwareProgramRequest> {
      protected override M1BluetoothFirmwareProgramRequest Parse(CodedInputStream input) {
        return ParseM1BluetoothFirmwareProgramRequest(input);
      }
    }
  }
}
