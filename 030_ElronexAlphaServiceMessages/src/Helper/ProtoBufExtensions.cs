/*
 * Converts nullable and time values to and from plain protobuf field values. Nulls travel as
 * sentinels: int.MaxValue for ints and for second or minute spans, 0 for dates, empty strings, and
 * null bytes for Guid.Empty. DateTime and TimeSpan travel as longs counted from 1970-01-01, either
 * as whole UTC seconds or as raw ticks, chosen per call or by DateTimeSerializeDefault, so both
 * ends must use one mode. The extreme DateTime and TimeSpan values map to long.MaxValue and
 * long.MinValue in both directions.
 */
namespace Elronex.AlphaService.Messages.Helper
{
    using System;
    
    public enum DateTimeSerialize
    {
        UtcAndSec, // Convert to UTC and back on serialize/deserialize. Granularity of seconds 
        Legacy,    // No UTC conversion and granularity of ticks
        Utc = UtcAndSec,
        DateTime = Legacy,
        LocalTime = Legacy,
    }
    
    public static class ProtoBufExtensions
    {
        /// <summary>
        /// Kind is Unspecified; in Legacy mode a value's own Kind is ignored and its ticks are
        /// measured from this origin directly.
        /// </summary>
        public static readonly DateTime EpochOrigin = new DateTime(1970, 1, 1);
        /// <summary>
        /// Sentinel for null, so a real int.MaxValue read back through ToNullableInt also becomes
        /// null.
        /// </summary>
        private const int NullableInt = int.MaxValue;

        /// <summary>
        /// Process-wide and settable; every overload without a DateTimeSerialize argument reads it
        /// at call time, so changing it switches the encoding for all such callers.
        /// </summary>
        public static DateTimeSerialize DateTimeSerializeDefault { get; set; } = DateTimeSerialize.UtcAndSec;

        #region Guid
        /// <summary>
        /// A non-null array must hold exactly 16 bytes for the Guid constructor.
        /// </summary>
        public static Guid ToGuid(byte[] value)
        {
            if (value == null)
            {
                return Guid.Empty;
            }
            
            return new Guid(value);
        }

        public static byte[] ToByteArray(Guid value)
        {
            if (value.Equals(Guid.Empty))
            {
                return null;
            }

            return value.ToByteArray();
        }

        public static Guid? ToNullableGuid(this byte[] bytes)
        {
            if (bytes == null || bytes.Length == 0)
            {
                return null;
            }

            var result = new Guid(bytes);
            return result.Equals(Guid.Empty) ? null : result as Guid?;
        }
        #endregion          
                  
        #region string              
        public static string ToNullableString(this string value)
        {
            // Null and empty both become null, so the two cannot be told apart after a round trip.
            return string.IsNullOrEmpty(value) ? null : value;
        }
        
        public static string ToProtoBuf(this string value)
        {
            return string.IsNullOrEmpty(value) ? string.Empty : value;
        }
        #endregion
                
        #region int
        /// <summary>
        /// Example: null becomes 2147483647, and ToNullableInt turns that back into null.
        /// </summary>
        public static int ToProtoBuf(this int? value)
        {
            return value ?? NullableInt;
        }

        public static int? ToNullableInt(this int value)
        {
            return (value == NullableInt) ? null : value as int?;
        }
        #endregion int

        #region DateTime
        public static long ToProtoBuf(this DateTime? value)
        {
            // Null becomes 0; with UtcAndSec, an instant within the first second after the UTC
            // epoch also encodes to 0, and ToNullableDateTime(long) reads either back as null.
            return value?.ToProtoBuf() ?? 0;
        }

        public static DateTime? ToNullableDateTime(this DateTime value)
        {
            return (value == DateTime.MinValue) ? null : value as DateTime?;
        }

        public static DateTime? ToNullableDateTime(this long value)
        {
            return (value == 0) ? null : value.ToDateTime() as DateTime?;
        }
        #endregion DateTime

        #region TimeSpan
        public static TimeSpan? ToNullableTimeSpan(this int value)
        {
            var result = value.ToNullableInt();
            return result.HasValue ? TimeSpan.FromSeconds(result.Value) as TimeSpan? : null;
        }

        public static int ToProtoBuf(this TimeSpan? value)
        {
            // The double-to-int cast drops the fraction, e.g. 90.7 s gives 90; null gives the
            // int.MaxValue sentinel.
            return (int?)value?.TotalSeconds ?? NullableInt;
        }

        public static TimeSpan? MinutesToNullableTimeSpan(this int value)
        {
            var result = value.ToNullableInt();
            return result.HasValue ? TimeSpan.FromMinutes(result.Value) as TimeSpan? : null;
        }

        public static int MinutesToProtoBuf(this TimeSpan? value)
        {
            return (int?)value?.TotalMinutes ?? NullableInt;
        }      
        #endregion TimeSpan

        #region Conversions
        public static long ToProtoBuf(this DateTime value)
        {
            return ToProtoBuf(value, DateTimeSerializeDefault);
        }
        
        public static long ToProtoBuf(this DateTime value, DateTimeSerialize serialize)
        {
            // The extremes are tested before any subtraction or UTC conversion. Example,
            // UtcAndSec: an instant at 1970-01-01 00:01:30.9 UTC gives a 90.9 s span, written as
            // 90; Legacy writes the span's raw ticks, 909000000. Dates before 1970 give negative
            // values.
            return ToProtoBuf(value == DateTime.MaxValue
                               ? TimeSpan.MaxValue
                               : value == DateTime.MinValue
                                  ? TimeSpan.MinValue
                                  : (serialize == DateTimeSerialize.Legacy
                                      ? value - EpochOrigin
                                      : value.ToUniversalTime() - EpochOrigin),
                              serialize);
        }

        public static DateTime ToDateTime(this long value)
        {
            return ToDateTime(value, DateTimeSerializeDefault);
        }
        
        public static DateTime ToDateTime(this long value, DateTimeSerialize serialize)
        {
            var payloadValue = ToTimeSpan(value, serialize);
            if (payloadValue == TimeSpan.MinValue)
            {
                return DateTime.MinValue;
            }

            if (payloadValue == TimeSpan.MaxValue)
            {
                return DateTime.MaxValue;
            }
                
            // AddTicks keeps the origin's Unspecified kind; in UtcAndSec mode ToLocalTime treats
            // that as UTC and returns a local-kind value, while Legacy returns it unchanged.
            var result = EpochOrigin.AddTicks(payloadValue.Ticks);
            return serialize == DateTimeSerialize.Legacy
                    ? result :
                      result.ToLocalTime();
        }

        public static long ToProtoBuf(this TimeSpan value)
        {
            return ToProtoBuf(value, DateTimeSerializeDefault);
        }
        
        public static long ToProtoBuf(this TimeSpan value, DateTimeSerialize serialize)
        {
            return value == TimeSpan.MaxValue
                ? long.MaxValue
                : value == TimeSpan.MinValue
                    ? long.MinValue
                    : serialize == DateTimeSerialize.Legacy
                        ? value.Ticks
                        : (long) Math.Truncate(value.TotalSeconds);
        }

        public static TimeSpan ToTimeSpan(this long value)
        {
            return ToTimeSpan(value, DateTimeSerializeDefault);
        }
        
        public static TimeSpan ToTimeSpan(this long value, DateTimeSerialize serialize)
        {
            // The sentinels are checked first, so long.MaxValue and long.MinValue never reach
            // FromSeconds.
            if (value == long.MaxValue)
            {
                return TimeSpan.MaxValue;
            }

            if (value == long.MinValue)
            {
                return TimeSpan.MinValue;
            }

            try
            {
                return serialize == DateTimeSerialize.Legacy
                    ? TimeSpan.FromTicks(value)
                    : TimeSpan.FromSeconds(value);
            }
            catch (OverflowException)
            {
                // A seconds count beyond TimeSpan's range, about 9.2e11 seconds, makes FromSeconds
                // throw; the value is then read as ticks instead, so 10^12 becomes 100000 seconds.
                return TimeSpan.FromTicks(value);
            }
        }
        #endregion Conversion
    }
}
