/*
 * Serializes and parses AlphaScout frames through generic surrogates that sit between a message
 * object and a byte stream. Write first builds the body in a scratch MemoryStream so its length is
 * known. The body is the instrument id byte, the command byte, the payload from WriteToStream,
 * zero padding up to the attribute's minimum, and a one-byte running checksum. Write then emits
 * the leading bytes, direction byte, length byte, body, two CRC bytes and trailing bytes, and Read
 * walks the same layout in reverse, handing the body to ReadFromStream. Each concrete surrogate
 * supplies only its payload and, optionally, a fixed direction; its AlphaScoutMessage attribute
 * fixes the command and the minimum body length.
 */
using System;
using System.Diagnostics.Contracts;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Elronex.Library.Extensions;
using NLog;

namespace Elronex.Device.TagWriter.Messages
{
    abstract class AlphaScoutMessageSurrogate<TMessage> : MessageSurrogate<TMessage>, IAlphaScoutMessageSurrogate where TMessage : class
    {
        /// <summary>
        /// Read from the subclass's own attribute in the constructor; supplies the command byte and
        /// minimum body length for every frame this surrogate handles.
        /// </summary>
        private readonly AlphaScoutMessageAttribute _attribute;
        /// <summary>
        /// Looked up by name on the message type; when the message has no such property, zero is
        /// written as the instrument byte and that byte is skipped on read.
        /// </summary>
        private readonly PropertyInfo _propertyInfoInstrumentId;
        /// <summary>
        /// Holds the two CRC bytes last taken from a frame by ReadCrc.
        /// </summary>
        private byte[] _checksum;

        protected AlphaScoutMessageSurrogate()
        {
            Device = TargetDevice.AlphaScout;
            // Only a default: Write recomputes Direction from the command and ReadHeader
            // overwrites it from the frame.
            Direction = AlphaScoutMessageSurrogate<TMessage>.MessageDirection.Request;
            RawErrorCode = 0x00;
            _attribute = GetType().GetAttribute<AlphaScoutMessageAttribute>();
            _propertyInfoInstrumentId = typeof(TMessage).GetProperty("instrument_id");
        }

        /// <summary>
        /// These are the AlphaScout direction bytes. WriteHeader sends one less for any other
        /// device and ReadHeader adds one back only for IcmTx, so 0x03 and 0x13 also appear on the
        /// wire.
        /// </summary>
        public enum MessageDirection : int
        {
            Request = 0x04,
            Response = 0x14,
            Error = 0x1F,
        }

        public MessageDirection Direction { get; set; }

        public TargetDevice Device { get; set; }

        internal override byte RawErrorCode { get; set; }

        /// <summary>
        /// A plain cast; a raw byte with no named enum member still comes back as that numeric
        /// value.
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
        /// Bit 0x10 of the command value picks the direction: a command of 0x13 has it set and
        /// gives Response, 0x03 gives Request. Surrogates whose command does not follow that bit
        /// override this.
        /// </summary>
        protected virtual MessageDirection GetDirection(AlphaScoutMessageCommand command)
        {
            return ((byte)command & 0x10) == 0x10 ? AlphaScoutMessageSurrogate<TMessage>.MessageDirection.Response : AlphaScoutMessageSurrogate<TMessage>.MessageDirection.Request;
        }

        /// <summary>
        /// Rewinds and folds every body byte into one byte as (byte ^ crc) + 1, truncated to 8
        /// bits, then appends the result where reading left the position, at the end. Example:
        /// bytes 0x01, 0x02 give 0 -&gt; 0x02 -&gt; 0x01, so 0x01 is appended. Padding is written
        /// before this, so it is part of the sum, and the checksum byte counts in the header
        /// length.
        /// </summary>
        internal virtual void WriteChecksum(TMessage messageData, Stream contentStream)
        {
            contentStream.Seek(0, SeekOrigin.Begin);
            byte crc = 0x00;
            int buffer;
            while ((buffer = contentStream.ReadByte()) != -1)
            {
                crc = (byte)(((byte)buffer ^ crc) + 1);
            }
            contentStream.WriteByte(crc);
        }

        /// <summary>
        /// Consumes the checksum byte after the payload without comparing it.
        /// </summary>
        internal virtual void ReadChecksum(TMessage messageData, Stream contentStream)
        {
            contentStream.ReadByte();
        }

        /// <summary>
        /// Matches a raw frame by position. Index 5 must equal this surrogate's command, and index
        /// 2 must be a direction code WriteHeader can produce: Request or Response, or either one
        /// minus one.
        /// </summary>
        internal override bool ContainedInStream(byte[] bytes)
        {
            return bytes[5] == (byte)_attribute.Command && (bytes[2] == 0x03 || bytes[2] == 0x13 || bytes[2] == 0x04 || bytes[2] == 0x14);
        }

        internal override void Write(object messageData, Stream stream)
        {
            // Recomputed on every write, so a Direction assigned by hand beforehand is replaced.
            Direction = GetDirection(_attribute.Command);
            using (var contentStream = new MemoryStream())
            {
                WriteContent((TMessage) messageData, contentStream);

                // The header needs the body length, which is why the body was built in memory
                // first.
                WriteHeader(stream, contentStream);

                // copy the baked content back to the original stream again
                stream.Write(contentStream.ToArray(), 0, (int) contentStream.Length);
                // The CRC pair and footer must follow the body in this order, because ReadCrc
                // looks for the CRC at a fixed offset from the end.
                WriteCrc(stream, contentStream);
                WriteFooter(stream);
            }

        }

        internal override void Read(object messageData, Stream stream)
        {
            ReadHeader(stream);

            using (var contentStream = new MemoryStream())
            {
                byte[] toArray = stream.ToArray(stream.Position, -1);

                // Drops the two CRC bytes and the trailing bytes from the copy, so ReadContent
                // sees only the body, which ends with the one-byte checksum.
                contentStream.Write(toArray, 0, toArray.Length - MessageHelper.TrailingBytes.Length -2);
                contentStream.Seek(0, SeekOrigin.Begin);
                ReadContent((TMessage) messageData, contentStream);
            }

            // Runs on the full frame rather than the copy, since ReadCrc seeks relative to the
            // frame's end.
            ReadCrc(stream);
        }

        /// <summary>
        /// The instrument id is read as an int and only its low byte is kept.
        /// </summary>
        private void WriteContent(TMessage messageData, Stream contentStream)
        {
            // instrument number
            contentStream.WriteByte(_propertyInfoInstrumentId == null ? (byte)0 : (byte)(int)_propertyInfoInstrumentId.GetValue(messageData, BindingFlags.Public, null, null, null));

            // write command
            contentStream.WriteByte((byte)_attribute.Command);

            // write it's content 
            WriteToStream(messageData, contentStream);

            if (_attribute != null)
            {
                // The minimum counts the instrument and command bytes too. With the default of 5,
                // an empty payload gets three zero bytes, and the checksum then brings the body to
                // 6.
                while (contentStream.Length < _attribute.MinContentLength)
                {
                    contentStream.WriteByte(0x00); // adjust the length by adding some 00 bytes
                }
            }

            // write checksum
            WriteChecksum(messageData, contentStream);
        }

        /// <summary>
        /// Mirrors WriteContent: the instrument byte is stored on the message through reflection
        /// when the property exists, and the command byte is skipped before the payload.
        /// </summary>
        private void ReadContent(TMessage messageData, Stream contentStream)
        {
            if (_propertyInfoInstrumentId != null)
            {
                _propertyInfoInstrumentId.SetValue(messageData, contentStream.ReadByte(), BindingFlags.Public, null, null, null); // instrument number
            }
            else
            {
                contentStream.ReadByte();
            }

            contentStream.ReadByte(); // command

            ReadFromStream(messageData, contentStream); // length bytes and CRC bytes are omitted in MemoryStream

            // read checksum
            ReadChecksum(messageData, contentStream);
        }

        /// <summary>
        /// Skips the leading bytes without checking their values, then converts the direction byte,
        /// adding one for IcmTx to undo the decrement WriteHeader applies.
        /// </summary>
        private void ReadHeader(Stream stream)
        {
            // skip bytes that should be there
            stream.Seek(MessageHelper.LeadingBytes.Length, SeekOrigin.Current);
            int type = stream.ReadByte();
            if (Device == TargetDevice.IcmTx) type++;
            Direction = (MessageDirection)type;
            stream.ReadByte(); // command
        }

        private void WriteHeader(Stream stream, Stream contentStream)
        {
            stream.Write(MessageHelper.LeadingBytes, 0, MessageHelper.LeadingBytes.Length);
            // AlphaScout gets the enum value unchanged; any other device gets it minus one, so
            // Request 0x04 becomes 0x03.
            stream.WriteByte(Device == TargetDevice.AlphaScout ? (byte)Direction : (byte)((byte)Direction - 1));
            // Single length byte; the cast keeps only the low 8 bits of the body length.
            stream.WriteByte((byte)contentStream.Length);
        }

        private void ReadCrc(Stream stream)
        {
            _checksum = null;

            // Reads the two bytes that start four bytes before the end of the frame. A short read
            // is logged, and the buffer is still stored.
            stream.Seek(-4, SeekOrigin.End);
            var checksum = new byte[2];
            var read = stream.Read(checksum, 0, 2);
            if (read != 2)
            {
                Logger.Fatal("Error reading crc. [Expected length: 2 bytes / Length read: {0} bytes", read);
            }

            _checksum = checksum;
        }

        /// <summary>
        /// Writes two zero bytes in the position ReadCrc later reads.
        /// </summary>
        private void WriteCrc(Stream targetStream, Stream contentStream)
        {
            // write CRC
            targetStream.WriteByte(0);
            targetStream.WriteByte(0);
        }

        private void WriteFooter(Stream stream)
        {
            stream.Write(MessageHelper.TrailingBytes, 0, MessageHelper.TrailingBytes.Length);
        }
    }

    /// <summary>
    /// Attribute for AlphaScout messages to declare the minimum content length
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    class AlphaScoutMessageAttribute : TagWriterMessageAttribute
    {
        /// <summary>
        /// Each AlphaScout surrogate names its command here. MinContentLength defaults to 5 and can
        /// be changed per class with a named argument.
        /// </summary>
        public AlphaScoutMessageAttribute(AlphaScoutMessageCommand command)
        {
            MinContentLength = 5;
            Command = command;
        }

        public int MinContentLength { get; set; }

        public AlphaScoutMessageCommand Command { get; set; }
    }

    /// <summary>
    /// Empty payload, so the body is padded to the minimum; direction is fixed to Request instead
    /// of being taken from the command bit.
    /// </summary>
    [AlphaScoutMessage(AlphaScoutMessageCommand.RequestAlive)]
    class SurrogateAlphaScoutAliveRequest : AlphaScoutMessageSurrogate<AlphaScoutAliveRequest>
    {
        public override void WriteToStream(AlphaScoutAliveRequest messageData, Stream stream)
        {
        }

        public override void ReadFromStream(AlphaScoutAliveRequest messageData, Stream stream)
        {
        }

        /// <summary>
        /// Gets the direction.
        /// </summary>
        /// <param name="command">The command.</param>
        /// <returns></returns>
        protected override AlphaScoutMessageSurrogate<AlphaScoutAliveRequest>.MessageDirection GetDirection(AlphaScoutMessageCommand command)
        {
            return AlphaScoutMessageSurrogate<AlphaScoutAliveRequest>.MessageDirection.Request;
        }
    }

    /// <summary>
    /// Carries a 24-bit serial id, most significant byte first, with a direction fixed to Response.
    /// </summary>
    [AlphaScoutMessage(AlphaScoutMessageCommand.ResponseAlive)]
    class SurrogateAlphaScoutAliveResponse : AlphaScoutMessageSurrogate<AlphaScoutAliveResponse>
    {
        public override void WriteToStream(AlphaScoutAliveResponse messageData, Stream stream)
        {
            // On a little-endian host BitConverter puts the lowest byte at index 0, so indexes 2,
            // 1, 0 send the low three bytes from high to low. Example: 0x012345 goes out as 0x01
            // 0x23 0x45, and any higher byte is not sent.
            stream.WriteByte(BitConverter.GetBytes(messageData.serial_id)[2]);
            stream.WriteByte(BitConverter.GetBytes(messageData.serial_id)[1]);
            stream.WriteByte(BitConverter.GetBytes(messageData.serial_id)[0]);
        }

        public override void ReadFromStream(AlphaScoutAliveResponse messageData, Stream stream)
        {
            // Rebuilds the value big-endian; C# evaluates the three reads left to right, so 0x01
            // 0x23 0x45 gives 65536 + 8960 + 69 = 74565 (0x012345).
            messageData.serial_id = stream.ReadByte() * 65536 + stream.ReadByte() * 256 + stream.ReadByte();
        }

        /// <summary>
        /// Gets the direction.
        /// </summary>
        /// <param name="command">The command.</param>
        /// <returns></returns>
        protected override AlphaScoutMessageSurrogate<AlphaScoutAliveResponse>.MessageDirection GetDirection(AlphaScoutMessageCommand command)
        {
            return AlphaScoutMessageSurrogate<AlphaScoutAliveResponse>.MessageDirection.Response;
        }
    }

    /// <summary>
    /// No payload and no direction override, so GetDirection applies the 0x10 bit test to the
    /// RequestCalibration command.
    /// </summary>
    [AlphaScoutMessage(AlphaScoutMessageCommand.RequestCalibration)]
    class SurrogateAlphaScoutCalibrationRequest : AlphaScoutMessageSurrogate<AlphaScoutCalibrationRequest>
    {
        public override void WriteToStream(AlphaScoutCalibrationRequest messageData, Stream stream)
        {
        }

        public override void ReadFromStream(AlphaScoutCalibrationRequest messageData, Stream stream)
        {
        }
    }
}
