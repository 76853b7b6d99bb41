/*
 * Checksum that computes CRC-16-CCITT over a byte array with a Crc16Ccitt engine seeded at 0xFFFF,
 * one engine per instance.
 */
using Elronex.ErrorDetection;

namespace Elronex.Device.AlphaBase.Messages
{
	public class ChecksumCrc16Ccitt : ChecksumBase
    {
		
        const ushort INITIAL_VALUE = 0xffff;
			
			private readonly Crc16Ccitt crc;

        public ChecksumCrc16Ccitt() : base()
        {
				crc = new Crc16Ccitt(INITIAL_VALUE);
        }

        public override ushort CalculateChecksum(byte[] bytes)
        {
				return crc.ComputeChecksum(bytes);
        }
    }
}
