/*
 * Wraps a single nested device record as a found-devices response and converts it to and from the
 * same tag-prefixed encoding used by the other messages here. Assigning a new device raises the
 * dirty flag under a static lock shared by all instances, so SerializedSize recomputes instead of
 * returning its memo. WriteTo and WriteDelimitedTo compute the size before calling Write. The
 * parser keeps the device from the last tag 10 and stores every other tag as an unknown field.
 */
using System.IO;
using VarintEncodingBase;

namespace Elronex.Device.G1.Bt.Messages {
	public class G1BluetoothFoundDevicesResponse : VarintEncodingBase.Message
	{
		/// <summary>
		/// Dirty flag, false until device is assigned a different reference; SerializedSize clears
		/// it after recomputing.
		/// </summary>
		private bool updated;
		public const int DEVICE_FIELD_NUMBER = 1;
		private G1BluetoothDevice m_device;

		public bool HasDevice
		{
			get
			{
				return m_device != null;
			}
		}

		public G1BluetoothDevice device
		{
			get
			{
				return m_device;
			}
			set
			{
				// Reference comparison: assigning the same instance changes nothing and keeps the
				// memo in use.
				if (m_device != value)
				{
					lock (G1BluetoothFoundDevicesResponseSyncLock)
					{
						m_device = value;
						updated = true;
					}
				}
			}
		}

		public override void WriteTo(Stream output)
		{
			lock (G1BluetoothFoundDevicesResponseSyncLock)
			{
				int serialized = SerializedSize();
				CodedOutputStream codedOutput = CodedOutputStream.newInstance(output, serialized);
				Write(codedOutput);
				codedOutput.flush();
			}
		}

		public override void WriteDelimitedTo(Stream output, int address)
		{
			lock (G1BluetoothFoundDevicesResponseSyncLock)
			{
				// The length counts the address varint plus the message. For a 10-byte message and
				// address 300, which needs 2 varint bytes: size is 12, and the frame is 13 bytes.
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
			// WriteTo re-enters the same lock, which C# monitors allow for the owning thread.
			lock (G1BluetoothFoundDevicesResponseSyncLock)
			{
				byte[] result;
				using (MemoryStream memoryStream = new MemoryStream())
				{
					WriteTo(memoryStream);
					memoryStream.Seek(0L, SeekOrigin.Begin);
					result = new byte[memoryStream.Length];
					memoryStream.Read(result, 0, (int)memoryStream.Length);
				}
				return result;
			}
		}

		public override byte[] GetBytesDelimited(int address)
		{
			lock (G1BluetoothFoundDevicesResponseSyncLock)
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
			lock (G1BluetoothFoundDevicesResponseSyncLock)
			{
				// The device is written on every call with no HasDevice check, and any unknown
				// fields follow it.
				output.writeMessage(1, device);
				WriteUnknownFields(output);
			}
		}

		protected override int SerializedSize()
		{
			int unknownFieldsSize = UnknownFieldsSerializedSize;
			int size = memoizedSerializedSize;
			// Lock-free fast path, taken only when a size is cached and no change has been
			// recorded since.
			if (size != -1 && !updated)
			{
				return size + unknownFieldsSize;
			}
			lock (G1BluetoothFoundDevicesResponseSyncLock)
			{
				size = 0;
				size += CodedOutputStream.computeMessageSize(1, device);

				memoizedSerializedSize = size;
				updated = false;
			}
			return size + unknownFieldsSize;
		}

		public static G1BluetoothFoundDevicesResponse ParseG1BluetoothFoundDevicesResponse(byte[] bytes)
		{
			return ParseG1BluetoothFoundDevicesResponse(CodedInputStream.newInstance(bytes));
		}

		public static G1BluetoothFoundDevicesResponse ParseG1BluetoothFoundDevicesResponse(byte[] bytes, int offset, int length)
		{
			return ParseG1BluetoothFoundDevicesResponse(CodedInputStream.newInstance(bytes, offset, length));
		}

		public static G1BluetoothFoundDevicesResponse ParseG1BluetoothFoundDevicesResponse(Stream stream)
		{
			return ParseG1BluetoothFoundDevicesResponse(CodedInputStream.newInstance(stream));
		}

		private static G1BluetoothFoundDevicesResponse ParseG1BluetoothFoundDevicesResponse(CodedInputStream input)
		{
			G1BluetoothFoundDevicesResponse gBluetoothFoundDevicesResponse = new G1BluetoothFoundDevicesResponse();
			// Reads until readTag returns 0. Tag 10 is (1 << 3) | 2, the length-delimited device;
			// a second tag 10 replaces the first device.
			for (int tag = input.readTag(); tag != 0; tag = input.readTag())
			{
				if (tag == 10)
				{
					gBluetoothFoundDevicesResponse.device = input.readMessage(new G1BluetoothDevice.G1BluetoothDeviceBuilder());
				}
				else
				{
					gBluetoothFoundDevicesResponse.ParseUnknownField(tag, input);
				}
			}
			return gBluetoothFoundDevicesResponse;
		}

		/// <summary>
		/// The value -1 means no size has been computed yet.
		/// </summary>
		private int memoizedSerializedSize = -1;
		private static readonly object G1BluetoothFoundDevicesResponseSyncLock = new object();

		/// <summary>
		/// The builder lets an enclosing message parse this response as a nested field.
		/// </summary>
		public sealed class G1BluetoothFoundDevicesResponseBuilder : MessageBuilder<G1BluetoothFoundDevicesResponse>
		{
			protected override G1BluetoothFoundDevicesResponse Parse(CodedInputStream input)
			{
				return ParseG1BluetoothFoundDevicesResponse(input);
			}
		}
	}
}
