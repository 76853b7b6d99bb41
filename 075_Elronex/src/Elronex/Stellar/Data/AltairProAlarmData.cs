using Elronex.Trace;
using Elronex.Utilities;
using Elronex.Stellar.Primitives;

namespace Elronex.Stellar.Data
{
    /// <summary>
    /// This class represents the status of all the alarms for a certain sensor.
    /// </summary>
    public class AltairProAlarmData : AlarmData
    {
        /// <summary>
        /// Creates an AlarmData object from a byte array, should have the site
        /// number at the beginning of the array.
        /// </summary>
        /// <param name="raw">
        /// A byte array containing the site number at the beginning
        /// </param>
        public AltairProAlarmData(byte[] raw) : base(raw)
        {
        }
        /// <summary>
        /// Creates an AlarmData object
        /// </summary>
        /// <param name="mySite">
        /// The site that this data applies to
        /// < see cref="Site"/>
        /// </param>
        /// <param name="alarm1">
        /// The status of alarm 1
        /// <see cref="Alarm1"/>
        /// </param>
        /// <param name="alarm2">
        /// The status of alarm 2
        /// <see cref="Alarm2"/>
        /// </param>
        /// <param name="alarm3">
        /// The status of alarm 3
        /// <see cref="Alarm3"/>
        /// </param>
        /// <param name="alarm4">
        /// The status of alarm 4
        /// <see cref="Alarm4"/>
        /// </param>
        public AltairProAlarmData(int mySite, Alarm alarm1, Alarm alarm2,
            Alarm alarm3, Alarm alarm4)
            : base(mySite, alarm1, alarm2, alarm3, alarm4)
        {
        }
        /// <summary>
        /// This function returns the byte array representation of this data
        /// object.
        /// </summary>
        /// <returns>This AlarmData object represented in byte array </returns>
        /// <see cref="Alarm.ToByte( )" />
        public new byte[] ToByte()
        {
            // This method hides the base method rather than overriding it. A call through an
            // AlarmData reference returns the uncorrected bytes.
            byte[] formattedData = base.ToByte();

            CorrectAltairProIssue(formattedData);

            return formattedData;
        }

        /// <summary>
        /// Rewrites, in place, the state bytes of the first two alarms in the ToByte layout: index
        /// 1 for Alarm1 and index 4 for Alarm2. Indexes 3 and 6, their third bytes, are compared as
        /// set points. Alarms 3 and 4 are never touched. Each pair is decided once, and the
        /// rewritten states are not examined again.
        /// </summary>
        public static void CorrectAltairProIssue(byte[] formattedData)
        {
            // Shorter input is logged as hex and returned unchanged.
            if (formattedData.Length < 12)
            {
                Logger.WriteLine(string.Format("Alarm Data is not valid {0}", HexEncoding.ToString(formattedData)));
                return;
            }

            // The outcome depends only on the pair of states at indexes 1 and 4. Any combination
            // not listed passes through unchanged.
            byte checkAlarmState = formattedData[1];
            switch (checkAlarmState)
            {
                case (byte)AlarmState.Low_NotActivated:
                    {
                        // Altair Pro Fix
                        // Prior to checking Set Point, ensure that the condition exists where Low has not alarmed
                        checkAlarmState = (byte)formattedData[4];
                        switch (checkAlarmState)
                        {
                            case (byte)AlarmState.High_NotActivated:
                                {
                                    // Strictly greater: with set points 50 and 20, index 1 becomes
                                    // Low_Activated. Equal set points fall to the else branch
                                    // instead.
                                    if (formattedData[3] > formattedData[6])
                                    {
                                        // Addresses Low Alarm NOT Activated and High Alarm NOT Activated
                                        // when Low Alarm Set Point is Greater than High Alarm Set Point
                                        formattedData[1] = (byte)AlarmState.Low_Activated;
                                    }
                                    else
                                    {
                                        formattedData[4] = (byte)AlarmState.High_Activated;
                                    }

                                    break;
                                }
                            case (byte)AlarmState.High_Activated:
                                {
                                    // This condition is OK.
                                    break;
                                }
                            // Both state bytes are rewritten in this case.
                            case (byte)AlarmState.High_Stel_NotActivated:
                                {
                                    // Low Alarm Check and STEL High Alarm Not Activated
                                    formattedData[1] = (byte)AlarmState.Low_Activated;
                                    formattedData[4] = (byte)AlarmState.High_Stel_Activated;
                                    break;
                                }
                            case (byte)AlarmState.High_Stel_Activated:
                                {
                                    // Low Alarum Check and STEL High Alarm Activated
                                    formattedData[1] = (byte)AlarmState.Low_Activated;
                                    break;
                                }
                            default:
                                {
                                    break;
                                }
                        }
                        break;
                    }
                case (byte)AlarmState.Low_Activated:
                    {
                        // Altair Pro Fix
                        // Prior to checking Set Point, ensure that the condition exists where Low has not alarmed
                        checkAlarmState = (byte)formattedData[4];
                        switch (checkAlarmState)
                        {
                            case (byte)AlarmState.High_NotActivated:
                                {
                                    // This condition is OK.
                                    break;
                                }
                            case (byte)AlarmState.High_Activated:
                                {
                                    // Strictly less. Equal set points take the else branch, which
                                    // clears the state at index 4.
                                    if (formattedData[3] < formattedData[6])
                                    {
                                        // Addresses Low Alarm Activated and High Alarm Activated
                                        // when Low Alarm Set Point is Less than High Alarm Set Point
                                        formattedData[1] = (byte)AlarmState.Low_NotActivated;
                                    }
                                    else
                                    {
                                        formattedData[4] = (byte)AlarmState.High_NotActivated;
                                    }
                                    break;
                                }
                            case (byte)AlarmState.High_Stel_NotActivated:
                                {
                                    // Low Alarum Activated and STEL High Alarm Not Activated
                                    formattedData[4] = (byte)AlarmState.High_Stel_Activated;
                                    break;
                                }
                            case (byte)AlarmState.High_Stel_Activated:
                                {
                                    // Low Alarum Check and STEL High Alarm Activated
                                    break;
                                }
                            default:
                                {
                                    break;
                                }
                        }
                        break;
                    }
                case (byte)AlarmState.High_Stel_NotActivated:
                    {
                        // Altair Pro Fix
                        // Prior to checking Set Point, ensure that the condition exists where Low has not alarmed
                        checkAlarmState = (byte)formattedData[4];
                        switch (checkAlarmState)
                        {
                            // Both bytes are rewritten, and index 1 takes a High state even though
                            // its prior state was a STEL one.
                            case (byte)AlarmState.High_NotActivated:
                                {
                                    formattedData[1] = (byte)AlarmState.High_Stel_Activated;
                                    formattedData[4] = (byte)AlarmState.High_Activated;
                                    break;
                                }
                            case (byte)AlarmState.High_Activated:
                                {
                                    formattedData[1] = (byte)AlarmState.High_Stel_Activated;
                                    break;
                                }
                            case (byte)AlarmState.High_Stel_NotActivated:
                                {
                                    // Strictly less. Equal set points take the else branch.
                                    if (formattedData[3] < formattedData[6])
                                    {
                                        // Addresses STEL Low Alarm Not Activated and STEL High Alarm Not Activated
                                        // when STEL Low Alarm Set Point is Less than STEL High Alarm Set Point
                                        formattedData[1] = (byte)AlarmState.High_Stel_Activated;
                                        formattedData[4] = (byte)AlarmState.High_Activated;
                                    }
                                    else
                                    {
                                        formattedData[1] = (byte)AlarmState.Low_Activated;
                                        formattedData[4] = (byte)AlarmState.High_Stel_Activated;
                                    }
                                    break;
                                }
                            case (byte)AlarmState.High_Stel_Activated:
                                {
                                    formattedData[1] = (byte)AlarmState.Low_Activated;
                                    break;
                                }
                            default:
                                {
                                    break;
                                }
                        }
                        break;
                    }
                case (byte)AlarmState.High_Stel_Activated:
                    {
                        // Prior to checking Set Point, ensure that the condition exists where Low has not alarmed
                        checkAlarmState = (byte)formattedData[4];
                        switch (checkAlarmState)
                        {
                            case (byte)AlarmState.High_NotActivated:
                                {
                                    formattedData[4] = (byte)AlarmState.High_Activated;
                                    break;
                                }
                            case (byte)AlarmState.High_Activated:
                                {
                                    break;
                                }
                            case (byte)AlarmState.High_Stel_NotActivated:
                                {
                                    formattedData[4] = (byte)AlarmState.High_Activated;
                                    break;
                                }
                            case (byte)AlarmState.High_Stel_Activated:
                                {
                                    // Strictly greater. Equal set points rewrite index 4 instead
                                    // of index 1.
                                    if (formattedData[3] > formattedData[6])
                                    {
                                        // Addresses STEL Low Alarm Activated and STEL High Alarm Activated
                                        // when STEL Low Alarm Set Point is Greater than STEL High Alarm Set Point
                                        formattedData[1] = (byte)AlarmState.High_Activated;
                                    }
                                    else
                                    {
                                        formattedData[4] = (byte)AlarmState.High_Activated;
                                    }
                                    break;
                                }
                            default:
                                {
                                    break;
                                }
                        }
                        break;
                    }
                default:
                    {
                        break;
                    }
            }
        }
    }
}
