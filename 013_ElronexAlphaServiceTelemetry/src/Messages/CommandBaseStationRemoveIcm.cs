/*
 * Describes a command message with one declared identifier field, serialized with protobuf-net.
 * The Guid-typed IcmId property is not serialized; it only converts to and from the raw bytes held
 * in field 2.
 */
using ProtoBuf;
using System;

namespace Elronex.AlphaService.Telemetry.Messages
{
    [ProtoContract(Name = "CommandBaseStationRemoveIcm")]
    public class CommandBaseStationRemoveIcm : ITelemetryMessage, IExtensible
    {
		public System.Guid IcmId { get => new Guid(icm_guid); set => icm_guid = value.ToByteArray(); }

		private byte[] _icm_guid;
        [ProtoMember(2, IsRequired = true, Name = "icm_guid", DataFormat = DataFormat.Default)]
        public byte[] icm_guid
        {
            get => _icm_guid;
            set => _icm_guid = value;
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
