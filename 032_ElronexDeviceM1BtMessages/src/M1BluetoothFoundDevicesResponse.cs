/*
 * Wraps a single embedded device record and encodes or decodes it in the tagged varint format. The
 * device is written as a length-delimited field 1 and read back through M1BluetoothDevice's nested
 * builder, so its bytes come from that class's own Write. The setter marks the cached size stale.
 * WriteTo, WriteDelimitedTo and the GetBytes pair get the output size from SerializedSize before
 * calling Write.
 */
using System.IO;
using VarintEncodingBase;

namespace Elronex.Device.M1.Bt.Messages {
	public class M1BluetoothFoundDevicesResponse : VarintEncodingBase.Message
	{
		private bool updated;
		public const int DEVICE_FIELD_NUMBER = 1;
		private M1BluetoothDevice m_device;

		public bool HasDevice
		{
			get
			{
				// A null device is the only absent state; any assigned instance counts as present.
				return m_device != null;
			}
		}

		public M1BluetoothDevice device
		{
			get
			{
				// Returns the stored instance itself, not a copy, and null when none is set.
				return m_device;
			}
			set
			{
				// Reassigning the value already held leaves the cached size valid.
				if (m_device != value)
				{
					lock (M1BluetoothFoundDevicesResponseSyncLock)
					{
						m_device = value;
						updated = true;
					}
				}
			}
		}

		public override void WriteTo(Stream output)
		{
			lock (M1BluetoothFoundDevicesResponseSyncLock)
			{
				int serialized = SerializedSize();
				CodedOutputStream codedOutput = CodedOutputStream.newInstance(output, serialized);
				Write(codedOutput);
				codedOutput.flush();
			}
		}

		public override void WriteDelimitedTo(Stream output, int address)
		{
			lock (M1BluetoothFoundDevicesResponseSyncLock)
			{
				// size counts the address varint plus the body, and the prefix written first holds
				// that count, so the prefix's own length is excluded from it.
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
			lock (M1BluetoothFoundDevicesResponseSyncLock)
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
			lock (M1BluetoothFoundDevicesResponseSyncLock)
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
			lock (M1BluetoothFoundDevicesResponseSyncLock)
			{
				// Field 1 holds the device's own encoding prefixed by its length.
				output.writeMessage(1, device);
				WriteUnknownFields(output);
			}
		}

		protected override int SerializedSize()
		{
			int unknownFieldsSize = UnknownFieldsSerializedSize;
			int size = memoizedSerializedSize;
			if (size != -1 && !updated)
			{
				return size + unknownFieldsSize;
			}
			lock (M1BluetoothFoundDevicesResponseSyncLock)
			{
				size = 0;
				// computeMessageSize covers tag, length prefix and the device's body, the same
				// bytes writeMessage emits in Write.
				size += CodedOutputStream.computeMessageSize(1, device);

				memoizedSerializedSize = size;
				updated = false;
			}
			return size + unknownFieldsSize;
		}

		public static M1BluetoothFoundDevicesResponse ParseM1BluetoothFoundDevicesResponse(byte[] bytes)
		{
			return ParseM1BluetoothFoundDevicesResponse(CodedInputStream.newInstance(bytes));
		}

		public static M1BluetoothFoundDevicesResponse ParseM1BluetoothFoundDevicesResponse(byte[] bytes, int offset, int length)
		{
			return ParseM1BluetoothFoundDevicesResponse(CodedInputStream.newInstance(bytes, offset, length));
		}

		public static M1BluetoothFoundDevicesResponse ParseM1BluetoothFoundDevicesResponse(Stream stream)
		{
			return ParseM1BluetoothFoundDevicesResponse(CodedInputStream.newInstance(stream));
		}

		private static M1BluetoothFoundDevicesResponse ParseM1BluetoothFoundDevicesResponse(CodedInputStream input)
		{
			M1BluetoothFoundDevicesResponse mBluetoothFoundDevicesResponse = new M1BluetoothFoundDevicesResponse();
			for (int tag = input.readTag(); tag != 0; tag = input.readTag())
			{
				// Tag 10 is field 1 length-delimited; readMessage uses the builder to parse the
				// embedded bytes, and a later tag 10 replaces the earlier device instead of
				// merging with it.
				if (tag == 10)
				{
					mBluetoothFoundDevicesResponse.device = input.readMessage(new M1BluetoothDevice.M1BluetoothDeviceBuilder());
				}
				else
				{
					mBluetoothFoundDevicesResponse.ParseUnknownField(tag, input);
				}
			}
			return mBluetoothFoundDevicesResponse;
		}

		private int memoizedSerializedSize = -1;
		/// <summary>
		/// Static, shared by every instance of this message.
		/// </summary>
		private static readonly object M1BluetoothFoundDevicesResponseSyncLock = new object();

		/// <summary>
		/// Lets other messages embed this one: readMessage given this builder calls the private
		/// parser.
		/// </summary>
		public sealed class M1BluetoothFoundDevicesResponseBuilder : MessageBuilder<M1BluetoothFoundDevicesResponse>
		{
			protected override M1BluetoothFoundDevicesResponse Parse(CodedInputStream input)
			{
				return ParseM1BluetoothFoundDevicesResponse(input);
			}
		}
	}
}
