/*
 * Defines three protobuf-net message contracts for programming firmware on internal CAN devices: a
 * request and two status replies. The request carries an identifier, the total firmware size, a
 * part size and a list of file transfer entries. Each reply repeats the identifier at tag 1 and
 * reports an OperationStatus, and the progress reply also adds a percentage. The classes hold
 * plain data with no logic and no required order of calls. Each class keeps its own extension
 * storage, so fields it does not know about are kept through deserialization and reserialization.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;

namespace Elronex.Device.G1.Bt.Messages
{
//<summary>
//Request to program firmware on internal CAN devices.
//</summary>
    [Serializable]
    [ProtoContract(Name = @"G1CanFirmwareProgramRequest")]
    public class G1CanFirmwareProgramRequest : global::ProtoBuf.IExtensible
    {
        public G1CanFirmwareProgramRequest() {}

        private byte[] _requestId;

        /// <summary>
        /// Because the field is marked IsRequired, protobuf-net writes it even when it holds a
        /// default value. With DataFormat.Default, the byte array is encoded as a length-delimited
        /// field.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"requestId", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public byte[] requestId
        {
            get { return _requestId; }
            set { _requestId = value; }
        }

        private long _firmwareSize;

        /// <summary>
        /// TwosComplement encodes the value as a plain varint, so small positive sizes take only a
        /// few bytes, but any negative value takes ten.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"firmwareSize", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long firmwareSize
        {
            get { return _firmwareSize; }
            set { _firmwareSize = value; }
        }

//<summary>
//The number of bytes contained in each part of the firmware file.
//</summary>
        private int _partSize;

        /// <summary>
        /// The tag numbers used by this class are 1, 2, 4 and 6. Renumbering any of them breaks
        /// wire compatibility with peers that still use the existing numbers.
        /// </summary>
        [ProtoMember(4, IsRequired = true, Name = @"partSize", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int partSize
        {
            get { return _partSize; }
            set { _partSize = value; }
        }

//<summary>
//Firmware files to be transfered
//</summary>
        private readonly List<G1FirmwareTransferRequest> _fileTransfers =
            new List<G1FirmwareTransferRequest>();

        /// <summary>
        /// The property has only a getter, so protobuf-net adds deserialized items to the existing
        /// readonly list instead of replacing it. The list is never null and starts out empty.
        /// </summary>
        [ProtoMember(6, Name = @"fileTransfers", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<G1FirmwareTransferRequest> fileTransfers
        {
            get { return _fileTransfers; }
        }

        /// <summary>
        /// Backing store for unknown fields, which is null until an extension is first needed.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;

        /// <summary>
        /// Passes the field by ref so the helper can create and store the extension object when
        /// createIfMissing is true and none exists yet.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

//<summary>
//Response indicating the status of the request.
//</summary>
    [Serializable]
    [ProtoContract(Name = @"G1CanFirmwareProgramResponse")]
    public class G1CanFirmwareProgramResponse : global::ProtoBuf.IExtensible
    {
        public G1CanFirmwareProgramResponse() {}

        private byte[] _requestId;

        [ProtoMember(1, IsRequired = true, Name = @"requestId", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public byte[] requestId
        {
            get { return _requestId; }
            set { _requestId = value; }
        }

        private OperationStatus _status;

        /// <summary>
        /// The enum is written as its underlying integer in varint form.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public OperationStatus status
        {
            get { return _status; }
            set { _status = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

//<summary>
//Response indicating the status of a programming operation.
//</summary>
    [Serializable]
    [ProtoContract(Name = @"G1CanFirmwareProgressResponse")]
    public class G1CanFirmwareProgressResponse : global::ProtoBuf.IExtensible
    {
        public G1CanFirmwareProgressResponse() {}

        private byte[] _requestId;

        [ProtoMember(1, IsRequired = true, Name = @"requestId", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public byte[] requestId
        {
            get { return _requestId; }
            set { _requestId = value; }
        }

        private OperationStatus _status;

        [ProtoMember(2, IsRequired = true, Name = @"status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public OperationStatus status
        {
            get { return _status; }
            set { _status = value; }
        }

        private int _percent;

        /// <summary>
        /// No range is enforced here, so any int, including negative values or values above 100, is
        /// serialized as sent.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"percent", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int percent
        {
            get { return _percent; }
            set { _percent = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
