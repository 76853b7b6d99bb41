/*
 * Fallback surrogate that copies an AlphaBaseRawData byte array verbatim in both directions, with
 * no framing or checksum, and accepts any byte sequence.
 */
using System.IO;
using Elronex.Library.Extensions;
using NLog;

namespace Elronex.Device.AlphaBase.Messages
{
    class SurrogateAlphaBaseRawData : MessageSurrogate<AlphaBaseRawData>
    {
        public SurrogateAlphaBaseRawData(IChecksum checksum)
				: base(checksum)
        {
        }

        public override void WriteToStream(AlphaBaseRawData messageData, Stream stream)
        {
            // A null message, null array or empty array writes nothing.
            if (messageData != null && messageData.bytes != null && messageData.bytes.Length != 0)
            {
                stream.Write(messageData.bytes, 0, messageData.bytes.Length);
            }
        }

        public override void ReadFromStream(AlphaBaseRawData messageData, Stream stream)
        {
            // Sized by the whole stream length, so a stream not at position 0 reads short; that is
            // logged and the array keeps trailing zeros.
            messageData.bytes = new byte[stream.Length];
            int count = stream.Read(messageData.bytes, 0, messageData.bytes.Length);
            if (count != messageData.bytes.Length)
            {
                Logger.Fatal("Error reading message data. [Expected data length: {0} bytes / Data length read: {1} bytes", messageData.bytes.Length, count);
            }
           
        }

        internal override bool ContainedInStream(byte[] bytes)
        {
            return true;
        }
    }
}
