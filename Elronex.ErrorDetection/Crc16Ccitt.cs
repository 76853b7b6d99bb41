/*
 * Table-driven CRC-16 that processes one byte per step. The 256-entry table is built once for the
 * type, and each call starts again from the instance's initial value, keeping no running state
 * between calls.
 */
namespace Elronex.ErrorDetection
{
    /// <summary>
    /// CRC-16/CCITT: polynomial 0x1021, most significant bit first, no final XOR. The start value
    /// comes from the constructor (0 when none is given).
    /// </summary>
    public class Crc16Ccitt
    {
        private const ushort Polynomial = 0x1021;
        private static readonly ushort[] Table = CreateTable();
        private readonly ushort initialValue;

        public Crc16Ccitt() : this(0)
        {
        }

        public Crc16Ccitt(ushort initialValue)
        {
            this.initialValue = initialValue;
        }

        public ushort ComputeChecksum(byte[] bytes)
        {
            // A null array throws when its Length is read.
            return ComputeChecksum(bytes, 0, bytes.Length);
        }

        public ushort ComputeChecksum(byte[] bytes, int start, int length)
        {
            ushort crc = initialValue;
            for (int i = start; i < start + length; i++)
            {
                // The table index is the CRC's high byte XOR the input byte. Shifting left by 8
                // and XORing the table entry processes all 8 bits at once, and the ushort cast
                // drops the shifted-out bits.
                crc = (ushort) ((crc << 8) ^ Table[(crc >> 8) ^ bytes[i]]);
            }
            return crc;
        }

        private static ushort[] CreateTable()
        {
            ushort[] table = new ushort[256];
            for (int i = 0; i < 256; i++)
            {
                // Each entry is the CRC of byte i fed in as the high byte of a register that
                // starts at zero. For i = 1, seven plain shifts reach 0x8000, and the eighth shift
                // gives 0x1021.
                ushort value = (ushort) (i << 8);
                for (int bit = 0; bit < 8; bit++)
                {
                    value = (ushort) ((value & 0x8000) != 0 ? (value << 1) ^ Polynomial : value << 1);
                }
                table[i] = value;
            }
            return table;
        }
    }
}
