/*
 * Converts the AvailableBaudRates enum to a numeric baud rate and to a BaudRateSetField value, and
 * lists the supported rates from fastest to slowest. The two converters treat input differently:
 * RateNone becomes 0 in ToNumericRate but BaudRateSetField.Error in ConvertBaudEnum, and an
 * unmatched value throws in ToNumericRate but becomes Rate9600 in ConvertBaudEnum.
 */
using System;
using System.Collections.Generic;

namespace Elronex.Stellar.Primitives
{
    /// <summary>
    /// Keep and ordered per the dropdown listing.
    /// The commands are set up this way, do not use the 
    /// native integer values in place of these enumerations.
    /// </summary>
    public static class AvailableBaudRate
    {
        /// <summary>
        /// RateNone gives 0. A value that is not a single rate (combined bits, an undefined number)
        /// throws ArgumentOutOfRangeException.
        /// </summary>
        public static int ToNumericRate(AvailableBaudRates rate)
        {
            switch (rate)
            {
                case AvailableBaudRates.Rate9600:
                    return 9600;
                case AvailableBaudRates.Rate19200:
                    return 19200;
                case AvailableBaudRates.Rate38400:
                    return 38400;
                case AvailableBaudRates.Rate57600:
                    return 57600;
                case AvailableBaudRates.Rate115200:
                    return 115200;
                case AvailableBaudRates.RateNone:
                    return 0;
                default:
                    throw new ArgumentOutOfRangeException("rate");
            }
        }

        public static IEnumerable<AvailableBaudRates> GetHighToLowRates()
        {
            // Yields lazily in a fixed order, 115200 down to 9600. RateNone is never produced, so
            // a caller walking the sequence sees only the five real rates.
            yield return AvailableBaudRates.Rate115200;
            yield return AvailableBaudRates.Rate57600;
            yield return AvailableBaudRates.Rate38400;
            yield return AvailableBaudRates.Rate19200;
            yield return AvailableBaudRates.Rate9600;
        }

        public static BaudRateSetField ConvertBaudEnum(AvailableBaudRates availableBaud)
        {
            // Error is the starting value and is kept only for RateNone, because that case breaks
            // without assigning.
            var macro = BaudRateSetField.Error;
            switch (availableBaud)
            {
                case AvailableBaudRates.Rate9600:
                    macro = BaudRateSetField.Rate9600;
                    break;
                case AvailableBaudRates.Rate19200:
                    macro = BaudRateSetField.Rate19200;
                    break;
                case AvailableBaudRates.Rate38400:
                    macro = BaudRateSetField.Rate38400;
                    break;
                case AvailableBaudRates.Rate57600:
                    macro = BaudRateSetField.Rate57600;
                    break;
                case AvailableBaudRates.Rate115200:
                    macro = BaudRateSetField.Rate115200;
                    break;
                case AvailableBaudRates.RateNone:
                    break;
                default:
                    // Any value not matched above, such as combined flag bits, maps to Rate9600
                    // rather than to Error.
                    macro = BaudRateSetField.Rate9600;
                    break;
            }
            return macro;
        }
    }
}
