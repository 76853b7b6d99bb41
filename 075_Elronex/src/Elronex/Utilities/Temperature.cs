/*
 * Holds a temperature as a Celsius value together with a display unit. Reads and writes of Value
 * go through Convert, so callers always see and set the number in the current Units.
 */
using System;
using System.Text;
using System.Globalization;

namespace Elronex.Utilities
{
    public class Temperature
    {
        public enum TUnit
        {
            Fahrenheit,
            Celsius,
            Kelvin,
        }

        private double temperature;

        #region Constructors

        /// <summary>
        /// The raw value must be stored first because Convert reads the field; for example, 212 in
        /// Fahrenheit becomes (212 - 32) / 1.8 = 100 Celsius.
        /// </summary>
        public Temperature(double value, TUnit unit)
        {
            this.temperature = value;

            // Convert the value to celsius, and store the given units.
            this.temperature = Convert(unit, TUnit.Celsius);
            this.Units = unit;
        }

        /// <summary>
        /// The field stays 0 and Units defaults to Fahrenheit, the first enum member, so Value
        /// reads 0 * 1.8 + 32 = 32.
        /// </summary>
        public Temperature()
        {
        }


        #endregion

        #region Private Methods

        /// <summary>
        /// Converts the stored field, not an argument, and throws ArgumentException for unit values
        /// outside the three named ones.
        /// </summary>
        private double Convert(TUnit from, TUnit to)
        {
            if (from == to)
                return this.temperature;
            else if (from == TUnit.Fahrenheit && to == TUnit.Celsius)
            {
                return (this.temperature - 32.0) / 1.8;
            }
            else if (from == TUnit.Fahrenheit && to == TUnit.Kelvin)
            {
                return (this.temperature - 32.0) / 1.8 + 273.15;
            }
            else if (from == TUnit.Celsius && to == TUnit.Fahrenheit)
            {
                return (this.temperature * 1.8) + 32.0;
            }
            else if (from == TUnit.Celsius && to == TUnit.Kelvin)
            {
                return this.temperature + 273.15;
            }
            else if (from == TUnit.Kelvin && to == TUnit.Fahrenheit)
            {
                return (this.temperature - 273.15) * 1.8 + 32.0;
            }
            else if (from == TUnit.Kelvin && to == TUnit.Celsius)
            {
                return this.temperature - 273.15;
            }
            else
                throw new ArgumentException();
        }


        #endregion

        #region Public Properties

        public double Value
        {
            get { return Convert(TUnit.Celsius, this.Units); }
            // The assigned number is read in the current Units and stored as Celsius.
            set
            {
                this.temperature = value;
                this.temperature = Convert(this.Units, TUnit.Celsius);
            }
        }

        private TUnit unit;

        /// <summary>
        /// Changing Units leaves the stored Celsius value as it is, so 100 Celsius read with Units
        /// set to Kelvin gives 373.15.
        /// </summary>
        public TUnit Units
        {
            get { return this.unit; }
            set { this.unit = value; }
        }

        #endregion

        #region Object Method Overrides
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder(8);
            // The pattern gives at least one integer digit and one decimal, so 32 prints as
            // "32.0".
            sb.Append(Value.ToString(String.Format(CultureInfo.CurrentCulture, "##0.0")));

            // Perform the conversion and append the units.
            string units = "";
            if (Units == TUnit.Celsius)
                units = " °C";
            else if (Units == TUnit.Fahrenheit)
                units = " °F";
            else if (Units == TUnit.Kelvin)
                units = " °K";
            sb.Append(units);
            return sb.ToString();
        }

        #endregion

    } //class Temperature
} //namespace Elronex.Utilities
