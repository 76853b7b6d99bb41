/*
 * Describes a protobuf-net command message whose one declared field is the required raw
 * identifier. Through IExtensible it keeps any fields it does not declare, so those fields survive
 * a read followed by a rewrite.
 */
using ProtoBuf;

namespace Elronex.AlphaService.Telemetry.Messages
{
    [ProtoContract(Name = "CommandIcmStopManualPressureCalculation")]
    public class CommandIcmStopManualPressureCalculation : ITelemetryMessage, IExtensible
    {

        private byte[] _id;
        [ProtoMember(1, IsRequired = true, Name = "id", DataFormat = DataFormat.Default)]
        public byte[] id
        {
            get => _id;
            set => _id = value;
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
