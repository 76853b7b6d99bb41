/*
 * Protobuf command that closes an incident, with an optional end time as a long and an optional
 * incident id as bytes. EndedAt and IncidentId expose these as a nullable DateTime and a nullable
 * Guid through the Helper extension methods.
 */
using System;
using System.ComponentModel;
using Elronex.AlphaService.Messages;
using Elronex.AlphaService.Messages.Helper;
using ProtoBuf;

namespace Elronex.AlphaService.Telemetry.Messages
{
    [ProtoContract(Name = "CommandIncidentClose")]
    public class CommandIncidentClose : ITelemetryMessage, IExtensible
    {
        private long _ended_at;
        private byte[] _incident_id_guid;
        private IExtension extensionObject;

        /// <summary>
        /// Encoded as a plain varint; zero is the default and is not written.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = @"ended_at", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long ended_at
        {
            get => _ended_at;
            set => _ended_at = value;
        }

        [ProtoMember(2, IsRequired = false, Name = @"incident_id_guid", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue(null)]
        public byte[] incident_id_guid
        {
            get => _incident_id_guid;
            set => _incident_id_guid = value;
        }

        public DateTime? EndedAt
        {
            get => ended_at.ToNullableDateTime();
            set => ended_at = value.ToProtoBuf();
        }

        public Guid? IncidentId
        {
            get => incident_id_guid.ToNullableGuid();
            // A null Guid stores null bytes, which leaves field 2 off the wire; a value stores its
            // 16-byte ToByteArray form.
            set => incident_id_guid = value.HasValue ? value.Value.ToByteArray() : null;
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
