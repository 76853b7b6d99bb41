/*
 * Wraps a single optional service-name string and encodes or decodes it in the tagged varint
 * format. Unlike the device message, the field is written and sized only when it is non-empty, so
 * an unset or empty name yields a body of just the unknown fields. Setters mark the cached size
 * stale, and the parse overloads fill a new instance through the setter.
 */
using System.IO;
using VarintEncodingBase;

namespace Elronex.Device.M1.Bt.Messages {
	public class M1BluetoothFindDevicesRequest : Message
	{
		private bool updated;
		public const int SERVICENAME_FIELD_NUMBER = 1;
		private string m_serviceName;

		public bool HasServiceName
		{
			get
			{
				// Null and "" both count as missing here, and this test decides both Write and
				// SerializedSize.
				return !string.IsNullOrEmpty(m_serviceName);
			}
		}

		public string serviceName
		{
			get
			{
				if (!string.IsNullOrEmpty(m_serviceName))
				{
					return m_serviceName;
				}
				return string.Empty;
			}
			set
			{
				if (m_serviceName != value)
				{
					lock (M1BluetoothFindDevicesRequestSyncLock)
					{
						m_serviceName = value;
						updated = true;
					}
				}
			}
		}

		public override void WriteTo(Stream output)
		{
			lock (M1BluetoothFindDevicesRequestSyncLock)
			{
				int serialized = SerializedSize();
				CodedOutputStream codedOutput = CodedOutputStream.newInstance(output, serialized);
				Write(codedOutput);
				codedOutput.flush();
			}
		}

		public override void WriteDelimitedTo(Stream output, int address)
		{
			lock (M1BluetoothFindDevicesRequestSyncLock)
			{
				// With no service name and no unknown fields the body is empty, so address 0 gives
				// size 1 and bufferSize 2, and the output is the byte 1 followed by the byte 0.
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
			// The lock is re-entered by WriteTo and Write on the same thread, which Monitor
			// allows, so nesting does not block.
			lock (M1BluetoothFindDevicesRequestSyncLock)
			{
				byte[] result;
				using (MemoryStream memoryStream = new MemoryStream())
				{
					WriteTo(memoryStream);
					// Rewinds before copying, since WriteTo leaves the position at the end of the
					// stream.
					memoryStream.Seek(0L, SeekOrigin.Begin);
					result = new byte[memoryStream.Length];
					memoryStream.Read(result, 0, (int)memoryStream.Length);
				}
				return result;
			}
		}

		public override byte[] GetBytesDelimited(int address)
		{
			lock (M1BluetoothFindDevicesRequestSyncLock)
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
			lock (M1BluetoothFindDevicesRequestSyncLock)
			{
				// Keep this condition identical to the one in SerializedSize, or the size given to
				// newInstance will not match the bytes written.
				if (HasServiceName)
				{
					output.writeString(1, serviceName);
				}
				WriteUnknownFields(output);
			}
		}

		protected override int SerializedSize()
		{
			int unknownFieldsSize = UnknownFieldsSerializedSize;
			int size = memoizedSerializedSize;
			// A computed size is reused only while no setter has changed the value since it was
			// stored.
			if (size != -1 && !updated)
			{
				return size + unknownFieldsSize;
			}
			lock (M1BluetoothFindDevicesRequestSyncLock)
			{
				size = 0;
				if (HasServiceName)
				{
					size += CodedOutputStream.computeStringSize(1, serviceName);
				}

				memoizedSerializedSize = size;
				updated = false;
			}
			return size + unknownFieldsSize;
		}

		public static M1BluetoothFindDevicesRequest ParseM1BluetoothFindDevicesRequest(byte[] bytes)
		{
			return ParseM1BluetoothFindDevicesRequest(CodedInputStream.newInstance(bytes));
		}

		public static M1BluetoothFindDevicesRequest ParseM1BluetoothFindDevicesRequest(byte[] bytes, int offset, int length)
		{
			return ParseM1BluetoothFindDevicesRequest(CodedInputStream.newInstance(bytes, offset, length));
		}

		public static M1BluetoothFindDevicesRequest ParseM1BluetoothFindDevicesRequest(Stream stream)
		{
			return ParseM1BluetoothFindDevicesRequest(CodedInputStream.newInstance(stream));
		}

		private static M1BluetoothFindDevicesRequest ParseM1BluetoothFindDevicesRequest(CodedInputStream input)
		{
			M1BluetoothFindDevicesRequest mBluetoothFindDevicesRequest = new M1BluetoothFindDevicesRequest();
			for (int tag = input.readTag(); tag != 0; tag = input.readTag())
			{
				// Tag 10 is field 1 length-delimited; a repeated tag 10 replaces the earlier name,
				// and other tags go to ParseUnknownField.
				if (tag == 10)
				{
					mBluetoothFindDevicesRequest.serviceName = input.readString();
				}
				else
				{
					mBluetoothFindDevicesRequest.ParseUnknownField(tag, input);
				}
			}
			return mBluetoothFindDevicesRequest;
		}

		private int memoizedSerializedSize = -1;
		/// <summary>
		/// Static, so every instance locks on the same object.
		/// </summary>
		private static readonly object M1BluetoothFindDevicesRequestSyncLock = new object();

		public sealed class M1BluetoothFindDevicesRequestBuilder : MessageBuilder<M1BluetoothFindDevicesRequest>
		{
			protected override M1BluetoothFindDevicesRequest Parse(CodedInputStream input)
			{
				return ParseM1BluetoothFindDevicesRequest(input);
			}
		}
	}
}
