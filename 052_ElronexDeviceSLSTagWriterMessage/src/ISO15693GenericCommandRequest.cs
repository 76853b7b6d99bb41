/*
 * Describes one ISO 15693 command for a tag writer as a protobuf-net message: the command code is
 * required, while flags and the command-dependent bytes are optional and default to 0 and null.
 * Equality is built on hash codes. Equals(object) checks the exact type, then
 * Equals(ISO15693GenericCommandRequest) treats two instances as equal when their GetHashCode
 * results match. The == and != operators route through object.Equals.
 */
using ProtoBuf;
using System;
using System.ComponentModel;


namespace Elronex.Device.SLS.TagWriter.Messages
{
    [ProtoContract(Name = @"ISO15693GenericCommandRequest")]
    public partial class ISO15693GenericCommandRequest : ITWN4Message,  IExtensible
    {
        /// <summary>
        /// Required on the wire, so protobuf-net writes the command code even when it equals the
        /// type's default.
        /// </summary>
        private Command _command;
        /// <summary>
        /// Starts at 0, which matches the DefaultValue on flags; protobuf-net skips writing 0, and
        /// a message without flags reads back as 0.
        /// </summary>
        private int _flags;
        /// <summary>
        /// Null until set; because the member is optional with a null default, protobuf-net writes
        /// nothing for a null array.
        /// </summary>
        private byte[] _data;

        [ProtoContract(Name = @"Command")]
        public enum Command
        {
            [ProtoEnum(Name = @"ALL_INVENTORY", Value = 1)]
            ALL_INVENTORY = 1,
            [ProtoEnum(Name = @"ALL_STAY_QUIET", Value = 2)]
            ALL_STAY_QUIET = 2,
            [ProtoEnum(Name = @"READ_SINGLE_BLOCK", Value = 32)]
            READ_SINGLE_BLOCK = 32,
            /// <summary>
            /// Shares value 32 with READ_SINGLE_BLOCK, so both names compare equal and encode as
            /// 32; turning 32 back into text may yield either name.
            /// </summary>
            Read_Single_Block = READ_SINGLE_BLOCK,
            [ProtoEnum(Name = @"WRITE_SINGLE_BLOCK", Value = 33)]
            WRITE_SINGLE_BLOCK = 33,
            [ProtoEnum(Name = @"LOCK_BLOCK", Value = 34)]
            LOCK_BLOCK = 34,
            [ProtoEnum(Name = @"READ_MULTIPLE_BLOCKS", Value = 35)]
            READ_MULTIPLE_BLOCKS = 35,
            [ProtoEnum(Name = @"WRITE_MULTIPLE_BLOCKS", Value = 36)]
            WRITE_MULTIPLE_BLOCKS = 36,
            [ProtoEnum(Name = @"SELECT", Value = 37)]
            SELECT = 37,
            [ProtoEnum(Name = @"RESET_TO_READY", Value = 38)]
            RESET_TO_READY = 38,
            [ProtoEnum(Name = @"WRITE_AFI", Value = 39)]
            WRITE_AFI = 39,
            [ProtoEnum(Name = @"LOCK_AFI", Value = 40)]
            LOCK_AFI = 40,
            [ProtoEnum(Name = @"WRITE_DSFID", Value = 41)]
            WRITE_DSFID = 41,
            [ProtoEnum(Name = @"LOCK_DSFID", Value = 42)]
            LOCK_DSFID = 42,
            [ProtoEnum(Name = @"GET_SYSTEM_INFORMATION", Value = 43)]
            GET_SYSTEM_INFORMATION = 43,
            [ProtoEnum(Name = @"GET_MULTIPLE_BLOCK_SECURITY_STATUS", Value = 44)]
            GET_MULTIPLE_BLOCK_SECURITY_STATUS = 44
        }

        /// <summary>
        /// Compares only hash codes, so any change to what GetHashCode covers changes which
        /// requests count as equal.
        /// </summary>
        public bool Equals(ISO15693GenericCommandRequest other)
        {
            // This goes through the overloaded ==, which calls object.Equals(other, null); that is
            // true only when other is null, so the check does not recurse.
            if (other == null)
                return false;
            else if (ReferenceEquals(this, other))
                return true;
            else
                return object.Equals(other.GetHashCode(), this.GetHashCode());
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            else if (ReferenceEquals(this, obj))
                return true;
            else if (obj.GetType() != typeof(ISO15693GenericCommandRequest))
                return false;
            return Equals((ISO15693GenericCommandRequest)obj);
        }

        /// <summary>
        /// object.Equals returns true for two nulls, false when only one side is null, and
        /// otherwise calls left.Equals(object).
        /// </summary>
        public static bool operator ==(ISO15693GenericCommandRequest left, ISO15693GenericCommandRequest right) => object.Equals(left, right);

        public static bool operator !=(ISO15693GenericCommandRequest left, ISO15693GenericCommandRequest right) => !object.Equals(left, right);

        public ISO15693GenericCommandRequest() { }

        /// <summary>
        /// ISO15693 command
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"command", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public Command command
        {
            get { return _command; }
            set { _command = value; }
        }

        /// <summary>
        /// Command flags
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"flags", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int flags
        {
            get { return _flags; }
            set { _flags = value; }
        }

        /// <summary>
        /// Command dependent data
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"data", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue(null)]
        public byte[] data
        {
            get { return _data; }
            set { _data = value; }
        }
        IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
