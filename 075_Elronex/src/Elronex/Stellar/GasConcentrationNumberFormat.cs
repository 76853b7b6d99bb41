/*
 * Picks a .NET numeric format string for a gas reading from its unit label, matched without regard
 * to case; only labels containing VOL get one decimal.
 */
using System;
using System.Linq;

namespace Elronex.Stellar
{
    public static class GasConcentrationNumberFormat
    {
        public const string OneDecimalFloat = "f1";
        public const string TwoDecimalFloat = "f2";
        public const string ThreeDecimalFloat = "f3";

        public static string GetNumberFormatForGasChannel(string unitLabel)
        {
            string upperUnits = unitLabel.ToUpper();

            // Checked first, so "MGM3VOL" gets f2.
            if (upperUnits.StartsWith("MGM3"))
                return TwoDecimalFloat;
            else if (upperUnits.Contains("VOL"))
                return OneDecimalFloat;
            else if (upperUnits.Contains("CH4"))
                return TwoDecimalFloat;

            return TwoDecimalFloat;
        }
    }
}
