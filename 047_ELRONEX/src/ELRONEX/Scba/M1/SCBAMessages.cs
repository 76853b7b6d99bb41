/*
 * Defines three wire messages: a board identity record, a device summary that nests it, and a
 * factory-reset request with one flag. Each field is kept as a nullable backing value, so absent
 * and default can be told apart; only present fields are sized and written. Every setter and Clear
 * method sets updated, which forces SerializedSize to rebuild its cached size. Writing computes
 * the size first, then emits present fields in field-number order followed by any unknown fields
 * kept from parsing. The delimited form puts a length and an address in front of the body. Parsing
 * reads tags until readTag returns 0 and keeps unmatched tags, so they are written back out on the
 * next serialization.
 */
using System;
using System.IO;
using VarintEncodingBase;

namespace ELRONEX.Scba.M1 {
	/// <summary>
	/// Board identity record with three numeric ids and three serial strings, field numbers 1 to 6.
	/// ExtendedDeviceInfo carries it as its field 1.
	/// </summary>
	public class ExtendedDeviceInfoBoardInfo : Message 
    {
        /// <summary>
        /// Set by every setter and Clear method and cleared only by SerializedSize after a rebuild.
        /// While it is true, the cached size is ignored.
        /// </summary>
        private bool updated = false;
        public const int PRODUCTID_FIELD_NUMBER = 1;
          /// <summary>
          /// Null means absent: the field is then neither sized nor written, and the getter reports
          /// 0.
          /// </summary>
          private uint? m_productId;

        public bool HasProductId {
          get { return m_productId != null; }
        }

        /// <summary>
        /// Makes the field absent, which is not the same as setting 0. A value set to 0 is still
        /// serialized as tag 8 plus one value byte.
        /// </summary>
        public void ClearProductId()
        {
          lock (ExtendedDeviceInfoBoardInfoSyncLock)
          {
            m_productId = null;
            updated = true;
          }
        }

        /// <summary>
        /// Assigning the value the field already holds does nothing and leaves updated alone, so
        /// the cached size stays valid. The equality check runs outside the lock, and only the
        /// assignment is guarded.
        /// </summary>
        public uint productId {
          get { return m_productId ?? 0; }
          set {
            if (m_productId == null || !m_productId.Equals(value))
            {
              lock (ExtendedDeviceInfoBoardInfoSyncLock)
              {
                m_productId = value;
                updated = true;
              }
            }
          }
        }
        public const int DEVICEID_FIELD_NUMBER = 2;
          private uint? m_deviceId;

        public bool HasDeviceId {
          get { return m_deviceId != null; }
        }

        public void ClearDeviceId()
        {
          lock (ExtendedDeviceInfoBoardInfoSyncLock)
          {
            m_deviceId = null;
            updated = true;
          }
        }

        public uint deviceId {
          get { return m_deviceId ?? 0; }
          set {
            if (m_deviceId == null || !m_deviceId.Equals(value))
            {
              lock (ExtendedDeviceInfoBoardInfoSyncLock)
              {
                m_deviceId = value;
                updated = true;
              }
            }
          }
        }
        public const int EDITION_FIELD_NUMBER = 3;
          private uint? m_edition;

        public bool HasEdition {
          get { return m_edition != null; }
        }

        public void ClearEdition()
        {
          lock (ExtendedDeviceInfoBoardInfoSyncLock)
          {
            m_edition = null;
            updated = true;
          }
        }

        public uint edition {
          get { return m_edition ?? 0; }
          set {
            if (m_edition == null || !m_edition.Equals(value))
            {
              lock (ExtendedDeviceInfoBoardInfoSyncLock)
              {
                m_edition = value;
                updated = true;
              }
            }
          }
        }
        public const int CPUSERIALNUMBER_FIELD_NUMBER = 4;
          /// <summary>
          /// Unlike the numeric fields there is no Clear method. Assigning null or an empty string
          /// makes HasCpuSerialNumber false, so an empty serial is never serialized.
          /// </summary>
          private string m_cpuSerialNumber;

        public bool HasCpuSerialNumber {
          get { return !string.IsNullOrEmpty(m_cpuSerialNumber); }
        }
        /// <summary>
        /// Uses string value equality. Replacing null with an empty string still sets updated, even
        /// though the serialized size does not change.
        /// </summary>
        public string cpuSerialNumber {
          get { return m_cpuSerialNumber ?? String.Empty; }
          set {
            if (m_cpuSerialNumber != value)
            {
              lock (ExtendedDeviceInfoBoardInfoSyncLock)
              {
                m_cpuSerialNumber = value;
                updated = true;
              }
            }
          }
        }
        public const int DEVICESERIALNUMBER_FIELD_NUMBER = 5;
          private string m_deviceSerialNumber;

        public bool HasDeviceSerialNumber {
          get { return !string.IsNullOrEmpty(m_deviceSerialNumber); }
        }
        public string deviceSerialNumber {
          get { return m_deviceSerialNumber ?? String.Empty; }
          set {
            if (m_deviceSerialNumber != value)
            {
              lock (ExtendedDeviceInfoBoardInfoSyncLock)
              {
                m_deviceSerialNumber = value;
                updated = true;
              }
            }
          }
        }
        public const int PRESSURESENSORSERIALNUMBER_FIELD_NUMBER = 6;
          private string m_pressureSensorSerialNumber;

        public bool HasPressureSensorSerialNumber {
          get { return !string.IsNullOrEmpty(m_pressureSensorSerialNumber); }
        }
        public string pressureSensorSerialNumber {
          get { return m_pressureSensorSerialNumber ?? String.Empty; }
          set {
            if (m_pressureSensorSerialNumber != value)
            {
              lock (ExtendedDeviceInfoBoardInfoSyncLock)
              {
                m_pressureSensorSerialNumber = value;
                updated = true;
              }
            }
          }
        }

        /// <summary>
        /// Computes the size before creating the coded stream, which receives it as its second
        /// argument. Then it writes the fields and flushes, all under the class lock.
        /// </summary>
        public override void WriteTo(global::System.IO.Stream output) {
          lock (ExtendedDeviceInfoBoardInfoSyncLock)
          {
            // Monitor locks are re-entrant, so SerializedSize and Write can take the same lock
            // again on this thread without blocking.
            int size = SerializedSize();
            
            CodedOutputStream codedOutput = CodedOutputStream.newInstance(output, size);
            Write(codedOutput);
            codedOutput.flush();
          }
        }
        /// <summary>
        /// Writes a length prefix, then the address, then the body. A reader has to consume the
        /// length and the address before it can parse the fields.
        /// </summary>
        public override void WriteDelimitedTo(global::System.IO.Stream output, int address) {
          lock (ExtendedDeviceInfoBoardInfoSyncLock)
          {
            // The length value covers the address varint plus the body, but not the length prefix
            // itself.
            var optionalMessageSize = SerializedSize() + CodedOutputStream.computeUInt32SizeNoTag(address);
            // Example: a 20-byte body and address 300, a two-byte varint, give a length value of
            // 22. Since 22 fits in one varint byte, the total is 23 bytes.
            var totalSize = optionalMessageSize + CodedOutputStream.computeInt32SizeNoTag(optionalMessageSize);
            CodedOutputStream codedOutput = CodedOutputStream.newInstance(output, totalSize);
            codedOutput.writeInt32NoTag(optionalMessageSize);
            codedOutput.writeUInt32NoTag(address);
            Write(codedOutput);
            codedOutput.flush();
          }
        }
        /// <summary>
        /// Serializes into a fresh MemoryStream, rewinds it, and copies the whole content into an
        /// array of exactly that length. WriteTo takes the same lock again on this thread.
        /// </summary>
        public override byte[] GetBytes() {
          lock (ExtendedDeviceInfoBoardInfoSyncLock)
          {
            using (MemoryStream ms = new MemoryStream())
            {
              WriteTo(ms);
              ms.Seek(0, SeekOrigin.Begin);
              byte[] ret = new byte[ms.Length];
              ms.Read(ret, 0, (int)ms.Length);
              return ret;
            }
          }
        }

        /// <summary>
        /// Same as GetBytes, but the result starts with the length and address prefix produced by
        /// WriteDelimitedTo.
        /// </summary>
        public override byte[] GetBytesDelimited(int address) {
          lock (ExtendedDeviceInfoBoardInfoSyncLock)
          {
            using (MemoryStream ms = new MemoryStream())
            {
              WriteDelimitedTo(ms, address);
              ms.Seek(0, SeekOrigin.Begin);
              byte[] ret = new byte[ms.Length];
              ms.Read(ret, 0, (int)ms.Length);
              return ret;
            }
          }
        }

        /// <summary>
        /// Emits only present fields, in ascending field number, and then the unknown fields kept
        /// from parsing. A parsed message therefore carries fields this class does not recognise
        /// back out.
        /// </summary>
        protected override void Write(CodedOutputStream output) {
          lock (ExtendedDeviceInfoBoardInfoSyncLock)
          {
            if (HasProductId) {
              output.writeUInt32(1, (int)productId);
            }
            if (HasDeviceId) {
              output.writeUInt32(2, (int)deviceId);
            }
            if (HasEdition) {
              output.writeUInt32(3, (int)edition);
            }
            if (HasCpuSerialNumber) {
              // Strings use the length-delimited wire type 2, which is why the parser matches
              // field 4 on tag 34 rather than 32.
              output.writeString(4, cpuSerialNumber);
            }
            if (HasDeviceSerialNumber) {
              output.writeString(5, deviceSerialNumber);
            }
            if (HasPressureSensorSerialNumber) {
              output.writeString(6, pressureSensorSerialNumber);
            }
            // Unknown fields always come after the known ones, wherever they appeared in the
            // parsed input.
            WriteUnknownFields(output);
          }
        }

        /// <summary>
        /// -1 means not yet computed. The cache holds only the known fields' size, because the
        /// unknown fields' size is added on every call.
        /// </summary>
        private int memoizedSerializedSize = -1;

        protected override int SerializedSize() {
          // Read fresh on each call, so changes to unknown fields never need to invalidate the
          // cache.
          int unknownFieldsSerializedSize = UnknownFieldsSerializedSize;
          int _memoizedSerializedSize = memoizedSerializedSize;
          // Fast path without the lock: reuses the cache when one exists and no setter or Clear
          // has run since it was built.
          if (_memoizedSerializedSize != -1 && !updated)
            return _memoizedSerializedSize + unknownFieldsSerializedSize;
          
          lock (ExtendedDeviceInfoBoardInfoSyncLock)
          {
            // Rebuilt from zero with the same presence checks Write uses, so the computed size
            // matches the bytes Write emits.
            _memoizedSerializedSize = 0;
            if (HasProductId) {
              _memoizedSerializedSize += CodedOutputStream.computeUInt32Size(1, (int)productId);
            }
            if (HasDeviceId) {
              _memoizedSerializedSize += CodedOutputStream.computeUInt32Size(2, (int)deviceId);
            }
            if (HasEdition) {
              _memoizedSerializedSize += CodedOutputStream.computeUInt32Size(3, (int)edition);
            }
            if (HasCpuSerialNumber) {
              _memoizedSerializedSize += CodedOutputStream.computeStringSize(4, cpuSerialNumber);
            }
            if (HasDeviceSerialNumber) {
              _memoizedSerializedSize += CodedOutputStream.computeStringSize(5, deviceSerialNumber);
            }
            if (HasPressureSensorSerialNumber) {
              _memoizedSerializedSize += CodedOutputStream.computeStringSize(6, pressureSensorSerialNumber);
            }
            memoizedSerializedSize = _memoizedSerializedSize;
            // Reset inside the lock after the new size is stored. A setter that runs later sets it
            // again and forces the next rebuild.
            updated = false;
          }
          return _memoizedSerializedSize + unknownFieldsSerializedSize;
        }

        /// <summary>
        /// Parses the whole array as one bare message. Output from GetBytesDelimited needs its
        /// length and address removed first, or the length would be read as a tag.
        /// </summary>
        public static ExtendedDeviceInfoBoardInfo ParseExtendedDeviceInfoBoardInfo(byte[] bytes) {
          return ParseExtendedDeviceInfoBoardInfo(CodedInputStream.newInstance(bytes));
        }

        /// <summary>
        /// Reads only the length bytes starting at offset.
        /// </summary>
        public static ExtendedDeviceInfoBoardInfo ParseExtendedDeviceInfoBoardInfo(byte[] bytes, int offset, int length) {
          return ParseExtendedDeviceInfoBoardInfo(CodedInputStream.newInstance(bytes, offset, length));
        }

        public static ExtendedDeviceInfoBoardInfo ParseExtendedDeviceInfoBoardInfo(global::System.IO.Stream stream) {
          return ParseExtendedDeviceInfoBoardInfo(CodedInputStream.newInstance(stream));
        }

        /// <summary>
        /// Starts with every field absent and fills fields tag by tag until readTag returns 0, so
        /// empty input yields a message with nothing set. A field number that appears twice keeps
        /// the later value.
        /// </summary>
        private static ExtendedDeviceInfoBoardInfo ParseExtendedDeviceInfoBoardInfo(CodedInputStream input) {
          ExtendedDeviceInfoBoardInfo builder = new ExtendedDeviceInfoBoardInfo();
          int tag;
          while ((tag = input.readTag()) != 0) {
            switch (tag) {
              
              // A tag is the field number times 8 plus the wire type: 8 is field 1 as a varint, 16
              // is field 2 and 24 is field 3.
              case 8: {
                builder.productId = (uint)input.readUInt32();
              break;
                  }
              case 16: {
                builder.deviceId = (uint)input.readUInt32();
              break;
                  }
              case 24: {
                builder.edition = (uint)input.readUInt32();
              break;
                  }
              // 34 is field 4 times 8 plus 2, a length-delimited string. 42 and 50 are fields 5
              // and 6 in the same form.
              case 34: {
                builder.cpuSerialNumber = input.readString();
              break;
                  }
              case 42: {
                builder.deviceSerialNumber = input.readString();
              break;
                  }
              case 50: {
                builder.pressureSensorSerialNumber = input.readString();
              break;
                  }
              // Any other tag goes here, including a known field number sent with a different wire
              // type (field 1 as tag 10, for example). It is stored as an unknown field and
              // written back by WriteUnknownFields.
              default: {
                builder.ParseUnknownField(tag, input);
                break;
              }
            }
          }

          return builder;
        }
        #region Nested types

        /// <summary>
        /// Static, so one lock is shared by all instances of this class. Writing one instance
        /// blocks setters on every other instance until it finishes.
        /// </summary>
        private static readonly object ExtendedDeviceInfoBoardInfoSyncLock = new object();

          /// <summary>
          /// Gives readMessage a parser for this type, so ExtendedDeviceInfo can decode its field 1
          /// into an ExtendedDeviceInfoBoardInfo.
          /// </summary>
          public sealed class ExtendedDeviceInfoBoardInfoBuilder : MessageBuilder<ExtendedDeviceInfoBoardInfo>
          {
              protected override ExtendedDeviceInfoBoardInfo Parse(CodedInputStream input)
              {
                  return ParseExtendedDeviceInfoBoardInfo(input);
              }
          }
        #endregion

    } //End ExtendedDeviceInfoBoardInfo

    /// <summary>
    /// Device summary with four nested messages (fields 1 to 4), a radio serial number (field 5)
    /// and a region code (field 6).
    /// </summary>
    public class ExtendedDeviceInfo : Message 
    {
        private bool updated = false;
        public const int CMMAIN_FIELD_NUMBER = 1;
          private ExtendedDeviceInfoBoardInfo m_cmMain;

        public bool HasCmMain {
          get { return m_cmMain != null; }
        }

        /// <summary>
        /// There is no Clear method; assigning null makes the field absent. The setter stores the
        /// reference, so later edits made through that same object change what gets serialized
        /// without setting updated here.
        /// </summary>
        public ExtendedDeviceInfoBoardInfo cmMain {
          get { return m_cmMain; }
          set
          {
            if (m_cmMain != value)
            {
              lock (ExtendedDeviceInfoSyncLock)
              {
                m_cmMain = value;
                updated = true;
              }
            }
          }
        }
        public const int CMMAINUPDATERVERSION_FIELD_NUMBER = 2;
          private ELRONEX.Messaging.Version m_cmMainUpdaterVersion;

        public bool HasCmMainUpdaterVersion {
          get { return m_cmMainUpdaterVersion != null; }
        }

        public ELRONEX.Messaging.Version cmMainUpdaterVersion {
          get { return m_cmMainUpdaterVersion; }
          set
          {
            if (m_cmMainUpdaterVersion != value)
            {
              lock (ExtendedDeviceInfoSyncLock)
              {
                m_cmMainUpdaterVersion = value;
                updated = true;
              }
            }
          }
        }
        public const int CMDISPLAY_FIELD_NUMBER = 3;
          private ELRONEX.Messaging.ComponentInfo m_cmDisplay;

        public bool HasCmDisplay {
          get { return m_cmDisplay != null; }
        }

        public ELRONEX.Messaging.ComponentInfo cmDisplay {
          get { return m_cmDisplay; }
          set
          {
            if (m_cmDisplay != value)
            {
              lock (ExtendedDeviceInfoSyncLock)
              {
                m_cmDisplay = value;
                updated = true;
              }
            }
          }
        }
        public const int LONGRANGERADIOVERSION_FIELD_NUMBER = 4;
          private ELRONEX.Messaging.Version m_longRangeRadioVersion;

        public bool HasLongRangeRadioVersion {
          get { return m_longRangeRadioVersion != null; }
        }

        public ELRONEX.Messaging.Version longRangeRadioVersion {
          get { return m_longRangeRadioVersion; }
          set
          {
            if (m_longRangeRadioVersion != value)
            {
              lock (ExtendedDeviceInfoSyncLock)
              {
                m_longRangeRadioVersion = value;
                updated = true;
              }
            }
          }
        }
        public const int LONGRANGERADIOSERIALNUMBER_FIELD_NUMBER = 5;
          private uint? m_longRangeRadioSerialNumber;

        public bool HasLongRangeRadioSerialNumber {
          get { return m_longRangeRadioSerialNumber != null; }
        }

        public void ClearLongRangeRadioSerialNumber()
        {
          lock (ExtendedDeviceInfoSyncLock)
          {
            m_longRangeRadioSerialNumber = null;
            updated = true;
          }
        }

        /// <summary>
        /// Same absent-versus-zero rule as the board ids: an absent value is not written, but a
        /// value set to 0 is.
        /// </summary>
        public uint longRangeRadioSerialNumber {
          get { return m_longRangeRadioSerialNumber ?? 0; }
          set {
            if (m_longRangeRadioSerialNumber == null || !m_longRangeRadioSerialNumber.Equals(value))
            {
              lock (ExtendedDeviceInfoSyncLock)
              {
                m_longRangeRadioSerialNumber = value;
                updated = true;
              }
            }
          }
        }
        public const int REGIONCODE_FIELD_NUMBER = 6;
          private ExtendedDeviceInfo.RegionCodeEnum? m_regionCode;
        /// <summary>
        /// Member values are the numbers writeEnum puts on the wire. REGION_OTHER, 0, is also what
        /// the getter reports when the field is absent.
        /// </summary>
        public enum RegionCodeEnum {REGION_OTHER = 0, REGION_UK = 1, REGION_AUS = 2, REGION_EU_CSMA = 3}
        

        public bool HasRegionCode {
          get { return m_regionCode != null; }
        }

        public ExtendedDeviceInfo.RegionCodeEnum regionCode {
          // An absent field and an explicit REGION_OTHER read the same here. HasRegionCode tells
          // them apart, and only the explicit value is serialized.
          get { return m_regionCode ?? ExtendedDeviceInfo.RegionCodeEnum.REGION_OTHER; }
          set {
            if (m_regionCode == null || !m_regionCode.Equals(value))
            {
              lock (ExtendedDeviceInfoSyncLock)
              {
                m_regionCode = value;
                updated = true;
              }
            }
          }
        }

        public void ClearRegionCode()
        {
          lock (ExtendedDeviceInfoSyncLock)
          {
            m_regionCode = null;
            updated = true;
          }
        }

        public override void WriteTo(global::System.IO.Stream output) {
          lock (ExtendedDeviceInfoSyncLock)
          {
            int size = SerializedSize();
            
            CodedOutputStream codedOutput = CodedOutputStream.newInstance(output, size);
            Write(codedOutput);
            codedOutput.flush();
          }
        }
        public override void WriteDelimitedTo(global::System.IO.Stream output, int address) {
          lock (ExtendedDeviceInfoSyncLock)
          {
            var optionalMessageSize = SerializedSize() + CodedOutputStream.computeUInt32SizeNoTag(address);
            var totalSize = optionalMessageSize + CodedOutputStream.computeInt32SizeNoTag(optionalMessageSize);
            CodedOutputStream codedOutput = CodedOutputStream.newInstance(output, totalSize);
            codedOutput.writeInt32NoTag(optionalMessageSize);
            codedOutput.writeUInt32NoTag(address);
            Write(codedOutput);
            codedOutput.flush();
          }
        }
        public override byte[] GetBytes() {
          lock (ExtendedDeviceInfoSyncLock)
          {
            using (MemoryStream ms = new MemoryStream())
            {
              WriteTo(ms);
              ms.Seek(0, SeekOrigin.Begin);
              byte[] ret = new byte[ms.Length];
              ms.Read(ret, 0, (int)ms.Length);
              return ret;
            }
          }
        }

        public override byte[] GetBytesDelimited(int address) {
          lock (ExtendedDeviceInfoSyncLock)
          {
            using (MemoryStream ms = new MemoryStream())
            {
              WriteDelimitedTo(ms, address);
              ms.Seek(0, SeekOrigin.Begin);
              byte[] ret = new byte[ms.Length];
              ms.Read(ret, 0, (int)ms.Length);
              return ret;
            }
          }
        }

        protected override void Write(CodedOutputStream output) {
          lock (ExtendedDeviceInfoSyncLock)
          {
            if (HasCmMain) {
              // Nested messages go through writeMessage as length-delimited fields, matching tags
              // 10, 18, 26 and 34 in the parser.
              output.writeMessage(1, cmMain);
            }
            if (HasCmMainUpdaterVersion) {
              output.writeMessage(2, cmMainUpdaterVersion);
            }
            if (HasCmDisplay) {
              output.writeMessage(3, cmDisplay);
            }
            if (HasLongRangeRadioVersion) {
              output.writeMessage(4, longRangeRadioVersion);
            }
            if (HasLongRangeRadioSerialNumber) {
              output.writeUInt32(5, (int)longRangeRadioSerialNumber);
            }
            if (HasRegionCode) {
              output.writeEnum(6, (int)regionCode);
            }
            WriteUnknownFields(output);
          }
        }

        /// <summary>
        /// A value of -1 means the size has never been computed. Nested messages are sized through
        /// their own SerializedSize. Replacing a nested message sets updated, but changing a field
        /// inside the nested message does not, so the cache is used only while none is set.
        /// </summary>
        private int memoizedSerializedSize = -1;

        protected override int SerializedSize() {
          int unknownFieldsSerializedSize = UnknownFieldsSerializedSize;
          int _memoizedSerializedSize = memoizedSerializedSize;
          // Example: with only the radio serial number and the region code set, an unchanged
          // message reuses the cache. As soon as cmMain is set, every call rebuilds the size.
          if (_memoizedSerializedSize != -1 && !updated && !HasCmMain && !HasCmMainUpdaterVersion && !HasCmDisplay
              && !HasLongRangeRadioVersion)
            return _memoizedSerializedSize + unknownFieldsSerializedSize;
          
          lock (ExtendedDeviceInfoSyncLock)
          {
            _memoizedSerializedSize = 0;
            if (HasCmMain) {
              _memoizedSerializedSize += CodedOutputStream.computeMessageSize(1, cmMain);
            }
            if (HasCmMainUpdaterVersion) {
              _memoizedSerializedSize += CodedOutputStream.computeMessageSize(2, cmMainUpdaterVersion);
            }
            if (HasCmDisplay) {
              _memoizedSerializedSize += CodedOutputStream.computeMessageSize(3, cmDisplay);
            }
            if (HasLongRangeRadioVersion) {
              _memoizedSerializedSize += CodedOutputStream.computeMessageSize(4, longRangeRadioVersion);
            }
            if (HasLongRangeRadioSerialNumber) {
              _memoizedSerializedSize += CodedOutputStream.computeUInt32Size(5, (int)longRangeRadioSerialNumber);
            }
            if (HasRegionCode) {
              _memoizedSerializedSize += CodedOutputStream.computeEnumSize(6, (int) regionCode);
            }
            memoizedSerializedSize = _memoizedSerializedSize;
            updated = false;
          }
          return _memoizedSerializedSize + unknownFieldsSerializedSize;
        }

        public static ExtendedDeviceInfo ParseExtendedDeviceInfo(byte[] bytes) {
          return ParseExtendedDeviceInfo(CodedInputStream.newInstance(bytes));
        }

        public static ExtendedDeviceInfo ParseExtendedDeviceInfo(byte[] bytes, int offset, int length) {
          return ParseExtendedDeviceInfo(CodedInputStream.newInstance(bytes, offset, length));
        }

        public static ExtendedDeviceInfo ParseExtendedDeviceInfo(global::System.IO.Stream stream) {
          return ParseExtendedDeviceInfo(CodedInputStream.newInstance(stream));
        }

        /// <summary>
        /// Same loop as the board-info parser. A nested field that appears twice replaces the
        /// earlier object rather than merging into it.
        /// </summary>
        private static ExtendedDeviceInfo ParseExtendedDeviceInfo(CodedInputStream input) {
          ExtendedDeviceInfo builder = new ExtendedDeviceInfo();
          int tag;
          while ((tag = input.readTag()) != 0) {
            switch (tag) {
              
              // 10 is field 1 times 8 plus 2. The nested bytes arrive length-delimited and are
              // decoded by the builder passed to readMessage.
              case 10: {
                builder.cmMain = input.readMessage<ExtendedDeviceInfoBoardInfo>(new ExtendedDeviceInfoBoardInfo.ExtendedDeviceInfoBoardInfoBuilder());
              break;
                  }
              case 18: {
                builder.cmMainUpdaterVersion = input.readMessage<ELRONEX.Messaging.Version>(new ELRONEX.Messaging.Version.VersionBuilder());
              break;
                  }
              case 26: {
                builder.cmDisplay = input.readMessage<ELRONEX.Messaging.ComponentInfo>(new ELRONEX.Messaging.ComponentInfo.ComponentInfoBuilder());
              break;
                  }
              case 34: {
                builder.longRangeRadioVersion = input.readMessage<ELRONEX.Messaging.Version>(new ELRONEX.Messaging.Version.VersionBuilder());
              break;
                  }
              // 40 and 48 are fields 5 and 6 as varints.
              case 40: {
                builder.longRangeRadioSerialNumber = (uint)input.readUInt32();
              break;
                  }
              case 48: {
                // The integer is cast without a range check. A number outside the enum, such as 7,
                // is stored as it stands and written back as 7.
                builder.regionCode = (ELRONEX.Scba.M1.ExtendedDeviceInfo.RegionCodeEnum)input.readEnum();
              break;
                  }
              default: {
                builder.ParseUnknownField(tag, input);
                break;
              }
            }
          }

          return builder;
        }
        #region Nested types

        /// <summary>
        /// Static, so all ExtendedDeviceInfo instances share this single lock.
        /// </summary>
        private static readonly object ExtendedDeviceInfoSyncLock = new object();

          /// <summary>
          /// Lets an enclosing message decode an ExtendedDeviceInfo field through readMessage, the
          /// same way ExtendedDeviceInfoBoardInfoBuilder is used above.
          /// </summary>
          public sealed class ExtendedDeviceInfoBuilder : MessageBuilder<ExtendedDeviceInfo>
          {
              protected override ExtendedDeviceInfo Parse(CodedInputStream input)
              {
                  return ParseExtendedDeviceInfo(input);
              }
          }
        #endregion

    } //End ExtendedDeviceInfo

    /// <summary>
    /// Single optional flag, field 1. With the flag absent, an instance serializes to no field
    /// bytes at all, only to any unknown fields it carries.
    /// </summary>
    public class LoadFactoryDefaults : Message 
    {
        private bool updated = false;
        public const int KEEPONETIMEPROGRAMMABLESETTINGS_FIELD_NUMBER = 1;
          /// <summary>
          /// Three states: absent, true and false. The getter folds absent into false, and only
          /// HasKeepOneTimeProgrammableSettings separates them. An explicit false is still written.
          /// </summary>
          private bool? m_keepOneTimeProgrammableSettings;

        public bool HasKeepOneTimeProgrammableSettings {
          get { return m_keepOneTimeProgrammableSettings != null; }
        }

        public void ClearKeepOneTimeProgrammableSettings()
        {
          lock (LoadFactoryDefaultsSyncLock)
          {
            m_keepOneTimeProgrammableSettings = null;
            updated = true;
          }
        }

        public bool keepOneTimeProgrammableSettings {
          get { return m_keepOneTimeProgrammableSettings ?? false; }
          set {
            if (m_keepOneTimeProgrammableSettings == null || !m_keepOneTimeProgrammableSettings.Equals(value))
            {
              lock (LoadFactoryDefaultsSyncLock)
              {
                m_keepOneTimeProgrammableSettings = value;
                updated = true;
              }
            }
          }
        }

        public override void WriteTo(global::System.IO.Stream output) {
          lock (LoadFactoryDefaultsSyncLock)
          {
            int size = SerializedSize();
            
            CodedOutputStream codedOutput = CodedOutputStream.newInstance(output, size);
            Write(codedOutput);
            codedOutput.flush();
          }
        }
        /// <summary>
        /// Example: with the flag set the body is 2 bytes, the tag and one value byte. With address
        /// 1 the length value is 3 and the output is 4 bytes.
        /// </summary>
        public override void WriteDelimitedTo(global::System.IO.Stream output, int address) {
          lock (LoadFactoryDefaultsSyncLock)
          {
            var optionalMessageSize = SerializedSize() + CodedOutputStream.computeUInt32SizeNoTag(address);
            var totalSize = optionalMessageSize + CodedOutputStream.computeInt32SizeNoTag(optionalMessageSize);
            CodedOutputStream codedOutput = CodedOutputStream.newInstance(output, totalSize);
            codedOutput.writeInt32NoTag(optionalMessageSize);
            codedOutput.writeUInt32NoTag(address);
            Write(codedOutput);
            codedOutput.flush();
          }
        }
        public override byte[] GetBytes() {
          lock (LoadFactoryDefaultsSyncLock)
          {
            using (MemoryStream ms = new MemoryStream())
            {
              WriteTo(ms);
              ms.Seek(0, SeekOrigin.Begin);
              byte[] ret = new byte[ms.Length];
              ms.Read(ret, 0, (int)ms.Length);
              return ret;
            }
          }
        }

        public override byte[] GetBytesDelimited(int address) {
          lock (LoadFactoryDefaultsSyncLock)
          {
            using (MemoryStream ms = new MemoryStream())
            {
              WriteDelimitedTo(ms, address);
              ms.Seek(0, SeekOrigin.Begin);
              byte[] ret = new byte[ms.Length];
              ms.Read(ret, 0, (int)ms.Length);
              return ret;
            }
          }
        }

        protected override void Write(CodedOutputStream output) {
          lock (LoadFactoryDefaultsSyncLock)
          {
            if (HasKeepOneTimeProgrammableSettings) {
              // Emits tag 8 followed by the flag value, for true and false alike.
              output.writeBool(1, keepOneTimeProgrammableSettings);
            }
            WriteUnknownFields(output);
          }
        }

        private int memoizedSerializedSize = -1;

        protected override int SerializedSize() {
          int unknownFieldsSerializedSize = UnknownFieldsSerializedSize;
          int _memoizedSerializedSize = memoizedSerializedSize;
          // With the flag absent the cache holds 0, which still counts as cached, since only -1
          // marks a size that has not been computed.
          if (_memoizedSerializedSize != -1 && !updated)
            return _memoizedSerializedSize + unknownFieldsSerializedSize;
          
          lock (LoadFactoryDefaultsSyncLock)
          {
            _memoizedSerializedSize = 0;
            if (HasKeepOneTimeProgrammableSettings) {
              _memoizedSerializedSize += CodedOutputStream.computeBoolSize(1, keepOneTimeProgrammableSettings);
            }
            memoizedSerializedSize = _memoizedSerializedSize;
            updated = false;
          }
          return _memoizedSerializedSize + unknownFieldsSerializedSize;
        }

        public static LoadFactoryDefaults ParseLoadFactoryDefaults(byte[] bytes) {
          return ParseLoadFactoryDefaults(CodedInputStream.newInstance(bytes));
        }

        public static LoadFactoryDefaults ParseLoadFactoryDefaults(byte[] bytes, int offset, int length) {
          return ParseLoadFactoryDefaults(CodedInputStream.newInstance(bytes, offset, length));
        }

        public static LoadFactoryDefaults ParseLoadFactoryDefaults(global::System.IO.Stream stream) {
          return ParseLoadFactoryDefaults(CodedInputStream.newInstance(stream));
        }

        /// <summary>
        /// Empty input, or input holding only other tags, yields an instance with the flag absent,
        /// and any other tags are kept as unknown fields.
        /// </summary>
        private static LoadFactoryDefaults ParseLoadFactoryDefaults(CodedInputStream input) {
          LoadFactoryDefaults builder = new LoadFactoryDefaults();
          int tag;
          while ((tag = input.readTag()) != 0) {
            switch (tag) {
              
              case 8: {
                builder.keepOneTimeProgrammableSettings = input.readBool();
              break;
                  }
              default: {
                builder.ParseUnknownField(tag, input);
                break;
              }
            }
          }

          return builder;
        }
        #region Nested types

        /// <summary>
        /// Static, so one lock covers every LoadFactoryDefaults instance.
        /// </summary>
        private static readonly object LoadFactoryDefaultsSyncLock = new object();

          /// <summary>
          /// Parser hook for readMessage, so a containing message can decode this type as a nested
          /// field.
          /// </summary>
          public sealed class LoadFactoryDefaultsBuilder : MessageBuilder<LoadFactoryDefaults>
          {
              protected override LoadFactoryDefaults Parse(CodedInputStream input)
              {
                  return ParseLoadFactoryDefaults(input);
              }
          }
        #endregion

    } //End LoadFactoryDefaults
}
