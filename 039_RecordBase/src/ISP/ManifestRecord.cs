/*
 * Defines a settings record and its nested settings messages, and converts them to and from a
 * tagged varint wire format through VarintEncodingBase. Each message keeps its fields in nullable
 * backing fields. Has properties report whether a field is present, and getters return a fixed
 * default when it is not. Setters take a static lock for the type and raise an updated flag, which
 * makes the cached serialized size stale. To write, SerializedSize runs first to size the
 * CodedOutputStream, then Write emits the fields in field-number order and appends any unknown
 * fields; the delimited form adds a length and an address in front. To parse, tags are read until
 * a zero tag, each known tag goes through the public setters, and nested messages are read through
 * small builder classes that call back into each type's private parser.
 */
using System.IO;
namespace ISP
{
	#region Messages
	/// <summary>
	/// Top-level message with twelve fields numbered 1 to 12, mixing nested messages and enums.
	/// Instances are mutable. Every setter, clear method, Write and size recount takes one static
	/// lock, so all ManifestRecord instances in the process mutate and serialize one at a time.
	/// </summary>
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("VarintEncoding", "1.0.8")]
	public sealed class ManifestRecord : VarintEncodingBase.Message {
		#region Constants

		/// <summary>
		/// Wire field numbers. Write and SerializedSize pass literals 1 through 9 and these
		/// constants for 10 to 12, so a renumbered field must be changed in both places and in the
		/// parse tags. A parse tag is derived as field number times eight plus wire type: field 1
		/// with length-delimited wire type 2 gives tag 10.
		/// </summary>
		public const int SOFTWARE_FIELD_NUMBER = 1;
		public const int TARGET_FIELD_NUMBER = 2;
		public const int COMMUNICATIONS_FIELD_NUMBER = 3;
		public const int COMMUNICATIONMODE_FIELD_NUMBER = 4;
		public const int TCPSERVERSETTINGS_FIELD_NUMBER = 5;
		public const int BLUETOOTHSERVERSETTINGS_FIELD_NUMBER = 6;
		public const int NETWORKFRAMING_FIELD_NUMBER = 7;
		public const int FILEFORMAT_FIELD_NUMBER = 8;
		public const int HIDSETTINGS_FIELD_NUMBER = 9;
		public const int CANSETTINGS_FIELD_NUMBER = 10;
		public const int I2CSETTINGS_FIELD_NUMBER = 11;
		public const int FILLPATTERN_FIELD_NUMBER = 12;

		#endregion
		/// <summary>
		/// The lock is static, so one object guards every ManifestRecord. It is a different object
		/// from each nested type's lock, so holding it does not stop setters on a nested message
		/// that this record refers to.
		/// </summary>
		private static readonly object ManifestRecordSyncLock = new object();
		/// <summary>
		/// Dirty flag. Any setter or clear method that changes a value sets it, and SerializedSize
		/// clears it after recounting. The cached size in memoizedSerializedSize is trusted only
		/// while this flag is false.
		/// </summary>
		private bool updated = false;
		/// <summary>
		/// Write and SerializedSize emit field 1 only when this is true, so assigning null removes
		/// the nested message from the output.
		/// </summary>
		public bool HasSoftware { 
			get { return null != m_software; }
		}
		/// <summary>
		/// Holds the caller's object itself. Later changes made through that object's own setters
		/// do not raise this record's updated flag.
		/// </summary>
		private SoftwareInformation m_software = null;
		public SoftwareInformation software {
			get { return m_software; }
			set {
				lock (ManifestRecordSyncLock) {
					// Compares references only. Assigning a different object with equal contents
					// still marks the record dirty, while assigning the same object again changes
					// nothing.
					if (!object.ReferenceEquals(m_software, value)) {
						m_software = value;
						updated = true;
					}
				}
			}
		}

		public bool HasTarget { 
			get { return null != m_target; }
		}
		/// <summary>
		/// Field 2 follows the same rules as field 1: a reference is stored, and presence means
		/// non-null.
		/// </summary>
		private TargetInformation m_target = null;
		public TargetInformation target {
			get { return m_target; }
			set {
				lock (ManifestRecordSyncLock) {
					if (!object.ReferenceEquals(m_target, value)) {
						m_target = value;
						updated = true;
					}
				}
			}
		}

		public bool HasCommunications { 
			get { return null != m_communications; }
		}
		/// <summary>
		/// Field 3. A null value drops the field from the output, and a nested object is written
		/// with all of its own fields.
		/// </summary>
		private SerialPortSettings m_communications = null;
		public SerialPortSettings communications {
			get { return m_communications; }
			set {
				lock (ManifestRecordSyncLock) {
					if (!object.ReferenceEquals(m_communications, value)) {
						m_communications = value;
						updated = true;
					}
				}
			}
		}

		/// <summary>
		/// This reports whether a mode was ever assigned, but Write emits field 4 either way, so
		/// the flag does not change the bytes produced.
		/// </summary>
		public bool HasCommunicationMode { 
			get { return null != m_communicationMode; }
		}
		/// <summary>
		/// Null means never assigned. The getter then yields COMM_UNSET, which is value 0, and that
		/// 0 is what Write sends for a record whose mode was never set.
		/// </summary>
		private CommunicationMode? m_communicationMode;
		public CommunicationMode communicationMode {
			get { return m_communicationMode ?? CommunicationMode.COMM_UNSET; }
			set {
				lock (ManifestRecordSyncLock) {
					// The null test makes the first assignment always count as a change. Assigning
					// COMM_UNSET to an unset field therefore still sets HasCommunicationMode and
					// raises updated.
					if (null == m_communicationMode || m_communicationMode.Value != value) {
						m_communicationMode = value;
						updated = true;
					}
				}
			}
		}

		public bool HasTcpServerSettings { 
			get { return null != m_tcpServerSettings; }
		}
		/// <summary>
		/// Field 5. It is written only when non-null, and its single port field is always written
		/// inside it.
		/// </summary>
		private TcpServerSettings m_tcpServerSettings = null;
		public TcpServerSettings tcpServerSettings {
			get { return m_tcpServerSettings; }
			set {
				lock (ManifestRecordSyncLock) {
					if (!object.ReferenceEquals(m_tcpServerSettings, value)) {
						m_tcpServerSettings = value;
						updated = true;
					}
				}
			}
		}

		public bool HasBluetoothServerSettings { 
			get { return null != m_bluetoothServerSettings; }
		}
		/// <summary>
		/// Field 6. The object is stored as given, and the record is dirty only when a different
		/// reference is assigned.
		/// </summary>
		private BluetoothServerSettings m_bluetoothServerSettings = null;
		public BluetoothServerSettings bluetoothServerSettings {
			get { return m_bluetoothServerSettings; }
			set {
				lock (ManifestRecordSyncLock) {
					if (!object.ReferenceEquals(m_bluetoothServerSettings, value)) {
						m_bluetoothServerSettings = value;
						updated = true;
					}
				}
			}
		}

		/// <summary>
		/// Unlike fields 4 and 8, field 7 is optional on the wire. An unset value is skipped, while
		/// an explicit FRAMING_UNSET is written as tag 56 with value 0, so the two states produce
		/// different bytes.
		/// </summary>
		public bool HasNetworkFraming { 
			get { return null != m_networkFraming; }
		}
		private NetworkFraming? m_networkFraming;
		public NetworkFraming networkFraming {
			get { return m_networkFraming ?? NetworkFraming.FRAMING_UNSET; }
			set {
				lock (ManifestRecordSyncLock) {
					if (null == m_networkFraming || m_networkFraming.Value != value) {
						m_networkFraming = value;
						updated = true;
					}
				}
			}
		}
		/// <summary>
		/// Returns field 7 to absent, so Write skips tag 56 and the getter reports FRAMING_UNSET
		/// again. The updated flag is raised even when the field was already null, which forces the
		/// next SerializedSize call to recount.
		/// </summary>
		public void ClearNetworkFraming() {
			lock (ManifestRecordSyncLock) {
				m_networkFraming = null;
				updated = true;
			}
		}

		public bool HasFileFormat { 
			get { return null != m_fileFormat; }
		}
		/// <summary>
		/// Field 8 behaves like communicationMode: it is always written, so a never-set format goes
		/// out as FILE_FORMAT_UNSET, which is 0.
		/// </summary>
		private FileFormat? m_fileFormat;
		public FileFormat fileFormat {
			get { return m_fileFormat ?? FileFormat.FILE_FORMAT_UNSET; }
			set {
				lock (ManifestRecordSyncLock) {
					if (null == m_fileFormat || m_fileFormat.Value != value) {
						m_fileFormat = value;
						updated = true;
					}
				}
			}
		}

		public bool HasHidSettings { 
			get { return null != m_hidSettings; }
		}
		/// <summary>
		/// Field 9 holds a nested HidSettings by reference, written only when non-null.
		/// </summary>
		private HidSettings m_hidSettings = null;
		public HidSettings hidSettings {
			get { return m_hidSettings; }
			set {
				lock (ManifestRecordSyncLock) {
					if (!object.ReferenceEquals(m_hidSettings, value)) {
						m_hidSettings = value;
						updated = true;
					}
				}
			}
		}

		public bool HasCanSettings { 
			get { return null != m_canSettings; }
		}
		/// <summary>
		/// Field 10 is written with CANSETTINGS_FIELD_NUMBER rather than a literal, so it follows
		/// that constant.
		/// </summary>
		private CanSettings m_canSettings = null;
		public CanSettings canSettings {
			get { return m_canSettings; }
			set {
				lock (ManifestRecordSyncLock) {
					if (!object.ReferenceEquals(m_canSettings, value)) {
						m_canSettings = value;
						updated = true;
					}
				}
			}
		}

		public bool HasI2CSettings { 
			get { return null != m_i2CSettings; }
		}
		/// <summary>
		/// Field 11 follows the rules of the other nested messages: a reference is stored, and null
		/// means absent.
		/// </summary>
		private I2CSettings m_i2CSettings = null;
		public I2CSettings i2CSettings {
			get { return m_i2CSettings; }
			set {
				lock (ManifestRecordSyncLock) {
					if (!object.ReferenceEquals(m_i2CSettings, value)) {
						m_i2CSettings = value;
						updated = true;
					}
				}
			}
		}

		public bool HasFillPattern { 
			get { return null != m_fillPattern; }
		}
		private FillPattern? m_fillPattern;
		public FillPattern fillPattern {
			// When unset, the getter reports PATTERN_FF rather than the zero member
			// FILL_PATTERN_UNSET. Write skips field 12 in that case, so a parser of those bytes
			// also ends up with no value and reads the same PATTERN_FF default.
			get { return m_fillPattern ?? FillPattern.PATTERN_FF; }
			set {
				lock (ManifestRecordSyncLock) {
					if (null == m_fillPattern || m_fillPattern.Value != value) {
						m_fillPattern = value;
						updated = true;
					}
				}
			}
		}
		/// <summary>
		/// After clearing, the getter returns PATTERN_FF again and tag 96 is left out of the
		/// output. The updated flag is raised unconditionally.
		/// </summary>
		public void ClearFillPattern() {
			lock (ManifestRecordSyncLock) {
				m_fillPattern = null;
				updated = true;
			}
		}

		/// <summary>
		/// Writes the bare message with no length or address in front.
		/// </summary>
		public override void WriteTo(Stream output) {
			lock (ManifestRecordSyncLock) {
				// SerializedSize runs first so the cached size is current. The coded stream is
				// then created with the byte count that Write is about to produce.
				int size = SerializedSize();
				VarintEncodingBase.CodedOutputStream _output_ = VarintEncodingBase.CodedOutputStream.newInstance(output, size);
				Write(_output_);
				// Flush runs only after every known field and the unknown fields have been
				// written.
				_output_.flush();
			}
		}
		/// <summary>
		/// Frame layout: a varint length, then a varint address, then the message body. The length
		/// counts the address and the body but not itself. For example, if the address and the
		/// length each fit in one varint byte, a 20-byte body gives unaddressedSize 21 and 22 bytes
		/// in total.
		/// </summary>
		public override void WriteDelimitedTo(Stream output, int address) {
			lock (ManifestRecordSyncLock) {
				int unaddressedSize = SerializedSize() + VarintEncodingBase.CodedOutputStream.computeUInt32SizeNoTag(address);
				int size = unaddressedSize;
				// The prefix is sized with the Int32 routine because writeInt32NoTag writes it
				// below. The address uses the UInt32 pair, so each size call must stay matched
				// with its write call.
				size += VarintEncodingBase.CodedOutputStream.computeInt32SizeNoTag(unaddressedSize);
				VarintEncodingBase.CodedOutputStream _output_ = VarintEncodingBase.CodedOutputStream.newInstance(output, size);
				_output_.writeInt32NoTag(unaddressedSize);
				_output_.writeUInt32NoTag(address);
				Write(_output_);
				_output_.flush();
			}
		}
        /// <summary>Forces the message to be written, serialized, into a byte array.</summary>
		public override byte[] GetBytes() {
			// This is the same static lock that WriteTo takes. C# Monitor locks can be entered
			// again by the thread that holds them, so the nested acquisition does not block.
			lock (ManifestRecordSyncLock) {
				using (MemoryStream ms = new MemoryStream()) {
					WriteTo(ms);
					// Rewinds because WriteTo leaves the position at the end. The array is sized
					// from Length and filled by one Read from the start.
					ms.Seek(0, SeekOrigin.Begin);
					byte[] buffer = new byte[ms.Length];
					ms.Read(buffer, 0, (int)ms.Length);
					return buffer;
				}
			}
		}
        /// <summary>This writes the ability to serialize this message with an address, useful on multivariate busses.</summary>
		public override byte[] GetBytesDelimited(int address) {
			// Produces the framed form from WriteDelimitedTo, so the returned array begins with
			// the length varint and then the address varint.
			lock (ManifestRecordSyncLock) {
				using (MemoryStream ms = new MemoryStream()) {
					WriteDelimitedTo(ms, address);
					ms.Seek(0, SeekOrigin.Begin);
					byte[] buffer = new byte[ms.Length];
					ms.Read(buffer, 0, (int)ms.Length);
					return buffer;
				}
			}
		}
		/// <summary>
		/// Emits fields in ascending number order. Message fields 1, 2, 3, 5, 6, 9, 10 and 11 and
		/// enum fields 7 and 12 appear only when present, while enum fields 4 and 8 are always
		/// written. SerializedSize must test exactly the same conditions, or the size given to the
		/// coded stream would not match the bytes written.
		/// </summary>
		protected override void Write(VarintEncodingBase.CodedOutputStream output) {
			lock (ManifestRecordSyncLock) {
				if (HasSoftware) {
					// Each nested message is written as a length-delimited field through its own
					// Write, under that type's own lock.
					output.writeMessage(1, software);
				}
				if (HasTarget) {
					output.writeMessage(2, target);
				}
				if (HasCommunications) {
					output.writeMessage(3, communications);
				}
				// Written unconditionally, so an unset mode still produces tag 32 with value 0.
				output.writeEnum(4, (int)communicationMode);
				if (HasTcpServerSettings) {
					output.writeMessage(5, tcpServerSettings);
				}
				if (HasBluetoothServerSettings) {
					output.writeMessage(6, bluetoothServerSettings);
				}
				if (HasNetworkFraming) {
					output.writeEnum(7, (int)networkFraming);
				}
				// Also unconditional: field 8 appears in every serialized record.
				output.writeEnum(8, (int)fileFormat);
				if (HasHidSettings) {
					output.writeMessage(9, hidSettings);
				}
				if (HasCanSettings) {
					output.writeMessage(CANSETTINGS_FIELD_NUMBER, canSettings);
				}
				if (HasI2CSettings) {
					output.writeMessage(I2CSETTINGS_FIELD_NUMBER, i2CSettings);
				}
				if (HasFillPattern) {
					output.writeEnum(FILLPATTERN_FIELD_NUMBER, (int)fillPattern);
				}
				// Unknown fields collected by ParseUnknownField during parsing are appended after
				// all known fields.
				WriteUnknownFields(output);
			}
		}
		/// <summary>
		/// -1 means never computed, since a real size is zero or more. The cached value covers
		/// known fields only; the size of unknown fields is added fresh on each call.
		/// </summary>
		private int memoizedSerializedSize = -1;
		protected override int SerializedSize() {
			// Read on every call and kept out of the cache, so unknown fields are counted even
			// when the cached known-field size is reused.
			int size = UnknownFieldsSerializedSize;
			// Copied to a local, so the reuse test and the early return use the same single read
			// of the cache.
			int memoized = memoizedSerializedSize;
			// A cached value is used only when one exists, no setter has run since it was
			// stored, and no nested message is held, since those can change without a setter.
			if (memoized != -1 && !updated && !HasSoftware && !HasTarget && !HasCommunications && !HasTcpServerSettings && !HasBluetoothServerSettings && !HasHidSettings && !HasCanSettings && !HasI2CSettings) return memoized + size;
			lock (ManifestRecordSyncLock) {
				// The recount starts from zero and mirrors Write field by field, including the
				// unconditional sizes for fields 4 and 8.
				memoized = 0;
				if (HasSoftware) {
					memoized += VarintEncodingBase.CodedOutputStream.computeMessageSize(1, software);
				}
				if (HasTarget) {
					memoized += VarintEncodingBase.CodedOutputStream.computeMessageSize(2, target);
				}
				if (HasCommunications) {
					memoized += VarintEncodingBase.CodedOutputStream.computeMessageSize(3, communications);
				}
				memoized += VarintEncodingBase.CodedOutputStream.computeEnumSize(4, (int)communicationMode);
				if (HasTcpServerSettings) {
					memoized += VarintEncodingBase.CodedOutputStream.computeMessageSize(5, tcpServerSettings);
				}
				if (HasBluetoothServerSettings) {
					memoized += VarintEncodingBase.CodedOutputStream.computeMessageSize(6, bluetoothServerSettings);
				}
				if (HasNetworkFraming) {
					memoized += VarintEncodingBase.CodedOutputStream.computeEnumSize(7, (int)networkFraming);
				}
				memoized += VarintEncodingBase.CodedOutputStream.computeEnumSize(8, (int)fileFormat);
				if (HasHidSettings) {
					memoized += VarintEncodingBase.CodedOutputStream.computeMessageSize(9, hidSettings);
				}
				if (HasCanSettings) {
					memoized += VarintEncodingBase.CodedOutputStream.computeMessageSize(CANSETTINGS_FIELD_NUMBER, canSettings);
				}
				if (HasI2CSettings) {
					memoized += VarintEncodingBase.CodedOutputStream.computeMessageSize(I2CSETTINGS_FIELD_NUMBER, i2CSettings);
				}
				if (HasFillPattern) {
					memoized += VarintEncodingBase.CodedOutputStream.computeEnumSize(FILLPATTERN_FIELD_NUMBER, (int)fillPattern);
				}
				// The result is stored and the dirty flag cleared under the same lock that setters
				// take. A concurrent setter therefore runs either before the recount, and is
				// counted, or after it, and sets updated again.
				memoizedSerializedSize = memoized;
				updated = false;
			}
			return memoized + size;
		}

		/// <summary>
		/// Parses a whole array. The offset overload reads only length bytes starting at offset,
		/// and the stream overload reads from the stream. All three build a CodedInputStream and
		/// pass it to the private parser.
		/// </summary>
		public static ManifestRecord ParseManifestRecord(byte[] bytes) {
			VarintEncodingBase.CodedInputStream input =	VarintEncodingBase.CodedInputStream.newInstance(bytes);
			return ParseManifestRecord(input);
		}
		public static ManifestRecord ParseManifestRecord(byte[] bytes, int offset, int length) {
			VarintEncodingBase.CodedInputStream input =	VarintEncodingBase.CodedInputStream.newInstance(bytes, offset, length);
			return ParseManifestRecord(input);
		}
		public static ManifestRecord ParseManifestRecord(System.IO.Stream stream) {
			VarintEncodingBase.CodedInputStream input =	VarintEncodingBase.CodedInputStream.newInstance(stream);
			return ParseManifestRecord(input);
		}
		/// <summary>
		/// Starts from an empty record and applies each field through the public setters, so every
		/// parsed field becomes present and marks the record dirty. The loop ends when readTag
		/// returns 0. A repeated field keeps its last value, and a repeated nested message replaces
		/// the earlier one instead of merging with it.
		/// </summary>
		private static ManifestRecord ParseManifestRecord(VarintEncodingBase.CodedInputStream input) {
			ManifestRecord result = new ManifestRecord();
			for (int _next_ = input.readTag(); _next_ != 0; _next_ = input.readTag()) {
				switch (_next_) {
					// Tag 10 is field 1 times eight plus wire type 2, the length-delimited form.
					// The builder lets readMessage call SoftwareInformation's private parser.
					case 10: {
						result.software = input.readMessage(new ManifestRecord.SoftwareInformation.SoftwareInformationBuilder());
						break;
					}
					case 18: {
						result.target = input.readMessage(new ManifestRecord.TargetInformation.TargetInformationBuilder());
						break;
					}
					case 26: {
						result.communications = input.readMessage(new ManifestRecord.SerialPortSettings.SerialPortSettingsBuilder());
						break;
					}
					// Enum tags use wire type 0, so field 4 gives 4 times 8, which is 32. The int
					// is cast to the enum without a range check, so a number with no matching
					// member is stored as that number.
					case 32: {
						result.communicationMode = (CommunicationMode)input.readEnum();
						break;
					}
					case 42: {
						result.tcpServerSettings = input.readMessage(new ManifestRecord.TcpServerSettings.TcpServerSettingsBuilder());
						break;
					}
					case 50: {
						result.bluetoothServerSettings = input.readMessage(new ManifestRecord.BluetoothServerSettings.BluetoothServerSettingsBuilder());
						break;
					}
					// Tag 56 sets networkFraming, which turns HasNetworkFraming true. That field
					// is therefore written again on output, even when its value is FRAMING_UNSET.
					case 56: {
						result.networkFraming = (NetworkFraming)input.readEnum();
						break;
					}
					case 64: {
						result.fileFormat = (FileFormat)input.readEnum();
						break;
					}
					case 74: {
						result.hidSettings = input.readMessage(new ManifestRecord.HidSettings.HidSettingsBuilder());
						break;
					}
					case 82: {
						result.canSettings = input.readMessage(new ManifestRecord.CanSettings.CanSettingsBuilder());
						break;
					}
					case 90: {
						result.i2CSettings = input.readMessage(new ManifestRecord.I2CSettings.I2CSettingsBuilder());
						break;
					}
					// Tag 96 is field 12 times eight, and the value is cast to FillPattern without
					// a range check.
					case 96: {
						result.fillPattern = (FillPattern)input.readEnum();
						break;
					}
					// Any other tag goes to ParseUnknownField in the base class. This includes a
					// known field number arriving with a different wire type: field 1 as a varint
					// is tag 8, not 10, and so lands here.
					default: {
						result.ParseUnknownField(_next_, input);
						break;
					}
				}
			}
			return result;
		}

        /// <summary>
        /// Nested message with a string field and a uint field. Unlike the record, its Write emits
        /// both fields every time, so absent values are sent as an empty string and 0.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("VarintEncoding", "1.0.8")]
        public sealed class BluetoothServerSettings : VarintEncodingBase.Message {
            #region Constants

			public const int PAIRINGKEY_FIELD_NUMBER = 1;
			public const int DESTINATION_FIELD_NUMBER = 2;

            #endregion
			/// <summary>
			/// One lock object shared by all BluetoothServerSettings instances, separate from the
			/// record's lock.
			/// </summary>
			private static readonly object BluetoothServerSettingsSyncLock = new object();
			private bool updated = false;
			public bool HasPairingKey { 
				// Presence treats null and empty the same way: an empty key counts as absent, and
				// the getter returns string.Empty in both cases.
				get { return !string.IsNullOrEmpty(m_pairingKey); }
			}
			private string m_pairingKey = null;
			public string pairingKey {
				get { return string.IsNullOrEmpty(m_pairingKey) ? string.Empty : m_pairingKey; }
				set {
					lock (BluetoothServerSettingsSyncLock) {
						// Strings are compared by value. A change from null to an empty string
						// still counts as a change and sets updated, although both read back as
						// empty.
						if (m_pairingKey != value) {
							m_pairingKey = value;
							updated = true;
						}
					}
				}
			}

			public bool HasDestination { 
				get { return null != m_destination; }
			}
			private uint? m_destination;
			public uint destination {
				// An unset destination reads as 0 and is written as 0.
				get { return m_destination ?? 0; }
				set {
					lock (BluetoothServerSettingsSyncLock) {
						if (null == m_destination || m_destination.Value != value) {
							m_destination = value;
							updated = true;
						}
					}
				}
			}

			public override void WriteTo(Stream output) {
				lock (BluetoothServerSettingsSyncLock) {
					int size = SerializedSize();
					VarintEncodingBase.CodedOutputStream _output_ = VarintEncodingBase.CodedOutputStream.newInstance(output, size);
					Write(_output_);
					_output_.flush();
				}
			}
			public override void WriteDelimitedTo(Stream output, int address) {
				lock (BluetoothServerSettingsSyncLock) {
					// The address is sized and written as an unsigned varint even though the
					// parameter is an int, matching writeUInt32NoTag below.
					int unaddressedSize = SerializedSize() + VarintEncodingBase.CodedOutputStream.computeUInt32SizeNoTag(address);
					int size = unaddressedSize;
					size += VarintEncodingBase.CodedOutputStream.computeInt32SizeNoTag(unaddressedSize);
					VarintEncodingBase.CodedOutputStream _output_ = VarintEncodingBase.CodedOutputStream.newInstance(output, size);
					_output_.writeInt32NoTag(unaddressedSize);
					_output_.writeUInt32NoTag(address);
					Write(_output_);
					_output_.flush();
				}
			}
	        /// <summary>Forces the message to be written, serialized, into a byte array.</summary>
			public override byte[] GetBytes() {
				lock (BluetoothServerSettingsSyncLock) {
					using (MemoryStream ms = new MemoryStream()) {
						WriteTo(ms);
						ms.Seek(0, SeekOrigin.Begin);
						byte[] buffer = new byte[ms.Length];
						ms.Read(buffer, 0, (int)ms.Length);
						return buffer;
					}
				}
			}
	        /// <summary>This writes the ability to serialize this message with an address, useful on multivariate busses.</summary>
			public override byte[] GetBytesDelimited(int address) {
				lock (BluetoothServerSettingsSyncLock) {
					using (MemoryStream ms = new MemoryStream()) {
						WriteDelimitedTo(ms, address);
						ms.Seek(0, SeekOrigin.Begin);
						byte[] buffer = new byte[ms.Length];
						ms.Read(buffer, 0, (int)ms.Length);
						return buffer;
					}
				}
			}
			protected override void Write(VarintEncodingBase.CodedOutputStream output) {
				lock (BluetoothServerSettingsSyncLock) {
					// Uses the getter, so a null key is written as an empty string under tag 10.
					output.writeString(1, pairingKey);
					// The uint is cast to int to fit writeUInt32. In C#'s default unchecked
					// context the cast keeps the same 32 bits.
					output.writeUInt32(2, (int)destination);
					WriteUnknownFields(output);
				}
			}
			private int memoizedSerializedSize = -1;
			protected override int SerializedSize() {
				int size = UnknownFieldsSerializedSize;
				int memoized = memoizedSerializedSize;
				// These fields change only through setters, so the updated flag alone decides
				// whether the cached size is still valid.
				if (memoized != -1 && !updated) return memoized + size;
				lock (BluetoothServerSettingsSyncLock) {
					memoized = 0;
					memoized += VarintEncodingBase.CodedOutputStream.computeStringSize(1, pairingKey);
					memoized += VarintEncodingBase.CodedOutputStream.computeUInt32Size(2, (int)destination);
					memoizedSerializedSize = memoized;
					updated = false;
				}
				return memoized + size;
			}

			public static BluetoothServerSettings ParseBluetoothServerSettings(byte[] bytes) {
				VarintEncodingBase.CodedInputStream input =	VarintEncodingBase.CodedInputStream.newInstance(bytes);
				return ParseBluetoothServerSettings(input);
			}
			public static BluetoothServerSettings ParseBluetoothServerSettings(byte[] bytes, int offset, int length) {
				VarintEncodingBase.CodedInputStream input =	VarintEncodingBase.CodedInputStream.newInstance(bytes, offset, length);
				return ParseBluetoothServerSettings(input);
			}
			public static BluetoothServerSettings ParseBluetoothServerSettings(System.IO.Stream stream) {
				VarintEncodingBase.CodedInputStream input =	VarintEncodingBase.CodedInputStream.newInstance(stream);
				return ParseBluetoothServerSettings(input);
			}
			/// <summary>
			/// Tag 10 is the string, which is field 1 with wire type 2. Tag 16 is the destination,
			/// field 2 with wire type 0. Other tags go to ParseUnknownField.
			/// </summary>
			private static BluetoothServerSettings ParseBluetoothServerSettings(VarintEncodingBase.CodedInputStream input) {
				BluetoothServerSettings result = new BluetoothServerSettings();
				for (int _next_ = input.readTag(); _next_ != 0; _next_ = input.readTag()) {
					switch (_next_) {
						case 10: {
							result.pairingKey = input.readString();
							break;
						}
						case 16: {
							result.destination = (uint)input.readUInt32();
							break;
						}
						default: {
							result.ParseUnknownField(_next_, input);
							break;
						}
					}
				}
				return result;
			}
            /// <summary>
            /// Connects readMessage to the private parser. A nested class may call its containing
            /// type's private static members.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	        [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
	        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("VarintEncoding", "1.0.8")]
            public sealed class BluetoothServerSettingsBuilder : VarintEncodingBase.MessageBuilder<BluetoothServerSettings> {
				protected override BluetoothServerSettings Parse(VarintEncodingBase.CodedInputStream input) { 
					return ManifestRecord.BluetoothServerSettings.ParseBluetoothServerSettings(input);
				}
			}
		}

        /// <summary>
        /// Nested message with a single uint port. It is always written, so round-tripping an unset
        /// port through bytes yields an object whose HasListeningPort is true with value 0.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("VarintEncoding", "1.0.8")]
        public sealed class TcpServerSettings : VarintEncodingBase.Message {
            #region Constants

			public const int LISTENINGPORT_FIELD_NUMBER = 1;

            #endregion
			private static readonly object TcpServerSettingsSyncLock = new object();
			private bool updated = false;
			public bool HasListeningPort { 
				get { return null != m_listeningPort; }
			}
			private uint? m_listeningPort;
			public uint listeningPort {
				// 0 when unset, which is also the value written in that case.
				get { return m_listeningPort ?? 0; }
				set {
					lock (TcpServerSettingsSyncLock) {
						if (null == m_listeningPort || m_listeningPort.Value != value) {
							m_listeningPort = value;
							updated = true;
						}
					}
				}
			}

			public override void WriteTo(Stream output) {
				lock (TcpServerSettingsSyncLock) {
					int size = SerializedSize();
					VarintEncodingBase.CodedOutputStream _output_ = VarintEncodingBase.CodedOutputStream.newInstance(output, size);
					Write(_output_);
					_output_.flush();
				}
			}
			public override void WriteDelimitedTo(Stream output, int address) {
				lock (TcpServerSettingsSyncLock) {
					// The same framing as the record. Only the body from Write differs.
					int unaddressedSize = SerializedSize() + VarintEncodingBase.CodedOutputStream.computeUInt32SizeNoTag(address);
					int size = unaddressedSize;
					size += VarintEncodingBase.CodedOutputStream.computeInt32SizeNoTag(unaddressedSize);
					VarintEncodingBase.CodedOutputStream _output_ = VarintEncodingBase.CodedOutputStream.newInstance(output, size);
					_output_.writeInt32NoTag(unaddressedSize);
					_output_.writeUInt32NoTag(address);
					Write(_output_);
					_output_.flush();
				}
			}
	        /// <summary>Forces the message to be written, serialized, into a byte array.</summary>
			public override byte[] GetBytes() {
				lock (TcpServerSettingsSyncLock) {
					using (MemoryStream ms = new MemoryStream()) {
						WriteTo(ms);
						ms.Seek(0, SeekOrigin.Begin);
						byte[] buffer = new byte[ms.Length];
						ms.Read(buffer, 0, (int)ms.Length);
						return buffer;
					}
				}
			}
	        /// <summary>This writes the ability to serialize this message with an address, useful on multivariate busses.</summary>
			public override byte[] GetBytesDelimited(int address) {
				lock (TcpServerSettingsSyncLock) {
					using (MemoryStream ms = new MemoryStream()) {
						WriteDelimitedTo(ms, address);
						ms.Seek(0, SeekOrigin.Begin);
						byte[] buffer = new byte[ms.Length];
						ms.Read(buffer, 0, (int)ms.Length);
						return buffer;
					}
				}
			}
			/// <summary>
			/// One field followed by the unknown fields, written regardless of presence.
			/// </summary>
			protected override void Write(VarintEncodingBase.CodedOutputStream output) {
				lock (TcpServerSettingsSyncLock) {
					output.writeUInt32(1, (int)listeningPort);
					WriteUnknownFields(output);
				}
			}
			private int memoizedSerializedSize = -1;
			protected override int SerializedSize() {
				int size = UnknownFieldsSerializedSize;
				int memoized = memoizedSerializedSize;
				// The cache is reused whenever a size exists and no setter has changed the port
				// since the last recount.
				if (memoized != -1 && !updated) return memoized + size;
				lock (TcpServerSettingsSyncLock) {
					memoized = 0;
					memoized += VarintEncodingBase.CodedOutputStream.computeUInt32Size(1, (int)listeningPort);
					memoizedSerializedSize = memoized;
					updated = false;
				}
				return memoized + size;
			}

			public static TcpServerSettings ParseTcpServerSettings(byte[] bytes) {
				VarintEncodingBase.CodedInputStream input =	VarintEncodingBase.CodedInputStream.newInstance(bytes);
				return ParseTcpServerSettings(input);
			}
			public static TcpServerSettings ParseTcpServerSettings(byte[] bytes, int offset, int length) {
				VarintEncodingBase.CodedInputStream input =	VarintEncodingBase.CodedInputStream.newInstance(bytes, offset, length);
				return ParseTcpServerSettings(input);
			}
			public static TcpServerSettings ParseTcpServerSettings(System.IO.Stream stream) {
				VarintEncodingBase.CodedInputStream input =	VarintEncodingBase.CodedInputStream.newInstance(stream);
				return ParseTcpServerSettings(input);
			}
			/// <summary>
			/// Tag 8 is field 1 with wire type 0. A repeated tag 8 leaves the last port read.
			/// </summary>
			private static TcpServerSettings ParseTcpServerSettings(VarintEncodingBase.CodedInputStream input) {
				TcpServerSettings result = new TcpServerSettings();
				for (int _next_ = input.readTag(); _next_ != 0; _next_ = input.readTag()) {
					switch (_next_) {
						case 8: {
							result.listeningPort = (uint)input.readUInt32();
							break;
						}
						default: {
							result.ParseUnknownField(_next_, input);
							break;
						}
					}
				}
				return result;
			}
            /// <summary>
            /// Lets the record's readMessage call for tag 42 reach the private TcpServerSettings
            /// parser.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	        [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
	        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("VarintEncoding", "1.0.8")]
            public sealed class TcpServerSettingsBuilder : VarintEncodingBase.MessageBuilder<TcpServerSettings> {
				protected override TcpServerSettings Parse(VarintEncodingBase.CodedInputStream input) { 
					return ManifestRecord.TcpServerSettings.ParseTcpServerSettings(input);
				}
			}
		}

        /// <summary>
        /// Nested message with three uint fields numbered 1 to 3. All three are written on every
        /// serialization, and each reads 0 when unset.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("VarintEncoding", "1.0.8")]
        public sealed class SoftwareInformation : VarintEncodingBase.Message {
            #region Constants

			public const int SOFTWAREVERSIONMAJOR_FIELD_NUMBER = 1;
			public const int SOFTWAREVERSIONMINOR_FIELD_NUMBER = 2;
			public const int BUILD_FIELD_NUMBER = 3;

            #endregion
			/// <summary>
			/// Shared by all SoftwareInformation instances. Write, SerializedSize and the three
			/// setters serialize on it.
			/// </summary>
			private static readonly object SoftwareInformationSyncLock = new object();
			private bool updated = false;
			public bool HasSoftwareVersionMajor { 
				get { return null != m_softwareVersionMajor; }
			}
			private uint? m_softwareVersionMajor;
			public uint softwareVersionMajor {
				get { return m_softwareVersionMajor ?? 0; }
				set {
					lock (SoftwareInformationSyncLock) {
						if (null == m_softwareVersionMajor || m_softwareVersionMajor.Value != value) {
							m_softwareVersionMajor = value;
							updated = true;
						}
					}
				}
			}

			public bool HasSoftwareVersionMinor { 
				get { return null != m_softwareVersionMinor; }
			}
			private uint? m_softwareVersionMinor;
			public uint softwareVersionMinor {
				get { return m_softwareVersionMinor ?? 0; }
				set {
					lock (SoftwareInformationSyncLock) {
						if (null == m_softwareVersionMinor || m_softwareVersionMinor.Value != value) {
							m_softwareVersionMinor = value;
							updated = true;
						}
					}
				}
			}

			public bool HasBuild { 
				get { return null != m_build; }
			}
			private uint? m_build;
			public uint build {
				get { return m_build ?? 0; }
				set {
					lock (SoftwareInformationSyncLock) {
						if (null == m_build || m_build.Value != value) {
							m_build = value;
							updated = true;
						}
					}
				}
			}

			public override void WriteTo(Stream output) {
				lock (SoftwareInformationSyncLock) {
					int size = SerializedSize();
					VarintEncodingBase.CodedOutputStream _output_ = VarintEncodingBase.CodedOutputStream.newInstance(output, size);
					Write(_output_);
					_output_.flush();
				}
			}
			public override void WriteDelimitedTo(Stream output, int address) {
				lock (SoftwareInformationSyncLock) {
					// The body size comes from SerializedSize, which may reuse the cache, and the
					// unknown-field size is added to it on every call.
					int unaddressedSize = SerializedSize() + VarintEncodingBase.CodedOutputStream.computeUInt32SizeNoTag(address);
					int size = unaddressedSize;
					size += VarintEncodingBase.CodedOutputStream.computeInt32SizeNoTag(unaddressedSize);
					VarintEncodingBase.CodedOutputStream _output_ = VarintEncodingBase.CodedOutputStream.newInstance(output, size);
					_output_.writeInt32NoTag(unaddressedSize);
					_output_.writeUInt32NoTag(address);
					Write(_output_);
					_output_.flush();
				}
			}
	        /// <summary>Forces the message to be written, serialized, into a byte array.</summary>
			public override byte[] GetBytes() {
				lock (SoftwareInformationSyncLock) {
					using (MemoryStream ms = new MemoryStream()) {
						WriteTo(ms);
						ms.Seek(0, SeekOrigin.Begin);
						byte[] buffer = new byte[ms.Length];
						ms.Read(buffer, 0, (int)ms.Length);
						return buffer;
					}
				}
			}
	        /// <summary>This writes the ability to serialize this message with an address, useful on multivariate busses.</summary>
			public override byte[] GetBytesDelimited(int address) {
				lock (SoftwareInformationSyncLock) {
					using (MemoryStream ms = new MemoryStream()) {
						WriteDelimitedTo(ms, address);
						ms.Seek(0, SeekOrigin.Begin);
						byte[] buffer = new byte[ms.Length];
						ms.Read(buffer, 0, (int)ms.Length);
						return buffer;
					}
				}
			}
			/// <summary>
			/// Fields go out as tags 8, 16 and 24 in that order, then the unknown fields.
			/// SerializedSize counts the same three fields.
			/// </summary>
			protected override void Write(VarintEncodingBase.CodedOutputStream output) {
				lock (SoftwareInformationSyncLock) {
					output.writeUInt32(1, (int)softwareVersionMajor);
					output.writeUInt32(2, (int)softwareVersionMinor);
					output.writeUInt32(3, (int)build);
					WriteUnknownFields(output);
				}
			}
			private int memoizedSerializedSize = -1;
			protected override int SerializedSize() {
				int size = UnknownFieldsSerializedSize;
				int memoized = memoizedSerializedSize;
				if (memoized != -1 && !updated) return memoized + size;
				lock (SoftwareInformationSyncLock) {
					memoized = 0;
					memoized += VarintEncodingBase.CodedOutputStream.computeUInt32Size(1, (int)softwareVersionMajor);
					memoized += VarintEncodingBase.CodedOutputStream.computeUInt32Size(2, (int)softwareVersionMinor);
					memoized += VarintEncodingBase.CodedOutputStream.computeUInt32Size(3, (int)build);
					memoizedSerializedSize = memoized;
					updated = false;
				}
				return memoized + size;
			}

			public static SoftwareInformation ParseSoftwareInformation(byte[] bytes) {
				VarintEncodingBase.CodedInputStream input =	VarintEncodingBase.CodedInputStream.newInstance(bytes);
				return ParseSoftwareInformation(input);
			}
			public static SoftwareInformation ParseSoftwareInformation(byte[] bytes, int offset, int length) {
				VarintEncodingBase.CodedInputStream input =	VarintEncodingBase.CodedInputStream.newInstance(bytes, offset, length);
				return ParseSoftwareInformation(input);
			}
			public static SoftwareInformation ParseSoftwareInformation(System.IO.Stream stream) {
				VarintEncodingBase.CodedInputStream input =	VarintEncodingBase.CodedInputStream.newInstance(stream);
				return ParseSoftwareInformation(input);
			}
			/// <summary>
			/// Tags 8, 16 and 24 are fields 1, 2 and 3 with wire type 0. Each value passes through
			/// its setter, so it becomes present even when it is 0.
			/// </summary>
			private static SoftwareInformation ParseSoftwareInformation(VarintEncodingBase.CodedInputStream input) {
				SoftwareInformation result = new SoftwareInformation();
				for (int _next_ = input.readTag(); _next_ != 0; _next_ = input.readTag()) {
					switch (_next_) {
						case 8: {
							result.softwareVersionMajor = (uint)input.readUInt32();
							break;
						}
						case 16: {
							result.softwareVersionMinor = (uint)input.readUInt32();
							break;
						}
						case 24: {
							result.build = (uint)input.readUInt32();
							break;
						}
						default: {
							result.ParseUnknownField(_next_, input);
							break;
						}
					}
				}
				return result;
			}
            /// <summary>
            /// Supplies the parser that the record uses for tag 10.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	        [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
	        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("VarintEncoding", "1.0.8")]
            public sealed class SoftwareInformationBuilder : VarintEncodingBase.MessageBuilder<SoftwareInformation> {
				protected override SoftwareInformation Parse(VarintEncodingBase.CodedInputStream input) { 
					return ManifestRecord.SoftwareInformation.ParseSoftwareInformation(input);
				}
			}
		}

        /// <summary>
        /// Nested message with five uint fields numbered 1 to 5, read from tags 8 to 40 in steps of
        /// eight. All five are always written and default to 0.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("VarintEncoding", "1.0.8")]
        public sealed class TargetInformation : VarintEncodingBase.Message {
            #region Constants

			public const int BOOTLOADERVERSIONMAJOR_FIELD_NUMBER = 1;
			public const int BOOTLOADERVERSIONMINOR_FIELD_NUMBER = 2;
			public const int BOOTLOADERBUILD_FIELD_NUMBER = 3;
			public const int TARGETID_FIELD_NUMBER = 4;
			public const int HARDWAREREVISION_FIELD_NUMBER = 5;

            #endregion
			/// <summary>
			/// Static, so the lock covers every TargetInformation instance at once.
			/// </summary>
			private static readonly object TargetInformationSyncLock = new object();
			private bool updated = false;
			public bool HasBootloaderVersionMajor { 
				get { return null != m_bootloaderVersionMajor; }
			}
			private uint? m_bootloaderVersionMajor;
			public uint bootloaderVersionMajor {
				get { return m_bootloaderVersionMajor ?? 0; }
				set {
					lock (TargetInformationSyncLock) {
						if (null == m_bootloaderVersionMajor || m_bootloaderVersionMajor.Value != value) {
							m_bootloaderVersionMajor = value;
							updated = true;
						}
					}
				}
			}

			public bool HasBootloaderVersionMinor { 
				get { return null != m_bootloaderVersionMinor; }
			}
			private uint? m_bootloaderVersionMinor;
			public uint bootloaderVersionMinor {
				get { return m_bootloaderVersionMinor ?? 0; }
				set {
					lock (TargetInformationSyncLock) {
						if (null == m_bootloaderVersionMinor || m_bootloaderVersionMinor.Value != value) {
							m_bootloaderVersionMinor = value;
							updated = true;
						}
					}
				}
			}

			public bool HasBootloaderBuild { 
				get { return null != m_bootloaderBuild; }
			}
			private uint? m_bootloaderBuild;
			public uint bootloaderBuild {
				get { return m_bootloaderBuild ?? 0; }
				set {
					lock (TargetInformationSyncLock) {
						if (null == m_bootloaderBuild || m_bootloaderBuild.Value != value) {
							m_bootloaderBuild = value;
							updated = true;
						}
					}
				}
			}

			public bool HasTargetID { 
				get { return null != m_targetID; }
			}
			private uint? m_targetID;
			public uint targetID {
				get { return m_targetID ?? 0; }
				set {
					lock (TargetInformationSyncLock) {
						if (null == m_targetID || m_targetID.Value != value) {
							m_targetID = value;
							updated = true;
						}
					}
				}
			}

			public bool HasHardwareRevision { 
				get { return null != m_hardwareRevision; }
			}
			private uint? m_hardwareRevision;
			public uint hardwareRevision {
				get { return m_hardwareRevision ?? 0; }
				set {
					lock (TargetInformationSyncLock) {
						if (null == m_hardwareRevision || m_hardwareRevision.Value != value) {
							m_hardwareRevision = value;
							updated = true;
						}
					}
				}
			}

			public override void WriteTo(Stream output) {
				lock (TargetInformationSyncLock) {
					int size = SerializedSize();
					VarintEncodingBase.CodedOutputStream _output_ = VarintEncodingBase.CodedOutputStream.newInstance(output, size);
					Write(_output_);
					_output_.flush();
				}
			}
			public override void WriteDelimitedTo(Stream output, int address) {
				lock (TargetInformationSyncLock) {
					int unaddressedSize = SerializedSize() + VarintEncodingBase.CodedOutputStream.computeUInt32SizeNoTag(address);
					int size = unaddressedSize;
					size += VarintEncodingBase.CodedOutputStream.computeInt32SizeNoTag(unaddressedSize);
					VarintEncodingBase.CodedOutputStream _output_ = VarintEncodingBase.CodedOutputStream.newInstance(output, size);
					_output_.writeInt32NoTag(unaddressedSize);
					_output_.writeUInt32NoTag(address);
					Write(_output_);
					_output_.flush();
				}
			}
	        /// <summary>Forces the message to be written, serialized, into a byte array.</summary>
			public override byte[] GetBytes() {
				lock (TargetInformationSyncLock) {
					using (MemoryStream ms = new MemoryStream()) {
						WriteTo(ms);
						ms.Seek(0, SeekOrigin.Begin);
						byte[] buffer = new byte[ms.Length];
						ms.Read(buffer, 0, (int)ms.Length);
						return buffer;
					}
				}
			}
	        /// <summary>This writes the ability to serialize this message with an address, useful on multivariate busses.</summary>
			public override byte[] GetBytesDelimited(int address) {
				lock (TargetInformationSyncLock) {
					using (MemoryStream ms = new MemoryStream()) {
						WriteDelimitedTo(ms, address);
						ms.Seek(0, SeekOrigin.Begin);
						byte[] buffer = new byte[ms.Length];
						ms.Read(buffer, 0, (int)ms.Length);
						return buffer;
					}
				}
			}
			/// <summary>
			/// Unconditional writes: a target with no fields set still serializes five zero-valued
			/// fields plus any unknown fields.
			/// </summary>
			protected override void Write(VarintEncodingBase.CodedOutputStream output) {
				lock (TargetInformationSyncLock) {
					output.writeUInt32(1, (int)bootloaderVersionMajor);
					output.writeUInt32(2, (int)bootloaderVersionMinor);
					output.writeUInt32(3, (int)bootloaderBuild);
					output.writeUInt32(4, (int)targetID);
					output.writeUInt32(5, (int)hardwareRevision);
					WriteUnknownFields(output);
				}
			}
			private int memoizedSerializedSize = -1;
			protected override int SerializedSize() {
				int size = UnknownFieldsSerializedSize;
				int memoized = memoizedSerializedSize;
				// Reuses the cached size only when nothing has changed since the last recount.
				// Unknown fields are added outside this cache.
				if (memoized != -1 && !updated) return memoized + size;
				lock (TargetInformationSyncLock) {
					memoized = 0;
					memoized += VarintEncodingBase.CodedOutputStream.computeUInt32Size(1, (int)bootloaderVersionMajor);
					memoized += VarintEncodingBase.CodedOutputStream.computeUInt32Size(2, (int)bootloaderVersionMinor);
					memoized += VarintEncodingBase.CodedOutputStream.computeUInt32Size(3, (int)bootloaderBuild);
					memoized += VarintEncodingBase.CodedOutputStream.computeUInt32Size(4, (int)targetID);
					memoized += VarintEncodingBase.CodedOutputStream.computeUInt32Size(5, (int)hardwareRevision);
					memoizedSerializedSize = memoized;
					updated = false;
				}
				return memoized + size;
			}

			public static TargetInformation ParseTargetInformation(byte[] bytes) {
				VarintEncodingBase.CodedInputStream input =	VarintEncodingBase.CodedInputStream.newInstance(bytes);
				return ParseTargetInformation(input);
			}
			public static TargetInformation ParseTargetInformation(byte[] bytes, int offset, int length) {
				VarintEncodingBase.CodedInputStream input =	VarintEncodingBase.CodedInputStream.newInstance(bytes, offset, length);
				return ParseTargetInformation(input);
			}
			public static TargetInformation ParseTargetInformation(System.IO.Stream stream) {
				VarintEncodingBase.CodedInputStream input =	VarintEncodingBase.CodedInputStream.newInstance(stream);
				return ParseTargetInformation(input);
			}
			/// <summary>
			/// The five cases match Write's field order, though the loop accepts tags in any order.
			/// A repeated tag keeps the last value.
			/// </summary>
			private static TargetInformation ParseTargetInformation(VarintEncodingBase.CodedInputStream input) {
				TargetInformation result = new TargetInformation();
				for (int _next_ = input.readTag(); _next_ != 0; _next_ = input.readTag()) {
					switch (_next_) {
						case 8: {
							result.bootloaderVersionMajor = (uint)input.readUInt32();
							break;
						}
						case 16: {
							result.bootloaderVersionMinor = (uint)input.readUInt32();
							break;
						}
						case 24: {
							result.bootloaderBuild = (uint)input.readUInt32();
							break;
						}
						case 32: {
							result.targetID = (uint)input.readUInt32();
							break;
						}
						case 40: {
							result.hardwareRevision = (uint)input.readUInt32();
							break;
						}
						default: {
							result.ParseUnknownField(_next_, input);
							break;
						}
					}
				}
				return result;
			}
            /// <summary>
            /// Supplies the parser that the record uses for tag 18.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	        [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
	        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("VarintEncoding", "1.0.8")]
            public sealed class TargetInformationBuilder : VarintEncodingBase.MessageBuilder<TargetInformation> {
				protected override TargetInformation Parse(VarintEncodingBase.CodedInputStream input) { 
					return ManifestRecord.TargetInformation.ParseTargetInformation(input);
				}
			}
		}

        /// <summary>
        /// Nested message with one uint and four enums, numbered 1 to 5. All are written on every
        /// serialization, and each enum falls back to its zero member when unset.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("VarintEncoding", "1.0.8")]
        public sealed class SerialPortSettings : VarintEncodingBase.Message {
            #region Constants

			public const int MAXDATABYTES_FIELD_NUMBER = 1;
			public const int BAUDRATE_FIELD_NUMBER = 2;
			public const int STOPBITS_FIELD_NUMBER = 3;
			public const int PARITY_FIELD_NUMBER = 4;
			public const int DATABITS_FIELD_NUMBER = 5;

            #endregion
			private static readonly object SerialPortSettingsSyncLock = new object();
			private bool updated = false;
			public bool HasMaxDataBytes { 
				get { return null != m_maxDataBytes; }
			}
			private uint? m_maxDataBytes;
			public uint maxDataBytes {
				get { return m_maxDataBytes ?? 0; }
				set {
					lock (SerialPortSettingsSyncLock) {
						if (null == m_maxDataBytes || m_maxDataBytes.Value != value) {
							m_maxDataBytes = value;
							updated = true;
						}
					}
				}
			}

			public bool HasBaudRate { 
				get { return null != m_baudRate; }
			}
			private BaudRates? m_baudRate;
			public BaudRates baudRate {
				// BaudRates members carry the rate itself, for example _9600 is 9600, so the
				// varint sent for field 2 is that number. BAUD_UNSET, which is 0, is used when no
				// rate was set.
				get { return m_baudRate ?? BaudRates.BAUD_UNSET; }
				set {
					lock (SerialPortSettingsSyncLock) {
						if (null == m_baudRate || m_baudRate.Value != value) {
							m_baudRate = value;
							updated = true;
						}
					}
				}
			}

			public bool HasStopBits { 
				get { return null != m_stopBits; }
			}
			private StopBits? m_stopBits;
			public StopBits stopBits {
				// When unset, the getter returns STOP_BITS_UNSET (0), and Write sends that 0 under
				// tag 24.
				get { return m_stopBits ?? StopBits.STOP_BITS_UNSET; }
				set {
					lock (SerialPortSettingsSyncLock) {
						if (null == m_stopBits || m_stopBits.Value != value) {
							m_stopBits = value;
							updated = true;
						}
					}
				}
			}

			public bool HasParity { 
				get { return null != m_parity; }
			}
			private Parity? m_parity;
			public Parity parity {
				get { return m_parity ?? Parity.PARITY_UNSET; }
				set {
					lock (SerialPortSettingsSyncLock) {
						if (null == m_parity || m_parity.Value != value) {
							m_parity = value;
							updated = true;
						}
					}
				}
			}

			public bool HasDataBits { 
				get { return null != m_dataBits; }
			}
			private DataBits? m_dataBits;
			public DataBits dataBits {
				get { return m_dataBits ?? DataBits.DATA_BITS_UNSET; }
				set {
					lock (SerialPortSettingsSyncLock) {
						if (null == m_dataBits || m_dataBits.Value != value) {
							m_dataBits = value;
							updated = true;
						}
					}
				}
			}

			public override void WriteTo(Stream output) {
				lock (SerialPortSettingsSyncLock) {
					int size = SerializedSize();
					VarintEncodingBase.CodedOutputStream _output_ = VarintEncodingBase.CodedOutputStream.newInstance(output, size);
					Write(_output_);
					_output_.flush();
				}
			}
			public override void WriteDelimitedTo(Stream output, int address) {
				lock (SerialPortSettingsSyncLock) {
					int unaddressedSize = SerializedSize() + VarintEncodingBase.CodedOutputStream.computeUInt32SizeNoTag(address);
					int size = unaddressedSize;
					size += VarintEncodingBase.CodedOutputStream.computeInt32SizeNoTag(unaddressedSize);
					VarintEncodingBase.CodedOutputStream _output_ = VarintEncodingBase.CodedOutputStream.newInstance(output, size);
					_output_.writeInt32NoTag(unaddressedSize);
					_output_.writeUInt32NoTag(address);
					Write(_output_);
					_output_.flush();
				}
			}
	        /// <summary>Forces the message to be written, serialized, into a byte array.</summary>
			public override byte[] GetBytes() {
				lock (SerialPortSettingsSyncLock) {
					using (MemoryStream ms = new MemoryStream()) {
						WriteTo(ms);
						ms.Seek(0, SeekOrigin.Begin);
						byte[] buffer = new byte[ms.Length];
						ms.Read(buffer, 0, (int)ms.Length);
						return buffer;
					}
				}
			}
	        /// <summary>This writes the ability to serialize this message with an address, useful on multivariate busses.</summary>
			public override byte[] GetBytesDelimited(int address) {
				lock (SerialPortSettingsSyncLock) {
					using (MemoryStream ms = new MemoryStream()) {
						WriteDelimitedTo(ms, address);
						ms.Seek(0, SeekOrigin.Begin);
						byte[] buffer = new byte[ms.Length];
						ms.Read(buffer, 0, (int)ms.Length);
						return buffer;
					}
				}
			}
			protected override void Write(VarintEncodingBase.CodedOutputStream output) {
				lock (SerialPortSettingsSyncLock) {
					output.writeUInt32(1, (int)maxDataBytes);
					// Enums are written as their int values, so what goes on the wire is the
					// number of the member, not its name.
					output.writeEnum(2, (int)baudRate);
					output.writeEnum(3, (int)stopBits);
					output.writeEnum(4, (int)parity);
					output.writeEnum(5, (int)dataBits);
					WriteUnknownFields(output);
				}
			}
			private int memoizedSerializedSize = -1;
			protected override int SerializedSize() {
				int size = UnknownFieldsSerializedSize;
				int memoized = memoizedSerializedSize;
				// Cache check. All five fields are value types held in this object, so a setter is
				// the only path that can make the cache stale.
				if (memoized != -1 && !updated) return memoized + size;
				lock (SerialPortSettingsSyncLock) {
					memoized = 0;
					memoized += VarintEncodingBase.CodedOutputStream.computeUInt32Size(1, (int)maxDataBytes);
					memoized += VarintEncodingBase.CodedOutputStream.computeEnumSize(2, (int)baudRate);
					memoized += VarintEncodingBase.CodedOutputStream.computeEnumSize(3, (int)stopBits);
					memoized += VarintEncodingBase.CodedOutputStream.computeEnumSize(4, (int)parity);
					memoized += VarintEncodingBase.CodedOutputStream.computeEnumSize(5, (int)dataBits);
					memoizedSerializedSize = memoized;
					updated = false;
				}
				return memoized + size;
			}

			public static SerialPortSettings ParseSerialPortSettings(byte[] bytes) {
				VarintEncodingBase.CodedInputStream input =	VarintEncodingBase.CodedInputStream.newInstance(bytes);
				return ParseSerialPortSettings(input);
			}
			public static SerialPortSettings ParseSerialPortSettings(byte[] bytes, int offset, int length) {
				VarintEncodingBase.CodedInputStream input =	VarintEncodingBase.CodedInputStream.newInstance(bytes, offset, length);
				return ParseSerialPortSettings(input);
			}
			public static SerialPortSettings ParseSerialPortSettings(System.IO.Stream stream) {
				VarintEncodingBase.CodedInputStream input =	VarintEncodingBase.CodedInputStream.newInstance(stream);
				return ParseSerialPortSettings(input);
			}
			/// <summary>
			/// Tag 8 is the uint. Tags 16 to 40 are the enums, cast without a range check, so an
			/// unlisted number is kept as is.
			/// </summary>
			private static SerialPortSettings ParseSerialPortSettings(VarintEncodingBase.CodedInputStream input) {
				SerialPortSettings result = new SerialPortSettings();
				for (int _next_ = input.readTag(); _next_ != 0; _next_ = input.readTag()) {
					switch (_next_) {
						case 8: {
							result.maxDataBytes = (uint)input.readUInt32();
							break;
						}
						case 16: {
							result.baudRate = (BaudRates)input.readEnum();
							break;
						}
						case 24: {
							result.stopBits = (StopBits)input.readEnum();
							break;
						}
						case 32: {
							result.parity = (Parity)input.readEnum();
							break;
						}
						case 40: {
							result.dataBits = (DataBits)input.readEnum();
							break;
						}
						default: {
							result.ParseUnknownField(_next_, input);
							break;
						}
					}
				}
				return result;
			}
            /// <summary>
            /// Supplies the parser that the record uses for tag 26.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	        [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
	        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("VarintEncoding", "1.0.8")]
            public sealed class SerialPortSettingsBuilder : VarintEncodingBase.MessageBuilder<SerialPortSettings> {
				protected override SerialPortSettings Parse(VarintEncodingBase.CodedInputStream input) { 
					return ManifestRecord.SerialPortSettings.ParseSerialPortSettings(input);
				}
			}
		}

        /// <summary>
        /// Nested message with a uint destination and two enums, numbered 1 to 3. All are always
        /// written.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("VarintEncoding", "1.0.8")]
        public sealed class CanSettings : VarintEncodingBase.Message {
            #region Constants

			public const int DESTINATION_FIELD_NUMBER = 1;
			public const int CANBAUDRATE_FIELD_NUMBER = 2;
			public const int FRAMETYPE_FIELD_NUMBER = 3;

            #endregion
			private static readonly object CanSettingsSyncLock = new object();
			private bool updated = false;
			public bool HasDestination { 
				get { return null != m_destination; }
			}
			private uint? m_destination;
			public uint destination {
				get { return m_destination ?? 0; }
				set {
					lock (CanSettingsSyncLock) {
						if (null == m_destination || m_destination.Value != value) {
							m_destination = value;
							updated = true;
						}
					}
				}
			}

			public bool HasCanBaudRate { 
				get { return null != m_canBaudRate; }
			}
			private CanBaudRates? m_canBaudRate;
			public CanBaudRates canBaudRate {
				// CanBaudRates members are ordinal codes from 1 to 9, not rates, and 0 stands for
				// unset.
				get { return m_canBaudRate ?? CanBaudRates.BAUD_RATE_UNSET; }
				set {
					lock (CanSettingsSyncLock) {
						if (null == m_canBaudRate || m_canBaudRate.Value != value) {
							m_canBaudRate = value;
							updated = true;
						}
					}
				}
			}

			public bool HasFrameType { 
				get { return null != m_frameType; }
			}
			private CanFrameType? m_frameType;
			public CanFrameType frameType {
				// CanFrameType has no unset member, so the getter returns INIT_TYPE_ST (0) when no
				// value was set, and Write sends that 0.
				get { return m_frameType ?? CanFrameType.INIT_TYPE_ST; }
				set {
					lock (CanSettingsSyncLock) {
						if (null == m_frameType || m_frameType.Value != value) {
							m_frameType = value;
							updated = true;
						}
					}
				}
			}

			public override void WriteTo(Stream output) {
				lock (CanSettingsSyncLock) {
					int size = SerializedSize();
					VarintEncodingBase.CodedOutputStream _output_ = VarintEncodingBase.CodedOutputStream.newInstance(output, size);
					Write(_output_);
					_output_.flush();
				}
			}
			public override void WriteDelimitedTo(Stream output, int address) {
				lock (CanSettingsSyncLock) {
					int unaddressedSize = SerializedSize() + VarintEncodingBase.CodedOutputStream.computeUInt32SizeNoTag(address);
					int size = unaddressedSize;
					size += VarintEncodingBase.CodedOutputStream.computeInt32SizeNoTag(unaddressedSize);
					VarintEncodingBase.CodedOutputStream _output_ = VarintEncodingBase.CodedOutputStream.newInstance(output, size);
					_output_.writeInt32NoTag(unaddressedSize);
					_output_.writeUInt32NoTag(address);
					Write(_output_);
					_output_.flush();
				}
			}
	        /// <summary>Forces the message to be written, serialized, into a byte array.</summary>
			public override byte[] GetBytes() {
				lock (CanSettingsSyncLock) {
					using (MemoryStream ms = new MemoryStream()) {
						WriteTo(ms);
						ms.Seek(0, SeekOrigin.Begin);
						byte[] buffer = new byte[ms.Length];
						ms.Read(buffer, 0, (int)ms.Length);
						return buffer;
					}
				}
			}
	        /// <summary>This writes the ability to serialize this message with an address, useful on multivariate busses.</summary>
			public override byte[] GetBytesDelimited(int address) {
				lock (CanSettingsSyncLock) {
					using (MemoryStream ms = new MemoryStream()) {
						WriteDelimitedTo(ms, address);
						ms.Seek(0, SeekOrigin.Begin);
						byte[] buffer = new byte[ms.Length];
						ms.Read(buffer, 0, (int)ms.Length);
						return buffer;
					}
				}
			}
			/// <summary>
			/// Writes destination, baud code and frame type in that order, then the unknown fields.
			/// </summary>
			protected override void Write(VarintEncodingBase.CodedOutputStream output) {
				lock (CanSettingsSyncLock) {
					output.writeUInt32(1, (int)destination);
					output.writeEnum(2, (int)canBaudRate);
					output.writeEnum(3, (int)frameType);
					WriteUnknownFields(output);
				}
			}
			private int memoizedSerializedSize = -1;
			protected override int SerializedSize() {
				int size = UnknownFieldsSerializedSize;
				int memoized = memoizedSerializedSize;
				if (memoized != -1 && !updated) return memoized + size;
				lock (CanSettingsSyncLock) {
					memoized = 0;
					memoized += VarintEncodingBase.CodedOutputStream.computeUInt32Size(1, (int)destination);
					memoized += VarintEncodingBase.CodedOutputStream.computeEnumSize(2, (int)canBaudRate);
					memoized += VarintEncodingBase.CodedOutputStream.computeEnumSize(3, (int)frameType);
					memoizedSerializedSize = memoized;
					updated = false;
				}
				return memoized + size;
			}

			public static CanSettings ParseCanSettings(byte[] bytes) {
				VarintEncodingBase.CodedInputStream input =	VarintEncodingBase.CodedInputStream.newInstance(bytes);
				return ParseCanSettings(input);
			}
			public static CanSettings ParseCanSettings(byte[] bytes, int offset, int length) {
				VarintEncodingBase.CodedInputStream input =	VarintEncodingBase.CodedInputStream.newInstance(bytes, offset, length);
				return ParseCanSettings(input);
			}
			public static CanSettings ParseCanSettings(System.IO.Stream stream) {
				VarintEncodingBase.CodedInputStream input =	VarintEncodingBase.CodedInputStream.newInstance(stream);
				return ParseCanSettings(input);
			}
			/// <summary>
			/// Tags 8, 16 and 24 are fields 1 to 3 with wire type 0. The two enum values are cast
			/// without a range check.
			/// </summary>
			private static CanSettings ParseCanSettings(VarintEncodingBase.CodedInputStream input) {
				CanSettings result = new CanSettings();
				for (int _next_ = input.readTag(); _next_ != 0; _next_ = input.readTag()) {
					switch (_next_) {
						case 8: {
							result.destination = (uint)input.readUInt32();
							break;
						}
						case 16: {
							result.canBaudRate = (CanBaudRates)input.readEnum();
							break;
						}
						case 24: {
							result.frameType = (CanFrameType)input.readEnum();
							break;
						}
						default: {
							result.ParseUnknownField(_next_, input);
							break;
						}
					}
				}
				return result;
			}
            /// <summary>
            /// Supplies the parser that the record uses for tag 82.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	        [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
	        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("VarintEncoding", "1.0.8")]
            public sealed class CanSettingsBuilder : VarintEncodingBase.MessageBuilder<CanSettings> {
				protected override CanSettings Parse(VarintEncodingBase.CodedInputStream input) { 
					return ManifestRecord.CanSettings.ParseCanSettings(input);
				}
			}
		}

        /// <summary>
        /// Nested message with three uint fields numbered 1 to 3: payload size, pid and vid. All
        /// are always written and read 0 when unset.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("VarintEncoding", "1.0.8")]
        public sealed class HidSettings : VarintEncodingBase.Message {
            #region Constants

			public const int HIDPAYLOADSIZE_FIELD_NUMBER = 1;
			public const int PID_FIELD_NUMBER = 2;
			public const int VID_FIELD_NUMBER = 3;

            #endregion
			private static readonly object HidSettingsSyncLock = new object();
			private bool updated = false;
			public bool HasHidPayloadSize { 
				get { return null != m_hidPayloadSize; }
			}
			private uint? m_hidPayloadSize;
			public uint hidPayloadSize {
				get { return m_hidPayloadSize ?? 0; }
				set {
					lock (HidSettingsSyncLock) {
						if (null == m_hidPayloadSize || m_hidPayloadSize.Value != value) {
							m_hidPayloadSize = value;
							updated = true;
						}
					}
				}
			}

			public bool HasPid { 
				get { return null != m_pid; }
			}
			private uint? m_pid;
			public uint pid {
				get { return m_pid ?? 0; }
				set {
					lock (HidSettingsSyncLock) {
						if (null == m_pid || m_pid.Value != value) {
							m_pid = value;
							updated = true;
						}
					}
				}
			}

			public bool HasVid { 
				get { return null != m_vid; }
			}
			private uint? m_vid;
			public uint vid {
				get { return m_vid ?? 0; }
				set {
					lock (HidSettingsSyncLock) {
						if (null == m_vid || m_vid.Value != value) {
							m_vid = value;
							updated = true;
						}
					}
				}
			}

			public override void WriteTo(Stream output) {
				lock (HidSettingsSyncLock) {
					int size = SerializedSize();
					VarintEncodingBase.CodedOutputStream _output_ = VarintEncodingBase.CodedOutputStream.newInstance(output, size);
					Write(_output_);
					_output_.flush();
				}
			}
			public override void WriteDelimitedTo(Stream output, int address) {
				lock (HidSettingsSyncLock) {
					int unaddressedSize = SerializedSize() + VarintEncodingBase.CodedOutputStream.computeUInt32SizeNoTag(address);
					int size = unaddressedSize;
					size += VarintEncodingBase.CodedOutputStream.computeInt32SizeNoTag(unaddressedSize);
					VarintEncodingBase.CodedOutputStream _output_ = VarintEncodingBase.CodedOutputStream.newInstance(output, size);
					_output_.writeInt32NoTag(unaddressedSize);
					_output_.writeUInt32NoTag(address);
					Write(_output_);
					_output_.flush();
				}
			}
	        /// <summary>Forces the message to be written, serialized, into a byte array.</summary>
			public override byte[] GetBytes() {
				lock (HidSettingsSyncLock) {
					using (MemoryStream ms = new MemoryStream()) {
						WriteTo(ms);
						ms.Seek(0, SeekOrigin.Begin);
						byte[] buffer = new byte[ms.Length];
						ms.Read(buffer, 0, (int)ms.Length);
						return buffer;
					}
				}
			}
	        /// <summary>This writes the ability to serialize this message with an address, useful on multivariate busses.</summary>
			public override byte[] GetBytesDelimited(int address) {
				lock (HidSettingsSyncLock) {
					using (MemoryStream ms = new MemoryStream()) {
						WriteDelimitedTo(ms, address);
						ms.Seek(0, SeekOrigin.Begin);
						byte[] buffer = new byte[ms.Length];
						ms.Read(buffer, 0, (int)ms.Length);
						return buffer;
					}
				}
			}
			/// <summary>
			/// Three fields in field-number order, then the unknown fields. SerializedSize sums the
			/// same three.
			/// </summary>
			protected override void Write(VarintEncodingBase.CodedOutputStream output) {
				lock (HidSettingsSyncLock) {
					output.writeUInt32(1, (int)hidPayloadSize);
					output.writeUInt32(2, (int)pid);
					output.writeUInt32(3, (int)vid);
					WriteUnknownFields(output);
				}
			}
			private int memoizedSerializedSize = -1;
			protected override int SerializedSize() {
				int size = UnknownFieldsSerializedSize;
				int memoized = memoizedSerializedSize;
				if (memoized != -1 && !updated) return memoized + size;
				lock (HidSettingsSyncLock) {
					memoized = 0;
					memoized += VarintEncodingBase.CodedOutputStream.computeUInt32Size(1, (int)hidPayloadSize);
					memoized += VarintEncodingBase.CodedOutputStream.computeUInt32Size(2, (int)pid);
					memoized += VarintEncodingBase.CodedOutputStream.computeUInt32Size(3, (int)vid);
					memoizedSerializedSize = memoized;
					updated = false;
				}
				return memoized + size;
			}

			public static HidSettings ParseHidSettings(byte[] bytes) {
				VarintEncodingBase.CodedInputStream input =	VarintEncodingBase.CodedInputStream.newInstance(bytes);
				return ParseHidSettings(input);
			}
			public static HidSettings ParseHidSettings(byte[] bytes, int offset, int length) {
				VarintEncodingBase.CodedInputStream input =	VarintEncodingBase.CodedInputStream.newInstance(bytes, offset, length);
				return ParseHidSettings(input);
			}
			public static HidSettings ParseHidSettings(System.IO.Stream stream) {
				VarintEncodingBase.CodedInputStream input =	VarintEncodingBase.CodedInputStream.newInstance(stream);
				return ParseHidSettings(input);
			}
			/// <summary>
			/// Tags 8, 16 and 24 map to fields 1, 2 and 3. Any other tag goes to ParseUnknownField.
			/// </summary>
			private static HidSettings ParseHidSettings(VarintEncodingBase.CodedInputStream input) {
				HidSettings result = new HidSettings();
				for (int _next_ = input.readTag(); _next_ != 0; _next_ = input.readTag()) {
					switch (_next_) {
						case 8: {
							result.hidPayloadSize = (uint)input.readUInt32();
							break;
						}
						case 16: {
							result.pid = (uint)input.readUInt32();
							break;
						}
						case 24: {
							result.vid = (uint)input.readUInt32();
							break;
						}
						default: {
							result.ParseUnknownField(_next_, input);
							break;
						}
					}
				}
				return result;
			}
            /// <summary>
            /// Supplies the parser that the record uses for tag 74.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	        [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
	        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("VarintEncoding", "1.0.8")]
            public sealed class HidSettingsBuilder : VarintEncodingBase.MessageBuilder<HidSettings> {
				protected override HidSettings Parse(VarintEncodingBase.CodedInputStream input) { 
					return ManifestRecord.HidSettings.ParseHidSettings(input);
				}
			}
		}

        /// <summary>
        /// Nested message with a single uint address field, always written and 0 when unset.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("VarintEncoding", "1.0.8")]
        public sealed class I2CSettings : VarintEncodingBase.Message {
            #region Constants

			public const int SLAVEADDRESS_FIELD_NUMBER = 1;

            #endregion
			private static readonly object I2CSettingsSyncLock = new object();
			private bool updated = false;
			public bool HasSlaveAddress { 
				get { return null != m_slaveAddress; }
			}
			private uint? m_slaveAddress;
			public uint slaveAddress {
				get { return m_slaveAddress ?? 0; }
				set {
					lock (I2CSettingsSyncLock) {
						if (null == m_slaveAddress || m_slaveAddress.Value != value) {
							m_slaveAddress = value;
							updated = true;
						}
					}
				}
			}

			public override void WriteTo(Stream output) {
				lock (I2CSettingsSyncLock) {
					int size = SerializedSize();
					VarintEncodingBase.CodedOutputStream _output_ = VarintEncodingBase.CodedOutputStream.newInstance(output, size);
					Write(_output_);
					_output_.flush();
				}
			}
			public override void WriteDelimitedTo(Stream output, int address) {
				lock (I2CSettingsSyncLock) {
					int unaddressedSize = SerializedSize() + VarintEncodingBase.CodedOutputStream.computeUInt32SizeNoTag(address);
					int size = unaddressedSize;
					size += VarintEncodingBase.CodedOutputStream.computeInt32SizeNoTag(unaddressedSize);
					VarintEncodingBase.CodedOutputStream _output_ = VarintEncodingBase.CodedOutputStream.newInstance(output, size);
					_output_.writeInt32NoTag(unaddressedSize);
					_output_.writeUInt32NoTag(address);
					Write(_output_);
					_output_.flush();
				}
			}
	        /// <summary>Forces the message to be written, serialized, into a byte array.</summary>
			public override byte[] GetBytes() {
				lock (I2CSettingsSyncLock) {
					using (MemoryStream ms = new MemoryStream()) {
						WriteTo(ms);
						ms.Seek(0, SeekOrigin.Begin);
						byte[] buffer = new byte[ms.Length];
						ms.Read(buffer, 0, (int)ms.Length);
						return buffer;
					}
				}
			}
	        /// <summary>This writes the ability to serialize this message with an address, useful on multivariate busses.</summary>
			public override byte[] GetBytesDelimited(int address) {
				lock (I2CSettingsSyncLock) {
					using (MemoryStream ms = new MemoryStream()) {
						WriteDelimitedTo(ms, address);
						ms.Seek(0, SeekOrigin.Begin);
						byte[] buffer = new byte[ms.Length];
						ms.Read(buffer, 0, (int)ms.Length);
						return buffer;
					}
				}
			}
			protected override void Write(VarintEncodingBase.CodedOutputStream output) {
				lock (I2CSettingsSyncLock) {
					output.writeUInt32(1, (int)slaveAddress);
					WriteUnknownFields(output);
				}
			}
			private int memoizedSerializedSize = -1;
			protected override int SerializedSize() {
				int size = UnknownFieldsSerializedSize;
				int memoized = memoizedSerializedSize;
				// Reuses the cached size until the address setter changes it.
				if (memoized != -1 && !updated) return memoized + size;
				lock (I2CSettingsSyncLock) {
					memoized = 0;
					memoized += VarintEncodingBase.CodedOutputStream.computeUInt32Size(1, (int)slaveAddress);
					memoizedSerializedSize = memoized;
					updated = false;
				}
				return memoized + size;
			}

			public static I2CSettings ParseI2CSettings(byte[] bytes) {
				VarintEncodingBase.CodedInputStream input =	VarintEncodingBase.CodedInputStream.newInstance(bytes);
				return ParseI2CSettings(input);
			}
			public static I2CSettings ParseI2CSettings(byte[] bytes, int offset, int length) {
				VarintEncodingBase.CodedInputStream input =	VarintEncodingBase.CodedInputStream.newInstance(bytes, offset, length);
				return ParseI2CSettings(input);
			}
			public static I2CSettings ParseI2CSettings(System.IO.Stream stream) {
				VarintEncodingBase.CodedInputStream input =	VarintEncodingBase.CodedInputStream.newInstance(stream);
				return ParseI2CSettings(input);
			}
			/// <summary>
			/// Only tag 8 is known here. Every other tag goes to ParseUnknownField.
			/// </summary>
			private static I2CSettings ParseI2CSettings(VarintEncodingBase.CodedInputStream input) {
				I2CSettings result = new I2CSettings();
				for (int _next_ = input.readTag(); _next_ != 0; _next_ = input.readTag()) {
					switch (_next_) {
						case 8: {
							result.slaveAddress = (uint)input.readUInt32();
							break;
						}
						default: {
							result.ParseUnknownField(_next_, input);
							break;
						}
					}
				}
				return result;
			}
            /// <summary>
            /// Supplies the parser that the record uses for tag 90.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	        [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
	        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("VarintEncoding", "1.0.8")]
            public sealed class I2CSettingsBuilder : VarintEncodingBase.MessageBuilder<I2CSettings> {
				protected override I2CSettings Parse(VarintEncodingBase.CodedInputStream input) { 
					return ManifestRecord.I2CSettings.ParseI2CSettings(input);
				}
			}
		}

        /// <summary>
        /// Builder for the top-level record. It lets code that works through MessageBuilder reach
        /// the private ParseManifestRecord parser.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("VarintEncoding", "1.0.8")]
		public sealed class ManifestRecordBuilder : VarintEncodingBase.MessageBuilder<ManifestRecord> {
			protected override ManifestRecord Parse(VarintEncodingBase.CodedInputStream input) { 
				return ManifestRecord.ParseManifestRecord(input);
			}
		}
		#region Enums
        /// <summary>
        /// Member values equal the rates they name, and 0 is the unset value the getter returns.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("VarintEncoding", "1.0.8")]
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
        /// Ordinal codes: _1M is 1 and _5K is 9, counting down through the listed rates. The wire
        /// carries these codes, not the rates.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("VarintEncoding", "1.0.8")]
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

        /// <summary>
        /// Only two members. 0 doubles as the default frame type, because CanSettings has no
        /// separate unset value.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("VarintEncoding", "1.0.8")]
        public enum CanFrameType {
			INIT_TYPE_ST = 0,

			INIT_TYPE_EX = 1,

		}

        /// <summary>
        /// The values are not contiguous: 1, 3, 6, 7 and 9. Parsing casts any int into this type,
        /// so values outside this list can occur in a parsed record.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("VarintEncoding", "1.0.8")]
        public enum CommunicationMode {
			COMM_UNSET = 0,

			SERIAL_PORT = 1,

			BT_CLIENT = 3,

			CAN_BUS = 6,

			HID_USB = 7,

			IRDA = 9,

		}

        /// <summary>
        /// The values equal the bit counts they name, and 0 is unset.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("VarintEncoding", "1.0.8")]
        public enum DataBits {
			DATA_BITS_UNSET = 0,

			_7 = 7,

			_8 = 8,

		}

        /// <summary>
        /// 0 is unset. The record always writes this field, so 0 appears on the wire when no format
        /// was chosen.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("VarintEncoding", "1.0.8")]
        public enum FileFormat {
			FILE_FORMAT_UNSET = 0,

			SREC = 1,

			RAW = 2,

		}

        /// <summary>
        /// The zero member exists, but ManifestRecord's getter falls back to PATTERN_FF, which is
        /// 1, when the field is absent.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("VarintEncoding", "1.0.8")]
        public enum FillPattern {
			FILL_PATTERN_UNSET = 0,

			PATTERN_FF = 1,

			PATTERN_00 = 2,

		}

        /// <summary>
        /// 0 is the unset value. It is written only when a framing was set explicitly.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("VarintEncoding", "1.0.8")]
        public enum NetworkFraming {
			FRAMING_UNSET = 0,

			DIRECT_FRAMING = 1,

			ADDRESSED_FRAMING = 2,

		}

        /// <summary>
        /// NONE is 1, because 0 is reserved for unset, so the wire value for no parity is 1.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("VarintEncoding", "1.0.8")]
        public enum Parity {
			PARITY_UNSET = 0,

			NONE = 1,

			ODD = 2,

			EVEN = 3,

		}

        /// <summary>
        /// Member names and values are offset by one: _0 is 1, _1 is 2 and _2 is 3, so the member
        /// named _1 is sent as 2.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("VarintEncoding", "1.0.8")]
        public enum StopBits {
			STOP_BITS_UNSET = 0,

			_0 = 1,

			_1 = 2,

			_2 = 3,

		}

		#endregion
	}
	#endregion
}
