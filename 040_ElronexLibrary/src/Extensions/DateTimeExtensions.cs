/*
 * Ages measured against the local clock, and truncation to a tick resolution.
 */
using System;

namespace Elronex.Library.Extensions
{
    public static class DateTimeExtensions
    {
        public static bool IsOlderThan(this DateTime value, int intervalInMilliseconds)
        {
            // A future value gives a negative age here and so never counts as older, while the
            // TimeSpan overload takes the absolute difference.
            return (DateTime.Now - value).TotalMilliseconds >= intervalInMilliseconds;
        }

        public static bool IsOlderThan(this DateTime value, TimeSpan interval)
        {
            return (DateTime.Now - value).Duration() >= interval;
        }

        public static DateTime Truncate(this DateTime value, long resolution)
        {
            // A resolution of TimeSpan.TicksPerSecond drops the sub-second ticks, and zero throws
            // DivideByZeroException.
            return new DateTime(value.Ticks - (value.Ticks % resolution), value.Kind);
        }
    }
}
