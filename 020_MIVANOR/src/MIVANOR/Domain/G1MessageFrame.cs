/*
 * Computes a frame's payload length by subtracting a fixed 11-byte header. A 20-byte frame gives
 * 9, and shorter frames go negative.
 */
namespace MIVANOR.Domain
{
    public class G1MessageFrame
    {
        /// <summary>
        /// Static and settable, so a change applies to every instance.
        /// </summary>
        public static int HeaderSize = 11;
        private readonly byte[] _frameData;

        public G1MessageFrame(byte[] frameData)
        {
            _frameData = frameData;
        }


        public int PayloadLength => _frameData.Length - HeaderSize;
    }
}
