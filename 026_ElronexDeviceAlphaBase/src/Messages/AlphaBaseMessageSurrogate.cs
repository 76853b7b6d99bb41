/*
 * Frames a typed message in the Alphabase wire format and parses one back. Write serializes
 * content into a separate stream, pads it to the attribute's minimum length, then emits leading
 * bytes, a header of addresses, VCN and command, the content, a two-byte checksum and the trailing
 * bytes. Read skips the leading bytes, consumes the header, treats everything before the checksum
 * and trailing bytes as content, and keeps the checksum bytes in _checksum. The MessageAttribute
 * on the concrete surrogate class supplies addresses, command, minimum length and recognition.
 */
using System;
using System.IO;
using System.Linq;
using Elronex.Library.Extensions;
using NLog;
using Elronex.Library;

namespace Elronex.Device.AlphaBase.Messages
{
    
    abstract internal class AlphaBaseMessageSurrogate<TMessage> : MessageSurrogate<TMessage> where TMessage : class
    {
        private Byte[] _checksum;

        protected MessageAttribute Attribute { get; private set; }

        protected AlphaBaseMessageSurrogate(IChecksum checksum)
				: base(checksum)
        {
            // ContainedInStream and WriteHeader dereference this without a null check, so concrete
            // surrogates need MessageAttribute.
            Attribute = GetType().GetAttribute<MessageAttribute>();
        }

        internal override bool ContainedInStream(byte[] bytes)
        {
            return Attribute.ContainedInStream(bytes);
        }

        internal override void Write(object messageData, Stream stream)
        {
            using (var contentStream = new MemoryStream())
            {
                // Content goes to its own stream first so padding is done before any framing bytes
                // reach the target.
                WriteContent((TMessage)messageData, contentStream);
                WriteLeadingBytes(stream);
                WriteHeader(messageData, stream);

                var contentToWrite = contentStream.ToArray();
                stream.Write(contentToWrite, 0, (int)contentStream.Length);
                WriteCrc(stream, contentStream);
                WriteTrailingBytes(stream);
            }
        }

        /// <summary>
        /// Expects the stream at the first leading byte and holding one frame. Example: with 30
        /// bytes after the header and a two-byte trailing sequence, 30 - 2 - 2 = 26 bytes become
        /// content.
        /// </summary>
        internal override void Read(object messageData, Stream stream)
        {
            ReadHeader(messageData, stream);
            using (var contentStream = new MemoryStream())
            {
                var rest = stream.ToArray(stream.Position, -1);
                contentStream.Write(rest, 0, rest.Length - MessageHelper.TrailingBytes.Length - 2 /* crc16*/);
                contentStream.Seek(0, SeekOrigin.Begin);
                ReadContent((TMessage)messageData, contentStream);
            }
            ReadCrc(stream);
        }

        /// <summary>
        /// The cast requires an AlphaBaseMessageAttribute; the Icm surrogate overrides this to
        /// write its own command byte.
        /// </summary>
        virtual protected void WriteMessageCommand(object messageData, Stream stream)
        {
            // write message command
            stream.WriteByte((byte)((AlphaBaseMessageAttribute)Attribute).Command);
        }

        /// <summary>
        /// Hook for subclasses that derive message state from the command byte; the base ignores
        /// it.
        /// </summary>
        virtual protected void ReadMessageCommand(object messageData, byte command) { }
        
        private void WriteContent(TMessage messageData, Stream contentStream)
        {
            WriteToStream(messageData, contentStream);
            // check if we need to fill up the content length
            if (Attribute != null)
            {

                // Example: 3 content bytes with MinContentLength 21 get 18 zero bytes; longer
                // content is left as is.
                var filler = Attribute.MinContentLength;
                while (contentStream.Length < filler)
                {
                    contentStream.WriteByte((byte)0);
                }
            }
        }

        private void ReadContent(TMessage messageData, Stream contentStream)
        {
            ReadFromStream(messageData, contentStream);

        }

        private void ReadHeader(Object messageData, Stream stream)
        {
            
            // Skips from the current position, then consumes four header bytes; the VCN byte is
            // consumed even when the message has no VCN.
            stream.Seek(MessageHelper.LeadingBytes.Length, SeekOrigin.Current);
            // read receiver
            stream.ReadByte();
            // read sender
            stream.ReadByte();

            // process VCN if there is one
            var iAlphaBaseMessageWithVcn = messageData as IAlphaBaseMessageWithVcn;
            if (iAlphaBaseMessageWithVcn != null)
                iAlphaBaseMessageWithVcn.vcn = (byte)stream.ReadByte();
            else
                stream.ReadByte();

            // read command
            ReadMessageCommand(messageData, (Byte)stream.ReadByte());
        }

        private void WriteHeader(Object messageData, Stream stream)
        {
            stream.WriteByte((byte)Attribute.Sender);
            stream.WriteByte((byte)Attribute.Receiver);

            // process VCN if there is one
            var iAlphaBaseMessageWithVcn = messageData as IAlphaBaseMessageWithVcn;
            // A message without a VCN still gets a zero byte, keeping the header length fixed.
            stream.WriteByte((byte)(iAlphaBaseMessageWithVcn == null ? 0 : iAlphaBaseMessageWithVcn.vcn));

            WriteMessageCommand(messageData, stream);
        }

        private void WriteLeadingBytes(Stream stream)
        {
            stream.Write(MessageHelper.LeadingBytes, 0, MessageHelper.LeadingBytes.Length);
        }

        private void ReadCrc(Stream stream)
        {
            _checksum = null;
            // Four back from the end lands on the two checksum bytes, given two trailing bytes
            // after them; a short read is logged but the buffer is still kept.
            stream.Seek(-4, SeekOrigin.End);

            // Board --> HOST | HOST --> Board

            var buffer = new Byte[2];
            int count = stream.Read(buffer, 0, 2);
            if (count != 2)
            {
                Logger.Fatal("Error reading crc. [Expected length: 2 bytes / Length read: {0} bytes", count);
            }
            _checksum = buffer;
        }

        private void WriteCrc(Stream targetStream, Stream contentStream)
        {
            // Covers what ToArray yields for the target stream so far, less its first two bytes;
            // checksum and trailing bytes are not written yet.
            var targetStreamArray = targetStream.ToArray();
            var toStreamAsArray = targetStreamArray.Skip(2).ToArray();

            var checksumInt = Checksum.CalculateChecksum(toStreamAsArray);

            // On a little-endian machine _checksum[1] is the high byte, so 0x1234 goes out as 0x12
            // then 0x34.
            _checksum = BitConverter.GetBytes(checksumInt);
            
            //target stream write checksum
            //checksum must go in reversed order to "targetstream".
            targetStream.WriteByte(_checksum[1]);
            targetStream.WriteByte((byte)_checksum[0]);
        }


        private void WriteTrailingBytes(Stream stream)
        {
            stream.Write(MessageHelper.TrailingBytes, 0, MessageHelper.TrailingBytes.Length);
        }
    }
}
