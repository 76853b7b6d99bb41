/*
 * Holds a pressure internally in pascals and shows it in a chosen display unit. The constructor
 * and the Value setter convert the incoming number from Units to pascals, and the Value getter
 * converts back from pascals to Units, all through the fixed factor table in Convert. Changing
 * Units therefore changes what Value and ToString report without altering the stored pressure.
 */
using System;
using System.Text;
using System.Globalization;

namespace Elronex.Utilities
{
    public class Pressure
    {
        /// <summary>
        /// Stored in pascals. Convert reads this field rather than a parameter, so it must hold the
        /// number being converted before each call.
        /// </summary>
        private double pressure;

        public Pressure(int value, PUnit unit)
        {
            // Assigned first because Convert multiplies the field: new Pressure(2, PUnit.Atm)
            // stores 2, then 2 × 1.01325e+05 = 202650 Pa.
            pressure = value;
            pressure = Convert(unit, PUnit.Pa);
            Units = unit;
        }

        /// <summary>
        /// Leaves pressure at 0 and Units at Torr, the enum's first member.
        /// </summary>
        public Pressure() { }

        public enum PUnit { Torr, Psi, Atm, Pa };

        private double Convert(PUnit from, PUnit to)
        {
            // A same-unit request returns the field unchanged. Every other listed pair multiplies
            // by a single factor, and any pair not listed throws ArgumentException.
            if (from == to) return pressure;

            if (from == PUnit.Torr && to == PUnit.Atm)
            {
                return pressure * 0.0013158;
            }

            if (from == PUnit.Torr && to == PUnit.Pa)
            {
                return pressure * 133.28;
            }

            if (from == PUnit.Torr && to == PUnit.Psi)
            {
                return pressure * .01934;
            }

            if (from == PUnit.Atm && to == PUnit.Pa)
            {
                return pressure * 1.01325e+05;
            }

            if (from == PUnit.Atm && to == PUnit.Psi)
            {
                return pressure * 14.696;
            }

            if (from == PUnit.Atm && to == PUnit.Torr)
            {
                return pressure * 760;
            }

            if (from == PUnit.Pa && to == PUnit.Atm)
            {
                return pressure * 9.869E-06;
            }

            if (from == PUnit.Pa && to == PUnit.Psi)
            {
                return pressure * 0.00014508;
            }

            if (from == PUnit.Pa && to == PUnit.Torr)
            {
                return pressure * 0.0075028;
            }

            if (from == PUnit.Psi && to == PUnit.Atm)
            {
                return pressure * 0.06805;
            }

            if (from == PUnit.Psi && to == PUnit.Pa)
            {
                return pressure * 6892.7;
            }

            if (from == PUnit.Psi && to == PUnit.Torr)
            {
                return pressure * 51.71;
            }

            throw new ArgumentException();
        }

        /// <summary>
        /// Set Units before Value, because the setter converts using whatever Units holds at that
        /// moment.
        /// </summary>
        public double Value
        {
            get { return Convert(PUnit.Pa, Units); }
            // The setter takes the number in Units and stores it as pascals.
            set { this.pressure = value; this.pressure = Convert(Units, PUnit.Pa); }
        }

        private PUnit unit;

        public Pressure.PUnit Units
        {
            get { return unit; }
            set { unit = value; }
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder(10);

            // "##0.0" always shows one decimal and at least one integer digit; e.g. 202650 Pa
            // shown in Atm is 1.99995…, which prints as "2.0 Atm".
            sb.Append(Value.ToString(string.Format(CultureInfo.CurrentCulture, "##0.0")));

            string units = "";
            // Torr readings are labelled " mmHg".
            if (Units == PUnit.Atm) units = " Atm";
            else if (Units == PUnit.Pa) units = " Pa";
            else if (Units == PUnit.Psi) units = " Psi";
            else if (Units ==  PUnit.Torr) units = " mmHg";

            sb.Append(units);

            return sb.ToString();
        }
    }
}
