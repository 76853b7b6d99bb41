/*
 * Protobuf message carrying a single error code in field 1. AlphaTag's response check throws
 * TagWriterErrorException when error_code is anything other than zero. A missing field therefore
 * means success. Because every success name shares the value 0, comparisons must go by value, not
 * by name.
 */
using System.ComponentModel;
using ProtoBuf;

#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace Elronex.Device.TagWriter.Messages;

[global::ProtoBuf.ProtoContract(Name = @"TagWriterDeviceResponse")]
public class TagWriterDeviceResponse : global::ProtoBuf.IExtensible
{
    private ErrorCode _error_code;
    /// <summary>
    /// The DefaultValue of NONE lets protobuf-net leave the field out when it is zero. A success
    /// response can therefore encode to zero bytes, and a message without field 1 decodes back to
    /// NONE.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"error_code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(ErrorCode.NONE)]
    public ErrorCode error_code
    {
        get => _error_code;
        set => _error_code = value;
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);

    [global::ProtoBuf.ProtoContract(Name = @"ErrorCode")]
    public enum ErrorCode
    {
        [global::ProtoBuf.ProtoEnum(Name = @"NONE", Value = 0)]
        NONE = 0,
        /// <summary>
        /// These aliases all equal NONE, so any of them passes the NONE check. Enum.ToString on 0
        /// may return any one of these names.
        /// </summary>
        Ok = 0,
        NoError = 0,
        NO_ERROR = 0,
        ERROR_OK = 0,
        Success = 0,
        // Codes the host sets itself; their low byte is 0, so no device byte maps onto them.
        Other = 0x100,
        MsgNotExpected = 0x200,
        AlphaScoutCrcFail = 0x300,
        AlphaScoutTimeout = 0x400,
        InternalError = 0x500,
        InvalidBoardResponce = 0x600,
        ValidationDataVerificationFailed = 0x700,
        ScoutMessageSerialNumberMismatch = 0x800,
        /// <summary>
        /// Device-reported codes run from 224 to 255 and fit in one byte. Values not listed here
        /// still decode as plain numbers and still count as errors.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"TAGWRITER_ERROR", Value = 224)]
        TAGWRITER_ERROR = 224,
        [global::ProtoBuf.ProtoEnum(Name = @"TAGWRITER_INVALID_TAG", Value = 225)]
        TAGWRITER_INVALID_TAG = 225,
        [global::ProtoBuf.ProtoEnum(Name = @"TAGWRITER_READ_TAG_FAILED", Value = 226)]
        TAGWRITER_READ_TAG_FAILED = 226,
        [global::ProtoBuf.ProtoEnum(Name = @"INVALID_MESSAGELENGTH", Value = 240)]
        INVALID_MESSAGELENGTH = 240,
        [global::ProtoBuf.ProtoEnum(Name = @"INVALID_MESSAGE", Value = 241)]
        INVALID_MESSAGE = 241,
        [global::ProtoBuf.ProtoEnum(Name = @"INVALID_ADDRESS", Value = 242)]
        INVALID_ADDRESS = 242,
        [global::ProtoBuf.ProtoEnum(Name = @"SCOUT_NOT_LOGGED_IN", Value = 243)]
        SCOUT_NOT_LOGGED_IN = 243,
        [global::ProtoBuf.ProtoEnum(Name = @"ALIVE_ANSWER_TIMEOUT", Value = 244)]
        ALIVE_ANSWER_TIMEOUT = 244,
        [global::ProtoBuf.ProtoEnum(Name = @"SCOUT_NOT_CONNECTED", Value = 245)]
        SCOUT_NOT_CONNECTED = 245,
        [global::ProtoBuf.ProtoEnum(Name = @"UNDEFINED_F6", Value = 246)]
        UNDEFINED_F6 = 246,
        [global::ProtoBuf.ProtoEnum(Name = @"TAGWRITER_NOT_READY_F7", Value = 247)]
        TAGWRITER_NOT_READY_F7 = 247,
        [global::ProtoBuf.ProtoEnum(Name = @"SCOUT_NO_RESPONSE", Value = 250)]
        SCOUT_NO_RESPONSE = 250,
        [global::ProtoBuf.ProtoEnum(Name = @"SCOUT_RESPONSE_TIMEOUT", Value = 251)]
        SCOUT_RESPONSE_TIMEOUT = 251,
        [global::ProtoBuf.ProtoEnum(Name = @"TAGWRITER_NOT_READY_FC", Value = 252)]
        TAGWRITER_NOT_READY_FC = 252,
        [global::ProtoBuf.ProtoEnum(Name = @"TAGWRITER_READWRITE_TIMEOUT", Value = 255)]
        TAGWRITER_READWRITE_TIMEOUT = 255,
        /// <summary>
        /// Timeout is the same value as TAGWRITER_READWRITE_TIMEOUT (255). An exception with either
        /// code cannot be told apart.
        /// </summary>
        Timeout = TAGWRITER_READWRITE_TIMEOUT
    }

}
