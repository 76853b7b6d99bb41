/*
 * Carries a single power reading in protobuf field 1 and maps it to a PowerType for callers.
 */
using System.ComponentModel;
using ProtoBuf;
namespace Elronex.Device.AlphaBase.Messages
{
    [global::ProtoBuf.ProtoContract(Name = @"AlphaBaseBatteryPower")]
    public class AlphaBaseBatteryPower : IAlphaBaseMessage, global::ProtoBuf.IExtensible
    {

        public enum PowerType
        {
            PowerPlug = 0,
            Accumulator = 1,
        }
        public PowerType PoweredBy
        {
            // Only the exact value 255 maps to PowerPlug. Anything else maps to Accumulator,
            // including 0 when field 1 was absent. For example, 255 gives PowerPlug and 80 gives
            // Accumulator.
            get { return power == 255 ? PowerType.PowerPlug : PowerType.Accumulator; }
        }
        private int _power;
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name = @"power", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int power
        {
            get { return _power; }
            set { _power = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
