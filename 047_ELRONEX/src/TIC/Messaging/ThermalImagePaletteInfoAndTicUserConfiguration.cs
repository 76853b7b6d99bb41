/*
 * Serializes two message types to and from a tag-and-varint wire format using the
 * VarintEncodingBase stream types. One type holds palette metadata: name, version, author,
 * description, creation time and short label. The other holds a configuration, a date and a time
 * message. In both types, setters store a value and raise an updated flag, SerializedSize sums the
 * present fields and caches the total until the next change, and Write emits the same fields in
 * field-number order into a buffer sized from that total. GetBytes and the delimited variants wrap
 * Write. Parsing reads tags until zero, routes each into the matching setter and keeps
 * unrecognised tags as unknown fields.
 */
using System;

namespace TIC.Messaging
{

    /// <summary>
    /// Palette metadata message with six fields numbered 1 to 6, matching the FIELD_NUMBER
    /// constants. Every field is set through a property, so any change is recorded in the updated
    /// flag before the next size calculation.
    /// </summary>
    public class ThermalImagePaletteInfo : global::VarintEncodingBase.Message {
        /// <summary>
        /// Set by any setter that changes a value and cleared when SerializedSize recomputes;
        /// together with memoizedSerializedSize it decides whether the cached size can be reused.
        /// </summary>
        bool updated = false;
        public const int NAME_FIELD_NUMBER = 1;
        
        string m_name;
        /// <summary>
        /// -1 means no size has been computed yet, so the first SerializedSize call always walks
        /// the fields.
        /// </summary>
        private int memoizedSerializedSize = -1;
        /// <summary>
        /// Static, so one lock serializes access across every instance of this class. Monitor locks
        /// are reentrant, so WriteTo can call SerializedSize and Write, which lock again, on the
        /// same thread without deadlocking.
        /// </summary>
        static readonly object ThermalImagePaletteInfoSyncLock = new object();
        public const int VERSION_FIELD_NUMBER = 2;
        private global::ELRONEX.Messaging.Version m_version = null;
        public const int AUTHOR_FIELD_NUMBER = 3;
        private string m_author;
        public const int DESCRIPTION_FIELD_NUMBER = 4;
        private string m_description;
        public const int CREATEDTIME_FIELD_NUMBER = 5;
        private string m_createdTime;
        public const int SHORTLABEL_FIELD_NUMBER = 6;
        private string m_shortLabel;

        /// <summary>
        /// An empty string counts as absent, the same as null; the other string Has properties
        /// follow the same rule.
        /// </summary>
        public bool HasName {
          get { return !string.IsNullOrEmpty(m_name); }
        }
        
        public string name {
          // Null is returned as "", so callers and Write never see a null name.
          get { return !string.IsNullOrEmpty(m_name) ? m_name : ""; }
          set {
            // String inequality compares contents, so assigning the same text again leaves updated
            // unchanged and keeps the cached size valid.
            if (m_name != value)
            {
              lock(ThermalImagePaletteInfoSyncLock) {
                m_name = value;
                updated = true;
              }
            }
          }
        }

        public bool HasVersion {
            get { return m_version != null; }
        }

        public global::ELRONEX.Messaging.Version version {
          get { return m_version; }
          set {
            // Version is a reference type, and whether != compares contents or references depends
            // on that type.
            if (m_version != value)
            {
              lock(ThermalImagePaletteInfoSyncLock) {
                m_version = value;
                updated = true;
              }
            }
          }
        }
        
        public bool HasAuthor {
          get { return !string.IsNullOrEmpty(m_author); }
        }
        
        public string author {
          get { return !string.IsNullOrEmpty(m_author) ? m_author : ""; }
          set {
            if (m_author != value)
            {
              lock(ThermalImagePaletteInfoSyncLock) {
                m_author = value;
                updated = true;
              }
            }
          }
        }
        
        public bool HasDescription {
          get { return !string.IsNullOrEmpty(m_description); }
        }
        
        public string description {
          get { return !string.IsNullOrEmpty(m_description) ? m_description : ""; }
          set {
            if (m_description != value)
            {
              lock(ThermalImagePaletteInfoSyncLock) {
                m_description = value;
                updated = true;
              }
            }
          }
        }
        
        public bool HasCreatedTime {
          get { return !string.IsNullOrEmpty(m_createdTime); }
        }
        
        public string createdTime {
          get { return !string.IsNullOrEmpty(m_createdTime) ? m_createdTime : ""; }
          set {
            if (m_createdTime != value) {
              lock(ThermalImagePaletteInfoSyncLock) {
                m_createdTime = value;
                updated = true;
              }
            }
          }
        }
        
        public bool HasShortLabel {
          get { return !string.IsNullOrEmpty(m_shortLabel); }
        }
        
        public string shortLabel {
          get { return !string.IsNullOrEmpty(m_shortLabel) ? m_shortLabel : ""; }
          set {
            if (m_shortLabel != value)
            {
              lock(ThermalImagePaletteInfoSyncLock) {
                m_shortLabel = value;
                updated = true;
              }
            }
          }
        }
        
        /// <summary>
        /// Sizes the coded stream from SerializedSize before writing, so that size must match
        /// exactly what Write emits.
        /// </summary>
        public override void WriteTo(global::System.IO.Stream output) {
          lock(ThermalImagePaletteInfoSyncLock) {
            int size = SerializedSize();
            global::VarintEncodingBase.CodedOutputStream codedOutput = global::VarintEncodingBase.CodedOutputStream.newInstance(output, size);
            Write(codedOutput);
            codedOutput.flush();
          }
        }

        /// <summary>
        /// Writes a length prefix, then the address as a varint, then the body, where the length
        /// covers the address and the body but not itself. For example, a 20-byte body with address
        /// 5 gives serializedSize 21 if the address encodes in one byte, and bufferSize 22 if 21
        /// also encodes in one byte.
        /// </summary>
        public override void WriteDelimitedTo(global::System.IO.Stream output, int address) {
          lock(ThermalImagePaletteInfoSyncLock) {
              int serializedSize = SerializedSize() + global::VarintEncodingBase.CodedOutputStream.computeUInt32SizeNoTag(address);
              int bufferSize = serializedSize
                  + global::VarintEncodingBase.CodedOutputStream.computeInt32SizeNoTag(serializedSize);
              global::VarintEncodingBase.CodedOutputStream codedOutput = global::VarintEncodingBase.CodedOutputStream.newInstance(output, bufferSize);
              codedOutput.writeInt32NoTag(serializedSize);
              codedOutput.writeUInt32NoTag(address);
              Write(codedOutput);
              codedOutput.flush();
          }
        }
        
        /// <summary>
        /// Serializes into a MemoryStream, rewinds it to the start and copies its whole length into
        /// a new array. The result is the undelimited form, with no length or address prefix.
        /// </summary>
        public override byte[] GetBytes() {
          lock(ThermalImagePaletteInfoSyncLock) {
            byte[] byteArray;
            using (global::System.IO.MemoryStream memoryStream = new global::System.IO.MemoryStream()) {
              WriteTo(memoryStream);
              memoryStream.Seek(0, global::System.IO.SeekOrigin.Begin);
              byteArray = new byte[memoryStream.Length];
              memoryStream.Read(byteArray, 0, (int)memoryStream.Length);
            }
            return byteArray;
          }
        }

        /// <summary>
        /// Same as GetBytes, but the bytes carry the length-and-address prefix from
        /// WriteDelimitedTo.
        /// </summary>
        public override byte[] GetBytesDelimited(int address) {
          lock(ThermalImagePaletteInfoSyncLock) {
            byte[] byteArray;
            using (global::System.IO.MemoryStream memoryStream = new global::System.IO.MemoryStream()) {
              WriteDelimitedTo(memoryStream, address);
              memoryStream.Seek(0, global::System.IO.SeekOrigin.Begin);
              byteArray = new byte[memoryStream.Length];
              memoryStream.Read(byteArray, 0, (int)memoryStream.Length);
            }
            return byteArray;
          }
        }
        
        /// <summary>
        /// The fields are written in field-number order, and each condition here is mirrored in
        /// SerializedSize; changing one without the other makes the buffer size disagree with the
        /// bytes written.
        /// </summary>
        protected  override void Write(global::VarintEncodingBase.CodedOutputStream output) {
          lock(ThermalImagePaletteInfoSyncLock) {
              // Unlike fields 3 to 6, name and version are written without a presence check, so
              // field 1 appears even when name is empty, carrying "".
              output.writeString(1, name);

              output.writeMessage(2, version);

              if (HasAuthor) {
                output.writeString(3, author);
              }
              if (HasDescription) {
                output.writeString(4, description);
              }
              if (HasCreatedTime) {
                output.writeString(5, createdTime);
              }
              if (HasShortLabel) {
                output.writeString(6, shortLabel);
              }

              // Unknown fields kept from parsing are appended after the known ones.
              WriteUnknownFields(output);
          }
        }
        
        protected override int SerializedSize() {
          int unknownFields = UnknownFieldsSerializedSize;          // Needs to be calculated outside of the lock.
          int size = memoizedSerializedSize;
          // Fast path: reuses the cached size while no setter has changed a field since the last
          // computation. Unknown-field size is added fresh each time, so it is never part of the
          // cache.
          if (size != -1 && !updated) return size + unknownFields;

          lock(ThermalImagePaletteInfoSyncLock) {
              size = 0;

              size += global::VarintEncodingBase.CodedOutputStream.computeStringSize(1, name);

              size += global::VarintEncodingBase.CodedOutputStream.computeMessageSize(2, version);

              if (HasAuthor) {
                size += global::VarintEncodingBase.CodedOutputStream.computeStringSize(3, author);
              }
              if (HasDescription) {
                size += global::VarintEncodingBase.CodedOutputStream.computeStringSize(4, description);
              }
              if (HasCreatedTime) {
                size += global::VarintEncodingBase.CodedOutputStream.computeStringSize(5, createdTime);
              }
              if (HasShortLabel) {
                size += global::VarintEncodingBase.CodedOutputStream.computeStringSize(6, shortLabel);
              }

              // The cache stores only the known-field total, and updated is cleared here so later
              // calls take the fast path.
              memoizedSerializedSize = size;
              updated = false;
          }
          return size + unknownFields;
        }
        
        public static ThermalImagePaletteInfo ParseThermalImagePaletteInfo(byte[] bytes) {
          return ParseThermalImagePaletteInfo(global::VarintEncodingBase.CodedInputStream.newInstance(bytes));
        }
        
        public static ThermalImagePaletteInfo ParseThermalImagePaletteInfo(byte[] bytes, int offset, int length) {
          return ParseThermalImagePaletteInfo(global::VarintEncodingBase.CodedInputStream.newInstance(bytes, offset, length));
        }
        
        public static ThermalImagePaletteInfo ParseThermalImagePaletteInfo(global::System.IO.Stream stream) {
          return ParseThermalImagePaletteInfo(global::VarintEncodingBase.CodedInputStream.newInstance(stream));
        }
        
        /// <summary>
        /// Builds a new message by reading tags until readTag returns 0, the end of input. A
        /// repeated field number goes through the setter again, so the last occurrence wins.
        /// Unrecognised tags are handed to ParseUnknownField, so Write can re-emit them.
        /// </summary>
        private static ThermalImagePaletteInfo ParseThermalImagePaletteInfo(global::VarintEncodingBase.CodedInputStream input) {
          ThermalImagePaletteInfo newMessage = new ThermalImagePaletteInfo();
          int tag;
          while ((tag = input.readTag()) != 0) {
            switch (tag) {
              default: {
                newMessage.ParseUnknownField(tag, input);
                break;
              }
              // Each case value equals the field number times eight plus two. For example, 10 is
              // 1*8+2 for name and 50 is 6*8+2 for shortLabel.
              case 10: {
                newMessage.name = input.readString();
                break;
              }
              case 18: {
                // The nested version is decoded by the builder that readMessage receives, the same
                // way other messages use ThermalImagePaletteInfoBuilder.
                newMessage.version = input.readMessage(new global::ELRONEX.Messaging.Version.VersionBuilder());
                break;
              }
              case 26: {
                newMessage.author = input.readString();
                break;
              }
              case 34: {
                newMessage.description = input.readString();
                break;
              }
              case 42: {
                newMessage.createdTime = input.readString();
                break;
              }
              case 50: {
                newMessage.shortLabel = input.readString();
                break;
              }
            }
          }
          
          return newMessage;
        }

        /// <summary>
        /// Adapts the private static parser to the MessageBuilder interface, so this message can be
        /// read as a nested field through readMessage.
        /// </summary>
        public sealed class ThermalImagePaletteInfoBuilder : global::VarintEncodingBase.MessageBuilder<ThermalImagePaletteInfo> {
          protected override ThermalImagePaletteInfo Parse(global::VarintEncodingBase.CodedInputStream input) {
            return ParseThermalImagePaletteInfo(input);
          }
        }


        /// <summary>
        /// Exposes createdTime, which is stored as text, as a DateTime.
        /// </summary>
        public DateTime CreatedDateTime{
            get{
                DateTime parsed;
                // Parses with DateTime.TryParse under the current culture. When createdTime is
                // empty or unparseable, it returns the current local time, so two reads can
                // differ.
                return DateTime.TryParse(createdTime, out parsed) ? parsed : DateTime.Now;
            }
            set{
                // Stores the value using DateTime.ToString with the current culture's default
                // format. Reading it back relies on TryParse accepting that same format.
                createdTime = value.ToString();
            }
        }
    }



/// <summary>
/// User configuration message with three optional nested fields: config (1), date (2) and time (3).
/// It follows the same setter, size-cache, write and parse path as the palette message.
/// </summary>
public class TicUserConfiguration : global::VarintEncodingBase.Message {
  /// <summary>
  /// Raised by any setter that changes a field and cleared by SerializedSize; it invalidates
  /// memoizedSerializedSize.
  /// </summary>
  bool updated = false;
  public const int CONFIG_FIELD_NUMBER = 1;
  global::TIC.Messaging.TicConfiguration m_config = null;
  public const int DATE_FIELD_NUMBER = 2;
  global::ELRONEX.Date m_date = null;
  public const int TIME_FIELD_NUMBER = 3;
  global::ELRONEX.UtcTime m_time = null;
  private int memoizedSerializedSize = -1;
  /// <summary>
  /// Static, so it is shared by every TicUserConfiguration instance and separate from the palette
  /// lock.
  /// </summary>
  static readonly object TicUserConfigurationSyncLock = new object();

  public bool HasConfig {
    get { return m_config != null; }
  }
  
  public global::TIC.Messaging.TicConfiguration config {
    get { return m_config; }
    set {
      // Whether != here compares references or contents depends on the TicConfiguration type.
      if (m_config != value)
      {
        lock(TicUserConfigurationSyncLock) {
          m_config = value;
          updated = true;
        }
      }
    }
  }

  public bool HasDate {
    get { return m_date != null; }
  }
  
  public global::ELRONEX.Date date {
    get { return m_date; }
    set {
      if (m_date != value)
      {
        lock(TicUserConfigurationSyncLock) {
          m_date = value;
          updated = true;
        }
      }
    }
  }

  public bool HasTime {
    get { return m_time != null; }
  }
  
  public global::ELRONEX.UtcTime time {
    get { return m_time; }
    set {
      if (m_time != value)
      {
        lock(TicUserConfigurationSyncLock) {
          m_time = value;
          updated = true;
        }
      }
    }
  }
  
  public override void WriteTo(global::System.IO.Stream output) {
    lock(TicUserConfigurationSyncLock) {
      int size = SerializedSize();
      global::VarintEncodingBase.CodedOutputStream codedOutput = global::VarintEncodingBase.CodedOutputStream.newInstance(output, size);
      Write(codedOutput);
      codedOutput.flush();
    }
  }

  /// <summary>
  /// Same layout as the palette message: a length prefix covering the address and the body, then
  /// the address varint, then the body.
  /// </summary>
  public override void WriteDelimitedTo(global::System.IO.Stream output, int address) {
    lock(TicUserConfigurationSyncLock) {
        int serializedSize = SerializedSize() + global::VarintEncodingBase.CodedOutputStream.computeUInt32SizeNoTag(address);
        int bufferSize = serializedSize
            + global::VarintEncodingBase.CodedOutputStream.computeInt32SizeNoTag(serializedSize);
        global::VarintEncodingBase.CodedOutputStream codedOutput = global::VarintEncodingBase.CodedOutputStream.newInstance(output, bufferSize);
        codedOutput.writeInt32NoTag(serializedSize);
        codedOutput.writeUInt32NoTag(address);
        Write(codedOutput);
        codedOutput.flush();
    }
  }
  
  /// <summary>
  /// Copies the undelimited serialization out of a MemoryStream, as in the palette message.
  /// </summary>
  public override byte[] GetBytes() {
    lock(TicUserConfigurationSyncLock) {
      byte[] byteArray;
      using (global::System.IO.MemoryStream memoryStream = new global::System.IO.MemoryStream()) {
        WriteTo(memoryStream);
        memoryStream.Seek(0, global::System.IO.SeekOrigin.Begin);
        byteArray = new byte[memoryStream.Length];
        memoryStream.Read(byteArray, 0, (int)memoryStream.Length);
      }
      return byteArray;
    }
  }

  public override byte[] GetBytesDelimited(int address) {
    lock(TicUserConfigurationSyncLock) {
      byte[] byteArray;
      using (global::System.IO.MemoryStream memoryStream = new global::System.IO.MemoryStream()) {
        WriteDelimitedTo(memoryStream, address);
        memoryStream.Seek(0, global::System.IO.SeekOrigin.Begin);
        byteArray = new byte[memoryStream.Length];
        memoryStream.Read(byteArray, 0, (int)memoryStream.Length);
      }
      return byteArray;
    }
  }
  
  /// <summary>
  /// Every field here is optional and written only when non-null, in field-number order. The same
  /// checks appear in SerializedSize.
  /// </summary>
  protected  override void Write(global::VarintEncodingBase.CodedOutputStream output) {
    lock(TicUserConfigurationSyncLock) {
      if (HasConfig) {
        output.writeMessage(1, config);
      }
      if (HasDate) {
        output.writeMessage(2, date);
      }
      if (HasTime) {
        output.writeMessage(3, time);
      }
      WriteUnknownFields(output);
    }
  }
  
  protected override int SerializedSize() {
    int unknownFields = UnknownFieldsSerializedSize;          // Needs to be calculated outside of the lock.
    int size = memoizedSerializedSize;
    // Cached known-field size is reused until a setter raises updated; unknown-field size is added
    // on every call.
    if (size != -1 && !updated) return size + unknownFields;

    lock(TicUserConfigurationSyncLock) {
        size = 0;
      
      if (HasConfig) {
          size += global::VarintEncodingBase.CodedOutputStream.computeMessageSize(1, config);
      }
      if (HasDate) {
          size += global::VarintEncodingBase.CodedOutputStream.computeMessageSize(2, date);
      }
      if (HasTime) {
          size += global::VarintEncodingBase.CodedOutputStream.computeMessageSize(3, time);
      }
      // Caches the known-field size and clears updated for the fast path.
      memoizedSerializedSize = size;
        updated = false;
    }
    return size + unknownFields;
  }
  
  public static TicUserConfiguration ParseTicUserConfiguration(byte[] bytes) {
    return ParseTicUserConfiguration(global::VarintEncodingBase.CodedInputStream.newInstance(bytes));
  }
  
  public static TicUserConfiguration ParseTicUserConfiguration(byte[] bytes, int offset, int length) {
    return ParseTicUserConfiguration(global::VarintEncodingBase.CodedInputStream.newInstance(bytes, offset, length));
  }
  
  public static TicUserConfiguration ParseTicUserConfiguration(global::System.IO.Stream stream) {
    return ParseTicUserConfiguration(global::VarintEncodingBase.CodedInputStream.newInstance(stream));
  }
  
  /// <summary>
  /// Reads tags until readTag returns 0. Each known tag decodes a nested message through its
  /// builder, and anything else is kept as an unknown field.
  /// </summary>
  private static TicUserConfiguration ParseTicUserConfiguration(global::VarintEncodingBase.CodedInputStream input) {
    TicUserConfiguration newMessage = new TicUserConfiguration();
    int tag;
    while ((tag = input.readTag()) != 0) {
      switch (tag) {
        default: {
          newMessage.ParseUnknownField(tag, input);
          break;
        }
        // The tags 10, 18 and 26 are fields 1, 2 and 3 times eight plus two, matching the
        // nested-message fields written by Write.
        case 10: {
          newMessage.config = input.readMessage(new global::TIC.Messaging.TicConfiguration.TicConfigurationBuilder());
          break;
        }
        case 18: {
          newMessage.date = input.readMessage(new global::ELRONEX.Date.DateBuilder());
          break;
        }
        case 26: {
          newMessage.time = input.readMessage(new global::ELRONEX.UtcTime.UtcTimeBuilder());
          break;
        }
      }
    }
    
    return newMessage;
  }

  /// <summary>
  /// Lets TicUserConfiguration be decoded as a nested message by passing this builder to
  /// readMessage.
  /// </summary>
  public sealed class TicUserConfigurationBuilder : global::VarintEncodingBase.MessageBuilder<TicUserConfiguration> {
    protected override TicUserConfiguration Parse(global::VarintEncodingBase.CodedInputStream input) {
      return ParseTicUserConfiguration(input);
    }
  }
}
}
