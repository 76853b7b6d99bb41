/*
 * Frames SLS messages using the type code from the class's SLSMessageAttribute. On write, the type
 * byte, a one-byte content length and the subclass's WriteToStream output are assembled in memory.
 * A checksum of that block goes to the stream first, followed by the block itself. On read, two
 * bytes and the type byte are skipped, and the length byte selects the data handed to
 * ReadFromStream.
 */
using System.IO;
using Elronex.Library.Extensions;

namespace Elronex.Device.SLS.TagWriter.Messages
{
    internal abstract class SLSMessageSurrogate<TMessage> : MessageSurrogate<TMessage>
        where TMessage : class
    {
        private readonly SLSMessageAttribute _attribute;

        private byte[] _checksum;

        protected SLSMessageSurrogate()
        {
            _attribute = GetType().GetAttribute<SLSMessageAttribute>();
        }

        internal override bool ContainedInStream(byte[] bytes)
        {
            // Index 2 is the type byte because the frame begins with the two bytes ReadCrc skips;
            // inputs shorter than four bytes never match.
            return bytes.Length > 3 && bytes[2] == _attribute.ByteValue;
        }

        internal override void Write(object messageData, Stream stream)
        {
            using (var contentStream = new MemoryStream())
            {
                WriteHeader(contentStream);
                WriteContent((TMessage) messageData, contentStream);
                // The checksum must reach the stream before the content block, since Read skips it
                // first.
                WriteCrc(stream, contentStream);

                stream.Write(contentStream.ToArray(), 0, (int) contentStream.Length);
            }
        }

        internal override void Read(object messageData, Stream stream)
        {
            ReadCrc(stream);
            ReadHeader(stream);

            using (var contentStream = new MemoryStream())
            {
                // ReadByte returns -1 at end of stream, and that value would be passed on as the
                // length.
                var length = stream.ReadByte();
                var data = stream.ToArray(stream.Position, length);

                contentStream.Write(data, 0, data.Length);
                contentStream.Flush();
                contentStream.Seek(0, SeekOrigin.Begin);

                ReadFromStream((TMessage) messageData, contentStream);
            }
        }

        private void WriteCrc(Stream stream, MemoryStream contentStream)
        {
            // Rewinds so the checksum covers the whole block, from the type byte onward.
            contentStream.Seek(0, SeekOrigin.Begin);
            var crc = Crc.Calculate(contentStream);
            contentStream.Seek(0, SeekOrigin.Begin);
            var bytes = System.BitConverter.GetBytes(crc);

            stream.Write(bytes, 0, bytes.Length);
        }

        private void WriteContent(TMessage messageData, Stream contentStream)
        {
            using (var dataStream = new MemoryStream())
            {
                WriteToStream(messageData, dataStream);
                dataStream.Seek(0, SeekOrigin.Begin);
                var bytes = dataStream.ToArray();

                // The cast keeps the low eight bits of the data length.
                contentStream.WriteByte((byte) bytes.Length);
                contentStream.Write(bytes, 0, bytes.Length);
            }
        }

        private void ReadCrc(Stream stream)
        {
            stream.ReadByte();
            stream.ReadByte();
        }

        private void ReadHeader(Stream stream)
        {
            stream.ReadByte();
        }

        private void WriteHeader(Stream contentStream)
        {
            contentStream.WriteByte(_attribute.ByteValue);
        }
    }
}
