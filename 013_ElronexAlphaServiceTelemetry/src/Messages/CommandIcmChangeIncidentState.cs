/*
 * Protobuf command that sets the incident state of the item named by id. Id is a Guid view over
 * the id bytes, and IncidentState maps between the device-side enum and the wire enum.
 */
using System;
using System.ComponentModel;
using Elronex.AlphaService.Messages;
using ProtoBuf;

namespace Elronex.AlphaService.Telemetry.Messages
{
    [ProtoContract(Name = "CommandIcmChangeIncidentState")]
    public class CommandIcmChangeIncidentState : ITelemetryMessage, IExtensible
    {
        private byte[] _id;
        private TelemetryStateIcmIncidentState _incident_state;
        private IExtension extensionObject;

        public Guid Id
        {
            get => new Guid(id);
            set => id = value.ToByteArray();
        }

        public Elronex.AlphaService.Telemetry.Devices.IcmIncidentState IncidentState
        {
            // Plain casts carry the underlying number across, so the mapping holds only while both
            // enums keep the same numeric values.
            get => (Devices.IcmIncidentState)incident_state;
            set => incident_state = (TelemetryStateIcmIncidentState)value;
        }

        [ProtoMember(1, IsRequired = true, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public byte[] id
        {
            get => _id;
            set => _id = value;
        }

        /// <summary>
        /// Optional. The NONE default is not written, and an absent field reads back as NONE, so
        /// the two cases cannot be told apart.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name = @"incident_state", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [DefaultValue(TelemetryStateIcmIncidentState.NONE)]
        public TelemetryStateIcmIncidentState incident_state
        {
            get => _incident_state;
            set => _incident_state = value;
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
