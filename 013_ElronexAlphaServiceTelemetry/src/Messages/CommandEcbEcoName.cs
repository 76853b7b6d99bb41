/*
 * Defines a protobuf-net message that carries an eco_name value along with the node it concerns
 * and a timestamp. Callers fill the settable properties, and the serializer writes each one under
 * its fixed tag number.
 */
using System.ComponentModel;
using Elronex.AlphaService.Messages;
using Elronex.AlphaService.Telemetry.Messages.Interfaces;
using ProtoBuf;

namespace Elronex.AlphaService.Telemetry.Messages
{
    /// <summary>
    /// The attribute pairs the class with the message type "eco_name". Tags 1 to 4 below form the
    /// wire contract, so renumbering them breaks readers of data already written.
    /// </summary>
    [AwsMessage(MessageType = "eco_name", IsForwarded = true)]
    [ProtoContract(Name = @"CommandEcbEcoName")]
    public class CommandEcbEcoName : ITelemetryMessage, ICloudCommand, IExtensible
    {
        /// <summary>
        /// Starts as an empty string, which equals its DefaultValue, so protobuf-net writes nothing
        /// for it until a non-empty name is set.
        /// </summary>
        private string _eco_name = "";
        [ProtoMember(1, IsRequired = false, Name = @"eco_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue("")]
        public string eco_name
        {
            get { return _eco_name; }
            set { _eco_name = value; }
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
        /// <summary>
        /// ZigZag maps signed values to small unsigned ones (0 to 0, -1 to 1, 1 to 2), so negative
        /// timestamps stay short on the wire.
        /// </summary>
        [ProtoMember(4, IsRequired = false, Name = @"timestamp", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [DefaultValue(default(long))]
        public long timestamp
        {
            get { return _timestamp; }
            set { _timestamp = value; }
        }
        /// <summary>
        /// Keeps fields read from the wire that this contract does not declare, so they survive a
        /// read-then-write round trip.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
