/*
 * Holds two optional string fields and converts them to and from a tag-and-varint binary form:
 * identifier as field 1 and stationIdentifier as field 2. Setters mark the object updated so that
 * SerializedSize recomputes its cached body size. WriteTo and WriteDelimitedTo call SerializedSize
 * first to size the output stream, then Write emits the present fields and the unknown fields.
 * GetBytes and GetBytesDelimited run those writers into a memory stream. The three ParseDepartment
 * overloads feed one tag loop, which DepartmentBuilder also uses.
 */
using VarintEncodingBase;

namespace ELRONEX {
	namespace PersonnelTag {
		public class Department: Message {
			/// <summary>
			/// Cached body size, not counting unknown fields; -1 means it has never been computed.
			/// It is reused only while updated is false.
			/// </summary>
			private int memoizedSerializedSize = -1;
			public const int IDENTIFIER_FIELD_NUMBER = 1;
			public const int STATIONIDENTIFIER_FIELD_NUMBER = 2;

			private bool updated = false;
			private string m_identifier = null;
			public bool HasIdentifier {
				// An empty string counts as absent, so setting identifier to "" writes nothing for
				// field 1 and reads back as "".
				get { return !string.IsNullOrEmpty(m_identifier); }
			}
			public string identifier {
				get { return !string.IsNullOrEmpty(m_identifier) ? m_identifier : ""; }
				set
				{
					// Only a real change sets updated, so assigning the same value again keeps the
					// cached size.
					if(m_identifier != value) {
						lock(DepartmentSyncLock){
							m_identifier = value;
							this.updated = true;
						}
					}
				}
			}

			private string m_stationIdentifier = null;
			public bool HasStationIdentifier {
				get { return !string.IsNullOrEmpty(m_stationIdentifier); }
			}
			public string stationIdentifier {
				get { return !string.IsNullOrEmpty(m_stationIdentifier) ? m_stationIdentifier : ""; }
				set
				{
					if(m_stationIdentifier != value) {
						lock(DepartmentSyncLock){
							m_stationIdentifier = value;
							this.updated = true;
						}
					}
				}
			}
			/// <summary>
			/// Static, so one lock is shared by every Department instance. C# locks are reentrant,
			/// which lets WriteTo call SerializedSize and Write while it already holds this lock.
			/// </summary>
			private static readonly object DepartmentSyncLock = new object();
			public override void WriteTo(global::System.IO.Stream output) {
				lock(DepartmentSyncLock) {
					
					int size = SerializedSize();
					
					CodedOutputStream os = CodedOutputStream.newInstance(output, size);
					Write(os); // passes lock to Write.
					os.flush();
				}
			}
			public override void WriteDelimitedTo(System.IO.Stream output, int address)
			{
				lock(DepartmentSyncLock) {
					// The length prefix covers the address varint plus the body, but not itself.
					// With a 10-byte body and address 300, which takes two varint bytes, size is
					// 12. The one-byte prefix makes totalSize 13.
					int size = SerializedSize() + CodedOutputStream.computeUInt32SizeNoTag(address);
					int totalSize = size + CodedOutputStream.computeInt32SizeNoTag(size);
					
					CodedOutputStream os = CodedOutputStream.newInstance(output, totalSize);
					// The order is length, then address, then body, and a reader must consume them
					// in that order.
					os.writeInt32NoTag((int)size);
					os.writeUInt32NoTag(address);
					Write(os);
					os.flush();
				}
			}
			public override byte[] GetBytes() {
				lock(DepartmentSyncLock) {
					byte[] ret;
					using (System.IO.MemoryStream ms = new System.IO.MemoryStream()) {
						WriteTo(ms);
						// The stream must be rewound because WriteTo leaves the position at the
						// end.
						ms.Seek(0, System.IO.SeekOrigin.Begin);
						ret = new byte[ms.Length];
						ms.Read(ret, 0, (int)ms.Length);
					}
					return ret;
				}
			}
			
			public override byte[] GetBytesDelimited(int address){
				lock(DepartmentSyncLock) {
					byte[] ret;
					using (System.IO.MemoryStream ms = new System.IO.MemoryStream()) {
						WriteDelimitedTo(ms, address);
						ms.Seek(0, System.IO.SeekOrigin.Begin);
						ret = new byte[ms.Length];
						ms.Read(ret, 0, (int)ms.Length);
					}
					return ret;
				}
			}
			protected override void Write(CodedOutputStream output)
			{
				lock(DepartmentSyncLock) {
					// Fields are written in ascending field number, and the unknown fields come
					// last.
					if (HasIdentifier) {
						output.writeString(1, identifier);
					}
					if (HasStationIdentifier) {
						output.writeString(2, stationIdentifier);
					}
					WriteUnknownFields(output);
				}
			}
			
			protected override int SerializedSize()
			{
				int unknownFieldSize = UnknownFieldsSerializedSize;
				
				int size = memoizedSerializedSize;
				// On this path the method returns without taking the lock when nothing has changed
				// since the last computation. The unknown-field size is read on every call because
				// the cache does not include it.
				if (size != -1 && !updated) {
					return size + unknownFieldSize;
				}
				lock(DepartmentSyncLock) {
					size = 0;
					
					if (HasIdentifier) {
						size += CodedOutputStream.computeStringSize(1, identifier);
					}
					if (HasStationIdentifier) {
						size += CodedOutputStream.computeStringSize(2, stationIdentifier);
					}
					memoizedSerializedSize = size;
					updated = false;
				}
				return size + unknownFieldSize;
			}
			
			public static Department ParseDepartment(byte[] bytes)
			{
				CodedInputStream input = CodedInputStream.newInstance(bytes);
				return ParseDepartment(input);
			}
			
			public static Department ParseDepartment(byte[] bytes, int offset, int length)
			{
				CodedInputStream input = CodedInputStream.newInstance(bytes, offset, length);
				return ParseDepartment(input);
			}
			
			public static Department ParseDepartment(System.IO.Stream stream)
			{
				CodedInputStream input = CodedInputStream.newInstance(stream);
				return ParseDepartment(input);
			}
			
			private static Department ParseDepartment(CodedInputStream input)
			{
				Department ret = new Department();
				int tag;
				while ((tag = input.readTag()) != 0)  {
					switch ((int) tag)
					{
						default:
							{
								// Any tag other than 10 or 18 goes to ParseUnknownField. The loop
								// ends when readTag yields 0.
								ret.ParseUnknownField(tag, input);
								break;
							}
						// Tag 10 is field 1 with wire type 2, since 1<<3 | 2 = 10, which is a
						// length-delimited string. Tag 18 is field 2 with the same wire type.
						case 10:
							{
								// The value is assigned through the setter, so a freshly parsed
								// object starts with updated true and computes its size on the
								// first write.
								ret.identifier = input.readString();
								break;
							}
						case 18:
							{
								ret.stationIdentifier = input.readString();
								break;
							}
					}
				}
				return ret;
			}

			public sealed class DepartmentBuilder : MessageBuilder<Department> {

				protected override Department Parse(CodedInputStream input)
				{
					return ParseDepartment(input);
				}
			}
		}
	}
}
