/*
 * Describes a protobuf-net command message that pairs a required identifier with a pressure value.
 * The Guid-typed Id property is not written itself; it only converts the bytes in field 1.
 */
using ProtoBuf;
using System;
using System.ComponentModel;

namespace Elronex.AlphaService.Telemetry.Messages
{
    [ProtoContract(Name = "CommandIcmChangePressure")]
    public class CommandIcmChangePressure : ITelemetryMessage, IExtensible
    {
		public System.Guid Id { get => new Guid(id); set => id = value.ToByteArray(); }

		private byte[] _id;
        [ProtoMember(1, IsRequired = true, Name = "id", DataFormat = DataFormat.Default)]
        public byte[] id {
            get => _id;
            set => _id = value;
        }

        /// <summary>
        /// Because the DefaultValue is 0, a pressure of exactly 0 is left off the wire. When the
        /// field is absent, it reads back as 0.
        /// </summary>
        private double _current_pressure_psi;
        [ProtoMember(2, IsRequired = false, Name = "current_pressure_psi", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(double))]
        public double current_pressure_psi
        {
            get => _current_pressure_psi;
            set => _current_pressure_psi = value;
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
