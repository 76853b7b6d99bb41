/*
 * Passes TWN4RawData bytes through without framing; it derives from MessageSurrogate directly, so
 * no prefix or padding is added.
 */
using System.IO;

namespace Elronex.Device.SLS.TagWriter.Messages
{
    internal class SurrogateTagWriterRawData : MessageSurrogate<TWN4RawData>
    {
        #region Implementation of MessageSurrogate<TWN4RawData>

        public override void WriteToStream(TWN4RawData messageData, Stream stream)
        {
            // A null message, null bytes or an empty array write nothing.
            if (messageData != null && messageData.bytes != null && messageData.bytes.Length > 0)
            {
                stream.Write(messageData.bytes, 0, messageData.bytes.Length);
            }
        }

        public override void ReadFromStream(TWN4RawData messageData, Stream stream)
        {
            messageData.bytes = new byte[stream.Length];
            var bytesRead = stream.Read(messageData.bytes, 0, messageData.bytes.Length);
            // A short read is logged as fatal but not thrown, and the unread positions stay zero.
            if (bytesRead != stream.Length)
                Logger.Fatal("Error reading message data. [Expected data length: {0} bytes / Read data length: {1} bytes", stream.Length, bytesRead);
        }

        internal override bool ContainedInStream(byte[] bytes)
        {
            // Matches any input, so it acts as a catch-all.
            return true;
        }

        #endregion
    }
}
