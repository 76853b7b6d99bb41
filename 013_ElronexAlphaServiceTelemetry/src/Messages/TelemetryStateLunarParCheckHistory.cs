/*
 * Records the times of one par check as five optional long timestamps: requested, received,
 * confirmed, cleared and no response. Each is ZigZag encoded and left off the wire when it is 0,
 * so a step that has not happened reads back as 0. Fields this class does not map are kept in
 * extensionObject.
 */
using ProtoBuf;

namespace Elronex.AlphaService.Telemetry.Messages
{
    [ProtoContract(Name = @"TelemetryStateLunarParCheckHistory")]
    public class TelemetryStateLunarParCheckHistory : ProtoBuf.IExtensible
    {
        /// <summary>
        /// The five values are independent: the class enforces no order among them, and setting one
        /// leaves the others untouched.
        /// </summary>
        private long _requested_at;
        [ProtoMember(1, IsRequired = false, Name = @"requested_at", DataFormat = DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long requested_at
        {
            get { return this._requested_at; }
            set { this._requested_at = value; }
        }

        private long _received_at;
        [ProtoMember(2, IsRequired = false, Name = @"received_at", DataFormat = DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long received_at
        {
            get { return this._received_at; }
            set { this._received_at = value; }
        }

        private long _confirmed_at;
        [ProtoMember(3, IsRequired = false, Name = @"confirmed_at", DataFormat = DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long confirmed_at
        {
            get { return this._confirmed_at; }
            set { this._confirmed_at = value; }
        }

        private long _cleared_at;
        [ProtoMember(4, IsRequired = false, Name = @"cleared_at", DataFormat = DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long cleared_at
        {
            get { return this._cleared_at; }
            set { this._cleared_at = value; }
        }

        /// <summary>
        /// no_response_at is stored apart from confirmed_at and cleared_at, so a reader has to look
        /// at each field to learn how the check ended.
        /// </summary>
        private long _no_response_at;
        [ProtoMember(5, IsRequired = false, Name = @"no_response_at", DataFormat = DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long no_response_at
        {
            get { return this._no_response_at; }
            set { this._no_response_at = value; }
        }

        /// <summary>
        /// Unknown fields read from the wire are kept here and written back when the message is
        /// serialized again.
        /// </summary>
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
