/*
 * Protobuf-net message with an instrument id, an hour and a minute, all optional signed varints
 * that default to 0. The hour and minute are stored as plain ints, and nothing here checks their
 * range or turns them into a time value. Equality and the hash code use all three ints plus the
 * extension object. The explicit IExtensible member keeps fields that have no property here.
 */
using System.ComponentModel;
using ProtoBuf;

namespace Elronex.Device.TagWriter.Messages
{
    [ProtoContract(Name = @"AlphaScoutClockTimeRequest")]
    public class AlphaScoutClockTimeRequest : ITagWriterAlphaScoutMessageData, IExtensible
    {
        [DefaultValue(default(int))]
        [ProtoMember(1, IsRequired = false, Name = @"instrument_id", DataFormat = DataFormat.TwosComplement)]
        public int instrument_id
        {
            get => _instrument_id;
            set => _instrument_id = value;
        }

        [DefaultValue(default(int))]
        [ProtoMember(2, IsRequired = false, Name = @"real_time_clock_hour", DataFormat = DataFormat.TwosComplement)]
        public int real_time_clock_hour
        {
            get => _real_time_clock_hour;
            set => _real_time_clock_hour = value;
        }

        [DefaultValue(default(int))]
        [ProtoMember(3, IsRequired = false, Name = @"real_time_clock_minute", DataFormat = DataFormat.TwosComplement)]
        public int real_time_clock_minute
        {
            get => _real_time_clock_minute;
            set => _real_time_clock_minute = value;
        }

        private IExtension extensionObject;
        int _instrument_id;
        int _real_time_clock_hour;
        int _real_time_clock_minute;

        public override bool Equals(object obj)
        {
            if (obj == null) { return false; }

            if (ReferenceEquals(this, obj)) { return true; }

            if (obj.GetType() != typeof(AlphaScoutClockTimeRequest)) { return false; }

            return Equals((AlphaScoutClockTimeRequest)obj);
        }

        public bool Equals(AlphaScoutClockTimeRequest other)
        {
            if (other == null) { return false; }

            if (ReferenceEquals(this, other)) { return true; }

            // Hour and minute are compared separately, so 1:00 and 0:60 are different messages.
            return other._instrument_id == _instrument_id && other._real_time_clock_hour == _real_time_clock_hour && other._real_time_clock_minute == _real_time_clock_minute && Equals(other.extensionObject, extensionObject);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // The fields fold in the order instrument, hour, minute. Example: instrument 1,
                // hour 2 and minute 3 with no extension give ((397 ^ 2) * 397 ^ 3) * 397 with
                // wrapping.
                return ((((_instrument_id*397) ^ _real_time_clock_hour)*397) ^ _real_time_clock_minute)*397 ^ (extensionObject != null ? extensionObject.GetHashCode() : 0);
            }
        }

        public static bool operator ==(AlphaScoutClockTimeRequest left, AlphaScoutClockTimeRequest right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(AlphaScoutClockTimeRequest left, AlphaScoutClockTimeRequest right)
        {
            return !Equals(left, right);
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
          => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
