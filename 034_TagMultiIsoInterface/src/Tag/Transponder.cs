/*
 * Describes one tag from its serial number. The constructor stores the bytes and presets a generic
 * type, a block size of 4 and an unknown block count. DetermineTransponder then picks a type and
 * block count from the second and third serial bytes. GetTransponderTypeDescription maps the
 * resulting type to display text.
 */
using System.Collections.Generic;
using Tag.MultiIsoInterface.Exceptions;

namespace Tag.MultiIsoInterface.Tag
{
    public class Transponder : ITransponderInfo
    {
        public Transponder(byte[] serialNumber)
        {
            SerialNumber = serialNumber;
            TransponderType = TransponderType.ISO15693;
            // -1 marks an unknown block count and stays unless the serial number matches a type
            // recognized below.
            BlockCount = -1;
            // Block size is 4 bytes for every type this class recognizes.
            BlockSize = 4;

            DetermineTransponder(serialNumber);
        }
        private void DetermineTransponder(IList<byte> buffer)
        {
            // Serial numbers shorter than three bytes are rejected before bytes 1 and 2 are read.
            if (buffer.Count < 3)
            {
                throw new TransponderException(TransponderException.ErrorType.ParameterOutOfRange);
            }

            var o_dsfid = buffer[1];
            var o_afi = buffer[2];

            // Example: bytes 1 and 2 equal to 0x04 and 0x02 give CodeSl2S with 40 blocks, 160
            // bytes in all; 0x04 with any other byte 2 leaves the generic type and a block count
            // of -1.
            switch (o_dsfid)
            {
                case 0x04:
                    {
                        // ICode SL2
                        switch (o_afi)
                        {
                            case 0x01:
                                {
                                    TransponderType = TransponderType.CodeSl2;
                                    BlockCount = 28;
                                    break;
                                }
                            case 0x02:
                                {
                                    TransponderType = TransponderType.CodeSl2S;
                                    BlockCount = 40;
                                    break;
                                }
                        }

                        break;
                    }
                // Only byte 1 matters for this type; byte 2 is ignored.
                case 0x07:
                    {
                        // TagIT HFI Plus Inlay
                        TransponderType = TransponderType.TagitHfiPlusInlay;
                        BlockCount = 64;
                        break;
                    }
            }
        }

        /// <summary>
        /// Any type not listed here, including the generic ISO15693 default, gets the generic
        /// description.
        /// </summary>
        public string GetTransponderTypeDescription()
        {
            switch (TransponderType)
            {
                case TransponderType.CodeSl2:
                    return "ICode SL2 Tag";
                case TransponderType.CodeSl2S:
                    return "ICode SL2-S Tag";
                case TransponderType.TagitHfiPlusInlay:
                    return "TagIT HFI Plus Inlay";
                case TransponderType.TagitHfiPlusChip:
                    return "TagIT HFI Plus Chip";
                case TransponderType.TagitHfiStd:
                    return "TagIT HFI Standard Tag";
                case TransponderType.TagitHfiPro:
                    return "TagIT HFI Pro Tag";
                default:
                    return "ISO 15693 Tag";
            }

        }

        public int BlockCount { get; private set; }

        public int BlockSize { get; private set; }

        public byte[] SerialNumber { get; private set; }

        public TransponderType TransponderType { get; private set; }

    }

}
