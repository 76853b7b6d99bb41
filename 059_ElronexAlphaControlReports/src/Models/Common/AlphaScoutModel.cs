using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text.RegularExpressions;

namespace Elronex.AlphaControl.Reports.Models.Common
{
    /// <summary>
    /// Represents a device (e.g. AlphaScout, AlphaMitter and AlphaBase).
    /// This model serves as a mediator between our service-model and the reports.
    /// The K2-Reports can not connect to our data-base (they are completely disconnected), so we
    /// map the service model to the report model and provide the report with this data.
    /// </summary>
    [DebuggerDisplay("SerialNo = {SerialNumber}, ID = {ID}")]
    public class AlphaScoutModel
    {
        /// <summary>
        /// Gets or sets the id of the device.
        /// </summary>
        /// <value>The ID.</value>
        public Guid ID { get; set; }

        /// <summary>
        /// Gets or sets the serial number.
        /// </summary>
        /// <value>The serial number.</value>
        public string SerialNumber { get; set; }

        /// <summary>
        /// Gets or sets the linked alpha-mitter IDs.
        /// </summary>
        /// <value>The alpha mitter ID.</value>
        public string AlphaMitterSerialNumber { get; set; }

        /// <summary>
        /// Gets or sets the team number.
        /// </summary>
        public string Team { get; set; }

        private DateTime? loginDateTime;
        /// <summary>
        /// Gets or sets the login date time (time on Alphascout-Device).
        /// </summary>
        /// <value>The login date time.</value>
        public DateTime? LoginDateTime
        {
            get
            {
                return this.loginDateTime;
            }
            
            set
            {
                this.loginDateTime = value;
            }
        }

        /// <summary>
        /// Gets or sets the started breathing date time.
        /// </summary>
        /// <value>The started breathing date time.</value>
        public DateTime? StartedBreathingDateTime { get; set; }

        private DateTime? logoutDateTime;
        /// <summary>
        /// Gets or sets the logout date time (time on Alphascout-Device).
        /// </summary>
        /// <value>The logout date time.</value>
        public DateTime? LogoutDateTime
        {
            get
            {
                return this.logoutDateTime;
            }
            
            set
            {
                this.logoutDateTime = value;
            }
        }

        /// <summary>
        /// The duration between login and logout.
        /// !!!It has to be set...it is not calculated automatically!!!
        /// </summary>
        /// <value>The duration.</value>
        public TimeSpan? LoginDuration { get; set; }

        /// <summary>
        /// Gets the display duration - a formatted string (00:00:00) from the calculated duration between login and logout date-time.
        /// </summary>
        /// <value>The display duration.</value>
        public string LoginDisplayDuration
        {
            get
            {
                return this.GetDisplayDuration();
            }
        }

        /// <summary>
        /// Gets or sets the name of the alpha-mitter.
        /// </summary>
        /// <value>The name.</value>
        public string FireFighterName { get; set; }

        /// <summary>
        /// Formats the name for displaying.
        /// If the name ends with any numbers they are padded with following zeros (e.g. Tom07 --> Tom00007).
        /// </summary>
        /// <value>The alpha mitter name.</value>
        public string FireFighterNamePaddedZeros
        {
            get
            {
                string name = this.FireFighterName;
                // Zero stays as the numeric part when the name has no trailing digits, so "Tom"
                // becomes "Tom00000".
                int numericPartAsInt = 0;
                try
                {

                    // An empty or null name gives an empty string, never a padded "00000".
                    if(string.IsNullOrEmpty(name) == true) return string.Empty; // make sure there is an alpha-mitter name

                    // Find te numeric part at the end of the alpha-mitter name (if there is any).
                    Regex regEx = new Regex("(\\d+)$", RegexOptions.CultureInvariant | RegexOptions.Compiled);
                    Match match = regEx.Match(name);

                    if(match.Success == true)
                    {
                        // Parsing to int drops any leading zeros so the D5 format can re-pad them
                        // ("Tom07" gives 7, then "Tom00007"). More than ten digits overflows int
                        // and falls into the catch, which returns the name unchanged.
                        numericPartAsInt = int.Parse(match.Groups[1].Value);
                        //       ^^^^^^   cast from string to int because when it is an int no trailing zeros will appear
                        name = name.Remove(match.Groups[1].Index);
                        //            ^^^^^^   the numeric part at the end of the alpha-mitter name
                    }                

                    // add trailing zeros for displaying ("T123" --> "T000123") and concatenate with the alpha part of the alpha-mitter name. 
                    return name + numericPartAsInt.ToString("D5"); 
                    //                                 ^^^ the total number of characters of the formatted string.
                }
                catch
                {
                    // if any error occurred return the alpha-mitter name as it is
                    return string.IsNullOrEmpty(this.FireFighterName) ? string.Empty : this.FireFighterName;
                }
            }
        }

        /// <summary>
        /// Null means the one-third alarm was not reached.
        /// </summary>
        public DateTime? OneThirdOfPressureConsumedAt { get; set; }
        

        /// <summary>
        /// Gets the one third of pressure consumed at ticks.
        /// </summary>
        /// <value>The l_ one third of pressure consumed at.</value>
        public long OneThirdOfPressureConsumedAtTicks
        {
            get
            {
                // A missing time gives 0 ticks, so such rows sort before any real time when
                // ordering by this value.
                return this.OneThirdOfPressureConsumedAt.HasValue
                    ? this.OneThirdOfPressureConsumedAt.Value.Ticks
                    : 0;
            }
        }

        /// <summary>
        /// Gets the two third of pressure consumed at ticks.
        /// </summary>
        /// <value>The L_ two third of pressure consumed at.</value>
        public long TwoThirdOfPressureConsumedAtTicks
        {
            get
            {
                // A missing time gives 0 ticks, the same as for the one-third value.
                return this.TwoThirdOfPressureConsumedAt.HasValue
                    ? this.TwoThirdOfPressureConsumedAt.Value.Ticks
                    : 0;
            }
        }

        /// <summary>
        /// Gets or sets the two third of pressure consumed at.
        /// </summary>
        /// <value>
        /// Two third of pressure consumed at.
        /// </value>
        public DateTime? TwoThirdOfPressureConsumedAt { get; set; }

        /// <summary>
        /// Gets or sets the one third pressure value.
        /// </summary>
        /// <value>
        /// The one third pressure value.
        /// </value>
        public decimal OneThirdPressureValue
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the two third pressure value.
        /// </summary>
        /// <value>
        /// The two third pressure value.
        /// </value>
        public decimal TwoThirdPressureValue
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the display value for 1/3 of pressure consumed
        /// </summary>
        public string DisplayValueOneThirdOfPressure
        {
            get
            {
                // A null time prints as an empty string. The "#" format rounds the pressure to a
                // whole number, so 0 prints as nothing and 199.6 prints as "200".
                return string.Format("{0} - {1:#}",this.OneThirdOfPressureConsumedAt, this.OneThirdPressureValue);
            }
        }

        /// <summary>
        /// Gets the display value for 2/3 of pressure consumed
        /// </summary>
        public string DisplayValueTwoThirdOfPressure
        {
            get
            {
                return string.Format("{0} - {1:#}", this.TwoThirdOfPressureConsumedAt, this.TwoThirdPressureValue);
            }
        }

        /// <summary>
        /// The list is created once in the constructor and the property has no setter, so EventLog
        /// is never null. Callers add entries to this same list.
        /// </summary>
        List<AlphaScoutLogModel> alphaScoutEventLog;
        public List<AlphaScoutLogModel> EventLog { get { return this.alphaScoutEventLog; } }

        /// <summary>
        /// Gets or sets the pressure value at the time when the wearer started to breathe.
        /// </summary>
        /// <value>
        /// The pressure value.
        /// </value>
        public decimal StartedBreathingPressureValue
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the first pressure value.
        /// This value was recorded after the user logged in properly.
        /// </summary>
        /// <value>
        /// The first pressure value.
        /// </value>
        public decimal LoginPressureValue
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the finished pressure value.
        /// </summary>
        /// <value>
        /// The finished pressure value.
        /// </value>
        public decimal FinishedPressureValue
        {
            get;
            set;
        }

 /// <summary>
        /// Gets or sets the radio module firmware version major.
        /// </summary>
        /// <value>
        /// The radio module firmware major.
        /// </value>
        public int RadioModuleFirmwareMajor
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the radio module firmware version minor.
        /// </summary>
        /// <value>
        /// The radio module firmware minor.
        /// </value>
        public int RadioModuleFirmwareMinor
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the display firmware version for the radio module (e.g. "M.m").
        /// </summary>
        /// <value>
        /// The display radio module firmware version.
        /// </value>
        public string DisplayRadioModuleFirmwareVersion
        {
            get
            {
                // Minor is not padded, so major 2 and minor 5 give "2.5", and minor 10 gives
                // "2.10".
                return string.Format("{0}.{1}", this.RadioModuleFirmwareMajor, this.RadioModuleFirmwareMinor);
            }
        }

        /// <summary>
        /// Gets or sets the used pressure.
        /// </summary>
        /// <value>
        /// The used pressure.
        /// </value>
        public decimal UsedPressure
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the name of the alpha base.
        /// </summary>
        /// <value>
        /// The name of the alpha base.
        /// </value>
        public string AlphaBaseName
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the alpha base serial number.
        /// </summary>
        /// <value>
        /// The alpha base serial number.
        /// </value>
        public string AlphaBaseSerialNumber
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the firmware version major.
        /// </summary>
        /// <value>
        /// The firmware major.
        /// </value>
        public int FirmwareMajor
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the firmware version minor.
        /// </summary>
        /// <value>
        /// The firmware minor.
        /// </value>
        public int FirmwareMinor
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the display firmware version (e.g. "M.m").
        /// </summary>
        /// <value>
        /// The display firmware version.
        /// </value>
        public string DisplayFirmwareVersion
        {
            get
            {
                return string.Format("{0}.{1}", this.FirmwareMajor, this.FirmwareMinor);
            }
        }

        /// <summary>
        /// Gets or sets the radio module serial number.
        /// </summary>
        /// <value>
        /// The radio module serial number.
        /// </value>
        public int RadioModuleSerialNumber
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the incident mission number.
        /// </summary>
        /// <value>
        /// The incident mission number.
        /// </value>
        public string IncidentNumber
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the incident started at.
        /// </summary>
        /// <value>
        /// The incident started at.
        /// </value>
        public DateTime IncidentStartedAt
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the incident ended at.
        /// </summary>
        /// <value>
        /// The incident ended at.
        /// </value>
        public DateTime? IncidentEndedAt
        {
            get;
            set;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AlphaScoutModel"/> class.
        /// </summary>
        public AlphaScoutModel()
        {
            this.alphaScoutEventLog = new List<AlphaScoutLogModel>();
        }

        /// <summary>
        /// Calculates the duration between login and logout date-time.
        /// <remarks>It is not uncommon in real use-cases that the LogoutDateTime is before the LoginDateTime.
        /// This happens for example if any mitter's take part in the incident which do not report login or logout dates.</remarks>
        /// </summary>
        /// <returns>System.TimeSpan.</returns>
        private TimeSpan CalculateDuration()
        {
            // The duration stays zero unless both times are set and the logout is strictly later.
            // A logout before the login therefore yields zero, not a negative span.
            TimeSpan result = TimeSpan.Zero;

            if(this.LoginDateTime.HasValue == true)
            {
                if(this.LogoutDateTime.HasValue == true)
                {
                    if(this.LogoutDateTime.Value > this.LoginDateTime.Value)
                    {
                        result = this.LogoutDateTime.Value - this.LoginDateTime.Value;
                    }
                }
            }
            
            return result;
        }

        /// <summary>
        /// Formats the calculated duration (between login and logout date-time) to a string representing hours, minutes and seconds.
        /// Output string will be a hyphen if calculated duration was 0
        /// </summary>
        /// <returns>String.</returns>
        private string GetDisplayDuration()
        {
            // LoginDuration is not used here. The display is always recomputed from the login and
            // logout times.
            TimeSpan duration = this.CalculateDuration();
            if (duration.Ticks != TimeSpan.Zero.Ticks)
            {
                // TotalHours keeps days inside the hours, so 26 h 5 min 3 s shows as "26:05:03",
                // not "02:05:03".
                return string.Format("{0:D2}:{1:D2}:{2:D2}", (int) duration.TotalHours, duration.Minutes,
                    duration.Seconds);
            }
            // Any zero duration, whether from missing times or a logout that is not after the
            // login, shows as "-".
            return "-";

        }
    }
}
