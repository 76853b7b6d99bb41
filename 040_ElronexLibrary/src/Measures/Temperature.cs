/*
 * Holds one temperature as a non-negative decimal count of kelvin and converts it to Celsius,
 * Fahrenheit and an integer index into a 256-entry lookup table. Values come from the constructor,
 * the From factories, the explicit cast or Parse and TryParse, which split a string into a number
 * and a scale letter and pass both to the matching factory. Each of these paths rejects values
 * below absolute zero. Formatting takes its scale from a format letter or, when there is none,
 * from the culture, and then prints the converted decimal. Equality, hashing and ordering all rest
 * on the kelvin value alone, and the nested Converter holds the constants, formulas and table
 * search behind every conversion.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using Elronex.Library.Extensions;

namespace Elronex.Library.Measures
{
    /// <summary>
    ///     This keeps one temperature. It can be displayed in different prints and units.
    ///     Within the instance contains the temperature in Kelvin. ( Internal Format )
    ///     Tried to modelize the DateTime and Timespan class.
    /// </summary>
    public struct Temperature : IComparable, IFormattable, IComparable<Temperature>, IEquatable<Temperature>
    {
        /// <summary>
        /// This is the only state, and it is never negative because every construction path checks
        /// it; default(Temperature) holds 0, which equals MinValue.
        /// </summary>
        private readonly decimal _kelvin;

        /// <summary>
        ///     Create object instance.
        /// </summary>
        /// <param name="kelvin">An zero or greater number indicating hotness in kelvin</param>
        public Temperature(decimal kelvin)
        {
            // Zero is allowed, so absolute zero is a valid temperature; a negative value throws
            // ArgumentOutOfRangeException with no parameter name.
            if (kelvin < 0M)
            {
                throw new ArgumentOutOfRangeException();
            }

            _kelvin = kelvin;
        }

        /// <summary>
        /// Decimal arithmetic keeps trailing digits: 293.15 K gives 293.15 times 1.8 minus 459.67,
        /// which is 68.000.
        /// </summary>
        public decimal Fahrenheit => Converter.FromKelvinToFahrenheit(_kelvin);
        /// <summary>
        /// 293.15 K gives 20.00; this value and the other derived ones are recomputed on every
        /// read.
        /// </summary>
        public decimal Celsius => Converter.FromKelvinToCelsius(_kelvin);

        public decimal Kelvin => _kelvin;

        /// <summary>
        /// The index of the last table entry that is not above the kelvin value; see
        /// FromKelvinToAD.
        /// </summary>
        public int AD => Converter.FromKelvinToAD(_kelvin);

        /// <summary>
        ///     Get the temperature as fraction
        /// </summary>
        /// <param name="scale">Celsius, Fahrenheit or Kelvin</param>
        /// <returns></returns>
        public decimal To(TemperatureScale scale)
        {
            // Any value outside the three named scales, such as a cast integer, throws
            // ArgumentException carrying the enum's type name rather than the value.
            switch (scale)
            {
                case TemperatureScale.Celsius: return Celsius;
                case TemperatureScale.Fahrenheit: return Fahrenheit;
                case TemperatureScale.Kelvin: return Kelvin;
                default: throw new ArgumentException(scale.GetType().ToString());
            }
        }

        /// <summary>
        ///     Get the type of temperature scale as string
        /// </summary>
        /// <param name="scale">Celsius, Fahrenheit or Kelvin</param>
        /// <returns></returns>
        public static string TextFromScale(TemperatureScale scale)
        {
            // Each scale is passed on unchanged to TemperatureExtension.Scale; the switch only
            // filters out values that are not one of the three.
            switch (scale)
            {
                case TemperatureScale.Celsius: return TemperatureExtension.Scale(TemperatureScale.Celsius);
                case TemperatureScale.Fahrenheit: return TemperatureExtension.Scale(TemperatureScale.Fahrenheit);
                case TemperatureScale.Kelvin: return TemperatureExtension.Scale(TemperatureScale.Kelvin);
                default: throw new ArgumentException(scale.GetType().ToString());
            }
        }

        /// <summary>
        ///     Create Temperature from celsius.
        /// </summary>
        /// <param name="celsius">A degrees in celsius</param>
        /// <returns></returns>
        public static Temperature FromCelsius(decimal celsius)
        {
            // The lower bound is -273.15, so FromCelsius(-273.15) yields 0 K and -273.16 throws.
            if (celsius < -1 * Converter.ZeroDegreesCelsiusInKelvin)
            {
                throw new ArgumentOutOfRangeException();
            }

            return new Temperature(Converter.FromCelsiusToKelvin(celsius));
        }

        /// <summary>
        ///     Create Temperature from fahrenheit.
        /// </summary>
        /// <param name="fahrenheit">A fahrenheit temperature</param>
        /// <returns></returns>
        public static Temperature FromFahrenheit(decimal fahrenheit)
        {
            // -459.67 °F maps to (-459.67 + 459.67) / 1.8 = 0 K; anything lower throws before the
            // division.
            if (fahrenheit < -1 * Converter.KelvinToFahrenheitOffset)
            {
                throw new ArgumentOutOfRangeException();
            }

            // 32 °F becomes 491.67 / 1.8 = 273.15 K.
            return new Temperature(Converter.FromFahrenheitToKelvin(fahrenheit));
        }

        /// <summary>
        ///     Create Temperature from AD.
        /// </summary>
        /// <param name="ad">An integer in range of 0 to 255 representing the AD value for temperature</param>
        /// <returns></returns>
        public static Temperature FromAD(int ad)
        {
            // There is no check of its own here: FromADToKelvin throws for indexes outside 0 to
            // 255, and every table entry is positive, so the constructor check always passes.
            return new Temperature(Converter.FromADToKelvin(ad));
        }

        /// <summary>
        ///     Create Temperature from kelvin.
        /// </summary>
        /// <param name="kelvin">A zero or greater decimal value representing the temperature</param>
        /// <returns></returns>
        public static Temperature FromKelvin(decimal kelvin)
        {
            // KelvinMinimumValue is 0, so this repeats the constructor's own check.
            if (kelvin < Converter.KelvinMinimumValue)
            {
                throw new ArgumentOutOfRangeException();
            }

            return new Temperature(kelvin);
        }

        /// <summary>
        ///     Parse a string to Temperature
        /// </summary>
        /// <param name="s">
        ///     A string that contains number of degrees and temperature scale symbol.
        /// </param>
        /// <returns></returns>
        public static bool TryParse(string s, out Temperature result)
        {
            // A null provider makes decimal.TryParse use the current culture.
            return TryParse(s, null, out result);
        }

        /// <summary>
        ///     Parse a string to Temperature
        /// </summary>
        /// <param name="s">
        ///     A string that contains number of degrees and temperature scale symbol.
        /// </param>
        /// <param name="provider">
        ///     Culture information used to parse the number of degrees.
        /// </param>
        /// <returns></returns>
        public static bool TryParse(string s, IFormatProvider provider, out Temperature result)
        {
            s.IsNotNullOrEmpty();

            var temperatureString = s.Trim();
            string[] temperatureParts;
            // With a degree sign the string splits at it, so "21.5 °C" gives "21.5 " and "C", both
            // trimmed below; a second degree sign gives three parts and the parse fails.
            if (temperatureString.Contains("°"))
            {
                temperatureParts = temperatureString.Split('°');
            }
            else
            {
                // Without a degree sign the number and the letter must be separated by spaces:
                // "300 K" gives two parts, while "300K" gives one and fails.
                temperatureParts = temperatureString.Split(' ');
                if (temperatureParts.Length > 2)
                {
                    // Only the first and last pieces are kept, so "1 000 K" parses as 1 K, and "20
                    // C" with two spaces, whose middle piece is empty, parses as 20 °C.
                    temperatureParts = new[] { temperatureParts[0], temperatureParts[temperatureParts.Length - 1] };
                }
            }

            // Any other count of parts, such as a lone number with no scale, falls through to
            // failure.
            if (temperatureParts.Length == 2)
            {
                var valuePartString = temperatureParts[0].Trim();
                var scalePartString = temperatureParts[1].Trim();

                decimal valuePart;
                // NumberStyles.Any also accepts signs, group separators and exponents, so "1,000.5
                // K" under en-US reads 1000.5, and negative numbers go on to the factories' range
                // checks.
                if (decimal.TryParse(valuePartString, NumberStyles.Any, provider, out valuePart))
                {
                    try
                    {
                        // An unknown scale letter returns false, while a known letter with a value
                        // below absolute zero throws and is caught here.
                        return GetTemperatureFromFormat(valuePart, scalePartString, out result);
                    }
                    catch (ArgumentOutOfRangeException)
                    {
                        // A value below absolute zero for its scale is no temperature: it fails
                        // below as any other string that is none.
                    }
                }
            }

            // Every failure leaves result at MinValue, which cannot be told apart from a parsed 0
            // K, so only the return value shows success.
            result = MinValue;
            return false;
        }

        /// <summary>
        ///     Parse a string to Temperature
        /// </summary>
        /// <param name="s">
        ///     A string that contains number of degrees and temperature scale symbol.
        /// </param>
        /// <returns></returns>
        public static Temperature Parse(string s)
        {
            return Parse(s, null);
        }

        /// <summary>
        ///     Parse a string to Temperature
        /// </summary>
        /// <param name="s">
        ///     A string that contains number of degrees and temperature scale symbol.
        /// </param>
        /// <param name="provider">
        ///     Culture information used to parse the number of degrees.
        /// </param>
        /// <returns></returns>
        public static Temperature Parse(string s, IFormatProvider provider)
        {
            s.IsNotNullOrEmpty();

            Temperature result;
            // Parse adds no checks of its own: it turns a false result from TryParse into a
            // FormatException, and that includes values below absolute zero.
            if (!TryParse(s, provider, out result))
            {
                throw new FormatException("Input string was not in a correct format");
            }

            return result;
        }

        public static readonly Temperature MinValue = new Temperature(0M);
        /// <summary>
        /// MaxValue spans the whole decimal range in kelvin; converting values near it to
        /// Fahrenheit multiplies by 1.8, which throws OverflowException in decimal arithmetic.
        /// </summary>
        public static readonly Temperature MaxValue = new Temperature(decimal.MaxValue);

        #region Operators

        #region Explicit Conversions

        /// <summary>
        /// Gives the raw kelvin value with no unit conversion.
        /// </summary>
        public static explicit operator decimal(Temperature value)
        {
            return value._kelvin;
        }

        /// <summary>
        /// The decimal is read as kelvin, so a negative value makes the cast throw through the
        /// constructor.
        /// </summary>
        public static explicit operator Temperature(decimal value)
        {
            return new Temperature(value);
        }

        #endregion

        #region Equality Operators

        /// <summary>
        /// Delegates to Equals, which compares kelvin values with decimal.CompareTo, so 20.0 K and
        /// 20.00 K are equal.
        /// </summary>
        public static bool operator ==(Temperature t1, Temperature t2)
        {
            return t1.Equals(t2);
        }

        public static bool operator !=(Temperature t1, Temperature t2)
        {
            return !t1.Equals(t2);
        }

        #endregion

        #region Relational Operators

        /// <summary>
        /// All four relational operators order by kelvin through CompareTo.
        /// </summary>
        public static bool operator <(Temperature t1, Temperature t2)
        {
            return t1.CompareTo(t2) < 0;
        }

        public static bool operator <=(Temperature t1, Temperature t2)
        {
            return t1.CompareTo(t2) <= 0;
        }

        public static bool operator >(Temperature t1, Temperature t2)
        {
            return t1.CompareTo(t2) > 0;
        }

        public static bool operator >=(Temperature t1, Temperature t2)
        {
            return t1.CompareTo(t2) >= 0;
        }

        #endregion

        #endregion

        #region Object Overrides

        /// <summary>
        /// Uses only the field that equality compares.
        /// </summary>
        public override int GetHashCode()
        {
            return _kelvin.GetHashCode();
        }

        public override string ToString()
        {
            // Without a format the scale follows the current culture, so the same value prints in
            // Fahrenheit under en-US and in Celsius elsewhere.
            return ToString(null, CultureInfo.CurrentCulture);
        }

        #endregion

        #region IFormattable Members

        // Formats:
        //   C -> °C
        //   F -> °F
        //   K -> K
        public string ToString(string format)
        {
            return ToString(format, CultureInfo.CurrentCulture);
        }

        public string ToString(IFormatProvider formatProvider)
        {
            return ToString(null, formatProvider);
        }

        public string ToString(string format, IFormatProvider formatProvider)
        {
            // A null or empty format takes the scale from the culture; any other format must be
            // the single letter C, F or K in either case, or FormatException is thrown.
            var scale = string.IsNullOrEmpty(format)
                ? GetTemperatureScaleForCulture(formatProvider)
                : GetTemperatureScaleFromFormat(format);

            // Under en-US, 293.15 K prints as "68.000 °F", and under de-DE as "20,00 °C".
            return ToCultureSpecificString(scale, formatProvider);
        }

        #endregion

        #region IComparable<Temperature> Members

        public int CompareTo(Temperature other)
        {
            // decimal.CompareTo ignores trailing zeros, so values that differ only in scale
            // compare as 0.
            return _kelvin.CompareTo(other._kelvin);
        }

        #endregion

        #region IEquatable<Temperature> Members

        public bool Equals(Temperature other)
        {
            return CompareTo(other) == 0;
        }

        public override bool Equals(object obj)
        {
            // Null and boxed values of any other type are never equal.
            if (!(obj is Temperature))
            {
                return false;
            }

            return Equals((Temperature)obj);
        }

        #endregion

        #region IComparable Members

        public int CompareTo(object obj)
        {
            // Null and objects of other types both return 1 rather than throwing, so they sort
            // before every Temperature.
            if (obj == null)
            {
                return 1;
            }

            if (!(obj is Temperature))
            {
                return 1;
            }

            return CompareTo((Temperature)obj);
        }

        #endregion

        #region Private Methods

        private static bool GetTemperatureFromFormat(decimal value, string format, out Temperature temperature)
        {
            // The scale text is lowercased with the invariant culture, so "K", "k", "F" and "C"
            // match, but "Celsius" falls to the default case.
            switch (format.ToLower(CultureInfo.InvariantCulture))
            {
                case "k":
                    // Each factory throws ArgumentOutOfRangeException below absolute zero for its
                    // scale, and TryParse catches it.
                    temperature = FromKelvin(value);
                    return true;
                case "f":
                    temperature = FromFahrenheit(value);
                    return true;
                case "c":
                    temperature = FromCelsius(value);
                    return true;
                // An unknown letter is reported through the return value only, never by an
                // exception.
                default:
                    temperature = MinValue;
                    return false;
            }
        }

        private static TemperatureScale GetTemperatureScaleFromFormat(string format)
        {
            // Matching is exact: the format must be one letter, untrimmed, unlike the parsing
            // path, which trims and lowercases.
            if (format == "C" || format == "c")
            {
                return TemperatureScale.Celsius;
            }
            if (format == "F" || format == "f")
            {
                return TemperatureScale.Fahrenheit;
            }
            if (format == "K" || format == "k")
            {
                return TemperatureScale.Kelvin;
            }
            throw new FormatException(string.Format(CultureInfo.InvariantCulture,
                "Invalid format string: '{0}'.", format));
        }

        /// <summary>
        /// Only an exact name counts: "en-US" selects Fahrenheit, while the neutral "en" and other
        /// cultures such as "en-GB" fall back to Celsius.
        /// </summary>
        private static readonly string[] fahrenheitCultures = { "en-US" };

        private static TemperatureScale GetTemperatureScaleForCulture(IFormatProvider formatProvider)
        {
            // A provider that is not a CultureInfo, such as a NumberFormatInfo, is ignored when
            // choosing the scale, so the current culture decides it, though that provider still
            // formats the number.
            var cultureName = (formatProvider as CultureInfo ?? CultureInfo.CurrentCulture).Name;
            foreach (var culture in fahrenheitCultures)
            {
                if (cultureName == culture)
                {
                    return TemperatureScale.Fahrenheit;
                }
            }

            return TemperatureScale.Celsius;
        }

        private string ToCultureSpecificString(TemperatureScale scale, IFormatProvider formatProvider)
        {
            // The provider formats only the number; the unit text after it is fixed.
            var provider = formatProvider ?? CultureInfo.CurrentCulture;

            switch (scale)
            {
                case TemperatureScale.Celsius:
                    // Digits are printed as decimal holds them, so 20.00 °C is not shortened to 20
                    // °C.
                    return string.Format(provider, "{0} °C", Celsius);
                case TemperatureScale.Fahrenheit:
                    return string.Format(provider, "{0} °F", Fahrenheit);
                case TemperatureScale.Kelvin:
                    return string.Format(provider, "{0} K", Kelvin);
                default:
                    throw new ArgumentException("Argument 'scale' is invalid.");
            }
        }

        #endregion

        #region Converter

        [DebuggerNonUserCode]
        public static class Converter
        {
            #region Constructors

            /// <summary>
            /// Static field initializers run before this body, so ZeroDegreesCelsiusInKelvin is
            /// already 273.15 here even though it is declared further down.
            /// </summary>
            static Converter()
            {
                // MinADCelsius is never assigned and stays 0, and the int cast truncates 273.15 to
                // 273, giving MinADKelvin 273 and MaxADKelvin 77 + 273 = 350.
                MinADKelvin = MinADCelsius + (int)ZeroDegreesCelsiusInKelvin;
                MaxADKelvin = MaxADCelsius + (int)ZeroDegreesCelsiusInKelvin;
            }

            #endregion

            #region AD Calculation

            /// <summary>
            /// 256 entries in ascending order, indexed 0 to 255; FromADToKelvin reads one directly,
            /// and FromKelvinToAD searches them and relies on that order.
            /// </summary>
            private static readonly decimal[] ADTemperatures =
            {
                272.96M, 272.97M, 272.98M, 272.99M, 273.00M, 273.01M, 273.02M, 273.03M, 273.04M, 273.05M,
                273.06M, 273.07M, 273.08M, 273.09M, 273.10M, 273.11M, 273.12M, 273.13M, 273.14M, 273.15M,
                274.40M, 275.65M, 276.90M, 278.15M, 279.15M, 280.15M, 281.15M, 282.15M, 283.15M, 283.86M,
                284.58M, 285.29M, 286.01M, 286.72M, 287.44M, 288.15M, 288.71M, 289.26M, 289.82M, 290.37M,
                290.93M, 291.48M, 292.04M, 292.59M, 293.15M, 293.57M, 293.98M, 294.40M, 294.82M, 295.23M,
                295.65M, 296.07M, 296.48M, 296.90M, 297.32M, 297.73M, 298.15M, 298.53M, 298.92M, 299.30M,
                299.69M, 300.07M, 300.46M, 300.84M, 301.23M, 301.61M, 302.00M, 302.38M, 302.77M, 303.15M,
                303.57M, 303.98M, 304.40M, 304.82M, 305.23M, 305.65M, 306.07M, 306.48M, 306.90M, 307.32M,
                307.73M, 308.15M, 308.53M, 308.92M, 309.30M, 309.69M, 310.07M, 310.46M, 310.84M, 311.23M,
                311.61M, 312.00M, 312.38M, 312.77M, 313.15M, 313.43M, 313.71M, 313.98M, 314.26M, 314.54M,
                314.82M, 315.09M, 315.37M, 315.65M, 315.93M, 316.21M, 316.48M, 316.76M, 317.04M, 317.32M,
                317.59M, 317.87M, 318.15M, 318.41M, 318.68M, 318.94M, 319.20M, 319.47M, 319.73M, 319.99M,
                320.26M, 320.52M, 320.78M, 321.04M, 321.31M, 321.57M, 321.83M, 322.10M, 322.36M, 322.62M,
                322.89M, 323.15M, 323.41M, 323.68M, 323.94M, 324.20M, 324.47M, 324.73M, 324.99M, 325.26M,
                325.52M, 325.78M, 326.04M, 326.31M, 326.57M, 326.83M, 327.10M, 327.36M, 327.62M, 327.89M,
                328.15M, 328.41M, 328.68M, 328.94M, 329.20M, 329.47M, 329.73M, 329.99M, 330.26M, 330.52M,
                330.78M, 331.04M, 331.31M, 331.57M, 331.83M, 332.10M, 332.36M, 332.62M, 332.89M, 333.15M,
                333.35M, 333.55M, 333.75M, 333.95M, 334.15M, 334.35M, 334.55M, 334.75M, 334.95M, 335.15M,
                335.35M, 335.55M, 335.75M, 335.95M, 336.15M, 336.35M, 336.55M, 336.75M, 336.95M, 337.15M,
                337.35M, 337.55M, 337.75M, 337.95M, 338.15M, 338.35M, 338.55M, 338.75M, 338.95M, 339.15M,
                339.35M, 339.55M, 339.75M, 339.95M, 340.15M, 340.35M, 340.55M, 340.75M, 340.95M, 341.15M,
                341.35M, 341.55M, 341.75M, 341.95M, 342.15M, 342.35M, 342.55M, 342.75M, 342.95M, 343.15M,
                343.48M, 343.82M, 344.15M, 344.33M, 344.51M, 344.70M, 344.88M, 345.06M, 345.24M, 345.42M,
                345.60M, 345.79M, 345.97M, 346.15M, 346.33M, 346.51M, 346.70M, 346.88M, 347.06M, 347.24M,
                347.42M, 347.60M, 347.79M, 347.97M, 348.15M, 348.33M, 348.51M, 348.70M, 348.88M, 349.06M,
                349.24M, 349.42M, 349.60M, 349.79M, 349.97M, 350.15M
            };

            public static readonly int MinADCelsius;
            public static readonly int MaxADCelsius = 77;

            /// <summary>
            /// These two bounds are literals, not derived from the Celsius bounds the way the
            /// Kelvin pair is.
            /// </summary>
            public static readonly int MinADFahrenheit = 32;
            public static readonly int MaxADFahrenheit = 171;

            public static readonly int MinADKelvin;
            public static readonly int MaxADKelvin;

            #endregion

            #region To and From Kelvin

            public static readonly decimal ZeroDegreesCelsiusInKelvin = 273.15M;

            /// <summary>
            /// Kelvin to Fahrenheit is K times 1.8 minus 459.67, and the reverse adds 459.67 and
            /// then divides by 1.8, so both directions share these two values.
            /// </summary>
            public static readonly decimal KelvinToFahrenheitMultiplier = 1.8M;
            public static readonly decimal KelvinToFahrenheitOffset = 459.67M;

            public static readonly decimal KelvinMinimumValue = 0;

            #endregion

            #region Conversion Methods

            public static decimal FromKelvinToFahrenheit(decimal kelvin)
            {
                // 0 K gives -459.67 and 273.15 K gives 32.000.
                return kelvin * KelvinToFahrenheitMultiplier - KelvinToFahrenheitOffset;
            }

            public static decimal FromKelvinToCelsius(decimal kelvin)
            {
                return kelvin - ZeroDegreesCelsiusInKelvin;
            }

            public static decimal FromCelsiusToKelvin(decimal celsius)
            {
                return celsius + ZeroDegreesCelsiusInKelvin;
            }

            /// <summary>
            /// Division can leave a long fraction: 100 °F gives 559.67 / 1.8 = 310.92777… K,
            /// rounded to decimal precision.
            /// </summary>
            public static decimal FromFahrenheitToKelvin(decimal fahrenheit)
            {
                return (fahrenheit + KelvinToFahrenheitOffset) / KelvinToFahrenheitMultiplier;
            }

            public static decimal FromADToKelvin(int ad)
            {
                // The bounds match the table length, so a bad index throws
                // ArgumentOutOfRangeException rather than IndexOutOfRangeException.
                if (ad < 0 || ad > 255)
                {
                    throw new ArgumentOutOfRangeException();
                }

                return ADTemperatures[ad];
            }

            /// <summary>
            /// Returns the index of the last entry that is not above the kelvin value, clamped to
            /// the range 0 to 255.
            /// </summary>
            public static int FromKelvinToAD(decimal kelvin)
            {
                var arrayLength = ADTemperatures.Length;

                // Anything below the first entry, 272.96, maps to 0.
                if (kelvin < ADTemperatures[0])
                {
                    return 0;
                }

                // Anything at or above the last entry, 350.15, maps to 255.
                if (kelvin >= ADTemperatures[arrayLength - 1])
                {
                    return (arrayLength - 1);
                }

                // A linear search for the first entry greater than kelvin: 293.15 stops at index
                // 45 (293.57) and returns 44, whose entry is exactly 293.15, so FromAD(44).AD is
                // 44 again, and 273.155 returns 19.
                for (var i = 1; i < arrayLength; i++)
                {
                    if (kelvin < ADTemperatures[i])
                    {
                        return i - 1;
                    }
                }

                return 0;
            }

            #endregion
        }

        #endregion
    }
}
