/*
 * Splits and builds wire tags, which pack a field number above a 3-bit wire type: tag 26 gives
 * wire type 26 & 7 = 2 (length-delimited) and field number 26 >> 3 = 3, and makeTag(3, 2) rebuilds
 * 26.
 */
namespace VarintEncodingBase
{
    internal class WireFormat
    {
        public const int WIRETYPE_VARINT = 0;
        public const int WIRETYPE_FIXED64 = 1;
        public const int WIRETYPE_LENGTH_DELIMITED = 2;
        public const int WIRETYPE_START_GROUP = 3;
        public const int WIRETYPE_END_GROUP = 4;
        public const int WIRETYPE_FIXED32 = 5;

        private const int TAG_TYPE_BITS = 3;
        private const int TAG_TYPE_MASK = (1 << TAG_TYPE_BITS) - 1;

        private WireFormat()
        {
        }

        public static int getTagWireType(int tag)
        {
            return tag & TAG_TYPE_MASK;
        }

        public static int getTagFieldNumber(int tag)
        {
            return tag >> TAG_TYPE_BITS;
        }

        internal static int makeTag(int fieldNumber, int wireType)
        {
            return (fieldNumber << TAG_TYPE_BITS) | wireType;
        }
    }
}
