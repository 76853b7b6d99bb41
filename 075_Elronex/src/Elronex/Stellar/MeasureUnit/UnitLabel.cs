/*
 * Converts between the five unit label constants, the UnitType and SensorInfoSensorUnitKind enums,
 * and the unit labels held in SensorInfo. UnitLookupLabel and ConvertTo(kind) map an enum to its
 * label constant and return an empty string for anything unlisted. ConvertTo(string) goes the
 * other way and falls back to None. NormalizeUnitLabel strips the percent sign from the known
 * percent labels so the result can be compared with the constants, and CheckLabel tests whether a
 * label contains the constant for a unit kind.
 */
using Elronex.Stellar.Data;

namespace Elronex.Stellar.MeasureUnit
{
    public class UnitLabel
    {
        public const string PartsPerMillion = "PPM";
        public const string MilligramsPerMeter = "MGM3";
        public const string PercentVolume = "VOL";
        public const string PercentMethane = "CH4";
        public const string LowerExplosiveLimit = "LEL";

        /// <summary>
        /// Any UnitType outside the five listed returns an empty string, the same fallback as
        /// ConvertTo(SensorInfoSensorUnitKind).
        /// </summary>
        public static string UnitLookupLabel(UnitType units)
        {
            switch (units)
            {
                case UnitType.PPM:
                    return PartsPerMillion;
                case UnitType.mgm3:
                    return MilligramsPerMeter;
                case UnitType.PctVolume:
                    return PercentVolume;
                case UnitType.PctCH4:
                    return PercentMethane;
                case UnitType.PctLEL:
                    return LowerExplosiveLimit;
                default:
                    return "";
            }
        }

        /// <summary>
        /// Check the gas label vs. the sensor type used, 
        /// example: check that the PPM contains PPM before 
        /// sending that command to the sensor.
        /// </summary>
        /// <param name="origin"></param>
        /// <param name="label"></param>
        /// <returns></returns>
        public static bool CheckLabel(SensorInfoSensorUnitKind origin, string label)
        {
            // Substring test with the label upper-cased, so "%LEL" and "lel" both pass for LEL;
            // any unit kind not listed below returns false.
            if (origin == SensorInfoSensorUnitKind.LEL)
            {
                return label.ToUpper().Contains(LowerExplosiveLimit);
            }
            if (origin == SensorInfoSensorUnitKind.CH4)
            {
                return label.ToUpper().Contains(PercentMethane);
            }

            if (origin == SensorInfoSensorUnitKind.VOL)
            {
                return label.ToUpper().Contains(PercentVolume);
            }

            if (origin == SensorInfoSensorUnitKind.PPM)
            {
                return label.ToUpper().Contains(PartsPerMillion);
            }

            if (origin == SensorInfoSensorUnitKind.MGM3)
            {
                return label.ToUpper().Contains(MilligramsPerMeter);
            }

            return false;
        }

        public static string ConvertTo(SensorInfoSensorUnitKind sensorId)
        {
            switch (sensorId)
            {
                case SensorInfoSensorUnitKind.LEL:
                    return LowerExplosiveLimit;
                case SensorInfoSensorUnitKind.CH4:
                    return PercentMethane;
                case SensorInfoSensorUnitKind.VOL:
                    return PercentVolume;
                case SensorInfoSensorUnitKind.PPM:
                    return PartsPerMillion;
                case SensorInfoSensorUnitKind.MGM3:
                    return MilligramsPerMeter;
                default:
                    return string.Empty;
            }
        }

        public static SensorInfoSensorUnitKind ConvertTo(string label)
        {
            // Removes every leading '%', so "%LEL" and "%%LEL" both become "LEL". The comparisons
            // below are exact and case-sensitive, so "%lel" maps to None.
            var normalizedLabel = label.TrimStart(new[] { '%' });

            if (normalizedLabel.Equals(LowerExplosiveLimit))
                return SensorInfoSensorUnitKind.LEL;
            if (normalizedLabel.Equals(PartsPerMillion))
                return SensorInfoSensorUnitKind.PPM;
            if (normalizedLabel.Equals(PercentMethane))
                return SensorInfoSensorUnitKind.CH4;
            if (normalizedLabel.Equals(PercentVolume))
                return SensorInfoSensorUnitKind.VOL;
            if (normalizedLabel.Equals(MilligramsPerMeter))
                return SensorInfoSensorUnitKind.MGM3;
            return SensorInfoSensorUnitKind.None;
        }

        public static string NormalizeUnitLabel(SensorInfo info)
        {
            var label = info.UnitLabel.Trim();

            // map a bare "%" label to "%VOL" for the O2 cell
            if(info.CellTypeName.Trim().Equals("O2"))
            {
            // ReSharper disable once ConvertIfStatementToReturnStatement
                if(label.Equals("%"))
                {
                    // Returns "VOL" with no percent sign, the same form as the %VOL branch below;
                    // a bare "%" on any other cell type comes back unchanged.
                    return PercentVolume;
                }
            }

// ReSharper disable once ConvertIfStatementToReturnStatement
            if (label == "%CH4")
                return PercentMethane;

// ReSharper disable once ConvertIfStatementToReturnStatement
            if (label =="%VOL")
                return PercentVolume;

// ReSharper disable once ConvertIfStatementToReturnStatement
            if (label == "%LEL")
                return LowerExplosiveLimit;

            // Other labels come back trimmed but otherwise as given, case kept, e.g. " ppm "
            // becomes "ppm" and "%lel" stays "%lel".
            return label;
        }
    }
}
