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
        INVALID_MSG = 0x14,

        // Names the tag libraries (063/064) use for the same codes.
        EndOfList = END_OF_TAG_MSG,
        EndOfTag = END_OF_TAG_MSG,
        BluetoothMacAddress = BT_ADDR_MSG,
        BluetoothPin = BT_PIN_MSG,
        Personnel = PERSONNEL_MSG,
        SystemConfiguration = CONFIGURATION_MSG,
        ResourceAssignment = RESOURCE_ASSIGNMENT_MSG,
        AssetTagInfo = ASSET_MSG,
        GalTag = ASSET_MSG,
        BluetoothPairingTag = BT_PAIRING_MSG,

        // Names the G1 tag writer add-in (045) uses. The G1 record kinds from Empty on have no
        // code here; their values lie past a byte, so no tag byte reads as one of them.
        None = END_OF_TAG_MSG,
        TagAssignment = RESOURCE_ASSIGNMENT_MSG,
        PairingTag = BT_PAIRING_MSG,
        Empty = 0x100,
        ScbaTelemetry,
        ScbaData,
        G1GasMonitor,
        G1PersonalAlertData,
        MFTrackData,
        ScbaAlarm,
        OldMultiRecordLogFile,
        MultiRecordLogFile
    };

    /// <summary>
    /// Only the listed tag types are named; other values are not.
    /// </summary>
    public enum TagType
    {
        RESERVED_TAG = 0,
        ISO_ASSET_STANDARD = 0x3,
        GX2_CYLINDER_TAG = 0x6,

        // Names the tag libraries (063/064/014) use. Unspecified marks content read from no tag
        // and is never written; G1 skip-list tags (Dynamic) carry no DSFID of their own; FF is
        // the blank DSFID an erase writes.
        None = RESERVED_TAG,
        Unspecified = -1,
        Asset = ISO_ASSET_STANDARD,
        Dynamic = RESERVED_TAG,
        FF = 0xFF,
        GS = FF,
    };
}
