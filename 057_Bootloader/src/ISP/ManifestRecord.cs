/*
 * Models a configuration record and its nested settings messages, each of which writes itself in a
 * protobuf-style tagged varint wire format and parses itself back from bytes or a stream.
 * ManifestRecord holds optional child messages (software and target numbers, serial, TCP,
 * Bluetooth, HID, CAN and I2C settings) plus enums and a flag, and nests each present child as a
 * length-delimited field through writeMessage. Each setter that stores a different value raises an
 * `updated` flag, which tells SerializedSize whether it can reuse its memoized size. WriteTo first
 * asks SerializedSize for the byte count to size the CodedOutputStream, and only then lets Write
 * fill it. Parsing runs the other way: a static parser reads tags until tag 0, nested fields go
 * through the builder classes, and unrecognized tags go to the base class.
 */
namespace ISP {
  /// <summary>
  /// Top-level message. Every scalar and enum field is kept in a nullable backing field and every
  /// child in a reference field, so "absent" (null) can be told apart from a stored default value
  /// through the Has properties, while the plain getters hide that difference by returning a
  /// default.
  /// </summary>
  public class ManifestRecord : VarintEncodingBase.Message {
    /// <summary>
    /// Static, so one lock object is shared by every ManifestRecord instance: setters, Clear
    /// methods, Write and SerializedSize on different records all queue on it. GetBytes takes it,
    /// then WriteTo and Write take it again on the same thread, which works because a C# lock is
    /// reentrant.
    /// </summary>
    private static readonly object ManifestRecordSyncLock = new object();
    /// <summary>
    /// Raised by every setter that stores a new value and by each Clear method, and lowered only
    /// when SerializedSize recomputes; while it stays false and a size is memoized, SerializedSize
    /// may return the cached number.
    /// </summary>
    private bool updated = false;
    /// <summary>
    /// The numeric values are what goes on the wire. Values 2, 4, 5 and 8 have no name here, but
    /// the parser casts whatever number it reads, so such a value is kept and written back
    /// unchanged.
    /// </summary>
    public enum CommunicationMode {
      COMM_UNSET = 0,
      SERIAL_PORT = 1,
      BT_CLIENT = 3,
      CAN_BUS = 6,
      HID_USB = 7,
      IRDA = 9,
    }

    /// <summary>
    /// Written only when HasNetworkFraming is true; ClearNetworkFraming drops field 7 from the
    /// output again.
    /// </summary>
    public enum NetworkFraming {
      FRAMING_UNSET = 0,
      DIRECT_FRAMING = 1,
      ADDRESSED_FRAMING = 2,
    }

    /// <summary>
    /// Unlike most enums in ManifestRecord, field 8 is written even when unset, as value 0
    /// (FILE_FORMAT_UNSET).
    /// </summary>
    public enum FileFormat {
      FILE_FORMAT_UNSET = 0,
      SREC = 1,
      RAW = 2,
    }

    /// <summary>
    /// Each member's value is the rate itself, so the wire carries e.g. 115200 rather than an
    /// index; as a varint 9600 takes 2 bytes and 115200 takes 3.
    /// </summary>
    public enum BaudRates {
      BAUD_UNSET = 0,
      _2400 = 2400,
      _4800 = 4800,
      _9600 = 9600,
      _19200 = 19200,
      _38400 = 38400,
      _57600 = 57600,
      _115200 = 115200,
    }

    /// <summary>
    /// The stored number is the digit in the name plus one: _0 is 1, _1 is 2, _2 is 3, so
    /// StopBits._1 goes on the wire as 2.
    /// </summary>
    public enum StopBits {
      STOP_BITS_UNSET = 0,
      _0 = 1,
      _1 = 2,
      _2 = 3,
    }

    public enum Parity {
      PARITY_UNSET = 0,
      NONE = 1,
      ODD = 2,
      EVEN = 3,
    }

    /// <summary>
    /// Values equal the bit count, so _7 and _8 are written as 7 and 8.
    /// </summary>
    public enum DataBits {
      DATA_BITS_UNSET = 0,
      _7 = 7,
      _8 = 8,
    }

    /// <summary>
    /// Has no UNSET member: 0 is INIT_TYPE_ST, which is also what the frameType getter returns when
    /// nothing is stored, so only HasFrameType tells an unset field from an explicit INIT_TYPE_ST.
    /// </summary>
    public enum CanFrameType {
      INIT_TYPE_ST = 0,
      INIT_TYPE_EX = 1,
    }

    /// <summary>
    /// Unlike BaudRates these are index codes, 1 for _1M up to 9 for _5K, not the rate in bits per
    /// second; 0 means unset.
    /// </summary>
    public enum CanBaudRates {
      BAUD_RATE_UNSET = 0,
      _1M = 1,
      _500K = 2,
      _250K = 3,
      _125K = 4,
      _100K = 5,
      _50K = 6,
      _20K = 7,
      _10K = 8,
      _5K = 9,
    }

    public enum FillPattern {
      FILL_PATTERN_UNSET = 0,
      PATTERN_FF = 1,
      PATTERN_00 = 2,
      /// <summary>
      /// NO_PATTERN and FILL_PATTERN_UNSET share value 0 and cannot be told apart. The fillPattern
      /// getter returns PATTERN_FF when nothing is stored, so to get 0 a caller must assign
      /// NO_PATTERN explicitly, which also makes HasFillPattern true and writes field 12.
      /// </summary>
      NO_PATTERN = FILL_PATTERN_UNSET,
    }
    /// <summary>
    /// Field numbers combine with a wire type into the tag the parser switches on: tag = number
    /// &lt;&lt; 3 | wire type, so field 1 as a length-delimited message (type 2) arrives as tag 10.
    /// </summary>
    public const int SOFTWARE_FIELD_NUMBER = 1;
    private ISP.ManifestRecord.SoftwareInformation m_software;
    public bool HasSoftware {
      get { return m_software != null; }
    }
    /// <summary>
    /// Assigning null removes the child: HasSoftware turns false and Write and SerializedSize skip
    /// field 1.
    /// </summary>
    public ISP.ManifestRecord.SoftwareInformation software {
      get { return m_software; }
      set {
        // The compare runs before the lock, so assigning an equal value neither locks nor raises
        // updated, and a memoized size stays valid.
        if (m_software != value) {
          lock (ManifestRecordSyncLock) {
            m_software = value;
            updated = true;
          }
        }
      }
    }

    public const int TARGET_FIELD_NUMBER = 2;
    private ISP.ManifestRecord.TargetInformation m_target;
    public bool HasTarget {
      get { return m_target != null; }
    }
    public ISP.ManifestRecord.TargetInformation target {
      get { return m_target; }
      set {
        if (m_target != value) {
          lock (ManifestRecordSyncLock) {
            m_target = value;
            updated = true;
          }
        }
      }
    }

    public const int COMMUNICATIONS_FIELD_NUMBER = 3;
    private ISP.ManifestRecord.SerialPortSettings m_communications;
    public bool HasCommunications {
      get { return m_communications != null; }
    }
    public ISP.ManifestRecord.SerialPortSettings communications {
      get { return m_communications; }
      set {
        if (m_communications != value) {
          lock (ManifestRecordSyncLock) {
            m_communications = value;
            updated = true;
          }
        }
      }
    }

    public const int COMMUNICATIONMODE_FIELD_NUMBER = 4;
    private ISP.ManifestRecord.CommunicationMode? m_communicationMode = null;
    public bool HasCommunicationMode {
      get { return m_communicationMode != null; }
    }
    public ISP.ManifestRecord.CommunicationMode communicationMode {
      // With nothing stored the getter reports COMM_UNSET, and Write still emits field 4 with that
      // 0, because communicationMode is written unconditionally.
      get { return m_communicationMode ?? global::ISP.ManifestRecord.CommunicationMode.COMM_UNSET; }
      set {
        // A null backing value compares unequal to every enum value, so assigning COMM_UNSET to an
        // unset field still stores it and turns HasCommunicationMode true.
        if (m_communicationMode != value) {
          lock (ManifestRecordSyncLock) {
            m_communicationMode = value;
            updated = true;
          }
        }
      }
    }

    public const int TCPSERVERSETTINGS_FIELD_NUMBER = 5;
    private ISP.ManifestRecord.TcpServerSettings m_tcpServerSettings;
    public bool HasTcpServerSettings {
      get { return m_tcpServerSettings != null; }
    }
    public ISP.ManifestRecord.TcpServerSettings tcpServerSettings {
      get { return m_tcpServerSettings; }
      set {
        if (m_tcpServerSettings != value) {
          lock (ManifestRecordSyncLock) {
            m_tcpServerSettings = value;
            updated = true;
          }
        }
      }
    }

    public const int BLUETOOTHSERVERSETTINGS_FIELD_NUMBER = 6;
    private ISP.ManifestRecord.BluetoothServerSettings m_bluetoothServerSettings;
    public bool HasBluetoothServerSettings {
      get { return m_bluetoothServerSettings != null; }
    }
    public ISP.ManifestRecord.BluetoothServerSettings bluetoothServerSettings {
      get { return m_bluetoothServerSettings; }
      set {
        if (m_bluetoothServerSettings != value) {
          lock (ManifestRecordSyncLock) {
            m_bluetoothServerSettings = value;
            updated = true;
          }
        }
      }
    }

    public const int NETWORKFRAMING_FIELD_NUMBER = 7;
    private ISP.ManifestRecord.NetworkFraming? m_networkFraming = null;
    public bool HasNetworkFraming {
      get { return m_networkFraming != null; }
    }
    /// <summary>
    /// Absent by default; when set it is written as field 7 (tag 56), and ClearNetworkFraming below
    /// puts it back to absent.
    /// </summary>
    public ISP.ManifestRecord.NetworkFraming networkFraming {
      get { return m_networkFraming ?? global::ISP.ManifestRecord.NetworkFraming.FRAMING_UNSET; }
      set {
        if (m_networkFraming != value) {
          lock (ManifestRecordSyncLock) {
            m_networkFraming = value;
            updated = true;
          }
        }
      }
    }
    /// <summary>
    /// Raises updated even if the field was already null, so the next SerializedSize recomputes
    /// even though the bytes do not change.
    /// </summary>
    public void ClearNetworkFraming() {
      lock (ManifestRecordSyncLock) {
        m_networkFraming = null;
        updated = true;
      }
    }

    public const int FILEFORMAT_FIELD_NUMBER = 8;
    private ISP.ManifestRecord.FileFormat? m_fileFormat = null;
    public bool HasFileFormat {
      get { return m_fileFormat != null; }
    }
    public ISP.ManifestRecord.FileFormat fileFormat {
      get { return m_fileFormat ?? global::ISP.ManifestRecord.FileFormat.FILE_FORMAT_UNSET; }
      set {
        if (m_fileFormat != value) {
          lock (ManifestRecordSyncLock) {
            m_fileFormat = value;
            updated = true;
          }
        }
      }
    }

    public const int HIDSETTINGS_FIELD_NUMBER = 9;
    private ISP.ManifestRecord.HidSettings m_hidSettings;
    public bool HasHidSettings {
      get { return m_hidSettings != null; }
    }
    /// <summary>
    /// Assigning null omits field 9 from the output; a child assigned here is written as a nested
    /// length-delimited message.
    /// </summary>
    public ISP.ManifestRecord.HidSettings hidSettings {
      get { return m_hidSettings; }
      set {
        if (m_hidSettings != value) {
          lock (ManifestRecordSyncLock) {
            m_hidSettings = value;
            updated = true;
          }
        }
      }
    }

    public const int CANSETTINGS_FIELD_NUMBER = 10;
    private ISP.ManifestRecord.CanSettings m_canSettings;
    public bool HasCanSettings {
      get { return m_canSettings != null; }
    }
    public ISP.ManifestRecord.CanSettings canSettings {
      get { return m_canSettings; }
      set {
        if (m_canSettings != value) {
          lock (ManifestRecordSyncLock) {
            m_canSettings = value;
            updated = true;
          }
        }
      }
    }

    public const int I2CSETTINGS_FIELD_NUMBER = 11;
    private ISP.ManifestRecord.I2CSettings m_i2CSettings;
    public bool HasI2CSettings {
      get { return m_i2CSettings != null; }
    }
    public ISP.ManifestRecord.I2CSettings i2CSettings {
      get { return m_i2CSettings; }
      set {
        if (m_i2CSettings != value) {
          lock (ManifestRecordSyncLock) {
            m_i2CSettings = value;
            updated = true;
          }
        }
      }
    }

    public const int FILLPATTERN_FIELD_NUMBER = 12;
    private ISP.ManifestRecord.FillPattern? m_fillPattern = null;
    public bool HasFillPattern {
      get { return m_fillPattern != null; }
    }
    public ISP.ManifestRecord.FillPattern fillPattern {
      // An absent fill pattern reads as PATTERN_FF, not as the 0 member, yet nothing is written
      // for it; a reader of the bytes sees no field 12 at all.
      get { return m_fillPattern ?? global::ISP.ManifestRecord.FillPattern.PATTERN_FF; }
      set {
        if (m_fillPattern != value) {
          lock (ManifestRecordSyncLock) {
            m_fillPattern = value;
            updated = true;
          }
        }
      }
    }
    /// <summary>
    /// After clearing, the getter returns PATTERN_FF again and field 12 is left out of Write and
    /// SerializedSize.
    /// </summary>
    public void ClearFillPattern() {
      lock (ManifestRecordSyncLock) {
        m_fillPattern = null;
        updated = true;
      }
    }

    public const int TRIMEMPTYRECORD_FIELD_NUMBER = 13;
    private bool? m_trimEmptyRecord = null;
    public bool HasTrimEmptyRecord {
      get { return m_trimEmptyRecord != null; }
    }
    /// <summary>
    /// Puts field 13 back to absent, after which trimEmptyRecord reads true and nothing is written
    /// for it.
    /// </summary>
    public void ClearTrimEmptyRecord() {
      lock (ManifestRecordSyncLock) {
        m_trimEmptyRecord = null;
        updated = true;
      }
    }
    public bool trimEmptyRecord {
      // Absent reads as true, so only an explicit false is distinguishable; both true and false
      // are written once HasTrimEmptyRecord is true.
      get { return m_trimEmptyRecord ?? true; }
      set {
        if (m_trimEmptyRecord != value) {
          lock (ManifestRecordSyncLock) {
            m_trimEmptyRecord = value;
            updated = true;
          }
        }
      }
    }
    /// <summary>
    /// Child message for field 6. Unlike ManifestRecord, it writes both of its fields on every
    /// call, sending "" and 0 for unset values.
    /// </summary>
    public class BluetoothServerSettings : VarintEncodingBase.Message {
      /// <summary>
      /// Static like the outer lock, so all BluetoothServerSettings instances share it; it is a
      /// different object from ManifestRecord's lock.
      /// </summary>
      private static readonly object BluetoothServerSettingsSyncLock = new object();
      private bool updated = false;
      public const int PAIRINGKEY_FIELD_NUMBER = 1;
      private string m_pairingKey;
      public bool HasPairingKey {
        // Uses IsNullOrEmpty, so a stored "" counts as absent just like null.
        get { return !string.IsNullOrEmpty(m_pairingKey); }
      }
      public string pairingKey {
        // Maps null to "", so Write and SerializedSize never pass null to the string writer.
        get { return string.IsNullOrEmpty(m_pairingKey) ? string.Empty : m_pairingKey; }
        set {
          // null and "" compare unequal here, so switching between them raises updated even though
          // the serialized bytes stay the same.
          if (m_pairingKey != value) {
            lock (BluetoothServerSettingsSyncLock) {
              m_pairingKey = value;
              updated = true;
            }
          }
        }
      }

      public const int DESTINATION_FIELD_NUMBER = 2;
      private uint? m_destination = null;
      public bool HasDestination {
        get { return m_destination != null; }
      }
      public uint destination {
        get { return m_destination ?? 0; }
        set {
          if (m_destination != value) {
            lock (BluetoothServerSettingsSyncLock) {
              m_destination = value;
              updated = true;
            }
          }
        }
      }
      /// <summary>
      /// Gives the base readMessage a way to reach the private parser: ManifestRecord's parser
      /// passes a new instance of this builder when it meets tag 50.
      /// </summary>
      public sealed class BluetoothServerSettingsBuilder : VarintEncodingBase.MessageBuilder<BluetoothServerSettings> {
        protected override BluetoothServerSettings Parse(VarintEncodingBase.CodedInputStream input) {
          return global::ISP.ManifestRecord.BluetoothServerSettings.ParseBluetoothServerSettings(input);
        }
      }

      /// <summary>
      /// SerializedSize runs first because the output stream is created with that byte count; flush
      /// then pushes the buffered bytes into the given stream.
      /// </summary>
      public override void WriteTo(global::System.IO.Stream output) {
        lock (BluetoothServerSettingsSyncLock) {
          int size = SerializedSize();
          VarintEncodingBase.CodedOutputStream codedOutput = VarintEncodingBase.CodedOutputStream.newInstance(output, size);
          Write(codedOutput);
          codedOutput.flush();
        }
      }

      /// <summary>
      /// Frames the message as: varint length, varint address, message body, where the length
      /// counts address plus body. Example with an 8-byte body and address 300: the address needs 2
      /// bytes, so size = 10; the length 10 needs 1 byte, so the buffer is 11 bytes.
      /// </summary>
      public override void WriteDelimitedTo(global::System.IO.Stream output, int address) {
        lock (BluetoothServerSettingsSyncLock) {
          int size = SerializedSize() + VarintEncodingBase.CodedOutputStream.computeUInt32SizeNoTag(address);
          int totalBufferSize = size +
            VarintEncodingBase.CodedOutputStream.computeInt32SizeNoTag(size);

          VarintEncodingBase.CodedOutputStream codedOutput = VarintEncodingBase.CodedOutputStream.newInstance(output, totalBufferSize);
          // Order matters for readers: length prefix first, then address, then the fields,
          // matching the sum computed above.
          codedOutput.writeInt32NoTag(size);
          codedOutput.writeUInt32NoTag(address);
          Write(codedOutput);
          codedOutput.flush();
        }
      }
      /// <summary>
      /// Serializes into a MemoryStream through WriteTo, which takes this same lock again on the
      /// same thread.
      /// </summary>
      public override byte[] GetBytes() {
        lock (BluetoothServerSettingsSyncLock) {
          byte[] serializedMessage;
          using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream())
          {
            WriteTo(ms);
            // WriteTo leaves the position at the end of the stream, so it is rewound before the
            // bytes are copied into an array of exactly ms.Length.
            ms.Seek(0, global::System.IO.SeekOrigin.Begin);
            serializedMessage = new byte[ms.Length];
            ms.Read(serializedMessage, 0, (int)ms.Length);
          }
          return serializedMessage;
        }
      }

      public override byte[] GetBytesDelimited(int address) {
        lock (BluetoothServerSettingsSyncLock) {
          byte[] serializedMessage;
          using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream())
          {
            WriteDelimitedTo(ms, address);
            ms.Seek(0, global::System.IO.SeekOrigin.Begin);
            serializedMessage = new byte[ms.Length];
            ms.Read(serializedMessage, 0, (int)ms.Length);
          }
          return serializedMessage;
        }
      }

      /// <summary>
      /// Writes both fields every time in field-number order, then any unknown fields kept from
      /// parsing; SerializedSize adds the same parts.
      /// </summary>
      protected override void Write(VarintEncodingBase.CodedOutputStream output) {
        lock (BluetoothServerSettingsSyncLock)
        {
          output.writeString(1, pairingKey);
          // The cast keeps the same 32 bits, so a destination above int.MaxValue reaches
          // writeUInt32 as a negative int.
          output.writeUInt32(2, (int) destination);
          WriteUnknownFields(output);
        }
      }
      /// <summary>
      /// -1 means not yet computed. It holds the size of the known fields only; unknown fields are
      /// added on each call.
      /// </summary>
      private int memoizedSerializedSize = -1;
      protected override int SerializedSize()
      {
        // Read on every call, outside the cache, so changes to the unknown-field set are always
        // counted.
        int unknownFieldsSize = UnknownFieldsSerializedSize;
        int currentSize = memoizedSerializedSize;
        // The fast path is checked without the lock; any setter that ran since the last compute
        // leaves updated true and forces the recount below.
        if ((currentSize != -1) && (updated == false)) {
          return currentSize + unknownFieldsSize; 
        }
        lock (BluetoothServerSettingsSyncLock)
        {
          currentSize = 0;
          // Example: a 4-character ASCII key costs 1 tag + 1 length + 4 bytes = 6, and destination
          // 0 costs tag + 1 byte = 2, giving 8.
          currentSize += VarintEncodingBase.CodedOutputStream.computeStringSize(1, pairingKey);
          currentSize += VarintEncodingBase.CodedOutputStream.computeUInt32Size(2, (int) destination);
          memoizedSerializedSize = currentSize;
          updated = false;
        }
        return currentSize + unknownFieldsSize;
      }
      /// <summary>
      /// All three public overloads only wrap their input in a CodedInputStream and share the
      /// private parser below.
      /// </summary>
      public static BluetoothServerSettings ParseBluetoothServerSettings(byte[] bytes) {
        return ParseBluetoothServerSettings(VarintEncodingBase.CodedInputStream.newInstance(bytes));
      }
      public static BluetoothServerSettings ParseBluetoothServerSettings(byte[] bytes, int offset, int length) {
        return ParseBluetoothServerSettings(VarintEncodingBase.CodedInputStream.newInstance(bytes, offset, length));
      }
      public static BluetoothServerSettings ParseBluetoothServerSettings(global::System.IO.Stream stream) {
        return ParseBluetoothServerSettings(VarintEncodingBase.CodedInputStream.newInstance(stream));
      }

      /// <summary>
      /// Builds the record through the public setters, so each read field raises updated and the
      /// first SerializedSize on the result recomputes. If a tag occurs twice, the later value
      /// replaces the earlier one.
      /// </summary>
      private static BluetoothServerSettings ParseBluetoothServerSettings(VarintEncodingBase.CodedInputStream input) {
        global::ISP.ManifestRecord.BluetoothServerSettings record = new global::ISP.ManifestRecord.BluetoothServerSettings();
        while (true) {
          int tag = input.readTag();
          switch (tag) {
            // readTag yields 0 at the end of the input, which ends the loop and returns whatever
            // fields were read.
            case 0: {
              return record;
            }
            // Tag 10 is field 1 with wire type 2 (length-delimited), the string.
            case 10: {
              record.pairingKey = input.readString();
            break;
            }
            // Tag 16 is field 2 with wire type 0 (varint); the int read is cast back to uint bit
            // for bit.
            case 16: {
              record.destination = (uint)input.readUInt32();
            break;
            }
            // Any other tag, including a known field number with an unexpected wire type, goes to
            // the base class handler.
            default: {
              record.ParseUnknownField(tag, input);
              break;
            }
          }
        }
      }

    }

    /// <summary>
    /// Child message for field 5, carrying only a listening port written as field 1.
    /// </summary>
    public class TcpServerSettings : VarintEncodingBase.Message {
      private static readonly object TcpServerSettingsSyncLock = new object();
      private bool updated = false;
      public const int LISTENINGPORT_FIELD_NUMBER = 1;
      private uint? m_listeningPort = null;
      public bool HasListeningPort {
        get { return m_listeningPort != null; }
      }
      /// <summary>
      /// No range check: any uint is stored and written, including values above 65535.
      /// </summary>
      public uint listeningPort {
        get { return m_listeningPort ?? 0; }
        set {
          if (m_listeningPort != value) {
            lock (TcpServerSettingsSyncLock) {
              m_listeningPort = value;
              updated = true;
            }
          }
        }
      }
      /// <summary>
      /// Passed to readMessage when ManifestRecord's parser meets tag 42.
      /// </summary>
      public sealed class TcpServerSettingsBuilder : VarintEncodingBase.MessageBuilder<TcpServerSettings> {
        protected override TcpServerSettings Parse(VarintEncodingBase.CodedInputStream input) {
          return global::ISP.ManifestRecord.TcpServerSettings.ParseTcpServerSettings(input);
        }
      }

      public override void WriteTo(global::System.IO.Stream output) {
        lock (TcpServerSettingsSyncLock) {
          int size = SerializedSize();
          VarintEncodingBase.CodedOutputStream codedOutput = VarintEncodingBase.CodedOutputStream.newInstance(output, size);
          Write(codedOutput);
          codedOutput.flush();
        }
      }

      /// <summary>
      /// The length prefix is written with writeInt32NoTag and the address with writeUInt32NoTag;
      /// their byte counts come from the matching compute calls.
      /// </summary>
      public override void WriteDelimitedTo(global::System.IO.Stream output, int address) {
        lock (TcpServerSettingsSyncLock) {
          int size = SerializedSize() + VarintEncodingBase.CodedOutputStream.computeUInt32SizeNoTag(address);
          int totalBufferSize = size +
            VarintEncodingBase.CodedOutputStream.computeInt32SizeNoTag(size);

          VarintEncodingBase.CodedOutputStream codedOutput = VarintEncodingBase.CodedOutputStream.newInstance(output, totalBufferSize);
          codedOutput.writeInt32NoTag(size);
          codedOutput.writeUInt32NoTag(address);
          Write(codedOutput);
          codedOutput.flush();
        }
      }
      /// <summary>
      /// Returns a new array each call; the array's length equals the number of bytes WriteTo
      /// produced.
      /// </summary>
      public override byte[] GetBytes() {
        lock (TcpServerSettingsSyncLock) {
          byte[] serializedMessage;
          using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream())
          {
            WriteTo(ms);
            ms.Seek(0, global::System.IO.SeekOrigin.Begin);
            serializedMessage = new byte[ms.Length];
            ms.Read(serializedMessage, 0, (int)ms.Length);
          }
          return serializedMessage;
        }
      }

      public override byte[] GetBytesDelimited(int address) {
        lock (TcpServerSettingsSyncLock) {
          byte[] serializedMessage;
          using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream())
          {
            WriteDelimitedTo(ms, address);
            ms.Seek(0, global::System.IO.SeekOrigin.Begin);
            serializedMessage = new byte[ms.Length];
            ms.Read(serializedMessage, 0, (int)ms.Length);
          }
          return serializedMessage;
        }
      }

      protected override void Write(VarintEncodingBase.CodedOutputStream output) {
        lock (TcpServerSettingsSyncLock)
        {
          // Writes the port even when unset, as 0.
          output.writeUInt32(1, (int) listeningPort);
          WriteUnknownFields(output);
        }
      }
      /// <summary>
      /// Cache of the known-field size; -1 until the first compute, and invalid again after a
      /// setter changes the port.
      /// </summary>
      private int memoizedSerializedSize = -1;
      protected override int SerializedSize()
      {
        int unknownFieldsSize = UnknownFieldsSerializedSize;
        int currentSize = memoizedSerializedSize;
        if ((currentSize != -1) && (updated == false)) {
          return currentSize + unknownFieldsSize; 
        }
        lock (TcpServerSettingsSyncLock)
        {
          currentSize = 0;
          // Example: port 8080 is a 2-byte varint (below 16384), plus a 1-byte tag, so the known
          // fields total 3; an unset port still costs 2.
          currentSize += VarintEncodingBase.CodedOutputStream.computeUInt32Size(1, (int) listeningPort);
          memoizedSerializedSize = currentSize;
          updated = false;
        }
        return currentSize + unknownFieldsSize;
      }
      public static TcpServerSettings ParseTcpServerSettings(byte[] bytes) {
        return ParseTcpServerSettings(VarintEncodingBase.CodedInputStream.newInstance(bytes));
      }
      public static TcpServerSettings ParseTcpServerSettings(byte[] bytes, int offset, int length) {
        return ParseTcpServerSettings(VarintEncodingBase.CodedInputStream.newInstance(bytes, offset, length));
      }
      public static TcpServerSettings ParseTcpServerSettings(global::System.IO.Stream stream) {
        return ParseTcpServerSettings(VarintEncodingBase.CodedInputStream.newInstance(stream));
      }

      /// <summary>
      /// Loops over tags until readTag returns 0; only tag 8 (field 1, varint) is recognized.
      /// </summary>
      private static TcpServerSettings ParseTcpServerSettings(VarintEncodingBase.CodedInputStream input) {
        global::ISP.ManifestRecord.TcpServerSettings record = new global::ISP.ManifestRecord.TcpServerSettings();
        while (true) {
          int tag = input.readTag();
          switch (tag) {
            case 0: {
              return record;
            }
            case 8: {
              record.listeningPort = (uint)input.readUInt32();
            break;
            }
            default: {
              record.ParseUnknownField(tag, input);
              break;
            }
          }
        }
      }

    }

    /// <summary>
    /// Child message for field 1 of ManifestRecord: three version numbers, always written as fields
    /// 1 to 3.
    /// </summary>
    public class SoftwareInformation : VarintEncodingBase.Message {
      private static readonly object SoftwareInformationSyncLock = new object();
      private bool updated = false;
      public const int SOFTWAREVERSIONMAJOR_FIELD_NUMBER = 1;
      private uint? m_softwareVersionMajor = null;
      public bool HasSoftwareVersionMajor {
        get { return m_softwareVersionMajor != null; }
      }
      /// <summary>
      /// Reads 0 when absent, the same as an explicit 0; only HasSoftwareVersionMajor separates
      /// them.
      /// </summary>
      public uint softwareVersionMajor {
        get { return m_softwareVersionMajor ?? 0; }
        set {
          if (m_softwareVersionMajor != value) {
            lock (SoftwareInformationSyncLock) {
              m_softwareVersionMajor = value;
              updated = true;
            }
          }
        }
      }

      public const int SOFTWAREVERSIONMINOR_FIELD_NUMBER = 2;
      private uint? m_softwareVersionMinor = null;
      public bool HasSoftwareVersionMinor {
        get { return m_softwareVersionMinor != null; }
      }
      public uint softwareVersionMinor {
        get { return m_softwareVersionMinor ?? 0; }
        set {
          if (m_softwareVersionMinor != value) {
            lock (SoftwareInformationSyncLock) {
              m_softwareVersionMinor = value;
              updated = true;
            }
          }
        }
      }

      public const int BUILD_FIELD_NUMBER = 3;
      private uint? m_build = null;
      public bool HasBuild {
        get { return m_build != null; }
      }
      public uint build {
        get { return m_build ?? 0; }
        set {
          if (m_build != value) {
            lock (SoftwareInformationSyncLock) {
              m_build = value;
              updated = true;
            }
          }
        }
      }
      public sealed class SoftwareInformationBuilder : VarintEncodingBase.MessageBuilder<SoftwareInformation> {
        protected override SoftwareInformation Parse(VarintEncodingBase.CodedInputStream input) {
          return global::ISP.ManifestRecord.SoftwareInformation.ParseSoftwareInformation(input);
        }
      }

      /// <summary>
      /// The size from SerializedSize determines the output buffer, so Write must produce exactly
      /// the fields SerializedSize counted.
      /// </summary>
      public override void WriteTo(global::System.IO.Stream output) {
        lock (SoftwareInformationSyncLock) {
          int size = SerializedSize();
          VarintEncodingBase.CodedOutputStream codedOutput = VarintEncodingBase.CodedOutputStream.newInstance(output, size);
          Write(codedOutput);
          codedOutput.flush();
        }
      }

      public override void WriteDelimitedTo(global::System.IO.Stream output, int address) {
        lock (SoftwareInformationSyncLock) {
          int size = SerializedSize() + VarintEncodingBase.CodedOutputStream.computeUInt32SizeNoTag(address);
          int totalBufferSize = size +
            VarintEncodingBase.CodedOutputStream.computeInt32SizeNoTag(size);

          VarintEncodingBase.CodedOutputStream codedOutput = VarintEncodingBase.CodedOutputStream.newInstance(output, totalBufferSize);
          codedOutput.writeInt32NoTag(size);
          codedOutput.writeUInt32NoTag(address);
          Write(codedOutput);
          codedOutput.flush();
        }
      }
      public override byte[] GetBytes() {
        lock (SoftwareInformationSyncLock) {
          byte[] serializedMessage;
          using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream())
          {
            WriteTo(ms);
            ms.Seek(0, global::System.IO.SeekOrigin.Begin);
            serializedMessage = new byte[ms.Length];
            ms.Read(serializedMessage, 0, (int)ms.Length);
          }
          return serializedMessage;
        }
      }

      public override byte[] GetBytesDelimited(int address) {
        lock (SoftwareInformationSyncLock) {
          byte[] serializedMessage;
          using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream())
          {
            WriteDelimitedTo(ms, address);
            ms.Seek(0, global::System.IO.SeekOrigin.Begin);
            serializedMessage = new byte[ms.Length];
            ms.Read(serializedMessage, 0, (int)ms.Length);
          }
          return serializedMessage;
        }
      }

      /// <summary>
      /// All three numbers are written even when unset, so a reader always sees fields 1, 2 and 3.
      /// </summary>
      protected override void Write(VarintEncodingBase.CodedOutputStream output) {
        lock (SoftwareInformationSyncLock)
        {
          output.writeUInt32(1, (int) softwareVersionMajor);
          output.writeUInt32(2, (int) softwareVersionMinor);
          output.writeUInt32(3, (int) build);
          WriteUnknownFields(output);
        }
      }
      private int memoizedSerializedSize = -1;
      protected override int SerializedSize()
      {
        int unknownFieldsSize = UnknownFieldsSerializedSize;
        int currentSize = memoizedSerializedSize;
        if ((currentSize != -1) && (updated == false)) {
          return currentSize + unknownFieldsSize; 
        }
        lock (SoftwareInformationSyncLock)
        {
          currentSize = 0;
          // Example: major 1, minor 2 and build 300 cost 2 + 2 + 3 = 7 bytes, since 300 needs a
          // 2-byte varint.
          currentSize += VarintEncodingBase.CodedOutputStream.computeUInt32Size(1, (int) softwareVersionMajor);
          currentSize += VarintEncodingBase.CodedOutputStream.computeUInt32Size(2, (int) softwareVersionMinor);
          currentSize += VarintEncodingBase.CodedOutputStream.computeUInt32Size(3, (int) build);
          memoizedSerializedSize = currentSize;
          updated = false;
        }
        return currentSize + unknownFieldsSize;
      }
      public static SoftwareInformation ParseSoftwareInformation(byte[] bytes) {
        return ParseSoftwareInformation(VarintEncodingBase.CodedInputStream.newInstance(bytes));
      }
      public static SoftwareInformation ParseSoftwareInformation(byte[] bytes, int offset, int length) {
        return ParseSoftwareInformation(VarintEncodingBase.CodedInputStream.newInstance(bytes, offset, length));
      }
      public static SoftwareInformation ParseSoftwareInformation(global::System.IO.Stream stream) {
        return ParseSoftwareInformation(VarintEncodingBase.CodedInputStream.newInstance(stream));
      }

      /// <summary>
      /// Tags 8, 16 and 24 are fields 1, 2 and 3 as varints; anything else goes to
      /// ParseUnknownField.
      /// </summary>
      private static SoftwareInformation ParseSoftwareInformation(VarintEncodingBase.CodedInputStream input) {
        global::ISP.ManifestRecord.SoftwareInformation record = new global::ISP.ManifestRecord.SoftwareInformation();
        while (true) {
          int tag = input.readTag();
          switch (tag) {
            case 0: {
              return record;
            }
            case 8: {
              record.softwareVersionMajor = (uint)input.readUInt32();
            break;
            }
            case 16: {
              record.softwareVersionMinor = (uint)input.readUInt32();
            break;
            }
            case 24: {
              record.build = (uint)input.readUInt32();
            break;
            }
            default: {
              record.ParseUnknownField(tag, input);
              break;
            }
          }
        }
      }

    }

    /// <summary>
    /// Child message for field 2 of ManifestRecord: five numbers, all written unconditionally as
    /// fields 1 to 5.
    /// </summary>
    public class TargetInformation : VarintEncodingBase.Message {
      private static readonly object TargetInformationSyncLock = new object();
      private bool updated = false;
      public const int BOOTLOADERVERSIONMAJOR_FIELD_NUMBER = 1;
      private uint? m_bootloaderVersionMajor = null;
      public bool HasBootloaderVersionMajor {
        get { return m_bootloaderVersionMajor != null; }
      }
      public uint bootloaderVersionMajor {
        get { return m_bootloaderVersionMajor ?? 0; }
        set {
          if (m_bootloaderVersionMajor != value) {
            lock (TargetInformationSyncLock) {
              m_bootloaderVersionMajor = value;
              updated = true;
            }
          }
        }
      }

      public const int BOOTLOADERVERSIONMINOR_FIELD_NUMBER = 2;
      private uint? m_bootloaderVersionMinor = null;
      public bool HasBootloaderVersionMinor {
        get { return m_bootloaderVersionMinor != null; }
      }
      public uint bootloaderVersionMinor {
        get { return m_bootloaderVersionMinor ?? 0; }
        set {
          if (m_bootloaderVersionMinor != value) {
            lock (TargetInformationSyncLock) {
              m_bootloaderVersionMinor = value;
              updated = true;
            }
          }
        }
      }

      public const int BOOTLOADERBUILD_FIELD_NUMBER = 3;
      private uint? m_bootloaderBuild = null;
      public bool HasBootloaderBuild {
        get { return m_bootloaderBuild != null; }
      }
      public uint bootloaderBuild {
        get { return m_bootloaderBuild ?? 0; }
        set {
          if (m_bootloaderBuild != value) {
            lock (TargetInformationSyncLock) {
              m_bootloaderBuild = value;
              updated = true;
            }
          }
        }
      }

      public const int TARGETID_FIELD_NUMBER = 4;
      private uint? m_targetID = null;
      public bool HasTargetID {
        get { return m_targetID != null; }
      }
      /// <summary>
      /// Like the others, an absent ID reads as 0; a caller that must tell "no ID" from ID 0 checks
      /// HasTargetID.
      /// </summary>
      public uint targetID {
        get { return m_targetID ?? 0; }
        set {
          if (m_targetID != value) {
            lock (TargetInformationSyncLock) {
              m_targetID = value;
              updated = true;
            }
          }
        }
      }

      public const int HARDWAREREVISION_FIELD_NUMBER = 5;
      private uint? m_hardwareRevision = null;
      public bool HasHardwareRevision {
        get { return m_hardwareRevision != null; }
      }
      public uint hardwareRevision {
        get { return m_hardwareRevision ?? 0; }
        set {
          if (m_hardwareRevision != value) {
            lock (TargetInformationSyncLock) {
              m_hardwareRevision = value;
              updated = true;
            }
          }
        }
      }
      public sealed class TargetInformationBuilder : VarintEncodingBase.MessageBuilder<TargetInformation> {
        protected override TargetInformation Parse(VarintEncodingBase.CodedInputStream input) {
          return global::ISP.ManifestRecord.TargetInformation.ParseTargetInformation(input);
        }
      }

      /// <summary>
      /// Holds the static lock for the whole write, so no setter on any TargetInformation instance
      /// can run between sizing and writing.
      /// </summary>
      public override void WriteTo(global::System.IO.Stream output) {
        lock (TargetInformationSyncLock) {
          int size = SerializedSize();
          VarintEncodingBase.CodedOutputStream codedOutput = VarintEncodingBase.CodedOutputStream.newInstance(output, size);
          Write(codedOutput);
          codedOutput.flush();
        }
      }

      public override void WriteDelimitedTo(global::System.IO.Stream output, int address) {
        lock (TargetInformationSyncLock) {
          int size = SerializedSize() + VarintEncodingBase.CodedOutputStream.computeUInt32SizeNoTag(address);
          int totalBufferSize = size +
            VarintEncodingBase.CodedOutputStream.computeInt32SizeNoTag(size);

          VarintEncodingBase.CodedOutputStream codedOutput = VarintEncodingBase.CodedOutputStream.newInstance(output, totalBufferSize);
          codedOutput.writeInt32NoTag(size);
          codedOutput.writeUInt32NoTag(address);
          Write(codedOutput);
          codedOutput.flush();
        }
      }
      public override byte[] GetBytes() {
        lock (TargetInformationSyncLock) {
          byte[] serializedMessage;
          using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream())
          {
            WriteTo(ms);
            ms.Seek(0, global::System.IO.SeekOrigin.Begin);
            serializedMessage = new byte[ms.Length];
            ms.Read(serializedMessage, 0, (int)ms.Length);
          }
          return serializedMessage;
        }
      }

      public override byte[] GetBytesDelimited(int address) {
        lock (TargetInformationSyncLock) {
          byte[] serializedMessage;
          using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream())
          {
            WriteDelimitedTo(ms, address);
            ms.Seek(0, global::System.IO.SeekOrigin.Begin);
            serializedMessage = new byte[ms.Length];
            ms.Read(serializedMessage, 0, (int)ms.Length);
          }
          return serializedMessage;
        }
      }

      /// <summary>
      /// Writes the five fields in number order; each uint is cast to int keeping its bits.
      /// </summary>
      protected override void Write(VarintEncodingBase.CodedOutputStream output) {
        lock (TargetInformationSyncLock)
        {
          output.writeUInt32(1, (int) bootloaderVersionMajor);
          output.writeUInt32(2, (int) bootloaderVersionMinor);
          output.writeUInt32(3, (int) bootloaderBuild);
          output.writeUInt32(4, (int) targetID);
          output.writeUInt32(5, (int) hardwareRevision);
          WriteUnknownFields(output);
        }
      }
      private int memoizedSerializedSize = -1;
      protected override int SerializedSize()
      {
        int unknownFieldsSize = UnknownFieldsSerializedSize;
        int currentSize = memoizedSerializedSize;
        if ((currentSize != -1) && (updated == false)) {
          return currentSize + unknownFieldsSize; 
        }
        lock (TargetInformationSyncLock)
        {
          currentSize = 0;
          // Example: with all five fields unset each costs a tag byte plus a 1-byte zero, so the
          // known fields total 10 bytes.
          currentSize += VarintEncodingBase.CodedOutputStream.computeUInt32Size(1, (int) bootloaderVersionMajor);
          currentSize += VarintEncodingBase.CodedOutputStream.computeUInt32Size(2, (int) bootloaderVersionMinor);
          currentSize += VarintEncodingBase.CodedOutputStream.computeUInt32Size(3, (int) bootloaderBuild);
          currentSize += VarintEncodingBase.CodedOutputStream.computeUInt32Size(4, (int) targetID);
          currentSize += VarintEncodingBase.CodedOutputStream.computeUInt32Size(5, (int) hardwareRevision);
          memoizedSerializedSize = currentSize;
          updated = false;
        }
        return currentSize + unknownFieldsSize;
      }
      public static TargetInformation ParseTargetInformation(byte[] bytes) {
        return ParseTargetInformation(VarintEncodingBase.CodedInputStream.newInstance(bytes));
      }
      public static TargetInformation ParseTargetInformation(byte[] bytes, int offset, int length) {
        return ParseTargetInformation(VarintEncodingBase.CodedInputStream.newInstance(bytes, offset, length));
      }
      public static TargetInformation ParseTargetInformation(global::System.IO.Stream stream) {
        return ParseTargetInformation(VarintEncodingBase.CodedInputStream.newInstance(stream));
      }

      /// <summary>
      /// Each recognized tag is the field number times 8 with wire type 0, from 8 for field 1 up to
      /// 40 for field 5.
      /// </summary>
      private static TargetInformation ParseTargetInformation(VarintEncodingBase.CodedInputStream input) {
        global::ISP.ManifestRecord.TargetInformation record = new global::ISP.ManifestRecord.TargetInformation();
        while (true) {
          int tag = input.readTag();
          switch (tag) {
            case 0: {
              return record;
            }
            case 8: {
              record.bootloaderVersionMajor = (uint)input.readUInt32();
            break;
            }
            case 16: {
              record.bootloaderVersionMinor = (uint)input.readUInt32();
            break;
            }
            case 24: {
              record.bootloaderBuild = (uint)input.readUInt32();
            break;
            }
            // Tag 32 is field 4, the target ID.
            case 32: {
              record.targetID = (uint)input.readUInt32();
            break;
            }
            // Tag 40 is field 5, the hardware revision.
            case 40: {
              record.hardwareRevision = (uint)input.readUInt32();
            break;
            }
            default: {
              record.ParseUnknownField(tag, input);
              break;
            }
          }
        }
      }

    }

    /// <summary>
    /// Child message for field 3 of ManifestRecord: a byte limit and four serial line enums, all
    /// written every time.
    /// </summary>
    public class SerialPortSettings : VarintEncodingBase.Message {
      private static readonly object SerialPortSettingsSyncLock = new object();
      private bool updated = false;
      public const int MAXDATABYTES_FIELD_NUMBER = 1;
      private uint? m_maxDataBytes = null;
      public bool HasMaxDataBytes {
        get { return m_maxDataBytes != null; }
      }
      /// <summary>
      /// No limit is enforced here; the value is stored and written as given, 0 when unset.
      /// </summary>
      public uint maxDataBytes {
        get { return m_maxDataBytes ?? 0; }
        set {
          if (m_maxDataBytes != value) {
            lock (SerialPortSettingsSyncLock) {
              m_maxDataBytes = value;
              updated = true;
            }
          }
        }
      }

      public const int BAUDRATE_FIELD_NUMBER = 2;
      private ISP.ManifestRecord.BaudRates? m_baudRate = null;
      public bool HasBaudRate {
        get { return m_baudRate != null; }
      }
      /// <summary>
      /// Absent reads as BAUD_UNSET (0); Write still emits field 2 with that 0.
      /// </summary>
      public ISP.ManifestRecord.BaudRates baudRate {
        get { return m_baudRate ?? global::ISP.ManifestRecord.BaudRates.BAUD_UNSET; }
        set {
          if (m_baudRate != value) {
            lock (SerialPortSettingsSyncLock) {
              m_baudRate = value;
              updated = true;
            }
          }
        }
      }

      public const int STOPBITS_FIELD_NUMBER = 3;
      private ISP.ManifestRecord.StopBits? m_stopBits = null;
      public bool HasStopBits {
        get { return m_stopBits != null; }
      }
      /// <summary>
      /// Absent reads as STOP_BITS_UNSET; note the stored numbers are offset by one from the names.
      /// </summary>
      public ISP.ManifestRecord.StopBits stopBits {
        get { return m_stopBits ?? global::ISP.ManifestRecord.StopBits.STOP_BITS_UNSET; }
        set {
          if (m_stopBits != value) {
            lock (SerialPortSettingsSyncLock) {
              m_stopBits = value;
              updated = true;
            }
          }
        }
      }

      public const int PARITY_FIELD_NUMBER = 4;
      private ISP.ManifestRecord.Parity? m_parity = null;
      public bool HasParity {
        get { return m_parity != null; }
      }
      public ISP.ManifestRecord.Parity parity {
        get { return m_parity ?? global::ISP.ManifestRecord.Parity.PARITY_UNSET; }
        set {
          if (m_parity != value) {
            lock (SerialPortSettingsSyncLock) {
              m_parity = value;
              updated = true;
            }
          }
        }
      }

      public const int DATABITS_FIELD_NUMBER = 5;
      private ISP.ManifestRecord.DataBits? m_dataBits = null;
      public bool HasDataBits {
        get { return m_dataBits != null; }
      }
      public ISP.ManifestRecord.DataBits dataBits {
        get { return m_dataBits ?? global::ISP.ManifestRecord.DataBits.DATA_BITS_UNSET; }
        set {
          if (m_dataBits != value) {
            lock (SerialPortSettingsSyncLock) {
              m_dataBits = value;
              updated = true;
            }
          }
        }
      }
      public sealed class SerialPortSettingsBuilder : VarintEncodingBase.MessageBuilder<SerialPortSettings> {
        protected override SerialPortSettings Parse(VarintEncodingBase.CodedInputStream input) {
          return global::ISP.ManifestRecord.SerialPortSettings.ParseSerialPortSettings(input);
        }
      }

      public override void WriteTo(global::System.IO.Stream output) {
        lock (SerialPortSettingsSyncLock) {
          int size = SerializedSize();
          VarintEncodingBase.CodedOutputStream codedOutput = VarintEncodingBase.CodedOutputStream.newInstance(output, size);
          Write(codedOutput);
          codedOutput.flush();
        }
      }

      /// <summary>
      /// Same framing as the other messages: length of address plus body, then the address, then
      /// the body.
      /// </summary>
      public override void WriteDelimitedTo(global::System.IO.Stream output, int address) {
        lock (SerialPortSettingsSyncLock) {
          int size = SerializedSize() + VarintEncodingBase.CodedOutputStream.computeUInt32SizeNoTag(address);
          int totalBufferSize = size +
            VarintEncodingBase.CodedOutputStream.computeInt32SizeNoTag(size);

          VarintEncodingBase.CodedOutputStream codedOutput = VarintEncodingBase.CodedOutputStream.newInstance(output, totalBufferSize);
          codedOutput.writeInt32NoTag(size);
          codedOutput.writeUInt32NoTag(address);
          Write(codedOutput);
          codedOutput.flush();
        }
      }
      public override byte[] GetBytes() {
        lock (SerialPortSettingsSyncLock) {
          byte[] serializedMessage;
          using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream())
          {
            WriteTo(ms);
            ms.Seek(0, global::System.IO.SeekOrigin.Begin);
            serializedMessage = new byte[ms.Length];
            ms.Read(serializedMessage, 0, (int)ms.Length);
          }
          return serializedMessage;
        }
      }

      public override byte[] GetBytesDelimited(int address) {
        lock (SerialPortSettingsSyncLock) {
          byte[] serializedMessage;
          using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream())
          {
            WriteDelimitedTo(ms, address);
            ms.Seek(0, global::System.IO.SeekOrigin.Begin);
            serializedMessage = new byte[ms.Length];
            ms.Read(serializedMessage, 0, (int)ms.Length);
          }
          return serializedMessage;
        }
      }

      /// <summary>
      /// maxDataBytes is written as a uint32 and the four enums through writeEnum, each cast to its
      /// int value.
      /// </summary>
      protected override void Write(VarintEncodingBase.CodedOutputStream output) {
        lock (SerialPortSettingsSyncLock)
        {
          output.writeUInt32(1, (int) maxDataBytes);
          output.writeEnum(2, (int) baudRate);
          output.writeEnum(3, (int) stopBits);
          output.writeEnum(4, (int) parity);
          output.writeEnum(5, (int) dataBits);
          WriteUnknownFields(output);
        }
      }
      private int memoizedSerializedSize = -1;
      protected override int SerializedSize()
      {
        int unknownFieldsSize = UnknownFieldsSerializedSize;
        int currentSize = memoizedSerializedSize;
        if ((currentSize != -1) && (updated == false)) {
          return currentSize + unknownFieldsSize; 
        }
        lock (SerialPortSettingsSyncLock)
        {
          currentSize = 0;
          // Example: maxDataBytes 64 (2 bytes), baud 115200 (1 tag + 3), stop bits _1 as 2 (2),
          // parity NONE (2) and data bits _8 (2) sum to 12 bytes.
          currentSize += VarintEncodingBase.CodedOutputStream.computeUInt32Size(1, (int) maxDataBytes);
          currentSize += VarintEncodingBase.CodedOutputStream.computeEnumSize(2, (int) baudRate);
          currentSize += VarintEncodingBase.CodedOutputStream.computeEnumSize(3, (int) stopBits);
          currentSize += VarintEncodingBase.CodedOutputStream.computeEnumSize(4, (int) parity);
          currentSize += VarintEncodingBase.CodedOutputStream.computeEnumSize(5, (int) dataBits);
          memoizedSerializedSize = currentSize;
          updated = false;
        }
        return currentSize + unknownFieldsSize;
      }
      public static SerialPortSettings ParseSerialPortSettings(byte[] bytes) {
        return ParseSerialPortSettings(VarintEncodingBase.CodedInputStream.newInstance(bytes));
      }
      public static SerialPortSettings ParseSerialPortSettings(byte[] bytes, int offset, int length) {
        return ParseSerialPortSettings(VarintEncodingBase.CodedInputStream.newInstance(bytes, offset, length));
      }
      public static SerialPortSettings ParseSerialPortSettings(global::System.IO.Stream stream) {
        return ParseSerialPortSettings(VarintEncodingBase.CodedInputStream.newInstance(stream));
      }

      /// <summary>
      /// Tags 8 to 40 map to fields 1 to 5; enums are cast without a range check, so an unlisted
      /// number read here is stored as is.
      /// </summary>
      private static SerialPortSettings ParseSerialPortSettings(VarintEncodingBase.CodedInputStream input) {
        global::ISP.ManifestRecord.SerialPortSettings record = new global::ISP.ManifestRecord.SerialPortSettings();
        while (true) {
          int tag = input.readTag();
          switch (tag) {
            case 0: {
              return record;
            }
            case 8: {
              record.maxDataBytes = (uint)input.readUInt32();
            break;
            }
            case 16: {
              // A rate sent as a number with no BaudRates member, for example 1200, is still
              // stored and written back unchanged.
              record.baudRate = (global::ISP.ManifestRecord.BaudRates)input.readEnum();
            break;
            }
            case 24: {
              record.stopBits = (global::ISP.ManifestRecord.StopBits)input.readEnum();
            break;
            }
            case 32: {
              record.parity = (global::ISP.ManifestRecord.Parity)input.readEnum();
            break;
            }
            case 40: {
              record.dataBits = (global::ISP.ManifestRecord.DataBits)input.readEnum();
            break;
            }
            default: {
              record.ParseUnknownField(tag, input);
              break;
            }
          }
        }
      }

    }

    /// <summary>
    /// Child message for field 10 of ManifestRecord: destination, bus rate code and frame type, all
    /// written every time.
    /// </summary>
    public class CanSettings : VarintEncodingBase.Message {
      private static readonly object CanSettingsSyncLock = new object();
      private bool updated = false;
      public const int DESTINATION_FIELD_NUMBER = 1;
      private uint? m_destination = null;
      public bool HasDestination {
        get { return m_destination != null; }
      }
      public uint destination {
        get { return m_destination ?? 0; }
        set {
          if (m_destination != value) {
            lock (CanSettingsSyncLock) {
              m_destination = value;
              updated = true;
            }
          }
        }
      }

      public const int CANBAUDRATE_FIELD_NUMBER = 2;
      private ISP.ManifestRecord.CanBaudRates? m_canBaudRate = null;
      public bool HasCanBaudRate {
        get { return m_canBaudRate != null; }
      }
      public ISP.ManifestRecord.CanBaudRates canBaudRate {
        get { return m_canBaudRate ?? global::ISP.ManifestRecord.CanBaudRates.BAUD_RATE_UNSET; }
        set {
          if (m_canBaudRate != value) {
            lock (CanSettingsSyncLock) {
              m_canBaudRate = value;
              updated = true;
            }
          }
        }
      }

      public const int FRAMETYPE_FIELD_NUMBER = 3;
      private ISP.ManifestRecord.CanFrameType? m_frameType = null;
      public bool HasFrameType {
        get { return m_frameType != null; }
      }
      /// <summary>
      /// Unset reads as INIT_TYPE_ST, the member with value 0, so an unset frame type writes the
      /// same bytes as an explicit standard frame type.
      /// </summary>
      public ISP.ManifestRecord.CanFrameType frameType {
        get { return m_frameType ?? global::ISP.ManifestRecord.CanFrameType.INIT_TYPE_ST; }
        set {
          if (m_frameType != value) {
            lock (CanSettingsSyncLock) {
              m_frameType = value;
              updated = true;
            }
          }
        }
      }
      public sealed class CanSettingsBuilder : VarintEncodingBase.MessageBuilder<CanSettings> {
        protected override CanSettings Parse(VarintEncodingBase.CodedInputStream input) {
          return global::ISP.ManifestRecord.CanSettings.ParseCanSettings(input);
        }
      }

      public override void WriteTo(global::System.IO.Stream output) {
        lock (CanSettingsSyncLock) {
          int size = SerializedSize();
          VarintEncodingBase.CodedOutputStream codedOutput = VarintEncodingBase.CodedOutputStream.newInstance(output, size);
          Write(codedOutput);
          codedOutput.flush();
        }
      }

      public override void WriteDelimitedTo(global::System.IO.Stream output, int address) {
        lock (CanSettingsSyncLock) {
          int size = SerializedSize() + VarintEncodingBase.CodedOutputStream.computeUInt32SizeNoTag(address);
          int totalBufferSize = size +
            VarintEncodingBase.CodedOutputStream.computeInt32SizeNoTag(size);

          VarintEncodingBase.CodedOutputStream codedOutput = VarintEncodingBase.CodedOutputStream.newInstance(output, totalBufferSize);
          codedOutput.writeInt32NoTag(size);
          codedOutput.writeUInt32NoTag(address);
          Write(codedOutput);
          codedOutput.flush();
        }
      }
      public override byte[] GetBytes() {
        lock (CanSettingsSyncLock) {
          byte[] serializedMessage;
          using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream())
          {
            WriteTo(ms);
            ms.Seek(0, global::System.IO.SeekOrigin.Begin);
            serializedMessage = new byte[ms.Length];
            ms.Read(serializedMessage, 0, (int)ms.Length);
          }
          return serializedMessage;
        }
      }

      public override byte[] GetBytesDelimited(int address) {
        lock (CanSettingsSyncLock) {
          byte[] serializedMessage;
          using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream())
          {
            WriteDelimitedTo(ms, address);
            ms.Seek(0, global::System.IO.SeekOrigin.Begin);
            serializedMessage = new byte[ms.Length];
            ms.Read(serializedMessage, 0, (int)ms.Length);
          }
          return serializedMessage;
        }
      }

      /// <summary>
      /// Writes the destination as uint32 and both enums by numeric value, in field order.
      /// </summary>
      protected override void Write(VarintEncodingBase.CodedOutputStream output) {
        lock (CanSettingsSyncLock)
        {
          output.writeUInt32(1, (int) destination);
          output.writeEnum(2, (int) canBaudRate);
          output.writeEnum(3, (int) frameType);
          WriteUnknownFields(output);
        }
      }
      private int memoizedSerializedSize = -1;
      protected override int SerializedSize()
      {
        int unknownFieldsSize = UnknownFieldsSerializedSize;
        int currentSize = memoizedSerializedSize;
        if ((currentSize != -1) && (updated == false)) {
          return currentSize + unknownFieldsSize; 
        }
        lock (CanSettingsSyncLock)
        {
          currentSize = 0;
          // Example: destination 5, _500K (code 2) and INIT_TYPE_EX (1) each cost 2 bytes, 6 in
          // total.
          currentSize += VarintEncodingBase.CodedOutputStream.computeUInt32Size(1, (int) destination);
          currentSize += VarintEncodingBase.CodedOutputStream.computeEnumSize(2, (int) canBaudRate);
          currentSize += VarintEncodingBase.CodedOutputStream.computeEnumSize(3, (int) frameType);
          memoizedSerializedSize = currentSize;
          updated = false;
        }
        return currentSize + unknownFieldsSize;
      }
      public static CanSettings ParseCanSettings(byte[] bytes) {
        return ParseCanSettings(VarintEncodingBase.CodedInputStream.newInstance(bytes));
      }
      public static CanSettings ParseCanSettings(byte[] bytes, int offset, int length) {
        return ParseCanSettings(VarintEncodingBase.CodedInputStream.newInstance(bytes, offset, length));
      }
      public static CanSettings ParseCanSettings(global::System.IO.Stream stream) {
        return ParseCanSettings(VarintEncodingBase.CodedInputStream.newInstance(stream));
      }

      /// <summary>
      /// Tag 8 is the destination, 16 the rate code and 24 the frame type.
      /// </summary>
      private static CanSettings ParseCanSettings(VarintEncodingBase.CodedInputStream input) {
        global::ISP.ManifestRecord.CanSettings record = new global::ISP.ManifestRecord.CanSettings();
        while (true) {
          int tag = input.readTag();
          switch (tag) {
            case 0: {
              return record;
            }
            case 8: {
              record.destination = (uint)input.readUInt32();
            break;
            }
            case 16: {
              record.canBaudRate = (global::ISP.ManifestRecord.CanBaudRates)input.readEnum();
            break;
            }
            case 24: {
              // Any int read is cast, so values other than 0 and 1 survive although CanFrameType
              // names only those two.
              record.frameType = (global::ISP.ManifestRecord.CanFrameType)input.readEnum();
            break;
            }
            default: {
              record.ParseUnknownField(tag, input);
              break;
            }
          }
        }
      }

    }

    /// <summary>
    /// Child message for field 9 of ManifestRecord: payload size and two 32-bit identifiers, all
    /// written every time.
    /// </summary>
    public class HidSettings : VarintEncodingBase.Message {
      private static readonly object HidSettingsSyncLock = new object();
      private bool updated = false;
      public const int HIDPAYLOADSIZE_FIELD_NUMBER = 1;
      private uint? m_hidPayloadSize = null;
      public bool HasHidPayloadSize {
        get { return m_hidPayloadSize != null; }
      }
      public uint hidPayloadSize {
        get { return m_hidPayloadSize ?? 0; }
        set {
          if (m_hidPayloadSize != value) {
            lock (HidSettingsSyncLock) {
              m_hidPayloadSize = value;
              updated = true;
            }
          }
        }
      }

      public const int PID_FIELD_NUMBER = 2;
      private uint? m_pid = null;
      public bool HasPid {
        get { return m_pid != null; }
      }
      /// <summary>
      /// Stored as a full uint with no range check, so values wider than 16 bits are kept.
      /// </summary>
      public uint pid {
        get { return m_pid ?? 0; }
        set {
          if (m_pid != value) {
            lock (HidSettingsSyncLock) {
              m_pid = value;
              updated = true;
            }
          }
        }
      }

      public const int VID_FIELD_NUMBER = 3;
      private uint? m_vid = null;
      public bool HasVid {
        get { return m_vid != null; }
      }
      public uint vid {
        get { return m_vid ?? 0; }
        set {
          if (m_vid != value) {
            lock (HidSettingsSyncLock) {
              m_vid = value;
              updated = true;
            }
          }
        }
      }
      public sealed class HidSettingsBuilder : VarintEncodingBase.MessageBuilder<HidSettings> {
        protected override HidSettings Parse(VarintEncodingBase.CodedInputStream input) {
          return global::ISP.ManifestRecord.HidSettings.ParseHidSettings(input);
        }
      }

      public override void WriteTo(global::System.IO.Stream output) {
        lock (HidSettingsSyncLock) {
          int size = SerializedSize();
          VarintEncodingBase.CodedOutputStream codedOutput = VarintEncodingBase.CodedOutputStream.newInstance(output, size);
          Write(codedOutput);
          codedOutput.flush();
        }
      }

      public override void WriteDelimitedTo(global::System.IO.Stream output, int address) {
        lock (HidSettingsSyncLock) {
          int size = SerializedSize() + VarintEncodingBase.CodedOutputStream.computeUInt32SizeNoTag(address);
          int totalBufferSize = size +
            VarintEncodingBase.CodedOutputStream.computeInt32SizeNoTag(size);

          VarintEncodingBase.CodedOutputStream codedOutput = VarintEncodingBase.CodedOutputStream.newInstance(output, totalBufferSize);
          codedOutput.writeInt32NoTag(size);
          codedOutput.writeUInt32NoTag(address);
          Write(codedOutput);
          codedOutput.flush();
        }
      }
      public override byte[] GetBytes() {
        lock (HidSettingsSyncLock) {
          byte[] serializedMessage;
          using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream())
          {
            WriteTo(ms);
            ms.Seek(0, global::System.IO.SeekOrigin.Begin);
            serializedMessage = new byte[ms.Length];
            ms.Read(serializedMessage, 0, (int)ms.Length);
          }
          return serializedMessage;
        }
      }

      public override byte[] GetBytesDelimited(int address) {
        lock (HidSettingsSyncLock) {
          byte[] serializedMessage;
          using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream())
          {
            WriteDelimitedTo(ms, address);
            ms.Seek(0, global::System.IO.SeekOrigin.Begin);
            serializedMessage = new byte[ms.Length];
            ms.Read(serializedMessage, 0, (int)ms.Length);
          }
          return serializedMessage;
        }
      }

      protected override void Write(VarintEncodingBase.CodedOutputStream output) {
        lock (HidSettingsSyncLock)
        {
          // All three fields go out even when unset, each as 0.
          output.writeUInt32(1, (int) hidPayloadSize);
          output.writeUInt32(2, (int) pid);
          output.writeUInt32(3, (int) vid);
          WriteUnknownFields(output);
        }
      }
      private int memoizedSerializedSize = -1;
      protected override int SerializedSize()
      {
        int unknownFieldsSize = UnknownFieldsSerializedSize;
        int currentSize = memoizedSerializedSize;
        if ((currentSize != -1) && (updated == false)) {
          return currentSize + unknownFieldsSize; 
        }
        lock (HidSettingsSyncLock)
        {
          currentSize = 0;
          // Example: payload 64 costs 2 bytes, pid 1000 costs 3 and vid 200 costs 3 (200 needs a
          // 2-byte varint), 8 in total.
          currentSize += VarintEncodingBase.CodedOutputStream.computeUInt32Size(1, (int) hidPayloadSize);
          currentSize += VarintEncodingBase.CodedOutputStream.computeUInt32Size(2, (int) pid);
          currentSize += VarintEncodingBase.CodedOutputStream.computeUInt32Size(3, (int) vid);
          memoizedSerializedSize = currentSize;
          updated = false;
        }
        return currentSize + unknownFieldsSize;
      }
      public static HidSettings ParseHidSettings(byte[] bytes) {
        return ParseHidSettings(VarintEncodingBase.CodedInputStream.newInstance(bytes));
      }
      public static HidSettings ParseHidSettings(byte[] bytes, int offset, int length) {
        return ParseHidSettings(VarintEncodingBase.CodedInputStream.newInstance(bytes, offset, length));
      }
      public static HidSettings ParseHidSettings(global::System.IO.Stream stream) {
        return ParseHidSettings(VarintEncodingBase.CodedInputStream.newInstance(stream));
      }

      /// <summary>
      /// Tags 8, 16 and 24 carry payload size, pid and vid.
      /// </summary>
      private static HidSettings ParseHidSettings(VarintEncodingBase.CodedInputStream input) {
        global::ISP.ManifestRecord.HidSettings record = new global::ISP.ManifestRecord.HidSettings();
        while (true) {
          int tag = input.readTag();
          switch (tag) {
            case 0: {
              return record;
            }
            case 8: {
              record.hidPayloadSize = (uint)input.readUInt32();
            break;
            }
            case 16: {
              record.pid = (uint)input.readUInt32();
            break;
            }
            case 24: {
              record.vid = (uint)input.readUInt32();
            break;
            }
            default: {
              record.ParseUnknownField(tag, input);
              break;
            }
          }
        }
      }

    }

    /// <summary>
    /// Child message for field 11 of ManifestRecord with a single address field.
    /// </summary>
    public class I2CSettings : VarintEncodingBase.Message {
      private static readonly object I2CSettingsSyncLock = new object();
      private bool updated = false;
      public const int SLAVEADDRESS_FIELD_NUMBER = 1;
      private uint? m_slaveAddress = null;
      public bool HasSlaveAddress {
        get { return m_slaveAddress != null; }
      }
      /// <summary>
      /// Absent reads as 0, which Write then sends as an explicit 0.
      /// </summary>
      public uint slaveAddress {
        get { return m_slaveAddress ?? 0; }
        set {
          if (m_slaveAddress != value) {
            lock (I2CSettingsSyncLock) {
              m_slaveAddress = value;
              updated = true;
            }
          }
        }
      }
      public sealed class I2CSettingsBuilder : VarintEncodingBase.MessageBuilder<I2CSettings> {
        protected override I2CSettings Parse(VarintEncodingBase.CodedInputStream input) {
          return global::ISP.ManifestRecord.I2CSettings.ParseI2CSettings(input);
        }
      }

      public override void WriteTo(global::System.IO.Stream output) {
        lock (I2CSettingsSyncLock) {
          int size = SerializedSize();
          VarintEncodingBase.CodedOutputStream codedOutput = VarintEncodingBase.CodedOutputStream.newInstance(output, size);
          Write(codedOutput);
          codedOutput.flush();
        }
      }

      public override void WriteDelimitedTo(global::System.IO.Stream output, int address) {
        lock (I2CSettingsSyncLock) {
          int size = SerializedSize() + VarintEncodingBase.CodedOutputStream.computeUInt32SizeNoTag(address);
          int totalBufferSize = size +
            VarintEncodingBase.CodedOutputStream.computeInt32SizeNoTag(size);

          VarintEncodingBase.CodedOutputStream codedOutput = VarintEncodingBase.CodedOutputStream.newInstance(output, totalBufferSize);
          codedOutput.writeInt32NoTag(size);
          codedOutput.writeUInt32NoTag(address);
          Write(codedOutput);
          codedOutput.flush();
        }
      }
      public override byte[] GetBytes() {
        lock (I2CSettingsSyncLock) {
          byte[] serializedMessage;
          using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream())
          {
            WriteTo(ms);
            ms.Seek(0, global::System.IO.SeekOrigin.Begin);
            serializedMessage = new byte[ms.Length];
            ms.Read(serializedMessage, 0, (int)ms.Length);
          }
          return serializedMessage;
        }
      }

      public override byte[] GetBytesDelimited(int address) {
        lock (I2CSettingsSyncLock) {
          byte[] serializedMessage;
          using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream())
          {
            WriteDelimitedTo(ms, address);
            ms.Seek(0, global::System.IO.SeekOrigin.Begin);
            serializedMessage = new byte[ms.Length];
            ms.Read(serializedMessage, 0, (int)ms.Length);
          }
          return serializedMessage;
        }
      }

      protected override void Write(VarintEncodingBase.CodedOutputStream output) {
        lock (I2CSettingsSyncLock)
        {
          output.writeUInt32(1, (int) slaveAddress);
          WriteUnknownFields(output);
        }
      }
      private int memoizedSerializedSize = -1;
      protected override int SerializedSize()
      {
        int unknownFieldsSize = UnknownFieldsSerializedSize;
        int currentSize = memoizedSerializedSize;
        if ((currentSize != -1) && (updated == false)) {
          return currentSize + unknownFieldsSize; 
        }
        lock (I2CSettingsSyncLock)
        {
          currentSize = 0;
          // Example: address 80 fits a 1-byte varint, so the known fields cost 2 bytes; addresses
          // from 128 to 16383 would cost 3.
          currentSize += VarintEncodingBase.CodedOutputStream.computeUInt32Size(1, (int) slaveAddress);
          memoizedSerializedSize = currentSize;
          updated = false;
        }
        return currentSize + unknownFieldsSize;
      }
      public static I2CSettings ParseI2CSettings(byte[] bytes) {
        return ParseI2CSettings(VarintEncodingBase.CodedInputStream.newInstance(bytes));
      }
      public static I2CSettings ParseI2CSettings(byte[] bytes, int offset, int length) {
        return ParseI2CSettings(VarintEncodingBase.CodedInputStream.newInstance(bytes, offset, length));
      }
      public static I2CSettings ParseI2CSettings(global::System.IO.Stream stream) {
        return ParseI2CSettings(VarintEncodingBase.CodedInputStream.newInstance(stream));
      }

      private static I2CSettings ParseI2CSettings(VarintEncodingBase.CodedInputStream input) {
        global::ISP.ManifestRecord.I2CSettings record = new global::ISP.ManifestRecord.I2CSettings();
        while (true) {
          int tag = input.readTag();
          switch (tag) {
            case 0: {
              return record;
            }
            // Tag 8 is field 1 as a varint; every other tag is handed to the base class.
            case 8: {
              record.slaveAddress = (uint)input.readUInt32();
            break;
            }
            default: {
              record.ParseUnknownField(tag, input);
              break;
            }
          }
        }
      }

    }
    /// <summary>
    /// Handed to readMessage by code that reads a ManifestRecord nested in another message; it
    /// routes to the private parser below.
    /// </summary>
    public sealed class ManifestRecordBuilder : VarintEncodingBase.MessageBuilder<ManifestRecord> {
      protected override ManifestRecord Parse(VarintEncodingBase.CodedInputStream input) {
        return global::ISP.ManifestRecord.ParseManifestRecord(input);
      }
    }

    /// <summary>
    /// Sizes the output with SerializedSize first; that call may walk every present child, since
    /// the cache is skipped whenever a child is held.
    /// </summary>
    public override void WriteTo(global::System.IO.Stream output) {
      lock (ManifestRecordSyncLock) {
        int size = SerializedSize();
        VarintEncodingBase.CodedOutputStream codedOutput = VarintEncodingBase.CodedOutputStream.newInstance(output, size);
        Write(codedOutput);
        codedOutput.flush();
      }
    }

    /// <summary>
    /// Example: an empty record has 4 bytes of fields; with address 1 the size becomes 5 and the
    /// 1-byte length prefix makes the buffer 6 bytes.
    /// </summary>
    public override void WriteDelimitedTo(global::System.IO.Stream output, int address) {
      lock (ManifestRecordSyncLock) {
        int size = SerializedSize() + VarintEncodingBase.CodedOutputStream.computeUInt32SizeNoTag(address);
        int totalBufferSize = size +
          VarintEncodingBase.CodedOutputStream.computeInt32SizeNoTag(size);

        VarintEncodingBase.CodedOutputStream codedOutput = VarintEncodingBase.CodedOutputStream.newInstance(output, totalBufferSize);
        codedOutput.writeInt32NoTag(size);
        codedOutput.writeUInt32NoTag(address);
        Write(codedOutput);
        codedOutput.flush();
      }
    }
    /// <summary>
    /// Goes through WriteTo, so the byte array equals what WriteTo would send to any stream.
    /// </summary>
    public override byte[] GetBytes() {
      lock (ManifestRecordSyncLock) {
        byte[] serializedMessage;
        using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream())
        {
          WriteTo(ms);
          ms.Seek(0, global::System.IO.SeekOrigin.Begin);
          serializedMessage = new byte[ms.Length];
          ms.Read(serializedMessage, 0, (int)ms.Length);
        }
        return serializedMessage;
      }
    }

    public override byte[] GetBytesDelimited(int address) {
      lock (ManifestRecordSyncLock) {
        byte[] serializedMessage;
        using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream())
        {
          WriteDelimitedTo(ms, address);
          ms.Seek(0, global::System.IO.SeekOrigin.Begin);
          serializedMessage = new byte[ms.Length];
          ms.Read(serializedMessage, 0, (int)ms.Length);
        }
        return serializedMessage;
      }
    }

    /// <summary>
    /// Child messages, networkFraming, fillPattern and trimEmptyRecord are written only when
    /// present, while fields 4 and 8 are always written. SerializedSize must make the same choices,
    /// since WriteTo sizes the buffer from it.
    /// </summary>
    protected override void Write(VarintEncodingBase.CodedOutputStream output) {
      lock (ManifestRecordSyncLock)
      {
        if (HasSoftware) {
          output.writeMessage(1, software);
        }
        if (HasTarget) {
          output.writeMessage(2, target);
        }
        if (HasCommunications) {
          output.writeMessage(3, communications);
        }
        // Written even when absent, as COMM_UNSET (0), so a parsed copy of such a record reports
        // HasCommunicationMode true.
        output.writeEnum(4, (int) communicationMode);
        if (HasTcpServerSettings) {
          output.writeMessage(5, tcpServerSettings);
        }
        if (HasBluetoothServerSettings) {
          output.writeMessage(6, bluetoothServerSettings);
        }
        if (HasNetworkFraming) {
          output.writeEnum(7, (int) networkFraming);
        }
        // Also unconditional: an unset file format goes out as 0 and comes back as a stored
        // FILE_FORMAT_UNSET.
        output.writeEnum(8, (int) fileFormat);
        if (HasHidSettings) {
          output.writeMessage(9, hidSettings);
        }
        if (HasCanSettings) {
          // The constants hold the same numbers as the literals used for fields 1 to 9, here 10
          // and 11.
          output.writeMessage(CANSETTINGS_FIELD_NUMBER, canSettings);
        }
        if (HasI2CSettings) {
          output.writeMessage(I2CSETTINGS_FIELD_NUMBER, i2CSettings);
        }
        if (HasFillPattern) {
          output.writeEnum(FILLPATTERN_FIELD_NUMBER, (int) fillPattern);
        }
        // The stored flag is written, not the getter default, since this branch only runs when a
        // value was assigned.
        if (HasTrimEmptyRecord) {
          output.writeBool(TRIMEMPTYRECORD_FIELD_NUMBER, trimEmptyRecord);
        }
        // Unknown fields kept from parsing are appended after all known fields.
        WriteUnknownFields(output);
      }
    }
    /// <summary>
    /// -1 means not yet computed. It is invalidated only by this record's setters, not by changes
    /// made inside child messages, so it is used only while no child message is held.
    /// </summary>
    private int memoizedSerializedSize = -1;
    /// <summary>
    /// Mirrors Write field for field; the result is the known-field size plus the unknown fields,
    /// and is what WriteTo and WriteDelimitedTo use to size their buffers.
    /// </summary>
    protected override int SerializedSize()
    {
      int unknownFieldsSize = UnknownFieldsSerializedSize;
      int currentSize = memoizedSerializedSize;
      // Returns the cached known-field size without locking when nothing on this record changed
      // and it holds no child message, whose size can change without a setter here.
      if ((currentSize != -1) && (updated == false) && !HasSoftware && !HasTarget && !HasCommunications && !HasTcpServerSettings && !HasBluetoothServerSettings && !HasHidSettings && !HasCanSettings && !HasI2CSettings) {
        return currentSize + unknownFieldsSize; 
      }
      lock (ManifestRecordSyncLock)
      {
        // Example: a new record with nothing set counts only fields 4 and 8, each a tag byte plus
        // a zero, so it returns 4.
        currentSize = 0;
        if (HasSoftware) {
          // computeMessageSize covers the tag, the child's length prefix and the child's body.
          currentSize += VarintEncodingBase.CodedOutputStream.computeMessageSize(1, software);
        }
        if (HasTarget) {
          currentSize += VarintEncodingBase.CodedOutputStream.computeMessageSize(2, target);
        }
        if (HasCommunications) {
          currentSize += VarintEncodingBase.CodedOutputStream.computeMessageSize(3, communications);
        }
        // Counted unconditionally, matching the unconditional write of field 4.
        currentSize += VarintEncodingBase.CodedOutputStream.computeEnumSize(4, (int) communicationMode);
        if (HasTcpServerSettings) {
          currentSize += VarintEncodingBase.CodedOutputStream.computeMessageSize(5, tcpServerSettings);
        }
        if (HasBluetoothServerSettings) {
          currentSize += VarintEncodingBase.CodedOutputStream.computeMessageSize(6, bluetoothServerSettings);
        }
        if (HasNetworkFraming) {
          currentSize += VarintEncodingBase.CodedOutputStream.computeEnumSize(7, (int) networkFraming);
        }
        // Counted unconditionally, matching the unconditional write of field 8.
        currentSize += VarintEncodingBase.CodedOutputStream.computeEnumSize(8, (int) fileFormat);
        if (HasHidSettings) {
          currentSize += VarintEncodingBase.CodedOutputStream.computeMessageSize(9, hidSettings);
        }
        if (HasCanSettings) {
          currentSize += VarintEncodingBase.CodedOutputStream.computeMessageSize(CANSETTINGS_FIELD_NUMBER, canSettings);
        }
        if (HasI2CSettings) {
          currentSize += VarintEncodingBase.CodedOutputStream.computeMessageSize(I2CSETTINGS_FIELD_NUMBER, i2CSettings);
        }
        if (HasFillPattern) {
          currentSize += VarintEncodingBase.CodedOutputStream.computeEnumSize(FILLPATTERN_FIELD_NUMBER, (int) fillPattern);
        }
        if (HasTrimEmptyRecord) {
          currentSize += VarintEncodingBase.CodedOutputStream.computeBoolSize(TRIMEMPTYRECORD_FIELD_NUMBER, trimEmptyRecord);
        }
        // Stored even when children are present, but the fast path above never reuses it in that
        // case.
        memoizedSerializedSize = currentSize;
        updated = false;
      }
      return currentSize + unknownFieldsSize;
    }
    /// <summary>
    /// All public overloads build a CodedInputStream over their input and share the private parser.
    /// </summary>
    public static ManifestRecord ParseManifestRecord(byte[] bytes) {
      return ParseManifestRecord(VarintEncodingBase.CodedInputStream.newInstance(bytes));
    }
    public static ManifestRecord ParseManifestRecord(byte[] bytes, int offset, int length) {
      return ParseManifestRecord(VarintEncodingBase.CodedInputStream.newInstance(bytes, offset, length));
    }
    public static ManifestRecord ParseManifestRecord(global::System.IO.Stream stream) {
      return ParseManifestRecord(VarintEncodingBase.CodedInputStream.newInstance(stream));
    }

    /// <summary>
    /// Reads tags until readTag returns 0 and stores each field through its setter, so presence
    /// flags and updated are set as a side effect. A repeated tag replaces the earlier value.
    /// </summary>
    private static ManifestRecord ParseManifestRecord(VarintEncodingBase.CodedInputStream input) {
      global::ISP.ManifestRecord record = new global::ISP.ManifestRecord();
      while (true) {
        int tag = input.readTag();
        switch (tag) {
          case 0: {
            return record;
          }
          // Tag 10 is field 1 as a length-delimited message; readMessage gets a builder so it can
          // call SoftwareInformation's private parser for the nested bytes.
          case 10: {
            record.software = input.readMessage<global::ISP.ManifestRecord.SoftwareInformation>(new global::ISP.ManifestRecord.SoftwareInformation.SoftwareInformationBuilder());
            break;
          }
          case 18: {
            record.target = input.readMessage<global::ISP.ManifestRecord.TargetInformation>(new global::ISP.ManifestRecord.TargetInformation.TargetInformationBuilder());
            break;
          }
          case 26: {
            record.communications = input.readMessage<global::ISP.ManifestRecord.SerialPortSettings>(new global::ISP.ManifestRecord.SerialPortSettings.SerialPortSettingsBuilder());
            break;
          }
          case 32: {
            // Tag 32 is field 4 as a varint; the int is cast to CommunicationMode without a range
            // check.
            record.communicationMode = (global::ISP.ManifestRecord.CommunicationMode)input.readEnum();
            break;
          }
          case 42: {
            record.tcpServerSettings = input.readMessage<global::ISP.ManifestRecord.TcpServerSettings>(new global::ISP.ManifestRecord.TcpServerSettings.TcpServerSettingsBuilder());
            break;
          }
          case 50: {
            record.bluetoothServerSettings = input.readMessage<global::ISP.ManifestRecord.BluetoothServerSettings>(new global::ISP.ManifestRecord.BluetoothServerSettings.BluetoothServerSettingsBuilder());
            break;
          }
          case 56: {
            record.networkFraming = (global::ISP.ManifestRecord.NetworkFraming)input.readEnum();
            break;
          }
          case 64: {
            record.fileFormat = (global::ISP.ManifestRecord.FileFormat)input.readEnum();
            break;
          }
          case 74: {
            record.hidSettings = input.readMessage<global::ISP.ManifestRecord.HidSettings>(new global::ISP.ManifestRecord.HidSettings.HidSettingsBuilder());
            break;
          }
          // Tag 82 is field 10, the nested CAN settings.
          case 82: {
            record.canSettings = input.readMessage<global::ISP.ManifestRecord.CanSettings>(new global::ISP.ManifestRecord.CanSettings.CanSettingsBuilder());
            break;
          }
          case 90: {
            record.i2CSettings = input.readMessage<global::ISP.ManifestRecord.I2CSettings>(new global::ISP.ManifestRecord.I2CSettings.I2CSettingsBuilder());
            break;
          }
          case 96: {
            // Tag 96 is field 12; reading 0 stores NO_PATTERN and makes HasFillPattern true.
            record.fillPattern = (global::ISP.ManifestRecord.FillPattern)input.readEnum();
            break;
          }
          case 104: {
            // Tag 104 is field 13; an explicit false from the input is kept, unlike the true that
            // an absent field reads as.
            record.trimEmptyRecord = input.readBool();
            break;
          }
          // Unrecognized tags, or known numbers with another wire type, go to ParseUnknownField,
          // and WriteUnknownFields emits what the base class keeps.
          default: {
            record.ParseUnknownField(tag, input);
            break;
          }
        }
      }
    }
  }
}
