/*
 * Cuts complete debug frames out of the receive buffer. A frame is a 4-byte kind, a 4-byte
 * little-endian payload length and the payload. The override hands the inherited BufferStream to a
 * by-ref helper. The helper returns the whole frame, header included, and can swap in a new stream
 * that holds only the leftover bytes.
 */
using System.IO;
using System.Linq;
using Elronex.Device.AlphaBase;

namespace Elronex.AlphaService.Addin.AlphaBase
{
    public class DebugAlphaBaseBuffer : AlphaBaseBuffer
    {
        protected override byte[] ExtractNextMessage(bool removeBytesRead)
        {
            var bufferStream = BufferStream;
            try
            {
                return ExtractNextMessage(ref bufferStream, removeBytesRead);
            }
            finally
            {
                // Written back even when extraction throws, because a property cannot be passed by
                // ref and the helper may have replaced the stream.
                this.BufferStream = bufferStream;
            }
        }

        private byte[] ExtractNextMessage(ref MemoryStream buffer, bool removeBytesRead)
        {
            if (buffer.Length < 8)
            {
                return null;
            }

            var astream = new MemoryStream(buffer.ToArray());
            using (var reader = new BinaryReader(astream))
            {
                reader.ReadInt32();
                var size = reader.ReadInt32();

                // If fewer payload bytes than announced have arrived, the method returns null and
                // leaves the buffer untouched until more data comes.
                if ((astream.Length - 8) < size)
                {
                    return null;
                }

                // Example: a header length of 5 in a 20-byte buffer gives a 13-byte frame, and 7
                // bytes stay for the next call.
                size += 8;
                var result = buffer.ToArray();

                var value = System.Linq.Enumerable.Take(result, size).ToArray();

                if (removeBytesRead)
                {
                    buffer = new MemoryStream();
                    var remaining = result.Length - size;
                    if (remaining > 0)
                    {
                        buffer.Write(System.Linq.Enumerable.Skip(result, size).ToArray(), 0, remaining);
                    }
                }
                return value;
            }
        }
    }
}
