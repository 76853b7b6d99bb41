/*
 * Holds one calibration gas, its name, concentration and unit, either supplied directly or parsed
 * from a dash-separated "concentration-unit-gas" field. ToCfgFormat, ToString and
 * GetLocalizedUnitLabel share one rule for turning the unit into a resource key. Equality looks
 * only at the unit and the trimmed gas name.
 */
using System;
using System.Linq;
using System.Text;
using Elronex.Stellar.MeasureUnit;

namespace Elronex.Link.Access.Bottle
{
    #region CalGas
    public class CalGas
    {
        public string Gas;

        public float Concentration;

        public UnitType Units;

        public float ScalingFactor;

        public CalGas(string gas, float concentration, UnitType utpe)
        {
            Gas = gas;
            Concentration = concentration;
            Units = utpe;
        }

        public CalGas(string gas, float concentration, string utpe)
        {
            Gas = gas;
            Concentration = concentration;
            Units = ToUnitType(utpe);
        }
        /// <summary>
        /// "2.5-%-CH4" gives Concentration 2.5 and PctVolume from SetUnit, then SetGasType renames
        /// the gas to COMB and switches Units to PctCH4, which is why the unit must be set first;
        /// fields after the third are ignored.
        /// </summary>
        public CalGas(string initializer)
        {
            string[] calGasses = initializer.Split(new char[] { '-' });
            // Parses with the current culture and leaves 0 on failure.
            float.TryParse(calGasses[0], out Concentration);
            SetUnit(calGasses[1]);

            SetGasType(calGasses[2]);
        }

        private void SetGasType(string gastpe)
        {
            if (gastpe.Contains("CH4"))
            {
                Gas = "COMB";
                if (Units == UnitType.PctVolume)
                {
                    Units = UnitType.PctCH4;
                }
            }
            else
                Gas = gastpe;
        }

        /// <summary>
        /// Matches whole trimmed labels case-sensitively, except MGM3 which ignores case, and
        /// returns Unknown for anything unlisted.
        /// </summary>
        public UnitType ToUnitType(string unit)
        {
            string unitLabel = unit.Trim();
            UnitType type = UnitType.Unknown;
            
            if (unitLabel.Equals("%VOL")) type = UnitType.PctVolume;
            else if (unitLabel.Equals("%")) type = UnitType.PctVolume;
            else if (unitLabel.Equals("%CH4")) type = UnitType.PctCH4;
            else if (unitLabel.Equals("%LEL")) type = UnitType.PctLEL;
            else if (unitLabel.ToUpper().Equals("MGM3")) type = UnitType.mgm3;
            else if (unitLabel.Equals("PPM")) type = UnitType.PPM;
            return type;
        }
        /// <summary>
        ///  Parses the unit part of the gas initializier
        /// </summary>
        private void SetUnit(string p)
        {
            // Checks run in order, with suffix tests for PPM and m3; an unmatched label leaves
            // Units at its previous value.
            if (p.EndsWith("PPM"))      Units = UnitType.PPM;
            else if (p.Equals("%") || p.Equals("%Vol")) Units = UnitType.PctVolume;
            else if (p.EndsWith("m3")) Units = UnitType.mgm3;
            else if (p.Trim().Equals("%CH4")) Units = UnitType.PctCH4;
            else if (p.Trim().Equals("%LEL")) Units = UnitType.PctLEL;
        }
        /// <summary>
        /// Divides the concentration by the given scale and rounds the result to a whole number.
        /// </summary>
        /// <param name="scale">the scaling factor the concentration is divided by</param>
        /// <returns></returns>
        public Int16 ToInt16Scale(float scale)
        {
            // Math.Round rounds halves to even: Concentration 25 with scale 10 gives 2.5 and then
            // 2, while 35 gives 4; the quotient must fit in Int16.
            double calc = Math.Round(Concentration / scale);
            Int16 result = (Int16)calc;
            return result;
        }


        public string ToCfgFormat()
        {
            // The enum name is the resource key, prefixed with res only for PctCH4 and PctLEL; PPM
            // looks up "PPM", PctLEL looks up "resPctLEL".
            string label = System.Enum.GetName(typeof(global::Elronex.Stellar.MeasureUnit.UnitType), Units);
            if (Units == UnitType.PctCH4) label = "res" + label;
            if (Units == UnitType.PctLEL) label = "res" + label;
            // Concentration is formatted with the current culture, so the decimal separator in the
            // stored line follows the machine's settings.
            return Concentration + "-" + global::Elronex.Internationalization.ResourceStrings.GetString(label) + "-" + Gas;
        }
 

        public string GetLocalizedUnitLabel()
        {
            string label = System.Enum.GetName(typeof(global::Elronex.Stellar.MeasureUnit.UnitType), Units);
            if (Units == UnitType.PctCH4) label = "res" + label;
            if (Units == UnitType.PctLEL) label = "res" + label;
            return global::Elronex.Internationalization.ResourceStrings.GetString(label);
        }
        public override string ToString()
        {
            string label = System.Enum.GetName(typeof(global::Elronex.Stellar.MeasureUnit.UnitType), Units);
            if (Units == UnitType.PctCH4) label = "res" + label;
            if (Units == UnitType.PctLEL) label = "res" + label;
            return Concentration + "-" + global::Elronex.Internationalization.ResourceStrings.GetString(label) + "-" + Gas;
        }
        public override bool Equals(object obj)
        {
            if (obj == null || obj.GetType() != typeof(CalGas))
                return false;

            // Concentration is ignored, so 5 PPM of a gas equals 50 PPM of the same gas.
            return ((CalGas)obj).Units == Units && ((CalGas)obj).Gas.Trim().Equals(Gas.Trim());
        }
        public override int GetHashCode()
        {
            return base.GetHashCode() | (int)Concentration;
        }
    }
    #endregion
}
