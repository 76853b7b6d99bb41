/*
 * Holds one component record (index, model name and numbers, target ID and three nested Version
 * messages), writes it as tagged fields through CodedOutputStream and rebuilds it from a
 * CodedInputStream. Each setter records a change in the updated flag. SerializedSize reads that
 * flag to decide whether its cached byte count is still valid, and the write paths call
 * SerializedSize before Write so the output is sized from that count. Parsing reads tags until it
 * sees tag 0 and passes unmatched tags to ParseUnknownField. All changes and all serialization
 * lock one static object that every instance shares.
 */
using System;
using System.IO;
using VarintEncodingBase;

namespace ELRONEX.Messaging
{
  public class ComponentInfo : Message {
    /// <summary>
    /// Set by each setter and Clear method that actually changes a value, and reset only inside
    /// SerializedSize after it recomputes; while it is false and the cache is not -1, the cached
    /// size is reused.
    /// </summary>
    private bool updated;
    /// <summary>
    /// Static, so one lock guards all ComponentInfo instances together; a C# lock can be taken
    /// again on the same thread, which lets GetBytes call WriteTo and WriteTo call Write while
    /// already holding it.
    /// </summary>
    private static readonly object ComponentInfoSyncLock = new object();
    /// <summary>
    /// Gives readMessage a Parse hook for a ComponentInfo nested inside another message, as
    /// DeviceInfo uses for its components field.
    /// </summary>
    public sealed class ComponentInfoBuilder : MessageBuilder<ComponentInfo> {
        protected override ComponentInfo Parse(CodedInputStream input) {
          return ParseComponentInfo(input);
        }
      }
    #region "index"
    public const int INDEX_FIELD_NUMBER = 1;
    /// <summary>
    /// Null means never set; the getter maps null to 0, so HasIndex is the only way to tell an
    /// unset index from a stored 0.
    /// </summary>
    private int? m_index;
    public bool HasIndex {
      get { return m_index != null; }
    }
    public int index {
      get { return m_index ?? default(int); }
      set {
        // The lifted comparison treats null as different from any int, so assigning 0 to a fresh
        // instance still stores it and marks the object updated; assigning the value already held
        // does neither.
        if (m_index != value) {
          lock (ComponentInfoSyncLock) {
            m_index = value;
            updated = true;
          }
        }
      }
    }
    #endregion
    #region "modelName"
    public const int MODELNAME_FIELD_NUMBER = 4;
    private string m_modelName;
    public bool HasModelName {
      // An empty string counts as absent, so modelName = "" leaves HasModelName false and Write
      // omits field 4.
      get { return !string.IsNullOrEmpty(m_modelName); }
    }
    public string modelName {
      get {
        if (string.IsNullOrEmpty(m_modelName))
          return string.Empty;

        return m_modelName;
      }
      set {
        if (m_modelName != value) {
          lock (ComponentInfoSyncLock) {
            m_modelName = value;
            updated = true;
          }
        }
      }
    }
    #endregion
    #region "modelNumber"
    public const int MODELNUMBER_FIELD_NUMBER = 5;
    private uint? m_modelNumber;
    public bool HasModelNumber {
      get { return m_modelNumber != null; }
    }
    /// <summary>
    /// Returns the field to unset so Write skips it; updated is raised even if the field was
    /// already null, forcing the next SerializedSize to recompute.
    /// </summary>
    public void ClearModelNumber() {
      lock (ComponentInfoSyncLock) {
        m_modelNumber = null;
        updated = true;
      }
    }
    public uint modelNumber {
      get { return m_modelNumber ?? default(uint); }
      set {
        if (m_modelNumber != value) {
          lock (ComponentInfoSyncLock) {
            m_modelNumber = value;
            updated = true;
          }
        }
      }
    }
    #endregion
    #region "serialNumber"
    public const int SERIALNUMBER_FIELD_NUMBER = 6;
    private uint? m_serialNumber;
    public bool HasSerialNumber {
      get { return m_serialNumber != null; }
    }
    public void ClearSerialNumber() {
      lock (ComponentInfoSyncLock) {
        m_serialNumber = null;
        updated = true;
      }
    }
    public uint serialNumber {
      get { return m_serialNumber ?? default(uint); }
      set {
        if (m_serialNumber != value) {
          lock (ComponentInfoSyncLock) {
            m_serialNumber = value;
            updated = true;
          }
        }
      }
    }
    #endregion
    #region "targetID"
    public const int TARGETID_FIELD_NUMBER = 7;
    private uint? m_targetID;
    public bool HasTargetID {
      get { return m_targetID != null; }
    }
    public void ClearTargetID() {
      lock (ComponentInfoSyncLock) {
        m_targetID = null;
        updated = true;
      }
    }
    public uint targetID {
      get { return m_targetID ?? default(uint); }
      set {
        if (m_targetID != value) {
          lock (ComponentInfoSyncLock) {
            m_targetID = value;
            updated = true;
          }
        }
      }
    }
    #endregion
    #region "softwareVersion"
    public const int SOFTWAREVERSION_FIELD_NUMBER = 8;
    private Version m_softwareVersion;
    public bool HasSoftwareVersion {
      get { return m_softwareVersion != null; }
    }
    public Version softwareVersion {
      get { return m_softwareVersion; }
      set {
        if (m_softwareVersion != value) {
          lock (ComponentInfoSyncLock) {
            m_softwareVersion = value;
            updated = true;
          }
        }
      }
    }
    #endregion
    #region "hardwareVersion"
    public const int HARDWAREVERSION_FIELD_NUMBER = 9;
    private Version m_hardwareVersion;
    public bool HasHardwareVersion {
      get { return m_hardwareVersion != null; }
    }
    public Version hardwareVersion {
      get { return m_hardwareVersion; }
      set {
        if (m_hardwareVersion != value) {
          lock (ComponentInfoSyncLock) {
            m_hardwareVersion = value;
            updated = true;
          }
        }
      }
    }
    #endregion
    #region "bootloaderVersion"
    public const int BOOTLOADERVERSION_FIELD_NUMBER = 10;
    private Version m_bootloaderVersion;
    public bool HasBootloaderVersion {
      get { return m_bootloaderVersion != null; }
    }
    public Version bootloaderVersion {
      get { return m_bootloaderVersion; }
      set {
        if (m_bootloaderVersion != value) {
          lock (ComponentInfoSyncLock) {
            m_bootloaderVersion = value;
            updated = true;
          }
        }
      }
    }
    #endregion
    public override void WriteTo(System.IO.Stream output) {
      lock (ComponentInfoSyncLock) {
        // Computing the size first refreshes the cache and supplies the size passed to
        // CodedOutputStream.newInstance; flush then pushes the encoded bytes into output.
        int size = SerializedSize();
        var codedoutput = CodedOutputStream.newInstance(output, size);
        Write(codedoutput);
        codedoutput.flush();
      }
    }
    public override void WriteDelimitedTo(Stream output, int address) {
      lock (ComponentInfoSyncLock) {
        // The length prefix counts the address varint plus the message. Example: 20 bytes of
        // fields and address 5 (one varint byte) give pl = 21, whose own varint is one byte, so
        // size = 22 and the output is 21, 5, then the 20 field bytes.
        int pl = SerializedSize() + CodedOutputStream.computeUInt32SizeNoTag(address);
        int size = pl + CodedOutputStream.computeInt32SizeNoTag(pl);
        var codedoutput = CodedOutputStream.newInstance(output, size);
        codedoutput.writeInt32NoTag(pl);
        codedoutput.writeUInt32NoTag(address);
        Write(codedoutput);
        codedoutput.flush();
      }
    }
    /// <summary>
    /// Serializes into a MemoryStream, rewinds it and copies its whole length into a new array, so
    /// the array holds exactly what WriteTo produced.
    /// </summary>
    public override byte[] GetBytes() {
      lock (ComponentInfoSyncLock) {
        byte[] data;
        using (var stream = new MemoryStream()) {
          WriteTo(stream);
          stream.Seek(0, SeekOrigin.Begin);
          data = new byte[stream.Length];
          stream.Read(data, 0, (int)stream.Length);
        }
        return data;
      }
    }
    public override byte[] GetBytesDelimited(int address) {
      lock (ComponentInfoSyncLock) {
        byte[] data;
        using (var stream = new MemoryStream()) {
          WriteDelimitedTo(stream, address);
          stream.Seek(0, SeekOrigin.Begin);
          data = new byte[stream.Length];
          stream.Read(data, 0, (int)stream.Length);
        }
        return data;
      }
    }
    protected override void Write(CodedOutputStream output) {
      lock (ComponentInfoSyncLock) {
        // index is written with no presence check, so every record carries field 1, as 0 when
        // never set; SerializedSize counts it the same way, and the two methods must stay in step
        // or the size given to the output will not match the bytes.
        output.writeInt32(INDEX_FIELD_NUMBER, index); {
          if (HasModelName) {
            output.writeString(MODELNAME_FIELD_NUMBER, modelName);
          }
          if (HasModelNumber) {
            output.writeUInt32(MODELNUMBER_FIELD_NUMBER, (int)modelNumber);
          }
          if (HasSerialNumber) {
            output.writeUInt32(SERIALNUMBER_FIELD_NUMBER, (int)serialNumber);
          }
          if (HasTargetID) {
            output.writeUInt32(TARGETID_FIELD_NUMBER, (int)targetID);
          }
          if (HasSoftwareVersion) {
            output.writeMessage(SOFTWAREVERSION_FIELD_NUMBER, softwareVersion);
          }
          if (HasHardwareVersion) {
            output.writeMessage(HARDWAREVERSION_FIELD_NUMBER, hardwareVersion);
          }
          if (HasBootloaderVersion) {
            output.writeMessage(BOOTLOADERVERSION_FIELD_NUMBER, bootloaderVersion);
          }
        }
        // Unknown fields go after all known ones; their size comes from
        // UnknownFieldsSerializedSize, which SerializedSize adds outside its cache.
        WriteUnknownFields(output);
      }
    }
    /// <summary>
    /// -1 means no size computed yet; the cached value covers known fields only.
    /// </summary>
    private int memoizedSerializedSize = -1;
    protected override int SerializedSize() {
      int unknownFieldsSerializedSize = UnknownFieldsSerializedSize;
      int sSize = memoizedSerializedSize;
      // Fast path without the lock: reuse the cached count when one exists and no setter has run
      // since. Only this instance's own setters and Clear methods raise updated; a change made
      // inside a nested Version object does not.
      if ((sSize != -1) && (!updated))
        return sSize + unknownFieldsSerializedSize;

      lock (ComponentInfoSyncLock) {
        sSize = 0;
        sSize += CodedOutputStream.computeInt32Size(INDEX_FIELD_NUMBER, index);
        if (HasModelName) {
          sSize += CodedOutputStream.computeStringSize(MODELNAME_FIELD_NUMBER, modelName);
        }
        if (HasModelNumber) {
          sSize += CodedOutputStream.computeUInt32Size(MODELNUMBER_FIELD_NUMBER, (int)modelNumber);
        }
        if (HasSerialNumber) {
          sSize += CodedOutputStream.computeUInt32Size(SERIALNUMBER_FIELD_NUMBER, (int)serialNumber);
        }
        if (HasTargetID) {
          sSize += CodedOutputStream.computeUInt32Size(TARGETID_FIELD_NUMBER, (int)targetID);
        }
        if (HasSoftwareVersion) {
          sSize += CodedOutputStream.computeMessageSize(SOFTWAREVERSION_FIELD_NUMBER, softwareVersion);
        }
        if (HasHardwareVersion) {
          sSize += CodedOutputStream.computeMessageSize(HARDWAREVERSION_FIELD_NUMBER, hardwareVersion);
        }
        if (HasBootloaderVersion) {
          sSize += CodedOutputStream.computeMessageSize(BOOTLOADERVERSION_FIELD_NUMBER, bootloaderVersion);
        }
        // Caching the total and clearing updated sends later calls down the fast path until the
        // next change.
        memoizedSerializedSize = sSize;
        updated = false;
      }
      return sSize + unknownFieldsSerializedSize;
    }
    /// <summary>
    /// The public overloads wrap a byte array, a slice of one, or a stream in a CodedInputStream
    /// and share the private parser below.
    /// </summary>
    public static ComponentInfo ParseComponentInfo(byte[] bytes) {
      return ParseComponentInfo(CodedInputStream.newInstance(bytes));
    }
    public static ComponentInfo ParseComponentInfo(byte[] bytes, int offset, int length) {
      return ParseComponentInfo(CodedInputStream.newInstance(bytes, offset, length));
    }
    public static ComponentInfo ParseComponentInfo(Stream stream) {
      return ParseComponentInfo(CodedInputStream.newInstance(stream));
    }
    /// <summary>
    /// Fills a fresh instance through its setters, so each field read also makes its Has check true
    /// and raises updated; a tag seen twice overwrites the earlier value.
    /// </summary>
    static ComponentInfo ParseComponentInfo(CodedInputStream input) {
      var result = new ComponentInfo();
      while (true) {
        Int32 tag = input.readTag();
        // Tag 0 ends parsing; field numbers start at 1, so 0 never names a field.
        if (tag == 0)
          break;
        switch (tag) {
          // Each label is the field number shifted left three bits plus the wire type: index is 1
          // << 3 | 0 = 8, a varint.
          case 8: { //index
            result.index = input.readInt32();
            continue;
          }
          // 4 << 3 | 2 = 34: wire type 2, a length-delimited string.
          case 34: {//modelName
            result.modelName = input.readString();
            continue;
          }
          case 40: {//modelNumber
            result.modelNumber = (uint)input.readUInt32();
            continue;
          }
          case 48: { //serialNumber
            result.serialNumber = (uint)input.readUInt32();
            continue;
          }
          case 56: {  //targetID
            result.targetID = (uint)input.readUInt32();
            continue;
          }
          // 8 << 3 | 2 = 66: the Version is read as a length-delimited message through its own
          // builder, like fields 9 (74) and 10 (82).
          case 66: {  //softwareVersion
            result.softwareVersion = input.readMessage<Version>(new Version.VersionBuilder());
            continue;
          }
          case 74: {  //hardwareVersion
            result.hardwareVersion = input.readMessage<Version>(new Version.VersionBuilder());
            continue;
          }
          case 82: {  //bootloaderVersion
            result.bootloaderVersion = input.readMessage<Version>(new Version.VersionBuilder());
            continue;
          }
          default: {
            result.ParseUnknownField(tag, input);
            // This break leaves only the switch, so the while loop keeps reading tags after an
            // unknown field; the known cases use continue to the same end.
            break;
          }
        }
      }
      return result;
    }
  }
}
