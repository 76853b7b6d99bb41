/*
 * Turns numeric codes read from an instrument into display text in the user's language. Each of
 * the five public methods compares an integer identifier against the int values of one enumeration
 * from the Stellar data namespaces. On a match it picks a resource key, and it returns whatever
 * Internationalization.ResourceStrings.GetString gives for that key. An identifier with no named
 * case falls to a default key, so an unknown code still produces a lookup instead of skipping the
 * call. The methods keep no state and do not call one another, so they can be used in any order.
 */
using System.Text;
using Elronex.Stellar.Data;
using Elronex.Stellar.Data.Common;

namespace Elronex.Link.Storage
{
    /// <summary>
    /// The class LinkDecoding is used as a wrapper for several of the enumerations that come from
    /// the StellarProtocol DLL, but that may have resoures in Link, especially for internalization
    /// </summary>
    public static class LinkDecoding
    {
        /// <summary>
        /// takes the identifier of the battery and matches it to the correct string
        /// in the set of resources
        /// </summary>
        /// <param name="identifier">identifier</param>
        /// <returns>string containing the batterytype</returns>
        public static string GetBatteryType(int identifier)
        {
            // The initial value is only a placeholder, because every branch below, including the
            // default, assigns a resource string before the return.
            var resultado = "";
            // Each case label is a BatteryType member cast to int, so the raw integer can be
            // matched directly. C# rejects duplicate case values, so two BatteryType members with
            // the same number would stop this switch from compiling.
            switch (identifier)
            {
                case (int)BatteryType.NICAD:
                    {
                        resultado = 
                            Internationalization.ResourceStrings.GetString("resNicad");
                        break;
                    }
                case (int)BatteryType.ALKALINE:
                    {
                        resultado = 
                            Internationalization.ResourceStrings.GetString("resAlkaline");
                        break;
                    }
                case (int)BatteryType.NiMH:
                    {
                        resultado =
                            Internationalization.ResourceStrings.GetString("resNiMH");
                        break;
                    }
                case (int)BatteryType.LIITHIUM:
                    {
                        resultado =
                            Internationalization.ResourceStrings.GetString("resLiION");
                        break;
                    }
                case (int)BatteryType.EURO1:
                    {
                        resultado =
                            Internationalization.ResourceStrings.GetString("resEuro1");
                        break;
                    }
                case (int)BatteryType.EURO2:
                    {
                        resultado =
                            Internationalization.ResourceStrings.GetString("resEuro2");
                        break;
                    }
                case (int)BatteryType.EUROUNI:
                    {
                        resultado =
                            Internationalization.ResourceStrings.GetString("resLiION");
                        break;
                    }
                // The key here is the exact text LITHIUM_REPLACEABLE, so the resource set must
                // contain an entry with that exact name for this case to find its text.
                case (int)BatteryType.LITHIUM_REPLACEABLE:
                    {
                        resultado =
                            Internationalization.ResourceStrings.GetString("LITHIUM_REPLACEABLE");
                        break;
                    }
                // Any number outside the listed battery types, including negatives and BatteryType
                // members without a case above, gets the generic battery text rather than an
                // error.
                default:
                    {
                        resultado =
                            Internationalization.ResourceStrings.GetString("resBattery");
                        break;
                    }
            }
            
            // The caller gets only the looked-up text, so it cannot tell a recognised type from
            // the default fallback.
            return resultado;
        }

        /// <summary>
        /// takes the identifier of the mode and matches it to the correct string
        /// in the set of resources
        /// </summary>
        /// <param name="identifier">identifier</param>
        /// <returns>string containing the mode</returns>
        public static string GetMode(int identifier)
        {
            var resultado = "";
            // Follows the same pattern as GetBatteryType but is keyed on UnitMode. A mode value
            // shows its own text only if it has both a case here and a matching resource key;
            // otherwise it gets the generic mode text from the default branch.
            switch (identifier)
            {
                case (int)UnitMode.NORMAL:
                    {
                        resultado =
                            Internationalization.ResourceStrings.GetString("resNormal");
                        break;
                    }
                case (int)UnitMode.SETUP:
                    {
                        resultado =
                            Internationalization.ResourceStrings.GetString("resSetup");
                        break;
                    }
                case (int)UnitMode.CALIBRATION:
                    {
                        resultado =
                            Internationalization.ResourceStrings.GetString("resCalibration");
                        break;
                    }
                case (int)UnitMode.TEST:
                    {
                        resultado =
                            Internationalization.ResourceStrings.GetString("resTest");
                        break;
                    }
                case (int)UnitMode.FACTORY:
                    {
                        resultado =
                            Internationalization.ResourceStrings.GetString("resFactory");
                        break;
                    }
                // Unrecognised modes share the single resMode text, so the returned string alone
                // does not reveal which number the instrument reported.
                default:
                    {
                        resultado =
                            Internationalization.ResourceStrings.GetString("resMode");
                        break;
                    }
            }
            return resultado;
        }

        /// <summary>
        /// takes the identifier of the pump status field and matches it to the correct string
        /// in the set of resources
        /// </summary>
        /// <param name="identifier">identifier</param>
        /// <returns>string containing the pump status</returns>
        public static string GetPumpStatus(int identifier)
        {
            var resultado = "";
            // Pump status values map one to one onto resource keys. Unlike error codes,
            // unrecognised values do not carry their number into the text.
            switch (identifier)
            {
                case (int)PumpStatus.NO_PUMP:
                    {
                        resultado =
                            Internationalization.ResourceStrings.GetString("resNoPump");
                        break;
                    }
                case (int)PumpStatus.NO_AMMONIA_PUMP_ADDON:
                    {
                        resultado =
                            Internationalization.ResourceStrings.GetString("resNoAmAddOnPunp");
                        break;
                    }
                case (int)PumpStatus.NO_INTERNAL_AMMONIA_PUMP_ADDON:
                    {
                        resultado =
                            Internationalization.ResourceStrings.GetString("resIntnAddOnPunp");
                        break;
                    }
                case (int)PumpStatus.INTEGRAL_PUMP:
                    {
                        resultado =
                            Internationalization.ResourceStrings.GetString("resIntegralPump");
                        break;
                    }
                case (int)PumpStatus.UNAVAILABLE:
                    {
                        resultado =
                            Internationalization.ResourceStrings.GetString("resUnavailable");
                        break;
                    }
                // Any identifier outside the five listed PumpStatus values, negatives included,
                // gets the generic pump text.
                default:
                    {
                        resultado =
                            Internationalization.ResourceStrings.GetString("resPump");
                        break;
                    }
            }

            return resultado;
        }

        /// <summary>
        /// takes the identifier of the error code field and matches it to the correct string
        /// in the set of resources
        /// </summary>
        /// <param name="identifier">identifier</param>
        /// <returns>string containing the error code</returns>
        public static string GetErrorCode(int identifier)
        {
            var resultado = "";
            // The named error codes are checked first. Only identifiers that match none of them
            // reach the range test in the default branch, so a named code inside 1 to 240 still
            // gets its own text.
            switch (identifier)
            {
                case (int)ErrorCode.NO_ERROR:
                    {
                        resultado =
                            Internationalization.ResourceStrings.GetString("resNoErrors");
                        break;
                    }
                case (int)ErrorCode.BATTERY_REMOVED:
                    {
                        resultado =
                            Internationalization.ResourceStrings.GetString("resBatteryRemoved");
                        break;
                    }
                case (int)ErrorCode.BATTERY_SHUTDOWN:
                    {
                        resultado =
                            Internationalization.ResourceStrings.GetString("resBatteryShutdown");
                        break;
                    }
                case (int)ErrorCode.POWER_SUPPLY_FAIL:
                    {
                        resultado =
                            Internationalization.ResourceStrings.GetString("resPowerSupplyFail");
                        break;
                    }
                default:
                    {
                        // Unmatched identifiers from 1 to 240 inclusive share one coded-error text
                        // without the number. Anything else, including 0 when it is not NO_ERROR,
                        // and negatives, gets resErrorCode, a space and the value in upper-case
                        // hex. X2 pads to at least two digits but never truncates. For example,
                        // 255 gives FF, 300 gives 12C, and -1 gives FFFFFFFF because a negative
                        // int is formatted as its 32-bit two's-complement pattern.
                        if(identifier >= 1 && identifier <= 240)
                            resultado =
                                Internationalization.ResourceStrings.GetString("resCodedError");
                        else
                            resultado =
                                Internationalization.ResourceStrings.GetString("resErrorCode") + 
                                " " + identifier.ToString("X2");
                        break;
                    }
            } 

            // The returned text may end in a hex number, so callers that compare or parse it need
            // to allow for that suffix.
            return resultado;
        }

        /// <summary>
        /// takes the identifier of the alarm code field and matches it to the correct string
        /// in the set of resources
        /// </summary>
        /// <param name="identifier">identifier</param>
        /// <returns>string containing the alarm code</returns>
        public static string GetAlarmType(int identifier)
        {
            var resultado = "";
            // The order of the cases has no effect on which branch runs, because each label is a
            // distinct constant. NA and EXPOSURE_PEAK could be moved without changing any result.
            switch (identifier)
            {
                case (int)AlarmType.NONE:
                    {
                        resultado =
                            Internationalization.ResourceStrings.GetString("resNone");
                        break;
                    }
                case (int)AlarmType.EXPOSURE_WARNING:
                    {
                        resultado =
                            Internationalization.ResourceStrings.GetString("resExposureWarn");
                        break;
                    }
                case (int)AlarmType.EXPOSURE_ALARM:
                    {
                        resultado =
                            Internationalization.ResourceStrings.GetString("resExposureAlarm");
                        break;
                    }
                case (int)AlarmType.EXPOSURE_TWA:
                    {
                        resultado =
                            Internationalization.ResourceStrings.GetString("resTWA");
                        break;
                    }
                case (int)AlarmType.EXPOSURE_STEL:
                    {
                        resultado =
                            Internationalization.ResourceStrings.GetString("resSTEL");
                        break;
                    }
                case (int)AlarmType.DEFICIENCY_WARNING:
                    {
                        resultado =
                            Internationalization.ResourceStrings.GetString("resDeficiencyWarn");
                        break;
                    }
                case (int)AlarmType.DEFICIENCY_ALARM:
                    {
                        resultado =
                            Internationalization.ResourceStrings.GetString("resDeficiencyAlarm");
                        break;
                    }
                case (int)AlarmType.NA:
                    {
                        resultado =
                            Internationalization.ResourceStrings.GetString("resNA");
                        break;
                    }
                case (int)AlarmType.EXPOSURE_PEAK:
                    {
                        resultado =
                            Internationalization.ResourceStrings.GetString("resExposurePeak");
                        break;
                    }
                // An unrecognised alarm number gets the generic resAlarmCode text with no number
                // appended, unlike the hex suffix GetErrorCode adds.
                default:
                    {
                        resultado =
                            Internationalization.ResourceStrings.GetString("resAlarmCode");
                        break;
                    }
            }

            // As in the other methods, the value returned is exactly the resource lookup for the
            // chosen key, with nothing added or trimmed here.
            return resultado;
        }
    }
}
