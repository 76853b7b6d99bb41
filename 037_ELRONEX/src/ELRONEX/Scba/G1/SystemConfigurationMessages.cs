/*
 * Defines serializable configuration messages nested in SystemConfiguration: a tilt-down backlight
 * behavior with an optional duration, a thermography overlay state with temperature units, and
 * five user palette slots, plus builders that pass a coded input stream to a message's static
 * parser. Each optional field is kept in a nullable backing field, and its setter and Clear method
 * mark the message updated under a lock shared by all instances of that class. Serialization first
 * calls SerializedSize, which reuses a cached body size until a field changes, then Write emits
 * the present fields followed by unknown fields. Parsing reads tags until the stream returns 0 and
 * dispatches on the tag value, so TicBacklightTiltDownBehavior and ThermographyInfoType bytes from
 * WriteTo decode through their Parse methods.
 */
using System;
using System.IO;
namespace ELRONEX.Scba.G1 {
    public partial class SystemConfiguration : global::VarintEncodingBase.Message {
        public partial class HudHallControl : global::VarintEncodingBase.Message {

            /// <summary>
            /// Adapter for the generic MessageBuilder: its Parse override hands the coded stream
            /// straight to HudHallControl's static parser, so code that holds only a builder can
            /// decode this message type.
            /// </summary>
            public sealed class HudHallControlBuilder : VarintEncodingBase.MessageBuilder<HudHallControl> {
              protected override HudHallControl Parse(global::VarintEncodingBase.CodedInputStream input) {
              	return HudHallControl.ParseHudHallControl(input);
              }
            }
        }
        /// <summary>
        /// Carries two optional wire fields: field 1 is an enum behavior and field 2 is an unsigned
        /// duration. Both read back a default when unset, but only fields whose Has property is
        /// true are sized and written.
        /// </summary>
        public class TicBacklightTiltDownBehavior : global::VarintEncodingBase.Message {
            /// <summary>
            /// Dirty flag: every setter that changes a value and both Clear methods set it, and
            /// SerializedSize resets it after recomputing; while it is true the cached size is
            /// ignored.
            /// </summary>
            private bool updated;
            /// <summary>
            /// Static, so one lock guards every instance of this class. Monitor locks are
            /// reentrant, which lets GetBytes call WriteTo, and WriteTo call SerializedSize and
            /// Write, each taking the same lock again on the same thread.
            /// </summary>
            private static readonly object TicBacklightTiltDownBehaviorSyncLock = new object();
            /// <summary>
            /// Field number on the wire; the parser's case 8 is this number shifted left by three
            /// with the varint wire type 0.
            /// </summary>
            public const int BEHAVIOR_FIELD_NUMBER = 1;

            /// <summary>
            /// Null means never set or cleared. HasBehavior reports this state, which is distinct
            /// from holding the default value.
            /// </summary>
            private System.Nullable<BacklightTiltDownBehaviorType> m_behavior;
            public bool HasBehavior {
                get { return m_behavior != null; }
            }
            /// <summary>
            /// Reading an unset field yields BACKLIGHT_TILT_DOWN_NEVER without storing it, so
            /// HasBehavior stays false and Write still omits field 1.
            /// </summary>
            public BacklightTiltDownBehaviorType behavior {
                get { return m_behavior ?? BacklightTiltDownBehaviorType.BACKLIGHT_TILT_DOWN_NEVER; }
                set {            
                    // Skips the assignment when the same value is set again, which leaves updated
                    // false and the cached size valid; assigning to an unset field always counts
                    // as a change.
                    if (m_behavior != value || m_behavior == null) {
                        lock (TicBacklightTiltDownBehaviorSyncLock) {
                            m_behavior = value;
                            updated = true;
                        }  
                    }
                }
            }
            /// <summary>
            /// Returns the field to unset so it is dropped from the next serialization; setting
            /// updated forces SerializedSize to recompute instead of returning the old cached size.
            /// </summary>
            public void ClearBehavior() {
                lock(TicBacklightTiltDownBehaviorSyncLock) {
                  m_behavior = null;
                  updated = true;
                }
            }
            public const int DURATION_FIELD_NUMBER = 2;

            /// <summary>
            /// An unset duration reads as 0 but is not written, while an explicit 0 is written as
            /// field 2 and costs two bytes: a one-byte tag and a one-byte varint.
            /// </summary>
            private System.Nullable<uint> m_duration;
            public bool HasDuration {
                get { return m_duration != null; }
            }
            public void ClearDuration() {
                lock(TicBacklightTiltDownBehaviorSyncLock) {
                  m_duration = null;
                  updated = true;
                }
            }
            public uint duration {
                get { return m_duration ?? default(uint); }
                set {            
                    if (m_duration != value || m_duration == null) {
                        lock (TicBacklightTiltDownBehaviorSyncLock) {
                            m_duration = value;
                            updated = true;
                        }  
                    }
                }
            }
            /// <summary>
            /// Computes the size before writing because the coded stream is created with that size;
            /// the flush pushes buffered bytes to output. No length prefix is written, so the
            /// reader must know where the message ends.
            /// </summary>
            public override void WriteTo(global::System.IO.Stream output) {
              lock (TicBacklightTiltDownBehaviorSyncLock) {
                int size = SerializedSize();
                global::VarintEncodingBase.CodedOutputStream stream = VarintEncodingBase.CodedOutputStream.newInstance(output, size);
                Write(stream);
                stream.flush();
              }
            }

            /// <summary>
            /// Frames the message as length prefix, then address, then body; the length counts the
            /// address varint and the body but not itself. Example: behavior 1 and duration 300
            /// give a 5-byte body (2 bytes for field 1, 3 for field 2); address 5 adds one byte, so
            /// size is 6, the prefix is one byte, and 7 bytes are written.
            /// </summary>
            public override void WriteDelimitedTo(global::System.IO.Stream output, int address) {
              lock (TicBacklightTiltDownBehaviorSyncLock) {
                int tagSize = global::VarintEncodingBase.CodedOutputStream.computeUInt32SizeNoTag (address);
                int size = SerializedSize() + tagSize;
                // Size of the length prefix itself; it is added only to the stream's buffer size,
                // not to the length value written.
                int sizeSizeSize = global::VarintEncodingBase.CodedOutputStream.computeInt32SizeNoTag(size);
                global::VarintEncodingBase.CodedOutputStream stream = VarintEncodingBase.CodedOutputStream.newInstance(output, size + sizeSizeSize);
                stream.writeInt32NoTag(size);
                stream.writeUInt32NoTag(address);
                Write(stream);
                stream.flush();
              }
            }

            /// <summary>
            /// Serializes into a MemoryStream, rewinds it and copies it into an array of exactly
            /// its length; the result is the unframed body, the same bytes WriteTo sends.
            /// </summary>
            public override byte[] GetBytes() {
              lock (TicBacklightTiltDownBehaviorSyncLock) {
                using (global::System.IO.MemoryStream stream = new global::System.IO.MemoryStream()) {
                  WriteTo(stream);
                  stream.Seek(0, System.IO.SeekOrigin.Begin);
                  var bytes = new byte[stream.Length];
                  stream.Read(bytes, 0, (int)stream.Length);
                  return bytes;
                }
              }
            }

            /// <summary>
            /// Same copy-out as GetBytes, but with the length-and-address framing of
            /// WriteDelimitedTo, so the array begins with the length varint.
            /// </summary>
            public override byte[] GetBytesDelimited(int address) {
              lock (TicBacklightTiltDownBehaviorSyncLock) {
                  using (global::System.IO.MemoryStream stream = new global::System.IO.MemoryStream()) {
                    WriteDelimitedTo(stream, address);
                    stream.Seek(0, System.IO.SeekOrigin.Begin);
                    var bytes = new byte[stream.Length];
                    stream.Read(bytes, 0, (int)stream.Length);
                    return bytes;
                }
              }
            }
            /// <summary>
            /// Emits fields in ascending field number, each only when present, then the unknown
            /// fields from parsing. It must emit exactly what SerializedSize counted, because the
            /// output stream was created with that size.
            /// </summary>
            protected override void Write(global::VarintEncodingBase.CodedOutputStream output) {
                lock (TicBacklightTiltDownBehaviorSyncLock) {
                if (HasBehavior)  {
                    output.writeEnum(1, (int) behavior);
                }
                if (HasDuration)  {
                    output.writeUInt32(2, (int) duration);
                }
                WriteUnknownFields(output);
                }
            }

            /// <summary>
            /// -1 means no size has been cached yet. The cached value excludes unknown fields,
            /// whose size is added on every call.
            /// </summary>
            private int memoizedSerializedSize = -1;
            protected override int SerializedSize() {
                // Unknown-field size is read fresh each time and never cached, so it is added to
                // both the cached result and the recomputed result.
                int unknowns = UnknownFieldsSerializedSize;
                int size = memoizedSerializedSize;
                // Fast path: reuses the cached size only when one exists and no setter or Clear
                // has run since it was computed.
                if (size != -1 && !updated) {
                    return size + unknowns;
                }

                lock (TicBacklightTiltDownBehaviorSyncLock) {
                size = 0;
                if (HasBehavior)  {
                    size += global::VarintEncodingBase.CodedOutputStream.computeEnumSize(1, (int) behavior);
                }
                if (HasDuration)  {
                    size += global::VarintEncodingBase.CodedOutputStream.computeUInt32Size(2, (int) duration);
                }
                // Stores the known-field size and clears the dirty flag together under the lock,
                // so a setter, which takes the same lock, either runs before the sizing or marks
                // the message updated again afterward.
                memoizedSerializedSize = size;
                updated = false;
                }
                return size + unknowns;
            }

            /// <summary>
            /// The public overloads wrap a whole array, a slice or a stream in a CodedInputStream
            /// and share the private parser below.
            /// </summary>
            public static TicBacklightTiltDownBehavior ParseTicBacklightTiltDownBehavior(byte[] bytes) {
                global::VarintEncodingBase.CodedInputStream input = VarintEncodingBase.CodedInputStream.newInstance(bytes);
                return ParseTicBacklightTiltDownBehavior(input);
            }

            /// <summary>
            /// Decodes only length bytes starting at offset, so a message embedded in a larger
            /// buffer can be read in place.
            /// </summary>
            public static TicBacklightTiltDownBehavior ParseTicBacklightTiltDownBehavior(byte[] bytes, int offset, int length) {
                global::VarintEncodingBase.CodedInputStream input = VarintEncodingBase.CodedInputStream.newInstance(bytes, offset, length);
                return ParseTicBacklightTiltDownBehavior(input);
            }

            public static TicBacklightTiltDownBehavior ParseTicBacklightTiltDownBehavior(global::System.IO.Stream stream) {
                global::VarintEncodingBase.CodedInputStream input = VarintEncodingBase.CodedInputStream.newInstance(stream);
                return ParseTicBacklightTiltDownBehavior(input);
            }

            /// <summary>
            /// Starts from an empty message and fills it tag by tag until readTag returns 0, which
            /// ends the loop. A field that appears twice keeps its last value.
            /// </summary>
            private static TicBacklightTiltDownBehavior ParseTicBacklightTiltDownBehavior(global::VarintEncodingBase.CodedInputStream input) {
                TicBacklightTiltDownBehavior result = new TicBacklightTiltDownBehavior ();
            
                int tag;
                while ((tag = input.readTag()) != 0) {
                switch(tag) {
                    // Tag 8 is field 1 with varint wire type (1 << 3 | 0), and tag 16 below is
                    // field 2. Assigning through the property makes HasBehavior true and marks the
                    // message updated.
                    case 8: {
                        result.behavior = (BacklightTiltDownBehaviorType) input.readEnum();
                        break;
                    }
                    case 16: {
                        result.duration = (uint) input.readUInt32();
                        break;
                    }
                    // Any other tag goes to ParseUnknownField, including field 1 or 2 with a
                    // different wire type, since those produce tags other than 8 and 16. Write
                    // later emits unknown fields through WriteUnknownFields.
                    default: {
                        result.ParseUnknownField(tag, input);
                        break;
                    }
                    }
                }
            
                return result;
            }
            /// <summary>
            /// Lets generic code obtain this message from a coded stream through MessageBuilder.
            /// Parse only forwards to the private static parser, which the builder can reach
            /// because it is nested in the class.
            /// </summary>
            public sealed class TicBacklightTiltDownBehaviorBuilder : VarintEncodingBase.MessageBuilder<TicBacklightTiltDownBehavior> {
                protected override TicBacklightTiltDownBehavior Parse(global::VarintEncodingBase.CodedInputStream input) {
                    return TicBacklightTiltDownBehavior.ParseTicBacklightTiltDownBehavior(input);
                }
            }
        }
        /// <summary>
        /// Same layout and locking as the backlight message, with two enum fields: field 1 is the
        /// overlay operational state, which reads as DISABLED when unset, and field 2 is the
        /// temperature units.
        /// </summary>
        public class ThermographyInfoType : global::VarintEncodingBase.Message {
            private bool updated;
            private static readonly object ThermographyInfoTypeSyncLock = new object();
            public const int OVERYLAY_FIELD_NUMBER = 1;

            private System.Nullable<OperationalState> m_overylay;
            public bool HasOverylay {
                get { return m_overylay != null; }
            }
            public OperationalState overylay {
                get { return m_overylay ?? OperationalState.DISABLED; }
                set {            
                    // As in the other setters, an unchanged value leaves the cached size in place,
                    // and the first assignment to an unset field always counts as a change.
                    if (m_overylay != value || m_overylay == null) {
                        lock (ThermographyInfoTypeSyncLock) {
                            m_overylay = value;
                            updated = true;
                        }  
                    }
                }
            }
            public void ClearOverylay() {
                lock(ThermographyInfoTypeSyncLock) {
                  m_overylay = null;
                  updated = true;
                }
            }
            public const int UNITS_FIELD_NUMBER = 2;

            private System.Nullable<TemperatureUnitsType> m_units;
            public bool HasUnits {
                get { return m_units != null; }
            }
            public TemperatureUnitsType units {
                // Unset units read as TEMPERATURE_UNITS_FAHRENHEIT, yet HasUnits stays false and
                // nothing is written for field 2.
                get { return m_units ?? TemperatureUnitsType.TEMPERATURE_UNITS_FAHRENHEIT; }
                set {            
                    if (m_units != value || m_units == null) {
                        lock (ThermographyInfoTypeSyncLock) {
                            m_units = value;
                            updated = true;
                        }  
                    }
                }
            }
            public void ClearUnits() {
                lock(ThermographyInfoTypeSyncLock) {
                  m_units = null;
                  updated = true;
                }
            }

            public override void WriteTo(global::System.IO.Stream output) {
              lock (ThermographyInfoTypeSyncLock) {

                int size = SerializedSize();
                global::VarintEncodingBase.CodedOutputStream stream = VarintEncodingBase.CodedOutputStream.newInstance(output, size);
                Write(stream);
                stream.flush();
              }
            }

            /// <summary>
            /// Frame layout matches the backlight message: a length varint covering address plus
            /// body, then the address varint, then the fields. With both enums present and their
            /// values below 128, the body is 4 bytes; address 200 needs two varint bytes, so the
            /// length is 6 and 7 bytes are written.
            /// </summary>
            public override void WriteDelimitedTo(global::System.IO.Stream output, int address) {
              lock (ThermographyInfoTypeSyncLock) {

                int tagSize = global::VarintEncodingBase.CodedOutputStream.computeUInt32SizeNoTag (address);
                int size = SerializedSize() + tagSize;
                int sizeSizeSize = global::VarintEncodingBase.CodedOutputStream.computeInt32SizeNoTag(size);
                global::VarintEncodingBase.CodedOutputStream stream = VarintEncodingBase.CodedOutputStream.newInstance(output, size + sizeSizeSize);
                stream.writeInt32NoTag(size);
                stream.writeUInt32NoTag(address);
                Write(stream);
                stream.flush();
              }
            }

            public override byte[] GetBytes() {
              lock (ThermographyInfoTypeSyncLock) {

                using (global::System.IO.MemoryStream stream = new global::System.IO.MemoryStream()) {
                  WriteTo(stream);
                  stream.Seek(0, System.IO.SeekOrigin.Begin);
                  var bytes = new byte[stream.Length];
                  stream.Read(bytes, 0, (int)stream.Length);
                  return bytes;
                }
              }
            }

            public override byte[] GetBytesDelimited(int address) {
              lock (ThermographyInfoTypeSyncLock) {

                  using (global::System.IO.MemoryStream stream = new global::System.IO.MemoryStream()) {
                    WriteDelimitedTo(stream, address);
                    stream.Seek(0, System.IO.SeekOrigin.Begin);
                    var bytes = new byte[stream.Length];
                    stream.Read(bytes, 0, (int)stream.Length);
                    return bytes;
                }
              }
            }
            /// <summary>
            /// Writes field 1 before field 2. The parser accepts them in either order because it
            /// dispatches on each tag separately.
            /// </summary>
            protected override void Write(global::VarintEncodingBase.CodedOutputStream output) {
                lock (ThermographyInfoTypeSyncLock) {
                if (HasOverylay)  {
                    output.writeEnum(1, (int) overylay);
                }
                if (HasUnits)  {
                    output.writeEnum(2, (int) units);
                }
                WriteUnknownFields(output);
                }
            }

            private int memoizedSerializedSize = -1;
            /// <summary>
            /// Each present enum costs a one-byte tag plus its varint value, so enum values below
            /// 128 make each field two bytes, and the cached total is at most 4 in that case.
            /// </summary>
            protected override int SerializedSize() {
                int unknowns = UnknownFieldsSerializedSize;
                int size = memoizedSerializedSize;
                if (size != -1 && !updated) {
                    return size + unknowns;
                }

                lock (ThermographyInfoTypeSyncLock) {
                size = 0;
                if (HasOverylay)  {
                    size += global::VarintEncodingBase.CodedOutputStream.computeEnumSize(1, (int) overylay);
                }
                if (HasUnits)  {
                    size += global::VarintEncodingBase.CodedOutputStream.computeEnumSize(2, (int) units);
                }
                memoizedSerializedSize = size;
                updated = false;
                }
                return size + unknowns;
            }

            public static ThermographyInfoType ParseThermographyInfoType(byte[] bytes) {
                global::VarintEncodingBase.CodedInputStream input = VarintEncodingBase.CodedInputStream.newInstance(bytes);
                return ParseThermographyInfoType(input);
            }

            public static ThermographyInfoType ParseThermographyInfoType(byte[] bytes, int offset, int length) {
                global::VarintEncodingBase.CodedInputStream input = VarintEncodingBase.CodedInputStream.newInstance(bytes, offset, length);
                return ParseThermographyInfoType(input);
            }

            public static ThermographyInfoType ParseThermographyInfoType(global::System.IO.Stream stream) {
                global::VarintEncodingBase.CodedInputStream input = VarintEncodingBase.CodedInputStream.newInstance(stream);

                return ParseThermographyInfoType(input);
            }

            /// <summary>
            /// Tag 8 fills overylay and tag 16 fills units, each through its setter so the Has
            /// property becomes true; any other tag is kept as an unknown field.
            /// </summary>
            private static ThermographyInfoType ParseThermographyInfoType(global::VarintEncodingBase.CodedInputStream input) {
                ThermographyInfoType result = new ThermographyInfoType ();
            
                int tag;
                while ((tag = input.readTag()) != 0) {
                switch(tag) {
                    case 8: {
                        result.overylay = (OperationalState) input.readEnum();
                        break;
                    }
                    case 16: {
                        result.units = (TemperatureUnitsType) input.readEnum();
                        break;
                    }
                    default: {
                        result.ParseUnknownField(tag, input);
                        break;
                    }
                    }
                }
            
                return result;
            }
            public sealed class ThermographyInfoTypeBuilder : VarintEncodingBase.MessageBuilder<ThermographyInfoType> {
                protected override ThermographyInfoType Parse(global::VarintEncodingBase.CodedInputStream input) {
                    return ThermographyInfoType.ParseThermographyInfoType(input);
                }
            }
        }
        public partial class TicUserPalettes : VarintEncodingBase.Message {
            /// <summary>
            /// Dirty flag for this message, set whenever a palette slot gets a new value or is
            /// cleared, so a cached size is not reused afterward.
            /// </summary>
            private bool updated;
            /// <summary>
            /// The five palette slots use field numbers 1 to 5 in order: the default slot first,
            /// then slots 2 through 5.
            /// </summary>
            public const int TICUSERPALETTEDEFAULT_FIELD_NUMBER = 1;

            /// <summary>
            /// Each slot is nullable and independent. An unset slot reads as TIC_PALETTE_WHITE_HOT
            /// but returns false from its Has property.
            /// </summary>
            private System.Nullable<TicPalettes> m_ticUserPaletteDefault;
            public bool HasTicUserPaletteDefault {
                get { return m_ticUserPaletteDefault != null; }
            }
            public TicPalettes ticUserPaletteDefault {
                get { return m_ticUserPaletteDefault ?? TicPalettes.TIC_PALETTE_WHITE_HOT; }
                set {            
                    // Every slot setter and Clear method takes the same TicUserPalettesSyncLock,
                    // so concurrent edits to different slots run one at a time.
                    if (m_ticUserPaletteDefault != value || m_ticUserPaletteDefault == null) {
                        lock (TicUserPalettesSyncLock) {
                            m_ticUserPaletteDefault = value;
                            updated = true;
                        }  
                    }
                }
            }
            /// <summary>
            /// Unsets the default slot and marks the message updated, so the next size computation
            /// leaves this field out.
            /// </summary>
            public void ClearTicUserPaletteDefault() {
                lock(TicUserPalettesSyncLock) {
                  m_ticUserPaletteDefault = null;
                  updated = true;
                }
            }
            public const int TICUSERPALETTE2_FIELD_NUMBER = 2;

            private System.Nullable<TicPalettes> m_ticUserPalette2;
            public bool HasTicUserPalette2 {
                get { return m_ticUserPalette2 != null; }
            }
            public TicPalettes ticUserPalette2 {
                get { return m_ticUserPalette2 ?? TicPalettes.TIC_PALETTE_WHITE_HOT; }
                set {            
                    if (m_ticUserPalette2 != value || m_ticUserPalette2 == null) {
                        lock (TicUserPalettesSyncLock) {
                            m_ticUserPalette2 = value;
                            updated = true;
                        }  
                    }
                }
            }
            public void ClearTicUserPalette2() {
                lock(TicUserPalettesSyncLock) {
                  m_ticUserPalette2 = null;
                  updated = true;
                }
            }
            public const int TICUSERPALETTE3_FIELD_NUMBER = 3;

            private System.Nullable<TicPalettes> m_ticUserPalette3;
            public bool HasTicUserPalette3 {
                get { return m_ticUserPalette3 != null; }
            }
            public TicPalettes ticUserPalette3 {
                get { return m_ticUserPalette3 ?? TicPalettes.TIC_PALETTE_WHITE_HOT; }
                set {            
                    if (m_ticUserPalette3 != value || m_ticUserPalette3 == null) {
                        lock (TicUserPalettesSyncLock) {
                            m_ticUserPalette3 = value;
                            updated = true;
                        }  
                    }
                }
            }
            public void ClearTicUserPalette3() {
                lock(TicUserPalettesSyncLock) {
                  m_ticUserPalette3 = null;
                  updated = true;
                }
            }
            public const int TICUSERPALETTE4_FIELD_NUMBER = 4;

            private System.Nullable<TicPalettes> m_ticUserPalette4;
            public bool HasTicUserPalette4 {
                get { return m_ticUserPalette4 != null; }
            }
            public TicPalettes ticUserPalette4 {
                get { return m_ticUserPalette4 ?? TicPalettes.TIC_PALETTE_WHITE_HOT; }
                set {            
                    if (m_ticUserPalette4 != value || m_ticUserPalette4 == null) {
                        lock (TicUserPalettesSyncLock) {
                            m_ticUserPalette4 = value;
                            updated = true;
                        }  
                    }
                }
            }
            public void ClearTicUserPalette4() {
                lock(TicUserPalettesSyncLock) {
                  m_ticUserPalette4 = null;
                  updated = true;
                }
            }
            public const int TICUSERPALETTE5_FIELD_NUMBER = 5;

            private System.Nullable<TicPalettes> m_ticUserPalette5;
            public bool HasTicUserPalette5 {
                get { return m_ticUserPalette5 != null; }
            }
            public TicPalettes ticUserPalette5 {
                get { return m_ticUserPalette5 ?? TicPalettes.TIC_PALETTE_WHITE_HOT; }
                set {            
                    if (m_ticUserPalette5 != value || m_ticUserPalette5 == null) {
                        lock (TicUserPalettesSyncLock) {
                            m_ticUserPalette5 = value;
                            updated = true;
                        }  
                    }
                }
            }
            public void ClearTicUserPalette5() {
                lock(TicUserPalettesSyncLock) {
                  m_ticUserPalette5 = null;
                  updated = true;
                }
            }
            /// <summary>
            /// Same write sequence as the other messages: compute the size first, create the coded
            /// stream with that size, then write the fields and flush.
            /// </summary>
            public override void WriteTo(global::System.IO.Stream output) {
              lock (TicUserPalettesSyncLock) {
                int size = SerializedSize();
                global::VarintEncodingBase.CodedOutputStream stream = VarintEncodingBase.CodedOutputStream.newInstance(output, size);
                Write(stream);
                stream.flush();
              }
            }

            /// <summary>
            /// Uses the same length-prefixed, addressed framing as the other messages. The prefix
            /// value counts the address varint and the body, and the prefix's own size only
            /// enlarges the stream buffer.
            /// </summary>
            public override void WriteDelimitedTo(global::System.IO.Stream output, int address) {
              lock (TicUserPalettesSyncLock) {
                int tagSize = global::VarintEncodingBase.CodedOutputStream.computeUInt32SizeNoTag (address);
                int size = SerializedSize() + tagSize;
                int sizeSizeSize = global::VarintEncodingBase.CodedOutputStream.computeInt32SizeNoTag(size);
                global::VarintEncodingBase.CodedOutputStream stream = VarintEncodingBase.CodedOutputStream.newInstance(output, size + sizeSizeSize);
                stream.writeInt32NoTag(size);
                stream.writeUInt32NoTag(address);
                Write(stream);
                stream.flush();
              }
            }

            /// <summary>
            /// Copies the unframed serialization out of a rewound MemoryStream into an array sized
            /// to the stream's length.
            /// </summary>
            public override byte[] GetBytes() {
              lock (TicUserPalettesSyncLock) {
                using (global::System.IO.MemoryStream stream = new global::System.IO.MemoryStream()) {
                  WriteTo(stream);
                  stream.Seek(0, System.IO.SeekOrigin.Begin);
                  var bytes = new byte[stream.Length];
                  stream.Read(bytes, 0, (int)stream.Length);
                  return bytes;
                }
              }
            }

            /// <summary>
            /// Returns the framed form, so the array begins with the length varint followed by the
            /// address varint.
            /// </summary>
            public override byte[] GetBytesDelimited(int address) {
              lock (TicUserPalettesSyncLock) {
                  using (global::System.IO.MemoryStream stream = new global::System.IO.MemoryStream()) {
                    WriteDelimitedTo(stream, address);
                    stream.Seek(0, System.IO.SeekOrigin.Begin);
                    var bytes = new byte[stream.Length];
                    stream.Read(bytes, 0, (int)stream.Length);
                    return bytes;
                }
              }
            }
        }
    }
}
