/*
 * Frames AlphaTag messages for sending and parses device replies back into message objects. Write
 * builds the content first in a separate stream: the command byte, the attribute's byte value, the
 * subclass payload, then SP padding up to MinContentLength. It does this first because the header
 * must carry the content length. It then emits the leading bytes, direction, length, content, two
 * CRC bytes and the trailing bytes. Read skips the header fields and stops if the error byte is
 * non-zero; otherwise it hands the remaining bytes, minus the trailer and CRC, to the subclass.
 * ContainedInStream lets a caller pick the surrogate whose attribute bytes appear at the
 * attribute's offset.
 */
using Elronex.Library.Extensions;
using NLog;
using System.IO;
using System.Linq;
using static Elronex.Library.Extensions.StreamExtensions;

namespace Elronex.Device.TagWriter.Messages
{
    #region message surrogate base definitions

    #region enums

    internal enum AlphaTagMessageCommand
    {
        Data = 0x57,
        Request = 0x52,
    }

    #endregion enums

    internal abstract class AlphaTagMessageSurrogate<TMessage> : MessageSurrogate<TMessage> where TMessage : class
    {
        /// <summary>
        /// Sent as the byte after the leading bytes. WriteHeader always sends Request, while
        /// ReadHeader stores whatever value the device returned.
        /// </summary>
        public enum MessageDirection
        {
            Request = 0x01,
            Response = 0x11,
            Error = 0x1F
        }

        /// <summary>
        /// Read once from the concrete subclass in the constructor. WriteContent and ReadHeader
        /// skip their attribute-driven steps when it is null.
        /// </summary>
        private readonly AlphaTagMessageAttribute _attribute = null;
        private byte[] _checksum = null;

        protected AlphaTagMessageSurrogate()
        {
            this.Direction = MessageDirection.Request;
            this.RawErrorCode = 0;

            this._attribute = GetType().GetAttribute<AlphaTagMessageAttribute>();
        }

        public MessageDirection Direction { get; set; }

        internal override byte RawErrorCode { get; set; }

        /// <summary>
        /// A C# enum cast does not throw, so a byte with no named member produces an unnamed
        /// ErrorCode value rather than NONE.
        /// </summary>
        public TagWriterDeviceResponse.ErrorCode ErrorCode
        {
            get
            {
                try
                {
                    return (TagWriterDeviceResponse.ErrorCode)RawErrorCode;
                }
                catch
                {
                    return TagWriterDeviceResponse.ErrorCode.NONE;
                }
            }
        }

        public bool Success { get; private set; }

        /// <summary>
        /// Example: with Offset 7 and ByteValue 46 3A 55, this returns true only when bytes[7],
        /// bytes[8] and bytes[9] equal those three values. A buffer shorter than 10 bytes returns
        /// false.
        /// </summary>
        internal override bool ContainedInStream(byte[] bytes)
        {
            if (_attribute.ByteValue == null || _attribute.ByteValue.Length == 0)
            {
                return false;
            }

            // Returns false before the loop whenever the compared range would run past the end of
            // the buffer, so the indexing below cannot go out of range.
            if (_attribute.Offset + _attribute.ByteValue.Length > bytes.Length)
            {
                return false;
            }

            bool isContained = true;
            for (int i = 0; i < _attribute.ByteValue.Length; i++)
            {
                if (bytes[_attribute.Offset + i] != _attribute.ByteValue[i])
                {
                    isContained = false;
                    break;
                }
            }

            return isContained;
        }

        internal override void Write(object messageData, System.IO.Stream stream)
        {
            using (MemoryStream contentStream = new MemoryStream())
            {
                // Content goes into its own stream first so its length is known before the header
                // is written.
                WriteContent((TMessage)messageData, contentStream);
                WriteHeader(stream, contentStream);
                stream.Write(contentStream.ToArray(), 0, (int)contentStream.Length);
                WriteCrc(stream, contentStream);
                WriteFooter(stream);
            }
        }

        internal override void Read(object messageData, System.IO.Stream stream)
        {
            ReadHeader(stream);

            // A non-zero error byte leaves the payload and CRC unread, so the message object keeps
            // its old field values and the error is visible only through RawErrorCode and
            // ErrorCode.
            if (RawErrorCode != 0)
            {
                return;
            }

            using (MemoryStream contentStream = new MemoryStream())
            {
                byte[] streamBytes = stream.ToArray(stream.Position, -1); // all
                // Copies from the payload position to the end, dropping the trailing bytes and the
                // two CRC bytes. Example: with a 2-byte trailer and 10 bytes left, 6 payload bytes
                // are passed on.
                contentStream.Write(streamBytes, 0, streamBytes.Length - MessageHelper.TrailingBytes.Length - 2);
                contentStream.Seek(0, SeekOrigin.Begin);

                ReadFromStream((TMessage)messageData, contentStream);
            }

            // ReadCrc seeks from the end of the stream, not from the position the content copy
            // left behind. It takes the two bytes that start four bytes before the end, which
            // lines up with the CRC only when the trailer is two bytes long.
            ReadCrc(stream);
        }

        private void WriteContent(TMessage messageData, Stream contentStream)
        {
            if (_attribute != null)
            {
                contentStream.WriteByte((byte)_attribute.Command);

                if (_attribute.ByteValue != null)
                {
                    contentStream.Write(_attribute.ByteValue, 0, _attribute.ByteValue.Length);
                }
            }

            this.WriteToStream(messageData, contentStream);

            // Example: with the default MinContentLength of 31, a command byte, 3 attribute bytes
            // and 3 payload bytes make 7 bytes, so 24 SP bytes are appended.
            if (_attribute != null && contentStream.Length < _attribute.MinContentLength)
            {
                while (contentStream.Length < _attribute.MinContentLength)
                {
                    contentStream.WriteByte(MessageHelper.SP);
                }
            }
        }

        private void ReadHeader(Stream stream)
        {
            // Reads the direction from the first byte after the leading bytes and the error code
            // three bytes after that. It then skips one more byte and the echoed attribute bytes,
            // leaving the position at the start of the payload.
            stream.Seek(MessageHelper.LeadingBytes.Length, SeekOrigin.Current);

            Direction = (MessageDirection)stream.ReadByte();

            stream.ReadByte(); // mysterious 0x01 item here...
            stream.ReadByte(); // still don't know what this item is about...
            RawErrorCode = (byte)stream.ReadByte();
            stream.ReadByte(); // one more mystery byte...

            if (_attribute != null && _attribute.ByteValue != null)
            {
                stream.Seek(_attribute.ByteValue.Length, SeekOrigin.Current); // skip byte value of message
            }
        }

        private void WriteHeader(System.IO.Stream stream, Stream contentStream)
        {
            stream.Write(MessageHelper.LeadingBytes, 0, MessageHelper.LeadingBytes.Length);
            // Sets the Direction property to Request and sends Request on the wire, whatever value
            // the property held before.
            stream.WriteByte((byte)(Direction = MessageDirection.Request));
            // The length counts only the content, not the header, CRC or trailer. The byte cast
            // keeps just the low 8 bits.
            stream.WriteByte((byte)contentStream.Length);
        }

        private void ReadCrc(Stream stream)
        {
            _checksum = null;

            stream.Seek(-4, SeekOrigin.End); // seek back to crc position

            byte[] crcReadBuffer = new byte[2]; // create buffer for crc
            int readBytes = stream.Read(crcReadBuffer, 0, 2); // at first read
            // A short read is logged, but the partially filled buffer is still stored.
            if (readBytes != 2)
            {
                Logger.Fatal("Error reading crc. [Expected length: 2 bytes / Length read: {0} bytes", readBytes);
            }
            _checksum = crcReadBuffer;
        }

        /// <summary>
        /// Always emits 0x00 0x00 in the CRC field; the content stream does not affect these bytes.
        /// </summary>
        private void WriteCrc(System.IO.Stream targetStream, Stream contentStream)
        {
            targetStream.WriteByte(0x00); // crc high
            targetStream.WriteByte(0x00); // crc low
        }

        private void WriteFooter(Stream stream)
        {
            stream.Write(MessageHelper.TrailingBytes, 0, MessageHelper.TrailingBytes.Length);
        }
    }

    #endregion message surrogate base definitions
}
