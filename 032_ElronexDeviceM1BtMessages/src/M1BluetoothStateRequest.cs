/*
 * A message type that declares no fields: its encoded body consists only of whatever unknown
 * fields were captured during parsing. It still follows the same pattern as the other message
 * types: WriteTo and WriteDelimitedTo size the output with SerializedSize and then call Write, and
 * GetBytes and GetBytesDelimited capture that output in memory. SerializedSize caches a field size
 * of 0 and adds the unknown-field size on each call. Parsing keeps every tag it reads as an
 * unknown field.
 */
using System.IO;
using VarintEncodingBase;
using static VarintEncodingBase.CodedOutputStream;

namespace Elronex.Device.M1.Bt.Messages
{
    public class M1BluetoothStateRequest
        : Message
    {
        /// <summary>
        /// Nothing in this class sets updated to true, so once a size has been cached, every later
        /// SerializedSize call takes the fast path.
        /// </summary>
        private bool updated = false;
        /// <summary>
        /// Static, so all instances share this lock, as with the other message types.
        /// </summary>
        private static readonly object M1BluetoothStateRequestSyncLock = new object();
        public override void WriteTo(Stream output)
        {
            lock (M1BluetoothStateRequestSyncLock)
            {
                var size = SerializedSize();
                var messageStream = newInstance(output, size);
                this.Write(messageStream);

                messageStream.flush();
            }
        }

        public override void WriteDelimitedTo(Stream output, int address)
        {
            lock (M1BluetoothStateRequestSyncLock)
            {
                // With no declared fields, the length counts only the address and any unknown
                // fields. Address 1 with no unknown fields gives size 1, so the buffer is 2 bytes:
                // the prefix and the address.
                int size = SerializedSize() + computeUInt32SizeNoTag(address);

                var messageStream = newInstance(output, size + computeInt32SizeNoTag(size));

                // The same length-then-address framing as the other messages, so one reader can
                // frame all of them the same way.
                messageStream.writeInt32NoTag(size);
                messageStream.writeUInt32NoTag(address);

                Write(messageStream);

                messageStream.flush();
            }
        }

        public override byte[] GetBytes()
        {
            lock (M1BluetoothStateRequestSyncLock)
            {
                byte[] payload;
                using (var stream = new MemoryStream())
                {
                    WriteTo(stream);

                    // The stream is rewound so Read copies from the first byte written.
                    stream.Seek(0, SeekOrigin.Begin);

                    payload = new byte[stream.Length];
                    // With no unknown fields, Write emits nothing, so WriteTo alone produces an
                    // empty array here.
                    stream.Read(payload, 0, (int)stream.Length);
                }
                return payload;
            }
        }

        public override byte[] GetBytesDelimited(int address)
        {
            lock (M1BluetoothStateRequestSyncLock)
            {
                byte[] payload;
                using (var stream = new MemoryStream())
                {
                    WriteDelimitedTo(stream, address);

                    stream.Seek(0, SeekOrigin.Begin);

                    payload = new byte[stream.Length];
                    stream.Read(payload, 0, (int)stream.Length);
                }
                return payload;
            }
        }




        #region Standard Message Implementation...
        protected override void Write(CodedOutputStream output)
        {
            lock (M1BluetoothStateRequestSyncLock)
            {
                // Unknown fields are the only content, so a parsed instance writes back exactly
                // the fields it did not recognize.
                WriteUnknownFields(output);
            }
        }


        int memoizedSerializedSize = -1;
        protected override int SerializedSize()
        {
            int unknownFieldsSize = UnknownFieldsSerializedSize;
            int size = memoizedSerializedSize;
            // Once cached, the field size stays 0. Only the unknown-field size can change the
            // result.
            if (size != -1 && !updated) return size + unknownFieldsSize;

            lock (M1BluetoothStateRequestSyncLock)
            {
                size = 0;

                // The declared-field size is always 0. Storing it clears the "not computed" value
                // of -1.
                memoizedSerializedSize = size;
                updated = false;
            }
            return size + unknownFieldsSize;
        }

        #endregion
        public sealed class M1BluetoothStateRequestBuilder : MessageBuilder<M1BluetoothStateRequest>
        {
            protected override M1BluetoothStateRequest Parse(CodedInputStream input)
            { return ParseM1BluetoothStateRequest(input); }
        }

        public static M1BluetoothStateRequest ParseM1BluetoothStateRequest(byte[] bytes)
        {
            return ParseM1BluetoothStateRequest(CodedInputStream.newInstance(bytes));
        }

        public static M1BluetoothStateRequest ParseM1BluetoothStateRequest(byte[] bytes, int offset, int length)
        {
            return ParseM1BluetoothStateRequest(CodedInputStream.newInstance(bytes, offset, length));
        }

        public static M1BluetoothStateRequest ParseM1BluetoothStateRequest(Stream stream)
        {
            return ParseM1BluetoothStateRequest(CodedInputStream.newInstance(stream));
        }

        private static M1BluetoothStateRequest ParseM1BluetoothStateRequest(CodedInputStream input)
        {
            M1BluetoothStateRequest message = new M1BluetoothStateRequest();

            int tag;
            while ((tag = input.readTag()) != 0)
            {
                switch (tag)
                {
                    // Every tag falls to the default branch, so the loop only gathers unknown
                    // fields until readTag yields 0.
                    default:
                        {
                            message.ParseUnknownField(tag, input);
                            break;
                        }
                }
            }

            return message;
        }
    }
}
