/*
 * Carries a location update for a node. Address text sits in tags 1 to 5, the position as
 * longitude, latitude and accuracy integers in tags 10 to 12, and the node id, node name and
 * timestamp in tags 20 to 22. All members are plain settable properties with no logic.
 * protobuf-net writes only those that differ from their defaults, so an update setting just a few
 * fields yields a short message.
 */
using System.ComponentModel;
using Elronex.AlphaService.Messages;
using Elronex.AlphaService.Telemetry.Messages.Interfaces;
using ProtoBuf;


namespace Elronex.AlphaService.Telemetry.Messages
{
    /// <summary>
    /// Registered under the message type "location_change" and flagged as forwarded, like the other
    /// node commands that implement ICloudCommand.
    /// </summary>
    [AwsMessage(MessageType = "location_change", IsForwarded = true)]
    [ProtoContract(Name = @"CommandLocationChange")]
    public class CommandLocationChange : ITelemetryMessage, ICloudCommand, IExtensible
    {
        /// <summary>
        /// Each address string starts as "", equal to its DefaultValue, so unset parts of the
        /// address are not written.
        /// </summary>
        private string _street = "";
        [ProtoMember(1, IsRequired = false, Name = @"street", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue("")]
        public string street
        {
            get { return _street; }
            set { _street = value; }
        }
        private string _city = "";
        [ProtoMember(2, IsRequired = false, Name = @"city", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue("")]
        public string city
        {
            get { return _city; }
            set { _city = value; }
        }
        private string _postal_code = "";
        [ProtoMember(3, IsRequired = false, Name = @"postal_code", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue("")]
        public string postal_code
        {
            get { return _postal_code; }
            set { _postal_code = value; }
        }
        private string _country = "";
        [ProtoMember(4, IsRequired = false, Name = @"country", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue("")]
        public string country
        {
            get { return _country; }
            set { _country = value; }
        }
        private string _description = "";
        [ProtoMember(5, IsRequired = false, Name = @"description", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue("")]
        public string description
        {
            get { return _description; }
            set { _description = value; }
        }
        /// <summary>
        /// FixedSize writes the int as four bytes whatever its value; a negative int as a plain
        /// varint would take ten bytes. A value of 0 equals the DefaultValue and is omitted.
        /// </summary>
        private int _longitude;
        [ProtoMember(10, IsRequired = false, Name = @"longitude", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [DefaultValue(default(int))]
        public int longitude
        {
            get { return _longitude; }
            set { _longitude = value; }
        }
        private int _latitude;
        [ProtoMember(11, IsRequired = false, Name = @"latitude", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [DefaultValue(default(int))]
        public int latitude
        {
            get { return _latitude; }
            set { _latitude = value; }
        }
        /// <summary>
        /// Encoded like the coordinates: four bytes when non-zero, nothing when zero.
        /// </summary>
        private int _accuracy;
        [ProtoMember(12, IsRequired = false, Name = @"accuracy", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [DefaultValue(default(int))]
        public int accuracy
        {
            get { return _accuracy; }
            set { _accuracy = value; }
        }
        /// <summary>
        /// Raw id bytes exactly as the caller sets them; null leaves tag 20 out of the output.
        /// </summary>
        private byte[] _node_id;
        [ProtoMember(20, IsRequired = false, Name = @"node_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue(null)]
        public byte[] node_id
        {
            get { return _node_id; }
            set { _node_id = value; }
        }
        private string _node_name = "";
        [ProtoMember(21, IsRequired = false, Name = @"node_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue("")]
        public string node_name
        {
            get { return _node_name; }
            set { _node_name = value; }
        }
        private long _timestamp;
        /// <summary>
        /// ZigZag keeps negative values short, for example -1 becomes 1.
        /// </summary>
        [ProtoMember(22, IsRequired = false, Name = @"timestamp", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [DefaultValue(default(long))]
        public long timestamp
        {
            get { return _timestamp; }
            set { _timestamp = value; }
        }
        /// <summary>
        /// Keeps unknown wire fields for round trips.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
