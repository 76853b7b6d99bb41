/*
 * Wraps a packed outgoing frame and derives its payload size from the 11-byte header that
 * MessageHelper writes.
 */
namespace M1.Domain
{
    public class M1MessageFrame
    {
        private readonly byte[] _frameData;
        public readonly int HeaderSize = 11;

        public M1MessageFrame(byte[] frameData)
        {
            _frameData = frameData;
        }

        public int PayloadLength
        {
            // Example: a 15-byte frame has a 4-byte payload.
            get { return _frameData.Length - HeaderSize; }
        }
    }
}
