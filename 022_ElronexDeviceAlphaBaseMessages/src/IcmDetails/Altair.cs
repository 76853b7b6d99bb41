/*
 * Byte-level details for Altair payloads. AltairDetails packs a message type and a toggle bit into
 * one byte and unpacks them again, raising property-change notifications only when a value really
 * changes. The measurement and sensor-configuration subclasses also reject a byte whose type is
 * not their own.
 */
namespace Elronex.Device.AlphaBase.Messages.IcmDetails
{
    using global::System;
    using System.Collections.Generic;
    using System.Linq;

    public class AltairDetails : IcmStatusDetailsBase
    {
        private bool _toggleBit;
        public bool ToggleBit
        {
            get { return _toggleBit; }
            set
            {
                if (_toggleBit != value)
                {
                    _toggleBit = value;
                    OnPropertyChanged(nameof(ToggleBit));
                }
            }
        }

        private AltairMessageType _internalMessageType;
        public AltairMessageType InternalMessageType
        {
            get => _internalMessageType;
            set
            {
                if (_internalMessageType != value)
                {
                    _internalMessageType = value;
                    OnPropertyChanged(nameof(InternalMessageType));
                }
            }
        }


        public override IEnumerable<byte> GetData()
        {
            // Type goes in bits 0–6 and the toggle in bit 7: type value 2 with ToggleBit true
            // gives 0x02 | 0x80 = 0x82. A type value with bit 7 set would read back as toggle on.
            return new List<byte> { (byte)((byte)InternalMessageType | (ToggleBit ? (byte)0x80 : (byte)0x00)) };
        }

        public override void SetData(IEnumerable<byte> data)
        {
            // Only the first byte is read and later bytes are ignored; an empty sequence makes
            // First throw InvalidOperationException.
            var b = data.First();
            ToggleBit = (b & 0x80) == 0x80;
            InternalMessageType = (AltairMessageType)(b & 0x7F);
        }
    }

    public class AltairMeasurement : AltairDetails
    {
        public override void SetData(IEnumerable<byte> data)
        {
            // Base decoding runs first, so on a type mismatch ToggleBit and InternalMessageType
            // are already updated, and their change events raised, before the exception.
            base.SetData(data);
            if (InternalMessageType != AltairMessageType.AltairMeasurement)
                throw new InvalidCastException(
                    $"Message type '{InternalMessageType}' not compatible to {GetType().Name} (exptected type: {AltairMessageType.AltairMeasurement})");
        }
    }

    public class AltairSensorConfiguration : AltairDetails
    {
        public override void SetData(IEnumerable<byte> data)
        {
            base.SetData(data);
            if (InternalMessageType != AltairMessageType.AltairSensorConfiguration)
                throw new InvalidCastException(
                    $"Message type '{InternalMessageType}' not compatible to {GetType().Name} (exptected type: {AltairMessageType.AltairSensorConfiguration})");
        }
    }
    public class AltairSerialId
    {

    }
    public class AltairCalibration
    {

    }
    public class AltairWait
    {

    }
}
