/*
 * Holds one device record as three fields and converts it to and from the varint wire format that
 * Message provides. Setters change a field under a lock shared by all instances and set updated,
 * which tells SerializedSize to recompute its memoized size instead of reusing it. WriteTo and
 * WriteDelimitedTo size a CodedOutputStream from SerializedSize before Write fills it, so those
 * two methods must encode the same fields in the same way. GetBytes and GetBytesDelimited run the
 * writers into a MemoryStream and copy the result out. Parsing loops over tags, assigns each known
 * field through its setter and keeps any other tag as an unknown field.
 */
using System.Collections.Generic;
using System.IO;
using VarintEncodingBase;

namespace Elronex.Device.G1.Bt.Messages {
	/// <summary>
	/// One found device: name (field 1), address text (field 2) and the address as a 64-bit number
	/// (field 3).
	/// </summary>
	public class G1BluetoothDevice : VarintEncodingBase.Message
	{
		/// <summary>
		/// Set by every setter that changes a value and cleared when SerializedSize recomputes, so
		/// it marks the cached size as stale.
		/// </summary>
		private bool updated;
		public const int NAME_FIELD_NUMBER = 1;
		private string m_name;

		public const int ADDRESS_FIELD_NUMBER = 2;
		private string m_address;

		public const int ADDRESSASLONG_FIELD_NUMBER = 3;
		private ulong? m_addressAsLong;

		public bool HasName
		{
			get
			{
				// An empty name counts as unset, yet Write still emits field 1 as an empty string.
				return !string.IsNullOrEmpty(m_name);
			}
		}

		public string name
		{
			get
			{
				if (!string.IsNullOrEmpty(m_name))
				{
					return m_name;
				}
				return string.Empty;
			}
			set
			{
				// Compares string contents, so assigning an equal string leaves updated unchanged
				// and the cached size valid.
				if (m_name != value)
				{
					lock (G1BluetoothDeviceSyncLock)
					{
						m_name = value;
						updated = true;
					}
				}
			}
		}

		public bool HasAddress
		{
			get
			{
				return !string.IsNullOrEmpty(m_address);
			}
		}

		public string address
		{
			get
			{
				if (!string.IsNullOrEmpty(m_address))
				{
					return m_address;
				}
				return string.Empty;
			}
			set
			{
				if (m_address != value)
				{
					lock (G1BluetoothDeviceSyncLock)
					{
						m_address = value;
						updated = true;
					}
				}
			}
		}

		public bool HasAddressAsLong
		{
			get
			{
				return m_addressAsLong.HasValue;
			}
		}

		public ulong addressAsLong
		{
			get
			{
				// An unset address reads as 0, the same as a stored 0; only HasAddressAsLong tells
				// them apart.
				return m_addressAsLong.GetValueOrDefault();
			}
			set
			{
				// Stores when the value differs or none was set, so setting 0 on an unset field
				// marks it present.
				if (m_addressAsLong != value)
				{
					lock (G1BluetoothDeviceSyncLock)
					{
						m_addressAsLong = value;
						updated = true;
					}
				}
			}
		}

		public override void WriteTo(Stream output)
		{
			lock (G1BluetoothDeviceSyncLock)
			{
				int serialized = SerializedSize();
				CodedOutputStream codedOutput = CodedOutputStream.newInstance(output, serialized);
				Write(codedOutput);
				codedOutput.flush();
			}
		}

		public override void WriteDelimitedTo(Stream output, int address)
		{
			lock (G1BluetoothDeviceSyncLock)
			{
				// The length prefix counts the address varint and the body but not itself; a
				// 40-byte body with address 5 gives 41, and bufferSize adds the prefix's 1-byte
				// varint to give 42.
				int size = SerializedSize() + CodedOutputStream.computeUInt32SizeNoTag(address);
				int bufferSize = size + CodedOutputStream.computeInt32SizeNoTag(size);
				CodedOutputStream codedOutputStream = CodedOutputStream.newInstance(output, bufferSize);
				codedOutputStream.writeInt32NoTag(size);
				codedOutputStream.writeUInt32NoTag(address);
				Write(codedOutputStream);
				codedOutputStream.flush();
			}
		}

		public override byte[] GetBytes()
		{
			lock (G1BluetoothDeviceSyncLock)
			{
				byte[] result;
				using (MemoryStream memoryStream = new MemoryStream())
				{
					WriteTo(memoryStream);
					// WriteTo leaves the position at the end, so without this seek the Read would
					// return no bytes.
					memoryStream.Seek(0L, SeekOrigin.Begin);
					result = new byte[memoryStream.Length];
					memoryStream.Read(result, 0, (int)memoryStream.Length);
				}
				return result;
			}
		}

		public override byte[] GetBytesDelimited(int address)
		{
			lock (G1BluetoothDeviceSyncLock)
			{
				byte[] result;
				using (MemoryStream memoryStream = new MemoryStream())
				{
					WriteDelimitedTo(memoryStream, address);
					memoryStream.Seek(0L, SeekOrigin.Begin);
					result = new byte[memoryStream.Length];
					memoryStream.Read(result, 0, (int)memoryStream.Length);
				}
				return result;
			}
		}

		protected override void Write(CodedOutputStream output)
		{
			lock (G1BluetoothDeviceSyncLock)
			{
				// All three fields are always written, unlike the other messages; unset strings go
				// out as empty strings and an unset number as 0.
				output.writeString(1, name);
				output.writeString(2, address);
				// The cast to long keeps all 64 bits, so addresses above long.MaxValue round-trip
				// unchanged through the varint.
				output.writeUInt64(3, (long)addressAsLong);
				WriteUnknownFields(output);
			}
		}

		protected override int SerializedSize()
		{
			// Read on every call and never cached, so unknown fields kept from parsing count even
			// on the fast path.
			int unknownFieldsSize = UnknownFieldsSerializedSize;
			int size = memoizedSerializedSize;
			// Recomputed only after a setter ran; unknown-field bytes are added outside the cache.
			if (size != -1 && !updated)
			{
				return size + unknownFieldsSize;
			}
			lock (G1BluetoothDeviceSyncLock)
			{
				// With an empty name, an empty address and 0, each field costs a 1-byte tag plus 1
				// byte, so the memoized size is 6.
				size = 0;
				size += CodedOutputStream.computeStringSize(1, name);
				size += CodedOutputStream.computeStringSize(2, address);
				size += CodedOutputStream.computeUInt64Size(3, (long)addressAsLong);

				memoizedSerializedSize = size;
				updated = false;
			}
			return size + unknownFieldsSize;
		}

		public static G1BluetoothDevice ParseG1BluetoothDevice(byte[] bytes)
		{
			return ParseG1BluetoothDevice(CodedInputStream.newInstance(bytes));
		}

		public static G1BluetoothDevice ParseG1BluetoothDevice(byte[] bytes, int offset, int length)
		{
			return ParseG1BluetoothDevice(CodedInputStream.newInstance(bytes, offset, length));
		}

		public static G1BluetoothDevice ParseG1BluetoothDevice(Stream stream)
		{
			return ParseG1BluetoothDevice(CodedInputStream.newInstance(stream));
		}

		private static G1BluetoothDevice ParseG1BluetoothDevice(CodedInputStream input)
		{
			G1BluetoothDevice gBluetoothDevice = new G1BluetoothDevice();
			for (int tag = input.readTag(); tag != 0; tag = input.readTag())
			{
				switch (tag)
				{
				default:
					// Kept fields are written back by WriteUnknownFields after the three known
					// ones.
					gBluetoothDevice.ParseUnknownField(tag, input);
					break;
				// Tags 10 and 18 are fields 1 and 2 as strings (n << 3 | 2); tag 24 is field 3 as
				// a varint (3 << 3 | 0).
				case 10:
					gBluetoothDevice.name = input.readString();
					break;
				case 18:
					gBluetoothDevice.address = input.readString();
					break;
				case 24:
					// Reverses the signed cast made when writing, restoring the unsigned value.
					gBluetoothDevice.addressAsLong = (ulong)input.readUInt64();
					break;
				}
			}
			return gBluetoothDevice;
		}

		/// <summary>
		/// -1 means no size has been computed, so the first SerializedSize call always computes it.
		/// </summary>
		private int memoizedSerializedSize = -1;
		/// <summary>
		/// The lock is reentrant, which lets WriteTo call SerializedSize and Write while already
		/// holding it.
		/// </summary>
		private static readonly object G1BluetoothDeviceSyncLock = new object();

		public sealed class G1BluetoothDeviceBuilder : MessageBuilder<G1BluetoothDevice>
		{
			/// <summary>
			/// Lets a containing message parse an embedded device, as the info request does through
			/// readMessage.
			/// </summary>
			protected override G1BluetoothDevice Parse(CodedInputStream input)
			{
				return ParseG1BluetoothDevice(input);
			}
		}
	}
}
