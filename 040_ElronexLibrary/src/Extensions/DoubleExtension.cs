/*
 * Guard checks that throw when a double is too small, truncation to a given number of decimal
 * places, and equality within a tolerance.
 */
using System;
using System.Diagnostics;
using System.Globalization;

namespace Elronex.Library.Extensions
{
    [DebuggerNonUserCode]
    public static class DoubleExtension
    {
        public static void IsGreaterThan(this double value, double compare)
        {
            if (value <= compare)
            {
                // The single string passed to ArgumentOutOfRangeException is taken as its
                // parameter name; NaN fails every comparison, so it never throws here.
                throw new ArgumentOutOfRangeException(value.ToString(CultureInfo.InvariantCulture));
            }
        }

        public static void IsGreaterOrEqual(this double value, double compare)
        {
            if (value < compare)
            {
                throw new ArgumentOutOfRangeException(value.ToString(CultureInfo.InvariantCulture));
            }
        }

        public static double RoundDown(this double value, int digits)
        {
            var pow10 = Math.Pow(10, digits);
            // Truncates toward zero: 2.789 with 2 digits gives 278.9, then 278, then 2.78, and
            // -2.789 gives -2.78.
            return Math.Truncate(value*pow10)/pow10;
        }

        /// <summary>
        /// Check if two double are equal.
        /// 
        /// Straight equal operation is not that safe because of internal double representation.
        /// </summary>
        public static bool IsApproximatelyEqual(this double a, double b, double epsilon = double.Epsilon)
        {
            // With the default epsilon only a zero difference or the smallest positive double
            // passes, so a wider tolerance has to be passed in.
            return Math.Abs(a - b) <= epsilon;
        }
    }
}
