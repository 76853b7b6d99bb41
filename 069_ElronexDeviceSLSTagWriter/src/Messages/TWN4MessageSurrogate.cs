/*
 * Serializes TWN4 messages as the attribute's byte prefix followed by the subclass payload,
 * optionally zero-padded to ContentLength, and recognizes incoming bytes by comparing that prefix.
 * The header, checksum and footer steps are empty. Write therefore emits the content block
 * unchanged. Read hands everything from the current position to ReadFromStream, prefix included,
 * which is why response decoders skip their first byte.
 */
using System.IO;
using Elronex.Library.Extensions;

namespace Elronex.Device.SLS.TagWriter.Messages
{
    internal abstract class TWN4MessageSurrogate<TMessage> : MessageSurrogate<TMessage>
        where TMessage : class
    {
        private readonly TWN4MessageAttribute _attribute;

        private byte[] _checksum;

        protected TWN4MessageSurrogate()
        {
            _attribute = GetType().GetAttribute<TWN4MessageAttribute>();
        }

        internal override bool ContainedInStream(byte[] bytes)
        {
            // A missing or empty prefix never matches, which keeps empty-prefix commands out of
            // recognition.
            if (_attribute == null || _attribute.ByteValue == null || _attribute.ByteValue.Length == 0)
                return false;

            // Input shorter than the prefix cannot match; prefix 05 00 matches 05 00 01 but not 05
            // or 05 01.
            if (_attribute.ByteValue.Length > bytes.Length)
                return false;

            var result = true;
            for (var i = 0; i < _attribute.ByteValue.Length; i++)
            {
                if (bytes[i] != _attribute.ByteValue[i])
                {
                    result = false;
                    break;
                }
            }

            return result;
        }

        internal override void Write(object messageData, Stream stream)
        {
            using (var contentStream = new MemoryStream())
            {
                WriteContent((TMessage) messageData, contentStream);
                // The content is built first because the header, checksum and footer steps receive
                // the finished block.
                WriteHeader(stream, contentStream);
                stream.Write(contentStream.ToArray(), 0, (int) contentStream.Length);
                WriteCrc(stream, contentStream);
                WriteFooter(stream);
            }
        }

        internal override void Read(object messageData, Stream stream)
        {
            ReadHeader(stream);

            using (var contentStream = new MemoryStream())
            {
                // ReadHeader consumes nothing, so the copy starts wherever the caller left the
                // stream, with -1 passed as the ToArray length.
                var data = stream.ToArray(stream.Position, -1);
                contentStream.Write(data, 0, data.Length);
                contentStream.Seek(0, SeekOrigin.Begin);

                ReadFromStream((TMessage) messageData, contentStream);
            }

            ReadCrc(stream);
        }

        private void WriteContent(TMessage messageData, Stream contentStream)
        {
            if (_attribute != null && _attribute.ByteValue != null)
                contentStream.Write(_attribute.ByteValue, 0, _attribute.ByteValue.Length);

            WriteToStream(messageData, contentStream);

            if (_attribute != null && _attribute.ContentLength > 0)
            {
                // Padding counts the prefix: with ContentLength 8, a 2-byte prefix and 3 payload
                // bytes, 3 zeros follow; longer content is left as it is.
                while (contentStream.Length < _attribute.ContentLength)
                    contentStream.WriteByte(0x00);
            }
        }

        private void ReadHeader(Stream stream)
        {
        }

        private void WriteHeader(Stream stream, Stream contentStream)
        {
        }

        private void ReadCrc(Stream stream)
        {
        }

        private void WriteCrc(Stream targetStream, Stream contentStream)
        {
        }

        private void WriteFooter(Stream stream)
        {
        }
    }
}
