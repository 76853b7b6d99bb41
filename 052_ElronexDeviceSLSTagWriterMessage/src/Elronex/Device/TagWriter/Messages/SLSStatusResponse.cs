/*
 * Holds a tag writer status reply as a protobuf-net message with one optional field, an error code
 * backed by a private field that starts at NONE (0). The default is NONE and the field is not
 * required, so protobuf-net leaves a NONE code off the wire. A reply that lacks the field reads
 * back as NONE, because the backing field keeps its starting value.
 */
using ProtoBuf;
using System.ComponentModel;


namespace Elronex.Device.TagWriter.Messages
{
    [ProtoContract(Name = @"SLSStatusResponse")]
    public partial class SLSStatusResponse :  IExtensible
    {
        private ErrorCode _error_code;

        [ProtoContract(Name = @"ErrorCode")]
        public enum ErrorCode
        {
            [ProtoEnum(Name = @"NONE", Value = 0)]
            NONE = 0,
            [ProtoEnum(Name = @"TAGWRITER_ERROR", Value = 224)]
            TAGWRITER_ERROR = 224,
            [ProtoEnum(Name = @"TAGWRITER_INVALID_TAG", Value = 225)]
            TAGWRITER_INVALID_TAG = 225,
            [ProtoEnum(Name = @"TAGWRITER_READ_TAG_FAILED", Value = 226)]
            TAGWRITER_READ_TAG_FAILED = 226,
            [ProtoEnum(Name = @"TAGWRITER_READWRITE_TIMEOUT", Value = 255)]
            TAGWRITER_READWRITE_TIMEOUT = 255,
            /// <summary>
            /// Equals 256, one above the largest attributed code (255), and has no ProtoEnum
            /// attribute.
            /// </summary>
            st_CommunicationsError = 0x100
        }

        public SLSStatusResponse() { }

        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"error_code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(ErrorCode.NONE)]
        public ErrorCode error_code
        {
            get { return _error_code; }
            set { _error_code = value; }
        }

        IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
