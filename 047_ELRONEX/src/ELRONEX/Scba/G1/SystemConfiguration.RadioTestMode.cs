/*
 * Holds radio test settings as messages nested in SystemConfiguration and converts them to and
 * from a tag-and-varint byte stream. Each field is stored as a nullable value. An unset field
 * reads back as a default but is left out of the output. Setters and Clear methods raise an
 * updated flag, which tells SerializedSize to recompute its cached size before WriteTo or
 * WriteDelimitedTo size a stream and call Write. Static Parse overloads feed one private loop per
 * message that maps known tags to setters and passes every other tag to ParseUnknownField.
 */
#pragma warning disable 1591, 0612, 0618, 3021
#region Designer generated code

using pb = global::VarintEncodingBase;
namespace ELRONEX.Scba.G1 {
  #region Messages
  public partial class SystemConfiguration : pb::Message {
      #region Nested types
      public partial class BeaconAntenna : pb::Message {

        #region Streaming
        /// <summary>
        /// Reads tags until readTag yields 0. A tag is the field number shifted left three bits,
        /// with the wire type in the low bits, so 8 is field 1 and 16 is field 2, both as varints,
        /// and both are stored as uint32. Any other tag goes to ParseUnknownField, including field
        /// 1 sent with a different wire type. If a field repeats, the later value overwrites the
        /// earlier one.
        /// </summary>
        private static BeaconAntenna ParseBeaconAntenna(pb::CodedInputStream input) {
          BeaconAntenna result = new BeaconAntenna();
          for (int tag = input.readTag(); tag != 0; tag = input.readTag()) {
            switch (tag) {
              default: {
                result.ParseUnknownField(tag, input);
                break;
              }
              case 8: {
                result.primary = (uint) input.readUInt32();
                break;
              }
              case 16: {
                result.secondary = (uint) input.readUInt32();
                break;
              }
            }
          }

          return result;
        }

        #region Sync Lock
        /// <summary>
        /// Static, so one lock object serves every BeaconAntenna instance.
        /// </summary>
        private static readonly object BeaconAntennaSyncLock = new object();
        /// <summary>
        /// The value -1 means no size has been computed yet.
        /// </summary>
        private int memoizedSerializedSize = -1;
        #endregion

        /// <summary>
        /// Gives the generic MessageBuilder base its Parse routine by forwarding to the private tag
        /// loop above.
        /// </summary>
        public sealed class BeaconAntennaBuilder : pb::MessageBuilder<BeaconAntenna> {
          protected override BeaconAntenna Parse(pb::CodedInputStream input) {
            return ParseBeaconAntenna(input);
          }
        }
        #endregion
      }

      /// <summary>
      /// Carries four optional OperationalState fields, numbered 1 to 4. Those numbers become tags
      /// 8, 16, 24 and 32 on the wire.
      /// </summary>
      public class RadioTestMode : pb::Message {
        /// <summary>
        /// Every setter that changes a value and every Clear method set this to true. Only
        /// SerializedSize sets it back to false, after recomputing. While it is false, the memoized
        /// size is reused.
        /// </summary>
        private bool updated;
        public const int BEACON_FIELD_NUMBER = 1;
        /// <summary>
        /// Null means absent. In that case HasBeacon is false, the getter returns DISABLED, and
        /// Write emits nothing for field 1.
        /// </summary>
        private OperationalState? m_beacon;
        public bool HasBeacon {
          get { return m_beacon.HasValue; }
        }

        public OperationalState beacon {
            get {
                return (HasBeacon?m_beacon.Value:OperationalState.DISABLED);
            }
        
            set {
                // The comparison runs before the lock is taken and lifts value to a nullable. So
                // assigning DISABLED to an unset field still counts as a change: HasBeacon becomes
                // true and field 1 is written from then on, even though the getter already
                // returned DISABLED. Assigning the value already stored does nothing and leaves
                // updated untouched.
                if (m_beacon != value) {
                  lock (RadioTestModeSyncLock) {
                    m_beacon = value;
                    updated = true;
                  }
                }
            }
        }

        /// <summary>
        /// Makes the field absent again, so Write drops it and the getter falls back to DISABLED.
        /// The updated flag is set even if the field was already absent, which forces a size
        /// recompute.
        /// </summary>
        public void ClearBeacon(){
            lock (RadioTestModeSyncLock) {
              m_beacon = null;
              updated = true;
            }
        }
        
        public const int LRR_FIELD_NUMBER = 2;
        /// <summary>
        /// Follows the same rules as beacon: null means absent, the getter yields DISABLED, and the
        /// field travels as tag 16.
        /// </summary>
        private OperationalState? m_lrr;
        public bool HasLrr {
          get { return m_lrr.HasValue; }
        }

        public OperationalState lrr {
            get {
                return (HasLrr?m_lrr.Value:OperationalState.DISABLED);
            }
        
            set {
                if (m_lrr != value) {
                  lock (RadioTestModeSyncLock) {
                    m_lrr = value;
                    updated = true;
                  }
                }
            }
        }

        public void ClearLrr(){
            lock (RadioTestModeSyncLock) {
              m_lrr = null;
              updated = true;
            }
        }
        
        public const int RFID_FIELD_NUMBER = 3;
        /// <summary>
        /// Absent when null; otherwise written as field 3, which is tag 24.
        /// </summary>
        private OperationalState? m_rfid;
        public bool HasRfid {
          get { return m_rfid.HasValue; }
        }

        public OperationalState rfid {
            get {
                return (HasRfid?m_rfid.Value:OperationalState.DISABLED);
            }
        
            set {
                if (m_rfid != value) {
                  lock (RadioTestModeSyncLock) {
                    m_rfid = value;
                    updated = true;
                  }
                }
            }
        }

        public void ClearRfid(){
            lock (RadioTestModeSyncLock) {
              m_rfid = null;
              updated = true;
            }
        }
        
        public const int BLUETOOTH_FIELD_NUMBER = 4;
        /// <summary>
        /// Absent when null; otherwise written as field 4, which is tag 32.
        /// </summary>
        private OperationalState? m_bluetooth;
        public bool HasBluetooth {
          get { return m_bluetooth.HasValue; }
        }

        public OperationalState bluetooth {
            get {
                return (HasBluetooth?m_bluetooth.Value:OperationalState.DISABLED);
            }
        
            set {
                if (m_bluetooth != value) {
                  lock (RadioTestModeSyncLock) {
                    m_bluetooth = value;
                    updated = true;
                  }
                }
            }
        }

        public void ClearBluetooth(){
            lock (RadioTestModeSyncLock) {
              m_bluetooth = null;
              updated = true;
            }
        }
        #region Streaming
        /// <summary>
        /// Computes the size first so the CodedOutputStream is created for the exact byte count. C#
        /// locks are reentrant, so the nested locks taken by SerializedSize and Write on the same
        /// thread do not block.
        /// </summary>
        public override void WriteTo(global::System.IO.Stream output) {
          lock (RadioTestModeSyncLock) {
            int size = SerializedSize();
            pb::CodedOutputStream codedOutput = pb::CodedOutputStream.newInstance(output, size);
            Write(codedOutput);
            codedOutput.flush();
          }
        }
        /// <summary>
        /// The output is a varint length, then the address as an unsigned varint, then the fields.
        /// The length counts the address and the fields but not itself. For example, address 5
        /// takes one byte; with a 2-byte body, size is 3. The prefix for 3 takes one byte, so
        /// delimitedSize is 4.
        /// </summary>
        public override void WriteDelimitedTo(global::System.IO.Stream output, int address) {
          lock (RadioTestModeSyncLock) {
            int size = SerializedSize() + pb::CodedOutputStream.computeUInt32SizeNoTag(address);
            int delimitedSize = size;
            delimitedSize += pb::CodedOutputStream.computeInt32SizeNoTag(size);

            pb::CodedOutputStream codedOutput = pb::CodedOutputStream.newInstance(output, delimitedSize);
            // The order is length, then address, then fields. This matches the byte counts summed
            // above, so the stream is sized correctly.
            codedOutput.writeInt32NoTag(size);
            codedOutput.writeUInt32NoTag(address);

            Write(codedOutput);
            codedOutput.flush();
          }
        }
        /// <summary>
        /// Runs WriteTo into an in-memory stream, then copies every byte written into a new array
        /// of exactly that length.
        /// </summary>
        public override byte[] GetBytes() {
          lock (RadioTestModeSyncLock) {
            byte[] results;
            using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream()) {
              WriteTo(ms);
              // The rewind is needed because WriteTo leaves the position at the end, and reading
              // from there would copy nothing.
              ms.Seek(0, global::System.IO.SeekOrigin.Begin);
              results = new byte[ms.Length];
              ms.Read(results, 0, (int) ms.Length);
            }
            return results;
          }
        }
        /// <summary>
        /// Works like GetBytes, except the bytes start with the length prefix and address written
        /// by WriteDelimitedTo.
        /// </summary>
        public override byte[] GetBytesDelimited(int address) {
          lock (RadioTestModeSyncLock) {
            byte[] results;
            using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream()) {
              WriteDelimitedTo(ms, address);
              ms.Seek(0, global::System.IO.SeekOrigin.Begin);
              results = new byte[ms.Length];
              ms.Read(results, 0, (int) ms.Length);
            }
            return results;
          }
        }
       
        /// <summary>
        /// Writes present fields in ascending field number, then whatever WriteUnknownFields emits.
        /// This order and the presence checks must stay in step with SerializedSize, or the stream
        /// sized in WriteTo will not match what is written.
        /// </summary>
        protected override void Write(pb::CodedOutputStream output) {
          lock (RadioTestModeSyncLock) {
            if (HasBeacon) {
              output.writeEnum(1, (int) beacon);
            }
            if (HasLrr) {
              output.writeEnum(2, (int) lrr);
            }
            if (HasRfid) {
              output.writeEnum(3, (int) rfid);
            }
            if (HasBluetooth) {
              output.writeEnum(4, (int) bluetooth);
            }
            WriteUnknownFields(output);
          }
        }

        /// <summary>
        /// The cache holds only the known fields. The unknown-fields size is read fresh on each
        /// call and added, both on the fast path and after a recompute. The fast path reads
        /// memoizedSerializedSize and updated without the lock. Example: with only beacon set, to a
        /// value below 128, there is one tag byte plus one value byte, so size is 2.
        /// </summary>
        protected override int SerializedSize() {
          int unknownFieldsSerializedSize = UnknownFieldsSerializedSize;
          int size = memoizedSerializedSize;
          if (size != -1 && !updated) {
            return (size + unknownFieldsSerializedSize);
          }
          
          lock (RadioTestModeSyncLock) {
            size = 0;
            if (HasBeacon) {
              size += pb::CodedOutputStream.computeEnumSize(1, (int) beacon);
            }
            if (HasLrr) {
              size += pb::CodedOutputStream.computeEnumSize(2, (int) lrr);
            }
            if (HasRfid) {
              size += pb::CodedOutputStream.computeEnumSize(3, (int) rfid);
            }
            if (HasBluetooth) {
              size += pb::CodedOutputStream.computeEnumSize(4, (int) bluetooth);
            }
            // The cache and the flag are reset together inside the lock, so later calls can take
            // the fast path until the next change.
            memoizedSerializedSize = size;
            updated = false;
          }
          return size + unknownFieldsSerializedSize;
        }

        /// <summary>
        /// Wraps the whole array in a CodedInputStream and hands it to the shared tag loop.
        /// </summary>
        public static RadioTestMode ParseRadioTestMode(byte[] bytes) {
          return ParseRadioTestMode(pb::CodedInputStream.newInstance(bytes));
        }
        /// <summary>
        /// Parses only length bytes, starting at offset within bytes.
        /// </summary>
        public static RadioTestMode ParseRadioTestMode(byte[] bytes, int offset, int length) {
          return ParseRadioTestMode(pb::CodedInputStream.newInstance(bytes, offset, length));
        }
        /// <summary>
        /// Reads from the stream through the same tag loop.
        /// </summary>
        public static RadioTestMode ParseRadioTestMode(global::System.IO.Stream stream) {
          return ParseRadioTestMode(pb::CodedInputStream.newInstance(stream));
        }

        /// <summary>
        /// Each value goes through the property setter, so every field present in the input leaves
        /// HasX true and updated set. The cast to OperationalState does no range check, so a number
        /// outside the enum is stored as it is. When a tag repeats, the last value wins.
        /// </summary>
        private static RadioTestMode ParseRadioTestMode(pb::CodedInputStream input) {
          RadioTestMode result = new RadioTestMode();
          for (int tag = input.readTag(); tag != 0; tag = input.readTag()) {
            switch (tag) {
              default: {
                result.ParseUnknownField(tag, input);
                break;
              }
              case 8: {
                result.beacon = (OperationalState) input.readEnum();
                break;
              }
              case 16: {
                result.lrr = (OperationalState) input.readEnum();
                break;
              }
              case 24: {
                result.rfid = (OperationalState) input.readEnum();
                break;
              }
              case 32: {
                result.bluetooth = (OperationalState) input.readEnum();
                break;
              }
            }
          }

          return result;
        }

        #region Sync Lock
        /// <summary>
        /// Static, so all RadioTestMode instances share this lock. Serializing one message
        /// therefore blocks setters on every other RadioTestMode.
        /// </summary>
        private static readonly object RadioTestModeSyncLock = new object();
        private int memoizedSerializedSize = -1;
        #endregion

        /// <summary>
        /// Gives MessageBuilder its Parse routine by forwarding to the private tag loop.
        /// </summary>
        public sealed class RadioTestModeBuilder : pb::MessageBuilder<RadioTestMode> {
          protected override RadioTestMode Parse(pb::CodedInputStream input) {
            return ParseRadioTestMode(input);
          }
        }
        #endregion
      }

      /// <summary>
      /// Holds five optional fields. type is an enum; modulation, cwControl and antenna are uint32;
      /// txPower is a signed value encoded with zigzag.
      /// </summary>
      public class BeaconTestOptions : pb::Message {
        private bool updated;
        public const int TYPE_FIELD_NUMBER = 1;
        /// <summary>
        /// Null means absent, and the getter then returns BEACON_TEST_TYPE_NONE.
        /// </summary>
        private BeaconTestType? m_type;
        public bool HasType {
          get { return m_type.HasValue; }
        }

        public BeaconTestType type {
            get {
                return (HasType?m_type.Value:BeaconTestType.BEACON_TEST_TYPE_NONE);
            }
        
            set {
                if (m_type != value) {
                  lock (BeaconTestOptionsSyncLock) {
                    m_type = value;
                    updated = true;
                  }
                }
            }
        }

        public void ClearType(){
            lock (BeaconTestOptionsSyncLock) {
              m_type = null;
              updated = true;
            }
        }
        
        public const int MODULATION_FIELD_NUMBER = 2;
        /// <summary>
        /// An unset value reads as 0. Setting 0 still marks the field present, because null differs
        /// from 0, so field 2 is then written.
        /// </summary>
        private uint? m_modulation;
        public bool HasModulation {
          get { return m_modulation.HasValue; }
        }

        public void ClearModulation(){
            lock (BeaconTestOptionsSyncLock) {
              m_modulation = null;
              updated = true;
            }
        }

        public uint modulation {
            get {
                return (HasModulation?m_modulation.Value:0);
            }
        
            set {
                if (m_modulation != value) {
                  lock (BeaconTestOptionsSyncLock) {
                    m_modulation = value;
                    updated = true;
                  }
                }
            }
        }
        
        public const int CWCONTROL_FIELD_NUMBER = 3;
        private uint? m_cwControl;
        public bool HasCwControl {
          get { return m_cwControl.HasValue; }
        }

        public void ClearCwControl(){
            lock (BeaconTestOptionsSyncLock) {
              m_cwControl = null;
              updated = true;
            }
        }

        public uint cwControl {
            get {
                return (HasCwControl?m_cwControl.Value:0);
            }
        
            set {
                if (m_cwControl != value) {
                  lock (BeaconTestOptionsSyncLock) {
                    m_cwControl = value;
                    updated = true;
                  }
                }
            }
        }
        
        public const int TXPOWER_FIELD_NUMBER = 4;
        /// <summary>
        /// Signed, so Write and SerializedSize use the SInt32 zigzag form. Small negatives stay
        /// short: -1 maps to 1 and -2 maps to 3, each one byte.
        /// </summary>
        private int? m_txPower;
        public bool HasTxPower {
          get { return m_txPower.HasValue; }
        }

        public void ClearTxPower(){
            lock (BeaconTestOptionsSyncLock) {
              m_txPower = null;
              updated = true;
            }
        }

        public int txPower {
            get {
                return (HasTxPower?m_txPower.Value:0);
            }
        
            set {
                if (m_txPower != value) {
                  lock (BeaconTestOptionsSyncLock) {
                    m_txPower = value;
                    updated = true;
                  }
                }
            }
        }
        
        public const int ANTENNA_FIELD_NUMBER = 5;
        /// <summary>
        /// Absent when null. Once set, even to 0, it is written as field 5, which is tag 40.
        /// </summary>
        private uint? m_antenna;
        public bool HasAntenna {
          get { return m_antenna.HasValue; }
        }

        public void ClearAntenna(){
            lock (BeaconTestOptionsSyncLock) {
              m_antenna = null;
              updated = true;
            }
        }

        public uint antenna {
            get {
                return (HasAntenna?m_antenna.Value:0);
            }
        
            set {
                if (m_antenna != value) {
                  lock (BeaconTestOptionsSyncLock) {
                    m_antenna = value;
                    updated = true;
                  }
                }
            }
        }
        #region Streaming
        public override void WriteTo(global::System.IO.Stream output) {
          lock (BeaconTestOptionsSyncLock) {
            int size = SerializedSize();
            pb::CodedOutputStream codedOutput = pb::CodedOutputStream.newInstance(output, size);
            Write(codedOutput);
            codedOutput.flush();
          }
        }
        /// <summary>
        /// Uses the same layout as RadioTestMode: length prefix covering address and body, then the
        /// address, then the fields.
        /// </summary>
        public override void WriteDelimitedTo(global::System.IO.Stream output, int address) {
          lock (BeaconTestOptionsSyncLock) {
            int size = SerializedSize() + pb::CodedOutputStream.computeUInt32SizeNoTag(address);
            int delimitedSize = size;
            delimitedSize += pb::CodedOutputStream.computeInt32SizeNoTag(size);

            pb::CodedOutputStream codedOutput = pb::CodedOutputStream.newInstance(output, delimitedSize);
            codedOutput.writeInt32NoTag(size);
            codedOutput.writeUInt32NoTag(address);

            Write(codedOutput);
            codedOutput.flush();
          }
        }
        public override byte[] GetBytes() {
          lock (BeaconTestOptionsSyncLock) {
            byte[] results;
            using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream()) {
              WriteTo(ms);
              ms.Seek(0, global::System.IO.SeekOrigin.Begin);
              results = new byte[ms.Length];
              ms.Read(results, 0, (int) ms.Length);
            }
            return results;
          }
        }
        public override byte[] GetBytesDelimited(int address) {
          lock (BeaconTestOptionsSyncLock) {
            byte[] results;
            using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream()) {
              WriteDelimitedTo(ms, address);
              ms.Seek(0, global::System.IO.SeekOrigin.Begin);
              // The array is sized from the stream length after the rewind, so it holds exactly
              // what WriteDelimitedTo wrote.
              results = new byte[ms.Length];
              ms.Read(results, 0, (int) ms.Length);
            }
            return results;
          }
        }
       
        /// <summary>
        /// The uint fields are cast to int only because writeUInt32 takes an int parameter here.
        /// txPower goes through writeSInt32, so a negative power stays short.
        /// </summary>
        protected override void Write(pb::CodedOutputStream output) {
          lock (BeaconTestOptionsSyncLock) {
            if (HasType) {
              output.writeEnum(1, (int) type);
            }
            if (HasModulation) {
              output.writeUInt32(2, (int) modulation);
            }
            if (HasCwControl) {
              output.writeUInt32(3, (int) cwControl);
            }
            if (HasTxPower) {
              output.writeSInt32(4, (int) txPower);
            }
            if (HasAntenna) {
              output.writeUInt32(5, (int) antenna);
            }
            WriteUnknownFields(output);
          }
        }

        /// <summary>
        /// Example: type set to a value below 128, plus txPower -1, gives 2 bytes for field 1 and 2
        /// bytes for field 4, so size is 4 before unknown fields.
        /// </summary>
        protected override int SerializedSize() {
          int unknownFieldsSerializedSize = UnknownFieldsSerializedSize;
          int size = memoizedSerializedSize;
          if (size != -1 && !updated) {
            return (size + unknownFieldsSerializedSize);
          }
          
          lock (BeaconTestOptionsSyncLock) {
            size = 0;
            if (HasType) {
              size += pb::CodedOutputStream.computeEnumSize(1, (int) type);
            }
            if (HasModulation) {
              size += pb::CodedOutputStream.computeUInt32Size(2, (int) modulation);
            }
            if (HasCwControl) {
              size += pb::CodedOutputStream.computeUInt32Size(3, (int) cwControl);
            }
            if (HasTxPower) {
              size += pb::CodedOutputStream.computeSInt32Size(4, (int) txPower);
            }
            if (HasAntenna) {
              size += pb::CodedOutputStream.computeUInt32Size(5, (int) antenna);
            }
            memoizedSerializedSize = size;
            updated = false;
          }
          return size + unknownFieldsSerializedSize;
        }

        public static BeaconTestOptions ParseBeaconTestOptions(byte[] bytes) {
          return ParseBeaconTestOptions(pb::CodedInputStream.newInstance(bytes));
        }
        public static BeaconTestOptions ParseBeaconTestOptions(byte[] bytes, int offset, int length) {
          return ParseBeaconTestOptions(pb::CodedInputStream.newInstance(bytes, offset, length));
        }
        public static BeaconTestOptions ParseBeaconTestOptions(global::System.IO.Stream stream) {
          return ParseBeaconTestOptions(pb::CodedInputStream.newInstance(stream));
        }

        /// <summary>
        /// Tags 8 to 40 cover fields 1 to 5. Tag 32 is read with readSInt32 to undo the zigzag step
        /// that Write applies to txPower. The uint fields are read as uint32 and cast back.
        /// </summary>
        private static BeaconTestOptions ParseBeaconTestOptions(pb::CodedInputStream input) {
          BeaconTestOptions result = new BeaconTestOptions();
          for (int tag = input.readTag(); tag != 0; tag = input.readTag()) {
            switch (tag) {
              default: {
                result.ParseUnknownField(tag, input);
                break;
              }
              case 8: {
                result.type = (BeaconTestType) input.readEnum();
                break;
              }
              case 16: {
                result.modulation = (uint) input.readUInt32();
                break;
              }
              case 24: {
                result.cwControl = (uint) input.readUInt32();
                break;
              }
              case 32: {
                result.txPower = input.readSInt32();
                break;
              }
              case 40: {
                result.antenna = (uint) input.readUInt32();
                break;
              }
            }
          }

          return result;
        }

        #region Sync Lock
        /// <summary>
        /// Static, so one lock serves every BeaconTestOptions instance.
        /// </summary>
        private static readonly object BeaconTestOptionsSyncLock = new object();
        private int memoizedSerializedSize = -1;
        #endregion

        public sealed class BeaconTestOptionsBuilder : pb::MessageBuilder<BeaconTestOptions> {
          protected override BeaconTestOptions Parse(pb::CodedInputStream input) {
            return ParseBeaconTestOptions(input);
          }
        }
        #endregion
      }

      /// <summary>
      /// Holds four optional fields: frequency as uint32, power as zigzag sint32, and two enums.
      /// When absent, the enums read as MODULATION_TYPE_GFSK and MODULATION_MODE_UNMODULATED.
      /// </summary>
      public class BluetoothTestOptions : pb::Message {
        private bool updated;
        public const int FREQUENCY_FIELD_NUMBER = 1;
        /// <summary>
        /// Null means absent; the getter then returns 0 and field 1 is not written.
        /// </summary>
        private uint? m_frequency;
        public bool HasFrequency {
          get { return m_frequency.HasValue; }
        }

        public void ClearFrequency(){
            lock (BluetoothTestOptionsSyncLock) {
              m_frequency = null;
              updated = true;
            }
        }

        public uint frequency {
            get {
                return (HasFrequency?m_frequency.Value:0);
            }
        
            set {
                if (m_frequency != value) {
                  lock (BluetoothTestOptionsSyncLock) {
                    m_frequency = value;
                    updated = true;
                  }
                }
            }
        }
        
        public const int POWER_FIELD_NUMBER = 2;
        /// <summary>
        /// Signed, so it is encoded with zigzag; for example -3 becomes 5 and takes one byte.
        /// </summary>
        private int? m_power;
        public bool HasPower {
          get { return m_power.HasValue; }
        }

        public void ClearPower(){
            lock (BluetoothTestOptionsSyncLock) {
              m_power = null;
              updated = true;
            }
        }

        public int power {
            get {
                return (HasPower?m_power.Value:0);
            }
        
            set {
                if (m_power != value) {
                  lock (BluetoothTestOptionsSyncLock) {
                    m_power = value;
                    updated = true;
                  }
                }
            }
        }
        
        public const int MODULATIONTYPE_FIELD_NUMBER = 3;
        /// <summary>
        /// When absent, the getter returns MODULATION_TYPE_GFSK while HasModulationType stays
        /// false. A parsed message without field 3 therefore reads GFSK but writes nothing for it.
        /// </summary>
        private ModulationType? m_modulationType;
        public bool HasModulationType {
          get { return m_modulationType.HasValue; }
        }

        public ModulationType modulationType {
            get {
                return (HasModulationType?m_modulationType.Value:ModulationType.MODULATION_TYPE_GFSK);
            }
        
            set {
                if (m_modulationType != value) {
                  lock (BluetoothTestOptionsSyncLock) {
                    m_modulationType = value;
                    updated = true;
                  }
                }
            }
        }

        public void ClearModulationType(){
            lock (BluetoothTestOptionsSyncLock) {
              m_modulationType = null;
              updated = true;
            }
        }
        
        public const int MODULATIONMODE_FIELD_NUMBER = 4;
        /// <summary>
        /// Absent when null; the getter then reads MODULATION_MODE_UNMODULATED and field 4 is
        /// omitted.
        /// </summary>
        private ModulationMode? m_modulationMode;
        public bool HasModulationMode {
          get { return m_modulationMode.HasValue; }
        }

        public ModulationMode modulationMode {
            get {
                return (HasModulationMode?m_modulationMode.Value:ModulationMode.MODULATION_MODE_UNMODULATED);
            }
        
            set {
                if (m_modulationMode != value) {
                  lock (BluetoothTestOptionsSyncLock) {
                    m_modulationMode = value;
                    updated = true;
                  }
                }
            }
        }

        public void ClearModulationMode(){
            lock (BluetoothTestOptionsSyncLock) {
              m_modulationMode = null;
              updated = true;
            }
        }
        #region Streaming
        /// <summary>
        /// The size comes from SerializedSize, which reuses its cache unless a setter or Clear has
        /// run since the last computation.
        /// </summary>
        public override void WriteTo(global::System.IO.Stream output) {
          lock (BluetoothTestOptionsSyncLock) {
            int size = SerializedSize();
            pb::CodedOutputStream codedOutput = pb::CodedOutputStream.newInstance(output, size);
            Write(codedOutput);
            codedOutput.flush();
          }
        }
        /// <summary>
        /// The address is written as an unsigned varint after the length and before the body. The
        /// length counts the address.
        /// </summary>
        public override void WriteDelimitedTo(global::System.IO.Stream output, int address) {
          lock (BluetoothTestOptionsSyncLock) {
            int size = SerializedSize() + pb::CodedOutputStream.computeUInt32SizeNoTag(address);
            int delimitedSize = size;
            delimitedSize += pb::CodedOutputStream.computeInt32SizeNoTag(size);

            pb::CodedOutputStream codedOutput = pb::CodedOutputStream.newInstance(output, delimitedSize);
            codedOutput.writeInt32NoTag(size);
            codedOutput.writeUInt32NoTag(address);

            Write(codedOutput);
            codedOutput.flush();
          }
        }
        public override byte[] GetBytes() {
          lock (BluetoothTestOptionsSyncLock) {
            byte[] results;
            using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream()) {
              WriteTo(ms);
              ms.Seek(0, global::System.IO.SeekOrigin.Begin);
              results = new byte[ms.Length];
              ms.Read(results, 0, (int) ms.Length);
            }
            return results;
          }
        }
        public override byte[] GetBytesDelimited(int address) {
          lock (BluetoothTestOptionsSyncLock) {
            byte[] results;
            using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream()) {
              WriteDelimitedTo(ms, address);
              ms.Seek(0, global::System.IO.SeekOrigin.Begin);
              results = new byte[ms.Length];
              ms.Read(results, 0, (int) ms.Length);
            }
            return results;
          }
        }
       
        /// <summary>
        /// Writes fields 1 to 4 in order, each only when present. These writer calls must match the
        /// compute calls in SerializedSize.
        /// </summary>
        protected override void Write(pb::CodedOutputStream output) {
          lock (BluetoothTestOptionsSyncLock) {
            if (HasFrequency) {
              output.writeUInt32(1, (int) frequency);
            }
            if (HasPower) {
              output.writeSInt32(2, (int) power);
            }
            if (HasModulationType) {
              output.writeEnum(3, (int) modulationType);
            }
            if (HasModulationMode) {
              output.writeEnum(4, (int) modulationMode);
            }
            WriteUnknownFields(output);
          }
        }

        /// <summary>
        /// Example: frequency 300 needs two varint bytes, since it is at least 128 and below 16384,
        /// plus one tag byte. Alone it therefore gives size 3.
        /// </summary>
        protected override int SerializedSize() {
          int unknownFieldsSerializedSize = UnknownFieldsSerializedSize;
          int size = memoizedSerializedSize;
          if (size != -1 && !updated) {
            return (size + unknownFieldsSerializedSize);
          }
          
          lock (BluetoothTestOptionsSyncLock) {
            size = 0;
            if (HasFrequency) {
              size += pb::CodedOutputStream.computeUInt32Size(1, (int) frequency);
            }
            if (HasPower) {
              size += pb::CodedOutputStream.computeSInt32Size(2, (int) power);
            }
            if (HasModulationType) {
              size += pb::CodedOutputStream.computeEnumSize(3, (int) modulationType);
            }
            if (HasModulationMode) {
              size += pb::CodedOutputStream.computeEnumSize(4, (int) modulationMode);
            }
            memoizedSerializedSize = size;
            updated = false;
          }
          return size + unknownFieldsSerializedSize;
        }

        public static BluetoothTestOptions ParseBluetoothTestOptions(byte[] bytes) {
          return ParseBluetoothTestOptions(pb::CodedInputStream.newInstance(bytes));
        }
        public static BluetoothTestOptions ParseBluetoothTestOptions(byte[] bytes, int offset, int length) {
          return ParseBluetoothTestOptions(pb::CodedInputStream.newInstance(bytes, offset, length));
        }
        public static BluetoothTestOptions ParseBluetoothTestOptions(global::System.IO.Stream stream) {
          return ParseBluetoothTestOptions(pb::CodedInputStream.newInstance(stream));
        }

        /// <summary>
        /// Tags 8, 16, 24 and 32 map to fields 1 to 4. power is read with readSInt32 to match
        /// writeSInt32. The enum casts accept any number without checking.
        /// </summary>
        private static BluetoothTestOptions ParseBluetoothTestOptions(pb::CodedInputStream input) {
          BluetoothTestOptions result = new BluetoothTestOptions();
          for (int tag = input.readTag(); tag != 0; tag = input.readTag()) {
            switch (tag) {
              default: {
                result.ParseUnknownField(tag, input);
                break;
              }
              case 8: {
                result.frequency = (uint) input.readUInt32();
                break;
              }
              case 16: {
                result.power = input.readSInt32();
                break;
              }
              case 24: {
                result.modulationType = (ModulationType) input.readEnum();
                break;
              }
              case 32: {
                result.modulationMode = (ModulationMode) input.readEnum();
                break;
              }
            }
          }

          return result;
        }

        #region Sync Lock
        /// <summary>
        /// Static, so one lock serves every BluetoothTestOptions instance.
        /// </summary>
        private static readonly object BluetoothTestOptionsSyncLock = new object();
        private int memoizedSerializedSize = -1;
        #endregion

        /// <summary>
        /// Gives MessageBuilder its Parse routine by forwarding to the private tag loop.
        /// </summary>
        public sealed class BluetoothTestOptionsBuilder : pb::MessageBuilder<BluetoothTestOptions> {
          protected override BluetoothTestOptions Parse(pb::CodedInputStream input) {
            return ParseBluetoothTestOptions(input);
          }
        }
        #endregion
      }

      public partial class MotorTest : pb::Message {
        /// <summary>
        /// Plays the same role as in the classes above: it marks that a field changed since the
        /// last size computation.
        /// </summary>
        private bool updated;
        public const int TESTSTATE_FIELD_NUMBER = 1;
        /// <summary>
        /// Null means the test state is absent; HasTestState reports whether it is set.
        /// </summary>
        private OperationalState? m_testState;
        public bool HasTestState {
          get { return m_testState.HasValue; }
        }

        public const int TESTPATTERN_FIELD_NUMBER = 2;
        /// <summary>
        /// Holds field 2 as a MotorPattern; null means absent.
        /// </summary>
        private MotorPattern? m_testPattern;
      }
      #endregion
  }
  #endregion
}
#pragma warning restore 1591, 0612, 3021
#endregion
