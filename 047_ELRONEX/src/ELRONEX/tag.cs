using System.Xml.Serialization;

namespace ELRONEX
{
    /// <summary>
    /// Tag message type codes. END_OF_TAG_MSG (0) terminates a sequence.
    /// </summary>
    public enum MessageType
    {
        END_OF_TAG_MSG = 0x00,
        BINARY_MSG = 0x01,
        LRR_LINK_ID_MSG = 0x02,
        BT_ADDR_MSG = 0x03,
        BT_PIN_MSG = 0x04,
        M7_ADDRESS_MSG = 0x05,
        M7_FREQ_TABLE_MSG = 0x06,
        PERSONNEL_MSG = 0x07,
        CONFIGURATION_MSG = 0x08,
        GX2_CYLINDER_MSG = 0x09,
        RESOURCE_ASSIGNMENT_MSG = 0x0A,
        ASSET_MSG = 0x0B,
        ASSET_USER_DATA_MSG = 0x0C,
        BT_PAIRING_MSG = 0x0D,
        M1_TAG_CONFIGURATION_MSG = 0x0E,
        M1_TAG_PERSONNEL_MSG = 0x0F,
        LUNAR_CONFIGURATION_MSG = 0x10,
        IO360_TAG_MSG = 0x11,
        M1_TALLY_TAG_MSG = 0x12,
        M1_TAG_CPS_MODE_MSG = 0x13,
        /// <summary>
        /// This is the last value and sits just past the valid codes.
        /// </summary>
        INVALID_MSG = 0x14
    };

    /// <summary>
    /// Only the listed tag types are named; other values are not.
    /// </summary>
    public enum TagType
    {
        RESERVED_TAG = 0,
        ISO_ASSET_STANDARD = 0x3,
        GX2_CYLINDER_TAG = 0x6,
    };
}
