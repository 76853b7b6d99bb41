/*
 * Encodes a task entry, an identifier string and a task-type enum, as a tagged binary message in
 * which both fields are optional. It works the same way as Personnel: setters mark the cached size
 * stale, SerializedSize recounts it, the write methods size their output from it before calling
 * Write, and ParsePrimaryTask reads tags until a zero tag, keeping unrecognised ones as unknown
 * fields.
 */
using System.IO;
using VarintEncodingBase;
namespace ELRONEX.PersonnelTag {
  public class PrimaryTask : Message {
    public PrimaryTask() { }
    /// <summary>
    /// Static, so it is shared by all PrimaryTask instances and is separate from the Personnel
    /// lock.
    /// </summary>
    private static readonly object PrimaryTaskSyncLock = new object();

    public sealed class PrimaryTaskBuilder : MessageBuilder<PrimaryTask> {
      protected override PrimaryTask Parse(CodedInputStream input) { return PrimaryTask.ParsePrimaryTask(input); }
    }
    public enum PrimaryTaskTypes : int {
      TASK_NONE = 0,
      OPERATIONS_SECTION_CHIEF = 1,
      STAGING = 2,
      SUPPRESSION_1 = 3,
      SUPPRESSION_2 = 4,
      BACKUP_1 = 5,
      BACKUP_2 = 6,
      SEARCH_1 = 7,
      SEARCH_2 = 8,
      VENTILATION = 9,
      RAPID_INTERVENTION_CREW = 10,
      MEDICAL = 11,
      EXTRICATION = 12,
      EXPOSURE_A = 13,
      EXPOSURE_B = 14,
      EXPOSURE_C = 15,
      EXPOSURE_D = 16,
      MUTUAL_AID = 17,
      SALVAGE_AND_OVERHAUL = 18,
      REHAB = 19,
      TASK_UNDETERMINED = 20,
    }

    public const int IDENTIFIER_FIELD_NUMBER = 1;
    private string m_identifier;
    /// <summary>
    /// An empty identifier counts as absent, so Write leaves field 1 out; the getter turns null
    /// into string.Empty.
    /// </summary>
    public bool HasIdentifier { get { return !string.IsNullOrEmpty(m_identifier); } }
    public string identifier {
      get { return string.IsNullOrEmpty(m_identifier)? string.Empty : m_identifier; }
      set { if (m_identifier != value) lock (PrimaryTaskSyncLock) { m_identifier = value; updated = true; } }
    }

    public const int IDENTIFIERTYPE_FIELD_NUMBER = 2;
    /// <summary>
    /// Nullable so that an explicitly set TASK_NONE still counts as present and is written as 0,
    /// while an unset or cleared value is left out.
    /// </summary>
    private PrimaryTaskTypes? m_identifierType;
    public bool HasIdentifierType { get { return m_identifierType != null; } }
    public PrimaryTaskTypes identifierType {
      get { return m_identifierType ?? PrimaryTaskTypes.TASK_NONE; }
      set { if (m_identifierType != value) lock (PrimaryTaskSyncLock) { m_identifierType = value; updated = true; } }
    }
    /// <summary>
    /// Returns the field to the unset state, so field 2 is omitted and the getter falls back to
    /// TASK_NONE.
    /// </summary>
    public void ClearIdentifierType() { lock (PrimaryTaskSyncLock) { m_identifierType = null; updated = true; } }

    public override void WriteTo(Stream output) { lock (PrimaryTaskSyncLock) {
      int size = SerializedSize();
      CodedOutputStream cos = CodedOutputStream.newInstance(output, size);
      Write(cos);
      cos.flush();
    } }

    /// <summary>
    /// Same framing as Personnel: a varint length covering address plus body, then the varint
    /// address, then the body.
    /// </summary>
    public override void WriteDelimitedTo(Stream output, int address) { lock (PrimaryTaskSyncLock) {
      int size = this.SerializedSize() + CodedOutputStream.computeUInt32SizeNoTag(address);
      int bufferSize = size + CodedOutputStream.computeInt32SizeNoTag(size);
      CodedOutputStream cos = CodedOutputStream.newInstance(output, bufferSize);
      cos.writeInt32NoTag(size);
      cos.writeUInt32NoTag(address);
      Write(cos);
      cos.flush();
    } }

    public override byte[] GetBytes() { lock (PrimaryTaskSyncLock) {
      byte[] data;
      using (MemoryStream stream = new MemoryStream()) {
        this.WriteTo(stream);
        stream.Seek(0, SeekOrigin.Begin);
        data = new byte[stream.Length];
        stream.Read(data, 0, (int)stream.Length);
      }
      return data;
    } }

    public override byte[] GetBytesDelimited(int address) { lock (PrimaryTaskSyncLock) {
      byte[] data;
      using (MemoryStream stream = new MemoryStream()) {
        this.WriteDelimitedTo(stream, address);
        stream.Seek(0, SeekOrigin.Begin);
        data = new byte[stream.Length];
        stream.Read(data, 0, (int)stream.Length);
      }
      return data;
    } }

    /// <summary>
    /// Every field here is conditional, so a new instance writes nothing but its unknown fields.
    /// Example: identifierType set to STAGING alone writes tag 16 and then the varint 2.
    /// </summary>
    protected override void Write(CodedOutputStream output) { lock (PrimaryTaskSyncLock) {
      if (HasIdentifier) {
        output.writeString(1, identifier);
      }
      if (HasIdentifierType) {
        output.writeEnum(2, (int)identifierType);
      }
      WriteUnknownFields(output);
    } }

    /// <summary>
    /// Must count the same fields Write emits; the STAGING-only example gives 2 bytes, one for the
    /// tag and one for the value, plus unknown-field bytes added on every call.
    /// </summary>
    protected override int SerializedSize() { int serialized = UnknownFieldsSerializedSize; unchecked {
      int memoized = memoizedSerializedSize;
      if (memoized != -1 && !updated) return memoized + serialized;
      lock (PrimaryTaskSyncLock) {
        memoized = 0;
        if (HasIdentifier) {
          memoized += CodedOutputStream.computeStringSize(1, identifier);
        }
        if (HasIdentifierType) {
          memoized += CodedOutputStream.computeEnumSize(2, (int)identifierType);
        }
        memoizedSerializedSize = memoized;
        updated = false;
      }
      return memoized + serialized;
    } }

    public static PrimaryTask ParsePrimaryTask(byte[] bytes) { return ParsePrimaryTask(CodedInputStream.newInstance(bytes)); }
    public static PrimaryTask ParsePrimaryTask(byte[] bytes, int offset, int length) { return ParsePrimaryTask(CodedInputStream.newInstance(bytes, offset, length)); }
    public static PrimaryTask ParsePrimaryTask(Stream stream) { return ParsePrimaryTask(CodedInputStream.newInstance(stream)); }
    private static PrimaryTask ParsePrimaryTask(CodedInputStream input) {
      PrimaryTask v = new PrimaryTask();
      while (true) {
        int tag = input.readTag();
        switch (tag) {
          // A zero tag from readTag marks the end of input.
          case 0:
            return v;
          default:
            v.ParseUnknownField(tag, input);
            continue;
          case 10:
            v.identifier = input.readString();
            continue;
          // Evaluates to 16, field 2 with varint wire type 0; the integer is cast to the enum
          // without a range check.
          case IDENTIFIERTYPE_FIELD_NUMBER * 8 + 0:
            v.identifierType = (PrimaryTaskTypes)input.readEnum();
            continue;
        }
      }
    }

    /// <summary>
    /// -1 means never computed; updated is set by changing setters and by ClearIdentifierType, and
    /// cleared when SerializedSize recounts.
    /// </summary>
    private int memoizedSerializedSize = -1;
    private bool updated = false;
  }
}
