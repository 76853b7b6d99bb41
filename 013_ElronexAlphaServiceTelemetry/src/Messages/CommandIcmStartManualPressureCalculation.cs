/*
 * Describes a protobuf-net command message with two required fields: a raw identifier and a
 * started_at value. It exposes no Guid view, so callers set the identifier bytes directly.
 */
using ProtoBuf;

namespace Elronex.AlphaService.Telemetry.Messages
{
    [ProtoContract(Name = "CommandIcmStartManualPressureCalculation")]
    public class CommandIcmStartManualPressureCalculation : ITelemetryMessage, IExtensible
    {

        private byte[] _id;
        [ProtoMember(1, IsRequired = true, Name = "id", DataFormat = DataFormat.Default)]
        public byte[] id
        {
            get => _id;
            set => _id = value;
        }

        private long _started_at;
        /// <summary>
        /// ZigZag encoding keeps small negative values short: -1 is written as 1, and 1 as 2.
        /// Because the field is required, a value of 0 is still written.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = "started_at", DataFormat = DataFormat.ZigZag)]
        public long started_at
        {
            get => _started_at;
            set => _started_at = value;
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
