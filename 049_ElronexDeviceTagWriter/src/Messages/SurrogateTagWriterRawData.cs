/*
 * Passes raw bytes through unchanged. Writing copies the message's byte array when it is
 * non-empty, and reading fills a new array sized to the full stream length. The error code always
 * reads 0, writes to it are ignored, and ContainedInStream matches every byte sequence.
 */
using Elronex.Device.Base;
using Elronex.Library.Extensions;
using NLog;
using System.IO;

namespace Elronex.Device.TagWriter.Messages
{
    internal class SurrogateTagWriterRawData : MessageSurrogate<TagWriterRawData>
    {
        public override void WriteToStream(TagWriterRawData messageData, Stream stream)
        {
            if (messageData != null
                && messageData.bytes != null
                && messageData.bytes.Length > 0)
            {
                stream.Write(messageData.bytes, 0, messageData.bytes.Length);
            }
        }

        public override void ReadFromStream(TagWriterRawData messageData, Stream stream)
        {
            // The array is sized to the whole stream, but reading starts at the current position.
            // If the stream is not at its start, fewer bytes arrive and the mismatch is logged.
            messageData.bytes = new byte[stream.Length];
            int readBytes = stream.Read(messageData.bytes, 0, messageData.bytes.Length);

            if (readBytes != stream.Length)
            {
                Logger.Fatal("Error reading message data. [Expected data length: {0} bytes / Read data length: {1} bytes", stream.Length, readBytes);
            }
        }

        internal override byte RawErrorCode { get => 0; set { } }

        internal override bool ContainedInStream(byte[] bytes) => true;
    }
}
