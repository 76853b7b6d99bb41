/*
 * Declares three types. The first is a protobuf-net message carrying an ecp_name with node,
 * timestamp and command state. The second is an abstract base that adds a nullable parent node id.
 * The third is a confirmation message built on that base with a required serial number. Each
 * message is filled through its setters and written by protobuf-net under its fixed tag numbers;
 * the base-class property belongs to no contract.
 */
using System;
using System.ComponentModel;
using Elronex.AlphaService.Messages;
using Elronex.AlphaService.Telemetry.Messages.Interfaces;
using ProtoBuf;

namespace Elronex.AlphaService.Telemetry.Messages
{
    /// <summary>
    /// Tags 1 to 4 match the layout of CommandEcbEcoName, and tag 5 adds the command state.
    /// </summary>
    [AwsMessage(MessageType = "ecp_name", IsForwarded = true)]
    [ProtoContract(Name = @"CommandEcbEcpName")]
    public class CommandEcbEcpName : ITelemetryMessage, ICloudCommand, IExtensible
    {
        private string _ecp_name = "";
        [ProtoMember(1, IsRequired = false, Name = @"ecp_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue("")]
        public string ecp_name
        {
            get { return _ecp_name; }
            set { _ecp_name = value; }
        }
        private byte[] _node_id;
        [ProtoMember(2, IsRequired = false, Name = @"node_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue(null)]
        public byte[] node_id
        {
            get { return _node_id; }
            set { _node_id = value; }
        }
        private string _node_name = "";
        [ProtoMember(3, IsRequired = false, Name = @"node_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue("")]
        public string node_name
        {
            get { return _node_name; }
            set { _node_name = value; }
        }
        private long _timestamp;
        [ProtoMember(4, IsRequired = false, Name = @"timestamp", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [DefaultValue(default(long))]
        public long timestamp
        {
            get { return _timestamp; }
            set { _timestamp = value; }
        }
        private EcbEcpNameCommandState _state;
        /// <summary>
        /// The enum is written as a plain varint; unlike the other members here it carries no
        /// DefaultValue attribute.
        /// </summary>
        [ProtoMember(5, IsRequired = false, Name = @"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public EcbEcpNameCommandState state
        {
            get { return _state; }
            set { _state = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// ParentNode has no ProtoMember, so protobuf-net leaves it out of the bytes of derived
    /// messages; it travels only with the object in memory.
    /// </summary>
    public abstract class CommandLunarParCheckBase
    {
        /// <summary>
        /// Parent node id
        /// </summary>
        public Guid? ParentNode { get; set; }
    }

    /// <summary>
    /// Unlike the eco and ecp name commands, this sets no IsForwarded flag and does not implement
    /// ICloudCommand.
    /// </summary>
    [AwsMessage(MessageType = "lunar_par_check_confirmed")]
    [ProtoContract(Name = @"CommandLunarConfirmParCheck")]
    public class CommandLunarConfirmParCheck : CommandLunarParCheckBase, ITelemetryMessage, IExtensible
    {
        private long _serialnumber;
        
        /// <summary>
        /// IsRequired = true makes protobuf-net write the serial even when it is zero, so tag 1 is
        /// always present in the output.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"serialnumber", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public long serialnumber
        {
            get { return this._serialnumber; }
            set { this._serialnumber = value; }
        }
        /// <summary>
        /// Holds unknown wire fields so they are written back out unchanged.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
