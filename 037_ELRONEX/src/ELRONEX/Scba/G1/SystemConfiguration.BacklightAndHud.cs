/*
 * Defines the wire messages for backlight tilt behaviour, HUD display mode, HUD mic level and
 * HudHallControl, plus the parsing side of PassAlarmMode, all nested in SystemConfiguration. Each
 * message keeps its fields in nullable backing values, and the getters fall back to defaults when
 * a field is unset. Setters raise an `updated` flag so that the memoized serialized size gets
 * recomputed. Output runs GetBytes or GetBytesDelimited, then WriteTo or WriteDelimitedTo, then
 * SerializedSize and Write, all under one static lock per class. Input runs from a byte array,
 * slice or stream into a CodedInputStream, and a tag loop fills a fresh instance; unknown tags go
 * to the base class.
 */
using System.IO;
using VarintEncodingBase;
namespace ELRONEX.Scba.G1 {
  public partial class SystemConfiguration : Message {
    public partial class PassAlarmMode : Message {
      /// <summary>
      /// Static, so one lock object is shared by every PassAlarmMode instance rather than one per
      /// message.
      /// </summary>
      private static readonly object PassAlarmModeSyncLock = new object();
      /// <summary>
      /// Adapts the private tag parser to the generic MessageBuilder&lt;PassAlarmMode&gt; so
      /// generic code can build this type from a CodedInputStream.
      /// </summary>
      public sealed class PassAlarmModeBuilder : MessageBuilder<PassAlarmMode> {
        protected override PassAlarmMode Parse(CodedInputStream input) { 
          return ParsePassAlarmMode(input);
        }
      }
      public static PassAlarmMode ParsePassAlarmMode(byte[] bytes) {
        CodedInputStream cis = CodedInputStream.newInstance(bytes);
        return ParsePassAlarmMode(cis);
      }
      /// <summary>
      /// Reads only the `length` bytes starting at `offset`, so one buffer holding several messages
      /// can be parsed piece by piece.
      /// </summary>
      public static PassAlarmMode ParsePassAlarmMode(byte[] bytes, int offset, int length) {
        CodedInputStream cis = CodedInputStream.newInstance(bytes, offset, length);
        return ParsePassAlarmMode(cis);
      }
      /// <summary>
      /// Parsing continues until readTag reports 0, so the stream should end where the message
      /// ends.
      /// </summary>
      public static PassAlarmMode ParsePassAlarmMode(Stream stream) {
        CodedInputStream cis = CodedInputStream.newInstance(stream);
        return ParsePassAlarmMode(cis);
      }
      private static PassAlarmMode ParsePassAlarmMode(CodedInputStream input) { 
        PassAlarmMode val_message = new PassAlarmMode();
        // A tag is the field number shifted left three bits, ORed with the wire type; readTag
        // returning 0 marks end of input and stops the loop.
        for(int tag = input.readTag(); tag != 0; tag = input.readTag()) {
          switch((int)tag) {
            // Tag 8 is field 1 with wire type 0 (1<<3|0), a varint; tag 16 further down is field 2
            // as a varint (2<<3|0).
            case 8: {
              // The integer from readEnum is cast with no range check, so a number the enum does
              // not define is kept as a raw enum value.
              val_message.operationalState = (SystemConfiguration.OperationalState)input.readEnum();
              break;
            }
            case 16: {
              val_message.duration = (uint)input.readUInt32();
              break;
            }
            // Any other tag lands here, including field 1 sent with a different wire type, such as
            // tag 10 (1<<3|2).
            default: {
              val_message.ParseUnknownField((int)tag, input);
              break;
            }
          }
        }
        return val_message; 
      }
      /// <summary>
      /// -1 means no size has been computed yet.
      /// </summary>
      int memoizedSerializedSize = -1;
      public PassAlarmMode() {}
    }
    /// <summary>
    /// Message with two optional varint fields, behavior as field 1 and duration as field 2, both
    /// carried under the same tags that the parser switches on.
    /// </summary>
    public class BacklightTiltBehavior : Message {
      public const int BEHAVIOR_FIELD_NUMBER = 1;
      public const int DURATION_FIELD_NUMBER = 2;
      /// <summary>
      /// Set by the setters and cleared by SerializedSize; together with memoizedSerializedSize it
      /// decides whether the cached size can be reused.
      /// </summary>
      private bool updated;
      /// <summary>
      /// Null means the field was never assigned; HasBehavior exposes exactly that.
      /// </summary>
      private BacklightTiltBehaviorType? m_behavior;
      public bool HasBehavior {
        get { return m_behavior != null; }
      }
      public BacklightTiltBehaviorType behavior {
        get { return m_behavior ?? BacklightTiltBehaviorType.BACKLIGHT_TILT_NEVER; }
        // The equality test runs before the lock, so assigning the current value leaves `updated`
        // untouched. Assigning BACKLIGHT_TILT_NEVER to an unset field still stores it, because
        // null does not equal NEVER, and HasBehavior becomes true.
        set { if (m_behavior == value) return; lock (BacklightTiltBehaviorSyncLock) { m_behavior = value; updated=true; } }
      }
      private uint? m_duration;
      public bool HasDuration {
        get { return m_duration != null; }
      }
      public uint duration {
        get { return m_duration ?? 0; }
        set { if (m_duration == value) return; lock (BacklightTiltBehaviorSyncLock) { m_duration = value; updated=true; } }
      }
      /// <summary>
      /// One lock for all instances, so serializing one BacklightTiltBehavior blocks setters and
      /// writers on every other instance of this class.
      /// </summary>
      private static readonly object BacklightTiltBehaviorSyncLock = new object();
      public sealed class BacklightTiltBehaviorBuilder : MessageBuilder<BacklightTiltBehavior> {
        protected override BacklightTiltBehavior Parse(CodedInputStream input) { 
          return ParseBacklightTiltBehavior(input);
        }
      }
      /// <summary>
      /// The size is computed before the output stream is created. SerializedSize and Write lock
      /// the same object again, which works because C# locks are re-entrant on the same thread.
      /// </summary>
      public override void WriteTo (Stream output) {
        lock (BacklightTiltBehaviorSyncLock) {
        int size = SerializedSize();
        CodedOutputStream cos = CodedOutputStream.newInstance(output, size);
        Write(cos);
        cos.flush();
        }
      }
      /// <summary>
      /// Frame layout is a varint length, then the address as a varint, then the body. Example:
      /// body of 4 bytes and address 300 (a 2-byte varint) give size 6 and full_size 7.
      /// </summary>
      public override void WriteDelimitedTo(Stream output, int address) {
        lock (BacklightTiltBehaviorSyncLock) {
          // `size` counts the address prefix plus the body, but not the length prefix that is
          // written in front of them.
          int size = this.SerializedSize() + CodedOutputStream.computeUInt32SizeNoTag(address);
          // Adds the varint width of `size` itself, so the stream is created with the complete
          // frame length.
          int full_size = size + CodedOutputStream.computeInt32SizeNoTag(size);
          CodedOutputStream cos = CodedOutputStream.newInstance(output, full_size);
          cos.writeInt32NoTag(size);
          cos.writeUInt32NoTag(address);
          Write(cos);
          cos.flush();
        }
      }
      public override byte[] GetBytes () {
        lock (BacklightTiltBehaviorSyncLock) {
          byte[] result;
          using (MemoryStream memory_stream = new MemoryStream()) {
            WriteTo(memory_stream);
            // WriteTo leaves the position at the end of the stream; without seeking back to the
            // start, Read would copy nothing into `result`.
            memory_stream.Seek(0, SeekOrigin.Begin);
            result = new byte[memory_stream.Length];
            memory_stream.Read(result, 0, (int) memory_stream.Length);
          }
          return result;
        }
      }
      /// <summary>
      /// Same copy-out as GetBytes, but the bytes carry the length and address prefix from
      /// WriteDelimitedTo.
      /// </summary>
      public override byte[] GetBytesDelimited(int address) {
        lock (BacklightTiltBehaviorSyncLock) {
          byte[] result;
          using(MemoryStream memory_stream = new MemoryStream()) {
            WriteDelimitedTo(memory_stream, address);
            memory_stream.Seek(0, SeekOrigin.Begin);
            result = new byte[memory_stream.Length];
            memory_stream.Read(result, 0, (int) memory_stream.Length);
          }
          return result;
        }
      }
      /// <summary>
      /// Both fields are written every time, using the getter defaults when unset. A copy parsed
      /// from this output therefore reports HasBehavior and HasDuration as true. Unknown fields
      /// follow the known ones.
      /// </summary>
      protected override void Write (CodedOutputStream output) {
        lock (BacklightTiltBehaviorSyncLock) {
          output.writeEnum(1, (int)behavior);
          output.writeUInt32(2, (int)duration);
          base.WriteUnknownFields(output);
        }
      }
      /// <summary>
      /// Cached size of the known fields only; unknown fields are added on each call.
      /// </summary>
      int memoizedSerializedSize = -1;
      /// <summary>
      /// The fast path reads the cache without taking the lock; only a recompute locks.
      /// </summary>
      protected override int SerializedSize () {
        int unknown_fields_serialized_size = UnknownFieldsSerializedSize;
        int cachedSize = memoizedSerializedSize;
        if (cachedSize != -1 && !updated)
          return cachedSize + unknown_fields_serialized_size;
        lock (BacklightTiltBehaviorSyncLock) {
          cachedSize = 0;
          // Each entry is a 1-byte tag plus the varint value. Example: behavior 1 costs 2 bytes
          // and duration 300 costs 1+2 = 3 bytes, so the cached size is 5.
          cachedSize += CodedOutputStream.computeEnumSize(1, (int)behavior);
          cachedSize += CodedOutputStream.computeUInt32Size(2, (int)duration);
          memoizedSerializedSize = cachedSize;
          // Cleared only after the new size is stored, so a later call reuses it until a setter
          // changes a value.
          updated = false;
          return cachedSize + unknown_fields_serialized_size;
        }
      }
      public static BacklightTiltBehavior ParseBacklightTiltBehavior(byte[] bytes) {
        CodedInputStream cis = CodedInputStream.newInstance(bytes);
        return ParseBacklightTiltBehavior(cis);
      }
      public static BacklightTiltBehavior ParseBacklightTiltBehavior(byte[] bytes, int offset, int length) {
        CodedInputStream cis = CodedInputStream.newInstance(bytes, offset, length);
        return ParseBacklightTiltBehavior(cis);
      }
      public static BacklightTiltBehavior ParseBacklightTiltBehavior(Stream stream) {
        CodedInputStream cis = CodedInputStream.newInstance(stream);
        return ParseBacklightTiltBehavior(cis);
      }
      /// <summary>
      /// Starts from a new instance whose backing fields are null, so fields missing from the input
      /// keep Has* false. If a tag repeats, its last occurrence wins.
      /// </summary>
      private static BacklightTiltBehavior ParseBacklightTiltBehavior(CodedInputStream input) { 
        BacklightTiltBehavior val_message = new BacklightTiltBehavior();
        for(int tag = input.readTag(); tag != 0; tag = input.readTag()) {
          switch((int)tag) {
            case 8: {
              // Assigning through the setter marks the instance `updated`, so its first
              // SerializedSize call computes the size rather than trusting the -1 start value.
              val_message.behavior = (SystemConfiguration.BacklightTiltBehaviorType)input.readEnum();
              break;
            }
            case 16: {
              val_message.duration = (uint)input.readUInt32();
              break;
            }
            default: {
              val_message.ParseUnknownField((int)tag, input);
              break;
            }
          }
        }
        return val_message; 
      }
      public BacklightTiltBehavior() {}
    }
    /// <summary>
    /// Message with a single optional enum field, `mode`, sent as field 1.
    /// </summary>
    public class HudDisplayMode : Message {
      public const int MODE_FIELD_NUMBER = 1;
      private bool updated;
      private HudDisplayModeType? m_mode;
      public bool HasMode {
        get { return m_mode != null; }
      }
      public HudDisplayModeType mode {
        // An unset mode reads as HUD_MODE_AUTO_REFRESH, and Write sends that value as well.
        get { return m_mode ?? HudDisplayModeType.HUD_MODE_AUTO_REFRESH; }
        set { if (m_mode == value) return; lock (HudDisplayModeSyncLock) { m_mode = value; updated=true; } }
      }
      /// <summary>
      /// Static lock, so it is shared by all HudDisplayMode instances.
      /// </summary>
      private static readonly object HudDisplayModeSyncLock = new object();
      public sealed class HudDisplayModeBuilder : MessageBuilder<HudDisplayMode> {
        protected override HudDisplayMode Parse(CodedInputStream input) { 
          return ParseHudDisplayMode(input);
        }
      }
      public override void WriteTo (Stream output) {
        lock (HudDisplayModeSyncLock) {
        int size = SerializedSize();
        CodedOutputStream cos = CodedOutputStream.newInstance(output, size);
        Write(cos);
        cos.flush();
        }
      }
      /// <summary>
      /// Example: mode 2 with address 1 gives a 2-byte body (08 02), size 3 and full_size 4, so the
      /// frame is 03 01 08 02.
      /// </summary>
      public override void WriteDelimitedTo(Stream output, int address) {
        lock (HudDisplayModeSyncLock) {
          int size = this.SerializedSize() + CodedOutputStream.computeUInt32SizeNoTag(address);
          int full_size = size + CodedOutputStream.computeInt32SizeNoTag(size);
          CodedOutputStream cos = CodedOutputStream.newInstance(output, full_size);
          cos.writeInt32NoTag(size);
          cos.writeUInt32NoTag(address);
          Write(cos);
          cos.flush();
        }
      }
      public override byte[] GetBytes () {
        lock (HudDisplayModeSyncLock) {
          byte[] result;
          using (MemoryStream memory_stream = new MemoryStream()) {
            WriteTo(memory_stream);
            memory_stream.Seek(0, SeekOrigin.Begin);
            result = new byte[memory_stream.Length];
            memory_stream.Read(result, 0, (int) memory_stream.Length);
          }
          return result;
        }
      }
      public override byte[] GetBytesDelimited(int address) {
        lock (HudDisplayModeSyncLock) {
          byte[] result;
          using(MemoryStream memory_stream = new MemoryStream()) {
            WriteDelimitedTo(memory_stream, address);
            memory_stream.Seek(0, SeekOrigin.Begin);
            result = new byte[memory_stream.Length];
            memory_stream.Read(result, 0, (int) memory_stream.Length);
          }
          return result;
        }
      }
      /// <summary>
      /// Emits field 1 even when the mode was never set, followed by any unknown fields.
      /// </summary>
      protected override void Write (CodedOutputStream output) {
        lock (HudDisplayModeSyncLock) {
          output.writeEnum(1, (int)mode);
          base.WriteUnknownFields(output);
        }
      }
      int memoizedSerializedSize = -1;
      protected override int SerializedSize () {
        int unknown_fields_serialized_size = UnknownFieldsSerializedSize;
        int cachedSize = memoizedSerializedSize;
        if (cachedSize != -1 && !updated)
          return cachedSize + unknown_fields_serialized_size;
        lock (HudDisplayModeSyncLock) {
          cachedSize = 0;
          // One tag byte plus the varint of the enum number, so any mode below 128 costs 2 bytes.
          cachedSize += CodedOutputStream.computeEnumSize(1, (int)mode);
          memoizedSerializedSize = cachedSize;
          updated = false;
          return cachedSize + unknown_fields_serialized_size;
        }
      }
      public static HudDisplayMode ParseHudDisplayMode(byte[] bytes) {
        CodedInputStream cis = CodedInputStream.newInstance(bytes);
        return ParseHudDisplayMode(cis);
      }
      public static HudDisplayMode ParseHudDisplayMode(byte[] bytes, int offset, int length) {
        CodedInputStream cis = CodedInputStream.newInstance(bytes, offset, length);
        return ParseHudDisplayMode(cis);
      }
      public static HudDisplayMode ParseHudDisplayMode(Stream stream) {
        CodedInputStream cis = CodedInputStream.newInstance(stream);
        return ParseHudDisplayMode(cis);
      }
      /// <summary>
      /// Only tag 8 is read into `mode`; every other tag goes to ParseUnknownField.
      /// </summary>
      private static HudDisplayMode ParseHudDisplayMode(CodedInputStream input) { 
        HudDisplayMode val_message = new HudDisplayMode();
        for(int tag = input.readTag(); tag != 0; tag = input.readTag()) {
          switch((int)tag) {
            case 8: {
              val_message.mode = (SystemConfiguration.HudDisplayModeType)input.readEnum();
              break;
            }
            default: {
              val_message.ParseUnknownField((int)tag, input);
              break;
            }
          }
        }
        return val_message; 
      }
      public HudDisplayMode() {}
    }
    /// <summary>
    /// Message with one optional unsigned varint field, `level`, sent as field 1; an unset level
    /// reads and writes as 0.
    /// </summary>
    public class HudMicLevel : Message {
      public const int LEVEL_FIELD_NUMBER = 1;
      private bool updated;
      private uint? m_level;
      public bool HasLevel {
        get { return m_level != null; }
      }
      public uint level {
        get { return m_level ?? 0; }
        // Assigning 0 to an unset level still stores it, because null differs from 0, and HasLevel
        // turns true.
        set { if (m_level == value) return; lock (HudMicLevelSyncLock) { m_level = value; updated=true; } }
      }
      private static readonly object HudMicLevelSyncLock = new object();
      public sealed class HudMicLevelBuilder : MessageBuilder<HudMicLevel> {
        protected override HudMicLevel Parse(CodedInputStream input) { 
          return ParseHudMicLevel(input);
        }
      }
      public override void WriteTo (Stream output) {
        lock (HudMicLevelSyncLock) {
        int size = SerializedSize();
        CodedOutputStream cos = CodedOutputStream.newInstance(output, size);
        Write(cos);
        cos.flush();
        }
      }
      public override void WriteDelimitedTo(Stream output, int address) {
        lock (HudMicLevelSyncLock) {
          int size = this.SerializedSize() + CodedOutputStream.computeUInt32SizeNoTag(address);
          int full_size = size + CodedOutputStream.computeInt32SizeNoTag(size);
          CodedOutputStream cos = CodedOutputStream.newInstance(output, full_size);
          cos.writeInt32NoTag(size);
          cos.writeUInt32NoTag(address);
          Write(cos);
          cos.flush();
        }
      }
      public override byte[] GetBytes () {
        lock (HudMicLevelSyncLock) {
          byte[] result;
          using (MemoryStream memory_stream = new MemoryStream()) {
            WriteTo(memory_stream);
            memory_stream.Seek(0, SeekOrigin.Begin);
            result = new byte[memory_stream.Length];
            memory_stream.Read(result, 0, (int) memory_stream.Length);
          }
          return result;
        }
      }
      public override byte[] GetBytesDelimited(int address) {
        lock (HudMicLevelSyncLock) {
          byte[] result;
          using(MemoryStream memory_stream = new MemoryStream()) {
            WriteDelimitedTo(memory_stream, address);
            memory_stream.Seek(0, SeekOrigin.Begin);
            result = new byte[memory_stream.Length];
            memory_stream.Read(result, 0, (int) memory_stream.Length);
          }
          return result;
        }
      }
      protected override void Write (CodedOutputStream output) {
        lock (HudMicLevelSyncLock) {
          // Written even when the level is 0 or unset, so the body is never empty.
          output.writeUInt32(1, (int)level);
          base.WriteUnknownFields(output);
        }
      }
      int memoizedSerializedSize = -1;
      protected override int SerializedSize () {
        int unknown_fields_serialized_size = UnknownFieldsSerializedSize;
        int cachedSize = memoizedSerializedSize;
        if (cachedSize != -1 && !updated)
          return cachedSize + unknown_fields_serialized_size;
        lock (HudMicLevelSyncLock) {
          cachedSize = 0;
          // Example: level 200 needs a 2-byte varint, so this field costs 1 + 2 = 3 bytes.
          cachedSize += CodedOutputStream.computeUInt32Size(1, (int)level);
          memoizedSerializedSize = cachedSize;
          updated = false;
          return cachedSize + unknown_fields_serialized_size;
        }
      }
      public static HudMicLevel ParseHudMicLevel(byte[] bytes) {
        CodedInputStream cis = CodedInputStream.newInstance(bytes);
        return ParseHudMicLevel(cis);
      }
      public static HudMicLevel ParseHudMicLevel(byte[] bytes, int offset, int length) {
        CodedInputStream cis = CodedInputStream.newInstance(bytes, offset, length);
        return ParseHudMicLevel(cis);
      }
      public static HudMicLevel ParseHudMicLevel(Stream stream) {
        CodedInputStream cis = CodedInputStream.newInstance(stream);
        return ParseHudMicLevel(cis);
      }
      /// <summary>
      /// Fields read through the setter also raise `updated`, forcing the first size computation.
      /// </summary>
      private static HudMicLevel ParseHudMicLevel(CodedInputStream input) { 
        HudMicLevel val_message = new HudMicLevel();
        for(int tag = input.readTag(); tag != 0; tag = input.readTag()) {
          switch((int)tag) {
            case 8: {
              val_message.level = (uint)input.readUInt32();
              break;
            }
            default: {
              val_message.ParseUnknownField((int)tag, input);
              break;
            }
          }
        }
        return val_message; 
      }
      public HudMicLevel() {}
    }
    public partial class HudHallControl : Message {
      /// <summary>
      /// Field numbers matching tags 8 and 16 in ParseHudHallControl.
      /// </summary>
      public const int RAISING_FIELD_NUMBER = 1;
      public const int DELAYOFF_FIELD_NUMBER = 2;
      private bool updated;
      private uint? m_raising;
      public bool HasRaising {
        get { return m_raising != null; }
      }
      public uint raising {
        get { return m_raising ?? 0; }
        // Skips the lock and leaves the size cache valid when the value is unchanged.
        set { if (m_raising == value) return; lock (HudHallControlSyncLock) { m_raising = value; updated=true; } }
      }
      private uint? m_delayOff;
      public bool HasDelayOff {
        get { return m_delayOff != null; }
      }
      public uint delayOff {
        get { return m_delayOff ?? 0; }
        // Same rule as `raising`: a changed value sets `updated`, so the next SerializedSize
        // recomputes.
        set { if (m_delayOff == value) return; lock (HudHallControlSyncLock) { m_delayOff = value; updated=true; } }
      }
      /// <summary>
      /// Guards both fields and the size cache for every HudHallControl instance at once.
      /// </summary>
      private static readonly object HudHallControlSyncLock = new object();
      public override void WriteTo (Stream output) {
        lock (HudHallControlSyncLock) {
        int size = SerializedSize();
        CodedOutputStream cos = CodedOutputStream.newInstance(output, size);
        Write(cos);
        cos.flush();
        }
      }
      /// <summary>
      /// Frame layout is a varint length, the varint address, then fields 1 and 2; the length
      /// counts the address bytes but not itself.
      /// </summary>
      public override void WriteDelimitedTo(Stream output, int address) {
        lock (HudHallControlSyncLock) {
          int size = this.SerializedSize() + CodedOutputStream.computeUInt32SizeNoTag(address);
          int full_size = size + CodedOutputStream.computeInt32SizeNoTag(size);
          CodedOutputStream cos = CodedOutputStream.newInstance(output, full_size);
          cos.writeInt32NoTag(size);
          cos.writeUInt32NoTag(address);
          Write(cos);
          cos.flush();
        }
      }
      public override byte[] GetBytes () {
        lock (HudHallControlSyncLock) {
          byte[] result;
          using (MemoryStream memory_stream = new MemoryStream()) {
            WriteTo(memory_stream);
            memory_stream.Seek(0, SeekOrigin.Begin);
            result = new byte[memory_stream.Length];
            memory_stream.Read(result, 0, (int) memory_stream.Length);
          }
          return result;
        }
      }
      public override byte[] GetBytesDelimited(int address) {
        lock (HudHallControlSyncLock) {
          byte[] result;
          using(MemoryStream memory_stream = new MemoryStream()) {
            WriteDelimitedTo(memory_stream, address);
            memory_stream.Seek(0, SeekOrigin.Begin);
            result = new byte[memory_stream.Length];
            memory_stream.Read(result, 0, (int) memory_stream.Length);
          }
          return result;
        }
      }
      /// <summary>
      /// Both fields are emitted in field-number order, with 0 for unset ones, before the unknown
      /// fields.
      /// </summary>
      protected override void Write (CodedOutputStream output) {
        lock (HudHallControlSyncLock) {
          output.writeUInt32(1, (int)raising);
          output.writeUInt32(2, (int)delayOff);
          base.WriteUnknownFields(output);
        }
      }
      int memoizedSerializedSize = -1;
      protected override int SerializedSize () {
        int unknown_fields_serialized_size = UnknownFieldsSerializedSize;
        int cachedSize = memoizedSerializedSize;
        if (cachedSize != -1 && !updated)
          return cachedSize + unknown_fields_serialized_size;
        lock (HudHallControlSyncLock) {
          cachedSize = 0;
          // Example: raising 1 costs 2 bytes and delayOff 5000 (a 2-byte varint, below 16384)
          // costs 3 bytes, so the cached size is 5.
          cachedSize += CodedOutputStream.computeUInt32Size(1, (int)raising);
          cachedSize += CodedOutputStream.computeUInt32Size(2, (int)delayOff);
          memoizedSerializedSize = cachedSize;
          updated = false;
          return cachedSize + unknown_fields_serialized_size;
        }
      }
      public static HudHallControl ParseHudHallControl(byte[] bytes) {
        CodedInputStream cis = CodedInputStream.newInstance(bytes);
        return ParseHudHallControl(cis);
      }
      public static HudHallControl ParseHudHallControl(byte[] bytes, int offset, int length) {
        CodedInputStream cis = CodedInputStream.newInstance(bytes, offset, length);
        return ParseHudHallControl(cis);
      }
      public static HudHallControl ParseHudHallControl(Stream stream) {
        CodedInputStream cis = CodedInputStream.newInstance(stream);
        return ParseHudHallControl(cis);
      }
      /// <summary>
      /// Tags 8 and 16 map to `raising` and `delayOff`; anything else, including those fields sent
      /// with a non-varint wire type, is passed to ParseUnknownField.
      /// </summary>
      private static HudHallControl ParseHudHallControl(CodedInputStream input) { 
        HudHallControl val_message = new HudHallControl();
        for(int tag = input.readTag(); tag != 0; tag = input.readTag()) {
          switch((int)tag) {
            case 8: {
              val_message.raising = (uint)input.readUInt32();
              break;
            }
            case 16: {
              val_message.delayOff = (uint)input.readUInt32();
              break;
            }
            default: {
              val_message.ParseUnknownField((int)tag, input);
              break;
            }
          }
        }
        return val_message; 
      }
      /// <summary>
      /// Leaves both backing fields null, so HasRaising and HasDelayOff start false.
      /// </summary>
      public HudHallControl() {}
    }
  }
}
