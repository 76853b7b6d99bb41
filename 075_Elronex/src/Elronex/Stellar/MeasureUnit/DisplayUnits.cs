/*
 * Translates between one-byte display-unit codes and fixed float multipliers, and picks a code for
 * a sensor's gas label and target unit kind. Decode and Encode are mirror tables over codes 0 to
 * 31: Decode maps a code to its float, and Encode searches the same floats to get the code back.
 * GetDisplayUnits returns codes from the same table, and falls back to code 4 with a Logger trace
 * line when the label and unit kind pair is not listed. Validate checks a code against the range 0
 * to 21.
 */
using System;
using Elronex.Stellar.Data;
using Elronex.Trace;

namespace Elronex.Stellar.MeasureUnit
{
    public class DisplayUnits
    {
        //NOTE: APPEND ONLY, ADD TO BOTTOM OF LIST.
        public static float Decode(byte toDecode)
        {
            // Each code returns its fixed multiplier; e.g. Decode(12) gives 1.1652f and Decode(4)
            // gives 1.0f.
            switch (toDecode)
            {
                case 0:
                    return 1000f;
                case 1:
                    return 100f;
                case 2:
                    return 10f;
                case 3:
                    return 5f;
                case 4:
                    return 1.0f;
                case 5:
                    return 0.5f;
                case 6:
                    return 0.1f;
                case 7:
                    return 0.05f;
                case 8:
                    return 0.01f;
                case 9:
                    return 0.005f;
                case 10:
                    return 0.001f;
                case 11:
                    return 60f;
                case 12:
                    return 1.1652f;
                case 13:
                    return 1.4179f;
                case 14:
                    return 0.2665f;
                case 15:
                    return 0.1916f;
                case 16:
                    return 0.7084f;
                case 17:
                    return 0.0707f;
                case 18:
                    return 0.5612f;
                case 19:
                    return 0.2950f;
                case 20:
                    return 0.0281f;
                case 21:
                    return 1.9966f;
                case 22:
                    return 1.2480f;
                case 23:
                    return 0.1124f;
                case 24:
                    return 0.1403f;
                case 25:
                    return 0.0200f;
                case 26:
                    return 0.0295f;
                case 27:
                    return 0.0354f;
                case 28:
                    return 0.1475f;
                case 29:
                    return 1.3320f;
                case 30:
                    return 0.14179f;
                case 31:
                    return 5.826f;
                // Any code above 31 decodes to 0.0f.
                default:
                    return 0.0f;
            }
        }

        //NOTE: APPEND ONLY, ADD TO BOTTOM OF LIST.
        public static byte Encode(float toEncode)
        {
            // float.Epsilon is the smallest positive float, so each test passes only when toEncode
            // equals the table constant exactly; e.g. Encode(0.1f) returns 6, but a computed float
            // one step away from 0.1f returns 255.
            if (Math.Abs(toEncode - 1000f) < float.Epsilon)
                return 0;
            if (Math.Abs(toEncode - 100f) < float.Epsilon)
                return 1;
            if (Math.Abs(toEncode - 10f) < float.Epsilon)
                return 2;
            if (Math.Abs(toEncode - 5) < float.Epsilon)
                return 3;
            if (Math.Abs(toEncode - 1f) < float.Epsilon)
                return 4;
            if (Math.Abs(toEncode - 0.5f) < float.Epsilon)
                return 5;
            if (Math.Abs(toEncode - 0.1f) < float.Epsilon)
                return 6;
            if (Math.Abs(toEncode - 0.05f) < float.Epsilon)
                return 7;
            if (Math.Abs(toEncode - 0.01f) < float.Epsilon)
                return 8;
            if (Math.Abs(toEncode - 0.005f) < float.Epsilon)
                return 9;
            if (Math.Abs(toEncode - 0.001f) < float.Epsilon)
                return 10;
            if (Math.Abs(toEncode - 60f) < float.Epsilon)
                return 11;
            if (Math.Abs(toEncode - 1.1652f) < float.Epsilon)
                return 12;
            if (Math.Abs(toEncode - 1.4179f) < float.Epsilon)
                return 13;
            if (Math.Abs(toEncode - 0.2665f) < float.Epsilon)
                return 14;
            if (Math.Abs(toEncode - 0.1916f) < float.Epsilon)
                return 15;
            if (Math.Abs(toEncode - 0.7084f) < float.Epsilon)
                return 16;
            if (Math.Abs(toEncode - 0.0707f) < float.Epsilon)
                return 17;
            if (Math.Abs(toEncode - 0.5612f) < float.Epsilon)
                return 18;
            if (Math.Abs(toEncode - 0.2950f) < float.Epsilon)
                return 19;
            if (Math.Abs(toEncode - 0.0281f) < float.Epsilon)
                return 20;
            if (Math.Abs(toEncode - 1.9966f) < float.Epsilon)
                return 21;
            if (Math.Abs(toEncode - 1.2480f) < float.Epsilon)
                return 22;
            if (Math.Abs(toEncode - 0.1124f) < float.Epsilon)
                return 23;
            if (Math.Abs(toEncode - 0.1403f) < float.Epsilon)
                return 24;
            if (Math.Abs(toEncode - 0.0200f) < float.Epsilon)
                return 25;
            if (Math.Abs(toEncode - 0.0295f) < float.Epsilon)
                return 26;
            if (Math.Abs(toEncode - 0.0354f) < float.Epsilon)
                return 27;
            if (Math.Abs(toEncode - 0.1475f) < float.Epsilon)
                return 28;
            if (Math.Abs(toEncode - 1.3320f) < float.Epsilon)
                return 29;
            if (Math.Abs(toEncode - 0.14179f) < float.Epsilon)
                return 30;
            if (Math.Abs(toEncode - 5.826f) < float.Epsilon)
                return 31;
            return 255;//no match found;
        }

        internal static bool Validate(byte correction)
        {
            // Accepts 0 through 21 inclusive, and the lower bound always holds for a byte. The
            // method never returns false: a code out of range throws ArgumentException, so a call
            // works as a guard rather than a test.
            if (0 <= correction && 21 >= correction)
                return true;

            throw new ArgumentException("cannot validate display unit");
        }

        public static byte GetDisplayUnits(string sensorUnitLabel, SensorInfoSensorUnitKind destination)
        {
            // Upper-cased and trimmed, so " co " and "CO" reach the same branch; a null label
            // throws NullReferenceException here.
            var label = sensorUnitLabel.ToUpper().Trim();

            // Each known label checks only two destinations and returns at once on a match; any
            // other destination falls through the remaining label checks to the fallback at the
            // end. COMB with LEL gives code 4 (1.0) and with CH4 gives code 7 (0.05).
            if (label.Equals("COMB"))
            {
                if (destination == SensorInfoSensorUnitKind.LEL)
                    return 4;
                if (destination == SensorInfoSensorUnitKind.CH4)
                    return 7;
            }

            // PPM codes differ by gas: H2S, CO and NH3 use 4, HCN 5, NO2, CL2 and SO2 6, PH3 7 and
            // CLO2 8, while the MGM3 codes fall in 12 through 20, one per gas.
            if (label.Equals("H2S"))
            {
                if (destination == SensorInfoSensorUnitKind.PPM)
                    return 4;
                if (destination == SensorInfoSensorUnitKind.MGM3)
                    return 13;
            }

            // e.g. CO with MGM3 returns 12, which Decode turns into 1.1652f.
            if (label.Equals("CO"))
            {
                if (destination == SensorInfoSensorUnitKind.PPM)
                    return 4;
                if (destination == SensorInfoSensorUnitKind.MGM3)
                    return 12;
            }

            if (label.Equals("NO2"))
            {
                if (destination == SensorInfoSensorUnitKind.PPM)
                    return 6;
                if (destination == SensorInfoSensorUnitKind.MGM3)
                    return 15;
            }

            if (label.Equals("CLO2"))
            {
                if (destination == SensorInfoSensorUnitKind.PPM)
                    return 8;
                if (destination == SensorInfoSensorUnitKind.MGM3)
                    return 20;
            }

            if (label.Equals("CL2"))
            {
                if (destination == SensorInfoSensorUnitKind.PPM)
                    return 6;
                if (destination == SensorInfoSensorUnitKind.MGM3)
                    return 19;
            }

            if (label.Equals("NH3"))
            {
                if (destination == SensorInfoSensorUnitKind.PPM)
                    return 4;
                if (destination == SensorInfoSensorUnitKind.MGM3)
                    return 16;
            }

            if (label.Equals("SO2"))
            {
                if (destination == SensorInfoSensorUnitKind.PPM)
                    return 6;
                if (destination == SensorInfoSensorUnitKind.MGM3)
                    return 14;
            }

            if (label.Equals("PH3"))
            {
                if (destination == SensorInfoSensorUnitKind.PPM)
                    return 7;
                if (destination == SensorInfoSensorUnitKind.MGM3)
                    return 17;
            }

            if (label.Equals("HCN"))
            {
                if (destination == SensorInfoSensorUnitKind.PPM)
                    return 5;
                if (destination == SensorInfoSensorUnitKind.MGM3)
                    return 18;
            }

            // Reached both for an unlisted label and for a listed label paired with another
            // destination, e.g. "CO" with VOL. The same line is logged in both cases and code 4 is
            // returned.
            Logger.WriteLine("Unknown Sensor type.");
            return 4;
        }
    }
}
