/*
 * Describes a beeper request as a protobuf-net contract: a required sound choice from the nested
 * enum, plus an optional volume, frequency and on and off times. The enum gives extra names to its
 * six wire values, so the encoded message carries only the number. Equality and hashing use only
 * the sound choice; volume, frequency and the two times take no part.
 */
using ProtoBuf;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

namespace Elronex.Device.SLS.TagWriter.Messages
{
    [ProtoContract(Name = @"TWN4Beep")]
    public class TWN4Beep : ITWN4Message, IExtensible
    {
        #region Equality operators
        /// <summary>
        /// Compares the two enum values through object.Equals, so requests with the same beep but
        /// different volume or timing are equal.
        /// </summary>
        public bool Equals(TWN4Beep other)
        {
            if (other == null) { return false; }
            if (ReferenceEquals(this, other)) { return true; }
            return Equals(other.beep, this.beep);
        }

        public override bool Equals(object obj)
        {
            if (obj == null) { return false; }
            if (ReferenceEquals(this, obj)) { return true; }
            if (obj.GetType() != typeof(TWN4Beep)) { return false; }
            return Equals((TWN4Beep)obj);
        }

        /// <summary>
        /// Matches Equals, since both read beep alone.
        /// </summary>
        public override int GetHashCode()
        {
            return beep.GetHashCode();
        }

        public static bool operator ==(TWN4Beep left, TWN4Beep right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(TWN4Beep left, TWN4Beep right)
        {
            return !Equals(left, right);
        }
        #endregion

        #region Public interface

        /// <summary>
        /// Only the first six members carry ProtoEnum names; the rest are aliases with the same
        /// numbers, so Push and Duration both encode as 1. Enum.ToString on an aliased value may
        /// return any of the names that share its number.
        /// </summary>
        [ProtoContract(Name = @"Beep")]
        public enum Beep
        {
            [ProtoEnum(Name = @"SIMPLE_LOW", Value = 0)]
            SIMPLE_LOW = 0,
            [ProtoEnum(Name = @"SIMPLE_HIGH", Value = 1)]
            SIMPLE_HIGH = 1,
            [ProtoEnum(Name = @"CUSTOM", Value = 2)]
            CUSTOM = 2,
            [ProtoEnum(Name = @"CONNECTED", Value = 16)]
            CONNECTED = 16,
            [ProtoEnum(Name = @"DISCONNECTED", Value = 17)]
            DISCONNECTED = 17,
            [ProtoEnum(Name = @"IMPERIAL_MARCH", Value = 255)]
            IMPERIAL_MARCH = 255,
            SoundOK = SIMPLE_LOW,
            Ready = SIMPLE_LOW,
            Duration = SIMPLE_HIGH,
            Push = SIMPLE_HIGH,
            Custom = CUSTOM,
            Note = CUSTOM,
            Ok1 = CONNECTED,
            A_11_200msec_700Hz = CONNECTED,
            Ok2 = DISCONNECTED,
            E_11_1000msec_3200Hz = DISCONNECTED,
            ImperialMarch = IMPERIAL_MARCH,
        }

        /// <summary>
        /// Defaults to SIMPLE_LOW, value 0.
        /// </summary>
        private TWN4Beep.Beep _beep;

        /// <summary>
        /// IsRequired makes protobuf-net write beep even when it is 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"beep", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public TWN4Beep.Beep beep
        {
            get { return _beep; }
            set { _beep = value; }
        }

        /// <summary>
        /// Starts at 100 to match DefaultValue. protobuf-net does not write 100, and a reader gets
        /// 100 back from this initializer, so the two must change together.
        /// </summary>
        private int _volume = (int)100;

        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"volume", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue((int)100)]
        public int volume
        {
            get { return _volume; }
            set { _volume = value; }
        }

        /// <summary>
        /// frequency, on_time and off_time default to 0 and are omitted from the message while 0.
        /// </summary>
        private int _frequency = default;

        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"frequency", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int frequency
        {
            get { return _frequency; }
            set { _frequency = value; }
        }

        private int _on_time = default;

        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"on_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int on_time
        {
            get { return _on_time; }
            set { _on_time = value; }
        }

        private int _off_time = default;

        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"off_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int off_time
        {
            get { return _off_time; }
            set { _off_time = value; }
        }

        /// <summary>
        /// Keeps unknown protobuf fields from a decoded message.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        #endregion
    }
}
