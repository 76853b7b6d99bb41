/*
 * Protobuf-net message with an instrument id and a calendar date stored as separate day, month and
 * year ints. RealTimeClock converts between those ints and a DateTime, and turns a year below 100
 * into a full year relative to the current date. Equality and the hash code use the raw ints, not
 * the DateTime, together with the extension object. The explicit IExtensible member holds fields
 * the serializer does not map.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace Elronex.Device.TagWriter.Messages
{
    [ProtoContract(Name = @"AlphaScoutClockDateRequest")]
    public class AlphaScoutClockDateRequest : ITagWriterAlphaScoutMessageData, IExtensible
    {
        [DefaultValue(default(int))]
        [ProtoMember(1, IsRequired = false, Name = @"instrument_id", DataFormat = DataFormat.TwosComplement)]
        public int instrument_id
        {
            get => _instrument_id;
            set => _instrument_id = value;
        }

        [DefaultValue(default(int))]
        [ProtoMember(2, IsRequired = false, Name = @"real_time_clock_day", DataFormat = DataFormat.TwosComplement)]
        public int real_time_clock_day
        {
            get => _real_time_clock_day;
            set => _real_time_clock_day = value;
        }

        [DefaultValue(default(int))]
        [ProtoMember(3, IsRequired = false, Name = @"real_time_clock_month", DataFormat = DataFormat.TwosComplement)]
        public int real_time_clock_month
        {
            get => _real_time_clock_month;
            set => _real_time_clock_month = value;
        }

        [DefaultValue(default(int))]
        [ProtoMember(4, IsRequired = false, Name = @"real_time_clock_year", DataFormat = DataFormat.TwosComplement)]
        public int real_time_clock_year
        {
            get => _real_time_clock_year;
            set => _real_time_clock_year = value;
        }

        private IExtension extensionObject;
        int _instrument_id;
        int _real_time_clock_day;
        int _real_time_clock_month;
        int _real_time_clock_year;

        /// <summary>
        /// Not a ProtoMember, so it is never serialized. It only reads and writes the three date
        /// fields.
        /// </summary>
        public DateTime RealTimeClock
        {
            get
            {
                var year = real_time_clock_year;
                // Years of 100 or more are used as stored. Smaller values are taken as the last
                // two digits of a year.
                if (year < 100)
                {
                    // A two-digit year later than this year's two digits falls in the previous
                    // century, and any other value falls in the current one. With the clock at
                    // 2025, 30 becomes 1930, while 25 and 24 become 2025 and 2024. DateTime.Now is
                    // read on each get, so the same stored 26 reads as 1926 during 2025 and as
                    // 2026 from 2026 on.
                    year = (year > GetTwoDigitYearFromDate(DateTime.Now)) ?
                        year + GetCurrentCentury() - 100 :
                        year + GetCurrentCentury();
                }

                // The DateTime constructor throws ArgumentOutOfRangeException for a month or day
                // out of range. That includes the default 0, so reading this from a fresh instance
                // throws.
                return new DateTime(year, real_time_clock_month, real_time_clock_day, 0, 0, 0);
            }
            set
            {
                // The full four-digit year is stored, so a value set here reads back unchanged
                // through the year of 100 or more path.
                real_time_clock_year = value.Year;
                real_time_clock_month = value.Month;
                real_time_clock_day = value.Day;
            }
        }

        /// <summary>
        /// Takes the year modulo 100, for example 2025 gives 25.
        /// </summary>
        private static byte GetTwoDigitYearFromDate(DateTime dateTime)
        {
            // For a positive year the remainder is 0 to 99, so the byte holds it exactly.
            return (byte)(dateTime.Year % 100);
        }

        /// <summary>
        /// Subtracts the two-digit part from the year, so 2025 gives 2000.
        /// </summary>
        private static int GetCurrentCentury()
        {
            var year = DateTime.Now.Year;
            var twoDigitYear = GetTwoDigitYearFromDate(DateTime.Now);
            return year - twoDigitYear;
        }

        public override bool Equals(object obj)
        {
            if (obj == null) { return false; }

            if (ReferenceEquals(this, obj)) { return true; }

            if (obj.GetType() != typeof(AlphaScoutClockDateRequest)) { return false; }

            return Equals((AlphaScoutClockDateRequest)obj);
        }

        public bool Equals(AlphaScoutClockDateRequest other)
        {
            if (other == null) { return false; }

            if (ReferenceEquals(this, other)) { return true; }

            // Compares the raw stored ints, so a year of 25 and a year of 2025 differ even though
            // RealTimeClock may give the same date for both.
            return other._instrument_id == _instrument_id && other._real_time_clock_day == _real_time_clock_day && other._real_time_clock_month == _real_time_clock_month && other._real_time_clock_year == _real_time_clock_year && Equals(other.extensionObject, extensionObject);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Folds instrument, day, month and year in that order, multiplying by 397 before
                // each XOR, and wraps on overflow.
                return ((((_instrument_id*397) ^ _real_time_clock_day)*397 ^ _real_time_clock_month)*397 ^ _real_time_clock_year)*397 ^ (extensionObject != null ? extensionObject.GetHashCode() : 0);
            }
        }

        public static bool operator ==(AlphaScoutClockDateRequest left, AlphaScoutClockDateRequest right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(AlphaScoutClockDateRequest left, AlphaScoutClockDateRequest right)
        {
            return !Equals(left, right);
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
          => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
