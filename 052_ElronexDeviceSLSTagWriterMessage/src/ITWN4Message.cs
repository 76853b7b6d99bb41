namespace Elronex.Device.SLS.TagWriter.Messages
{
    /// <summary>
    /// Marks every message exchanged with the TWN4 reader.
    /// </summary>
    public interface ITWN4Message
    {
    }

    /// <summary>
    /// Marks a message exchanged with an SLS instrument through the TWN4 reader.
    /// </summary>
    public interface ISLSMessage : ITWN4Message
    {
    }

    /// <summary>
    /// Marks a message that reads or writes an M1 tag through the TWN4 reader.
    /// </summary>
    public interface IM1Message : ITWN4Message
    {
    }

    /// <summary>
    /// Tag type codes the TWN4 reader reports in a search reply (LF types from 0x40, HF types from 0x80).
    /// </summary>
    public enum TAG_TYPE
    {
        TAG_TYPE_EM410X = 0x40,
        TAG_TYPE_HITAGS256 = 0x41,
        TAG_TYPE_HITAGS2048 = 0x42,
        TAG_TYPE_EM4X50 = 0x43,
        TAG_TYPE_T55x7 = 0x44,
        TAG_TYPE_ISOFDX = 0x45,
        TAG_TYPE_EM4026 = 0x46,
        TAG_TYPE_HITAGU = 0x47,
        TAG_TYPE_EM4305 = 0x48,
        TAG_TYPE_HID_PROX = 0x49,
        TAG_TYPE_ISOHDX = 0x4A,
        TAG_TYPE_COTAG = 0x4B,
        TAG_TYPE_IOPROX = 0x4C,
        TAG_TYPE_INDALA = 0x4D,
        TAG_TYPE_NEXWATCH = 0x4E,
        TAG_TYPE_AWID = 0x4F,
        TAG_TYPE_GPROX = 0x50,
        TAG_TYPE_PYRAMID = 0x51,
        TAG_TYPE_KERI = 0x52,
        TAG_TYPE_DEISTER = 0x53,
        TAG_TYPE_CARDAX = 0x54,
        TAG_TYPE_NEDAP = 0x55,
        TAG_TYPE_ISO14443A = 0x80,
        TAG_TYPE_ISO14443B = 0x81,
        TAG_TYPE_ISO15693 = 0x82,
        TAG_TYPE_LEGIC = 0x83,
        TAG_TYPE_ICLASS = 0x84,
        TAG_TYPE_FELICA = 0x85,
        TAG_TYPE_SRX = 0x86,
        TAG_TYPE_NFC = 0x87,
        TAG_TYPE_BLE = 0x88,
    }
}

namespace Elronex.Library.Extensions.Enum
{
}
