/*
 * Describes a device: a protocol Version, model and serial numbers, target ID, three more Version
 * messages and a repeated list of ComponentInfo records. It is written and parsed with the same
 * scheme as ComponentInfo. The setters and the Add, Remove and Clear methods for components raise
 * the updated flag, which SerializedSize checks before reusing its cached byte count, and the
 * write paths size their output from SerializedSize before calling Write. Each component is
 * written as its own field 9 message and appended in input order when parsed. A static lock covers
 * all DeviceInfo instances and is separate from ComponentInfo's lock.
 */
using System;
using System.Collections.Generic;
using System.IO;
using VarintEncodingBase;

namespace ELRONEX.Messaging {
  public class DeviceInfo : Message {
    /// <summary>
    /// Raised by any setter, Clear, Add or effective Remove, and cleared only when SerializedSize
    /// recomputes.
    /// </summary>
    private bool updated;
    /// <summary>
    /// One lock for every DeviceInfo; it can be taken again on the same thread, so GetBytes,
    /// WriteTo and Write nest without blocking themselves.
    /// </summary>
    private static readonly object DeviceInfoSyncLock = new object();
    /// <summary>
    /// Lets readMessage parse a DeviceInfo nested inside another message.
    /// </summary>
    public sealed class DeviceInfoBuilder : MessageBuilder<DeviceInfo> {
      protected override DeviceInfo Parse(CodedInputStream input) {
        return ParseDeviceInfo(input);
      }
    }
    #region "protocolVersion"
    public const int PROTOCOLVERSION_FIELD_NUMBER = 1;
    /// <summary>
    /// Null means unset; unlike the scalar getters, the getter returns null rather than a default.
    /// </summary>
    private Version m_protocolVersion;
    public bool HasProtocolVersion {
      get { return m_protocolVersion != null; }
    }
    public Version protocolVersion {
      get { return m_protocolVersion; }
      set {
        if (m_protocolVersion != value) {
          lock (DeviceInfoSyncLock) {
            m_protocolVersion = value;
            updated = true;
          }
        }
      }
    }
    #endregion
    #region "modelName"
    public const int MODELNAME_FIELD_NUMBER = 2;
    private string m_modelName;
    public bool HasModelName {
      // Empty and null both count as absent, so an empty model name is never written.
      get { return !string.IsNullOrEmpty(m_modelName); }
    }
    public string modelName {
      get {
        if (string.IsNullOrEmpty(m_modelName))
          return string.Empty;
        return m_modelName;
      }
      set {
        // An equal value skips the lock and leaves updated unchanged, so the cached size stays
        // valid.
        if (m_modelName != value) {
          lock (DeviceInfoSyncLock) {
            m_modelName = value;
            updated = true;
          }
        }
      }
    }
    #endregion
    #region "modelNumber"
    public const int MODELNUMBER_FIELD_NUMBER = 3;
    private uint? m_modelNumber;
    public bool HasModelNumber {
      get { return m_modelNumber != null; }
    }
    /// <summary>
    /// Sets updated even when the field was already null, forcing one recomputation.
    /// </summary>
    public void ClearModelNumber() {
      lock (DeviceInfoSyncLock) {
        m_modelNumber = null;
        updated = true;
      }
    }
    public uint modelNumber {
      get { return m_modelNumber ?? default(uint); }
      set {
        if (m_modelNumber != value) {
          lock (DeviceInfoSyncLock) {
            m_modelNumber = value;
            updated = true;
          }
        }
      }
    }
    #endregion
    #region "serialNumber"
    public const int SERIALNUMBER_FIELD_NUMBER = 4;
    private uint? m_serialNumber;
    public bool HasSerialNumber {
      get { return m_serialNumber != null; }
    }
    public void ClearSerialNumber() {
      lock (DeviceInfoSyncLock) {
        m_serialNumber = null;
        updated = true;
      }
    }
    public uint serialNumber {
      get { return m_serialNumber ?? default(uint); }
      set {
        if (m_serialNumber != value) {
          lock (DeviceInfoSyncLock) {
            m_serialNumber = value;
            updated = true;
          }
        }
      }
    }
    #endregion
    #region "targetID"
    public const int TARGETID_FIELD_NUMBER = 5;
    private uint? m_targetID;
    public bool HasTargetID {
      get { return m_targetID != null; }
    }
    public void ClearTargetID() {
      lock (DeviceInfoSyncLock) {
        m_targetID = null;
        updated = true;
      }
    }
    public uint targetID {
      get { return m_targetID ?? default(uint); }
      set {
        if (m_targetID != value) {
          lock (DeviceInfoSyncLock) {
            m_targetID = value;
            updated = true;
          }
        }
      }
    }
    #endregion
    #region "softwareVersion"
    public const int SOFTWAREVERSION_FIELD_NUMBER = 6;
    private Version m_softwareVersion;
    public bool HasSoftwareVersion {
      get { return m_softwareVersion != null; }
    }
    public Version softwareVersion {
      get { return m_softwareVersion; }
      set {
        if (m_softwareVersion != value) {
          lock (DeviceInfoSyncLock) {
            m_softwareVersion = value;
            updated = true;
          }
        }
      }
    }
    #endregion
    #region "hardwareVersion"
    public const int HARDWAREVERSION_FIELD_NUMBER = 7;
    private Version m_hardwareVersion;
    public bool HasHardwareVersion {
      get { return m_hardwareVersion != null; }
    }
    public Version hardwareVersion {
      get { return m_hardwareVersion; }
      set {
        if (m_hardwareVersion != value) {
          lock (DeviceInfoSyncLock) {
            m_hardwareVersion = value;
            updated = true;
          }
        }
      }
    }
    #endregion
    #region "bootloaderVersion"
    public const int BOOTLOADERVERSION_FIELD_NUMBER = 8;
    private Version m_bootloaderVersion;
    public bool HasBootloaderVersion {
      get { return m_bootloaderVersion != null; }
    }
    public Version bootloaderVersion {
      get { return m_bootloaderVersion; }
      set {
        if (m_bootloaderVersion != value) {
          lock (DeviceInfoSyncLock) {
            m_bootloaderVersion = value;
            updated = true;
          }
        }
      }
    }
    #endregion
    #region "components"
    public const int COMPONENTS_FIELD_NUMBER = 9;
    /// <summary>
    /// Readonly reference, so the list object is never replaced; only its contents change, through
    /// the methods below.
    /// </summary>
    private readonly List<ComponentInfo> m_components = new List<ComponentInfo>();
    public IEnumerable<ComponentInfo> components {
      // Returns the live list, not a copy; changing it through Add, Remove or Clear while a caller
      // enumerates makes that enumerator throw.
      get { return m_components; }
    }
    public bool HasComponents {
      get { return m_components.Count > 0; }
    }
    public void AddComponentsItem(ComponentInfo item) {
      lock (DeviceInfoSyncLock) {
        // Duplicates are allowed: adding the same item twice writes it twice.
        m_components.Add(item);
        updated = true;
      }
    }
    public void RemoveComponentsItem(ComponentInfo item) {
      // Remove takes out the first equal entry only; when the item is absent, nothing changes and
      // updated stays as it was.
      if (m_components.Contains(item)) {
        lock (DeviceInfoSyncLock) {
          m_components.Remove(item);
          updated = true;
        }
      }
    }
    public ComponentInfo GetComponentsAtIndex(int index) {
      // With Count 2, index 2 fails this check and throws IndexOutOfRangeException; a negative
      // index passes it and the List indexer throws ArgumentOutOfRangeException instead.
      if (m_components.Count > index) {
        return m_components[index];
      }
      throw new IndexOutOfRangeException();
    }
    public void ClearComponents() {
      lock (DeviceInfoSyncLock) {
        // Always raises updated, even on an empty list.
        m_components.Clear();
        updated = true;
      }
    }
    #endregion
    public override void WriteTo(System.IO.Stream output) {
      lock (DeviceInfoSyncLock) {
        int size = SerializedSize();
        var codedoutput = CodedOutputStream.newInstance(output, size);
        Write(codedoutput);
        codedoutput.flush();
      }
    }
    public override void WriteDelimitedTo(Stream output, int address) {
      lock (DeviceInfoSyncLock) {
        // Example: 200 bytes of fields and address 1 give pl = 201; 201 needs a two-byte varint,
        // so size = 203, written as the length, the address, then the fields.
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
    /// Copies the bytes WriteTo puts into a rewound MemoryStream into a new array of its full
    /// length.
    /// </summary>
    public override byte[] GetBytes() {
      lock (DeviceInfoSyncLock) {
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
    /// <summary>
    /// Like GetBytes, but the array starts with the length prefix and address.
    /// </summary>
    public override byte[] GetBytesDelimited(int address) {
      lock (DeviceInfoSyncLock) {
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
      lock (DeviceInfoSyncLock) {
        // protocolVersion is written with no presence check, and SerializedSize also counts it
        // without one; the two must change together or the size passed to the output will not
        // match the bytes.
        output.writeMessage(PROTOCOLVERSION_FIELD_NUMBER, protocolVersion); ; {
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
          // Each element becomes its own field 9 entry in list order, so the parser rebuilds the
          // same order.
          if (HasComponents) {
            foreach (ComponentInfo element in m_components) {
              output.writeMessage(COMPONENTS_FIELD_NUMBER, element);
            }
          }
        }
        WriteUnknownFields(output);
      }
    }
    private int memoizedSerializedSize = -1;
    protected override int SerializedSize() {
      // Unknown-field size is read on every call and never stored in memoizedSerializedSize.
      int unknownFieldsSerializedSize = UnknownFieldsSerializedSize;
      int sSize = memoizedSerializedSize;
      // Reuses the cache when no change was made through this object's own methods; editing a
      // ComponentInfo already in the list, or a nested Version, does not raise this flag.
      if ((sSize != -1) && (!updated))
        return sSize + unknownFieldsSerializedSize;

      lock (DeviceInfoSyncLock) {
        sSize = 0;
        sSize += CodedOutputStream.computeMessageSize(PROTOCOLVERSION_FIELD_NUMBER, protocolVersion); ;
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
        if (HasComponents) {
          foreach (ComponentInfo element in m_components) {
            // Each element contributes its tag, length prefix and body through computeMessageSize,
            // matching the per-element writeMessage in Write.
            sSize += CodedOutputStream.computeMessageSize(COMPONENTS_FIELD_NUMBER, element);
          }
        }
        // Caching the total and clearing updated makes later calls reuse it until the next change.
        memoizedSerializedSize = sSize;
        updated = false;
      }
      return sSize + unknownFieldsSerializedSize;
    }
    /// <summary>
    /// Public overloads wrap a byte array, a slice of one, or a stream in a CodedInputStream and
    /// share the private parser.
    /// </summary>
    public static DeviceInfo ParseDeviceInfo(byte[] bytes) {
      return ParseDeviceInfo(CodedInputStream.newInstance(bytes));
    }
    public static DeviceInfo ParseDeviceInfo(byte[] bytes, int offset, int length) {
      return ParseDeviceInfo(CodedInputStream.newInstance(bytes, offset, length));
    }
    public static DeviceInfo ParseDeviceInfo(Stream stream) {
      return ParseDeviceInfo(CodedInputStream.newInstance(stream));
    }
    /// <summary>
    /// Fills a fresh instance through its setters and AddComponentsItem, so parsed fields raise
    /// updated and the first SerializedSize recomputes.
    /// </summary>
    static DeviceInfo ParseDeviceInfo(CodedInputStream input) {
      var result = new DeviceInfo();
      while (true) {
        Int32 tag = input.readTag();
        // Tag 0 ends the loop, since no field uses number 0.
        if (tag == 0)
          break;
        switch (tag) {
          // 1 << 3 | 2 = 10: protocolVersion is a length-delimited nested message.
          case 10: { //protocolVersion
            result.protocolVersion = input.readMessage<Version>(new Version.VersionBuilder());
            continue;
          }
          case 18: { //modelName
            result.modelName = input.readString();
            continue;
          }
          // 3 << 3 | 0 = 24: a varint, cast to the property's uint.
          case 24: { //modelNumber
            result.modelNumber = (uint)input.readUInt32();
            continue;
          }
          case 32: { //serialNumber
            result.serialNumber = (uint)input.readUInt32();
            continue;
          }
          case 40: {  //targetID
            result.targetID = (uint)input.readUInt32();
            continue;
          }
          case 50: {  //softwareVersion
            result.softwareVersion = input.readMessage<Version>(new Version.VersionBuilder());
            continue;
          }
          case 58: {  //hardwareVersion
            result.hardwareVersion = input.readMessage<Version>(new Version.VersionBuilder());
            continue;
          }
          case 66: {  //bootloaderVersion
            result.bootloaderVersion = input.readMessage<Version>(new Version.VersionBuilder());
            continue;
          }
          // 9 << 3 | 2 = 74. Every occurrence appends, so repeated tags build the list, while
          // scalar tags seen twice keep the last value.
          case 74: { //components
            result.AddComponentsItem(input.readMessage<ComponentInfo>(new ComponentInfo.ComponentInfoBuilder()));
            continue;
          }
          default: {
            result.ParseUnknownField(tag, input);
            // This break exits only the switch; the loop continues with the next tag after
            // ParseUnknownField consumes the field.
            break;
          }
        }
      }
      return result;
    }
  }
}
