/*
 * Stores a pressure as a single non-negative value in pascals and converts it to and from bar, Psi
 * and MPa on demand. Each factory method checks the input, converts it to pascals with the nested
 * Converter and passes it to the private constructor, which checks the sign again. Every read-back
 * property and each ToString overload goes through To, so only pascals are ever stored. Equality,
 * ordering and hashing all compare that pascal value. The PressureScale extension supplies the
 * unit text appended when formatting.
 */
using System;
using System.Globalization;

namespace Elronex.Library.Measures
{
    /// <summary>
    /// Representing enum for pressure scale - eg. pressure can be in psi or bar etc.
    /// </summary>
    public static class PressureExtension
    {
        /// <summary>
        /// Maps a scale to the unit text used in formatted output, e.g. Bar gives "bar" and Psi
        /// gives "Psi".
        /// </summary>
        public static string Scale(this PressureScale scale)
        {
            switch (scale)
            {
                case PressureScale.Bar:
                    return "bar";
                case PressureScale.Psi:
                    return "Psi";
                case PressureScale.MPa:
                    return "MPa";
                case PressureScale.Pascal:
                    return "Pascal";
            }

            // An enum value outside the four cases, such as an integer cast to PressureScale,
            // yields null rather than an exception.
            return null;
        }
    }

    /// <summary>
    /// Representing struct for measuring pressure. Can store or return pressure in Pascal, MPa, bar or Psi.
    /// </summary>
    public struct Pressure : IComparable, IFormattable, IComparable<Pressure>, IEquatable<Pressure>
    {
        /// <summary>
        /// Zero is the smallest value the constructor accepts, so this is the true lower bound.
        /// </summary>
        public static readonly Pressure MinValue = new Pressure(0.0);
        public static readonly Pressure MaxValue = new Pressure(double.MaxValue);

        /// <summary>
        /// The only state; every unit is computed from it when read, so no conversion result is
        /// ever cached.
        /// </summary>
        private readonly double _pascal;

        #region constructor
        /// <summary>
        /// Creates instance of Pressure representing Pascal. The value cannot be lower than 0 (OutOfRange exception).
        /// </summary>
        private Pressure(double pascal)
        {
            // Every creation path ends here, so a negative pascal value can never be stored, even
            // through the explicit cast from double.
            if (pascal < 0)
            {
                throw new ArgumentOutOfRangeException();
            }

            _pascal = pascal;
        }
        #endregion

        #region read properties - pressure values
        /// <summary>
        /// Each unit property delegates to To, so adding a unit means extending To and the
        /// Converter.
        /// </summary>
        public double MPa
        {
            get
            {
                return To(PressureScale.MPa);
            }
        }
        public double Bar
        {
            get
            {
                return To(PressureScale.Bar);
            }
        }
        public double Psi
        {
            get
            {
                return To(PressureScale.Psi);
            }
        }
        public double Pascal
        {
            get
            {
                return To(PressureScale.Pascal);
            }
        }
        #endregion

        /// <summary>
        /// Creates Pressure object with value assigned.
        /// </summary>
        public static Pressure From(PressureScale scale, double value)
        {
            // The Pascal case skips a conversion and relies on the constructor's own negative
            // check.
            switch (scale)
            {
                case PressureScale.Bar:
                    return FromBar(value);
                case PressureScale.Psi:
                    return FromPsi(value);
                case PressureScale.MPa:
                    return FromMPa(value);
                case PressureScale.Pascal:
                    return new Pressure(value);

            }
            // Reached only for an enum value not covered by the cases above.
            throw new ArgumentOutOfRangeException("scale");
        }

        /// <summary>
        /// Gives the same text as the Scale extension but throws ArgumentException for an unknown
        /// scale instead of returning null.
        /// </summary>
        public static string TextFromScale(PressureScale scale)
        {
            switch (scale)
            {
                case PressureScale.Bar:
                    return PressureExtension.Scale(PressureScale.Bar);
                case PressureScale.MPa:
                    return PressureExtension.Scale(PressureScale.MPa);
                case PressureScale.Psi:
                    return PressureExtension.Scale(PressureScale.Psi);
                case PressureScale.Pascal:
                    return PressureExtension.Scale(PressureScale.Pascal);
                default:
                    throw new ArgumentException(scale.GetType().ToString());
            }
        }

        /// <summary>
        /// Divides the stored pascals by the unit's multiplier, e.g. 250000 Pa read as Bar gives
        /// 2.5.
        /// </summary>
        public double To(PressureScale scale)
        {
            switch (scale)
            {
                case PressureScale.Bar:
                    return Converter.FromPascalToBar(_pascal);
                case PressureScale.Psi:
                    return Converter.FromPascalToPsi(_pascal);
                case PressureScale.MPa:
                    return Converter.FromPascalToMPa(_pascal);
                case PressureScale.Pascal:
                    return _pascal;
            }
            throw new ArgumentOutOfRangeException("scale");
        }


        /// <summary>
        /// Creates instance of Pressure object from a value in Pascal.
        /// </summary>
        /// <param name="value"> The value cannot be lower than 0 (OutOfRange exception).</param>
        public static Pressure FromPascal(double value)
        {
            if (value < 0)
            {
                throw new ArgumentOutOfRangeException();
            }


            return new Pressure(value);
        }

        /// <summary>
        /// Creates instance of Pressure object from a value in MPa.
        /// </summary>
        /// <param name="value"> The value cannot be lower than 0 (OutOfRange exception).</param>
        public static Pressure FromMPa(double value)
        {
            if (value < 0)
            {
                throw new ArgumentOutOfRangeException();
            }

            // 0.5 MPa becomes 0.5 × 1000000 = 500000 Pa.
            return new Pressure(Converter.FromMPaToPascal(value));
        }

        /// <summary>
        /// Creates instance of Pressure object from a value in bar.
        /// </summary>
        /// <param name="value"> The value cannot be lower than 0 (OutOfRange exception).</param>
        public static Pressure FromBar(double value)
        {
            if (value < 0)
            {
                throw new ArgumentOutOfRangeException();
            }

            // 2 bar becomes 2 × 100000 = 200000 Pa.
            return new Pressure(Converter.FromBarToPascal(value));
        }


        /// <summary>
        /// Creates instance of Pressure object from a value in Psi.
        /// </summary>
        /// <param name="value"> The value cannot be lower than 0 (OutOfRange exception).</param>
        public static Pressure FromPsi(double value)
        {
            if (value < 0)
            {
                throw new ArgumentOutOfRangeException();
            }

            // 1 Psi becomes 1 × 6894.757 = 6894.757 Pa.
            return new Pressure(Converter.FromPsiToPascal(value));
        }

        /// <summary>
        /// Converting Pressure to value - Pascal.
        /// </summary>
        public static explicit operator double(Pressure value)
        {
            // Returns the raw pascal value with no unit conversion, so the cast back to Pressure
            // restores the same value.
            return value._pascal;
        }

        /// <summary>
        /// Converts double to Pressure - Pascal.
        /// </summary>
        public static explicit operator Pressure(double value)
        {
            // Treats the double as pascals; a negative value throws ArgumentOutOfRangeException
            // from the constructor.
            return new Pressure(value);
        }

        #region equals operator
        /// <summary>
        /// Equality is exact double comparison of pascals, so FromBar(1) and FromPsi(14.5038) are
        /// not equal because 14.5038 × 6894.757 is about 99999.94 Pa.
        /// </summary>
        public static bool operator ==(Pressure p1, Pressure p2)
        {
            return p1.Equals(p2);
        }

        public static bool operator !=(Pressure p1, Pressure p2)
        {
            return !p1.Equals(p2);
        }

        public static bool operator <(Pressure p1, Pressure p2)
        {
            return (p1.CompareTo(p2) < 0);
        }

        public static bool operator <=(Pressure p1, Pressure p2)
        {
            return (p1.CompareTo(p2) <= 0);
        }

        public static bool operator >(Pressure p1, Pressure p2)
        {
            return (p1.CompareTo(p2) > 0);
        }

        public static bool operator >=(Pressure p1, Pressure p2)
        {
            return (p1.CompareTo(p2) >= 0);
        }
        #endregion

        #region Pressure Equal overriden methods

        /// <summary>
        /// Hashes the same double that Equals compares, so equal pressures hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            return _pascal.GetHashCode();
        }

        public override string ToString()
        {
            return ToString(null, CultureInfo.CurrentCulture);
        }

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
            // A null or empty format selects Psi. For 6894.757 Pa, ToString() gives "1 Psi" and
            // ToString("bar") gives "0.06894757 bar".
            var scale = string.IsNullOrEmpty(format) ? PressureScale.Psi : GetPressureScaleFromFormat(format);

            return ToCultureSpecificString(scale, formatProvider);
        }

        private string ToCultureSpecificString(PressureScale scale, IFormatProvider formatProvider)
        {
            // The provider decides only how the number is written, such as the decimal separator;
            // the unit text never varies with culture.
            return string.Format(formatProvider ?? CultureInfo.CurrentCulture, "{0} {1}", To(scale), scale.Scale());
        }

        public int CompareTo(Pressure other)
        {
            return _pascal.CompareTo(other._pascal);
        }

        public bool Equals(Pressure other)
        {
            return CompareTo(other) == 0;
        }

        public override bool Equals(object obj)
        {
            return obj is Pressure && Equals((Pressure)obj);
        }

        public int CompareTo(object obj)
        {
            // A null or non-Pressure argument sorts a Pressure after it rather than throwing.
            if (obj == null)
            {
                return 1;
            }

            return (!(obj is Pressure)) ? 1 : CompareTo((Pressure)obj);
        }
        #endregion

        /// <summary>
        /// Matching ignores case and accepts both "pascal" and "pa" for Pascal; any other text
        /// throws FormatException, which reaches callers of ToString(format).
        /// </summary>
        public static PressureScale GetPressureScaleFromFormat(string format)
        {
            if (format.ToLower(CultureInfo.InvariantCulture) == "psi")
            {
                return PressureScale.Psi;
            }

            if (format.ToLower(CultureInfo.InvariantCulture) == "bar")
            {
                return PressureScale.Bar;
            }

            if (format.ToLower(CultureInfo.InvariantCulture) == "mpa")
            {
                return PressureScale.MPa;
            }

            if ((format.ToLower(CultureInfo.InvariantCulture) == "pascal") ||
                (format.ToLower(CultureInfo.InvariantCulture) == "pa"))
            {
                return PressureScale.Pascal;
            }

            throw new FormatException(string.Format(CultureInfo.InvariantCulture, "Invalid format string: '{0}'.", format));
        }

        /// <summary>
        /// Each unit has one multiplier; converting into pascals multiplies by it and converting
        /// out divides by it.
        /// </summary>
        internal static class Converter
        {
            public const double MPaToPascalMultiplier = 1000000;
            public const double BarToPascalMultiplier = 100000;
            public const double PsiToPascalMultiplier = 6894.757;

            public static double FromMPaToPascal(double mpa)
            {
                return (mpa * MPaToPascalMultiplier);
            }

            public static double FromPascalToMPa(double pascal)
            {
                return (pascal / MPaToPascalMultiplier);
            }

            public static double FromPascalToBar(double pascal)
            {
                return (pascal / BarToPascalMultiplier);
            }

            public static double FromBarToPascal(double bar)
            {
                return (bar * BarToPascalMultiplier);
            }

            public static double FromPascalToPsi(double pascal)
            {
                return (pascal / PsiToPascalMultiplier);
            }

            public static double FromPsiToPascal(double psi)
            {
                return (psi * PsiToPascalMultiplier);
            }
        }
    }
}
