/*
 * Holds plain data objects that a report layer fills and reads: alarm settings, a device header
 * and session events. RpAlarmData keeps raw alarm values and turns some of them into display text
 * when read. It looks up localized words through ResourceStrings and formats the threshold with
 * the culture and format string it was given when built. RpHeader either fills every text field
 * with the localized not-available string or takes device identity values and turns the serial and
 * device id into text. RpSessionEvent only carries values, with everything except its timestamp
 * already held as strings.
 */
using System;
using System.Globalization;
using Nevron.Chart.WinForm;
using Elronex.Internationalization;
using Elronex.Stellar.Primitives;
using Elronex.Link.Reports;
using Elronex.Stellar;

namespace Elronex.Link.Reports.ReportObjects {
    /// <summary>
    /// Alarm configuration data for a report.
    /// </summary>
    public class RpAlarmData {

        #region Private Variables

        private int site;

        private bool latch;

        private string gas;

        private int alarmNumber;

        private bool active;

        /// <summary>
        /// Has no setter, so only the full constructor can give it a value; after the parameterless
        /// constructor it stays 0.
        /// </summary>
        private readonly float threshold;

        /// <summary>
        /// Stays at the enum's zero value when the parameterless constructor is used, and the
        /// AlarmType property then looks up that member's name.
        /// </summary>
        private readonly AlarmType alarmType;

        /// <summary>
        /// With numberFormat, this is read only by Threshold. Both stay null after the
        /// parameterless constructor, and float.ToString then falls back to general format and the
        /// current culture.
        /// </summary>
        private readonly System.Globalization.CultureInfo culture;

        private readonly string numberFormat;

        #endregion

        /// <summary>
        /// Initializes a new instance of the RpAlarmData class.
        /// </summary>
        public RpAlarmData(int mySite, AlarmType myAlarmType, int myAlarmNumber, string myGasLabel,
            float alarmThreshold, bool enabled, bool latched, System.Globalization.CultureInfo cultureInfo,
            string format) {

            // Mutable values go through their properties, while the three readonly fields and the
            // two formatting fields can only be assigned here.
            Site = mySite;
            alarmType = myAlarmType;
            AlarmNumber = myAlarmNumber;
            Gas = myGasLabel;
            threshold = alarmThreshold;
            Active = enabled;
            Latch = latched;
            culture = cultureInfo;
            numberFormat = format;
        }

        /// <summary>
        /// Leaves every field at its default: strings null, flags false, numbers 0.
        /// </summary>
        public RpAlarmData() {

        }

        #region Properties

        public int Site {
            get {
                return site;
            }
            set {
                site = value;
            }
        }

        public bool Latch {
            get {
                return latch;
            }
            set {
                latch = value;
            }
        }

        public string Gas {
            get {
                return gas;
            }
            set {
                gas = value;
            }
        }

        public int AlarmNumber {
            get {
                return alarmNumber;
            }
            set {
                alarmNumber = value;
            }
        }

        public bool Active {
            get {
                return active;
            }
            set {
                active = value;
            }
        }

        /// <summary>
        /// Gets the latching mode of the alarm.
        /// </summary>
        public string Latching {
            get {
                // The flag picks between two resource keys, so the text follows the current
                // resource language rather than showing true or false.
                if (Latch) 
                    return ResourceStrings.GetString("resLatching");
                else
                    return ResourceStrings.GetString("resNonLatching");
            }
        }

        /// <summary>
        /// Gets the alarm.
        /// </summary>
        public string AlarmType {
            get {
                // The enum member's name itself is used as the resource key, so a resource named
                // after each AlarmType member is what gets looked up.
                return ResourceStrings.GetString(Enum.GetName(typeof(AlarmType), alarmType));
            }
        }

        /// <summary>
        /// Gets the enable.
        /// </summary>
        public string Enable {
            get {
                // Same pattern as Latching: the Active flag selects the enabled or disabled
                // resource text.
                if (Active) 
                    return ResourceStrings.GetString("resEnabled");
                else
                    return ResourceStrings.GetString("resDisabled");
            }
        }

        /// <summary>
        /// Gets the threshold.
        /// </summary>
        public string Threshold {
            get {
                // Formatting happens on each read, not once when the object is built. For example,
                // a threshold of 12.5 with format "0.0" and a culture that uses a comma as the
                // decimal separator returns "12,5".
                return threshold.ToString(numberFormat, culture);
            }
        }

        #endregion
    }

    public class RpHeader {

        public RpHeader() {
            // The not-available text is looked up once and shared by all seven string fields.
            // ReportTime, LastBump and the failed-attempt count keep their defaults.
            string resNA = ResourceStrings.GetString("resNA");
            
            Company = resNA;
            
            Department = resNA;

            FirmwareVersion = resNA;

            ModelName = resNA;

            Name = resNA;

            Serial = resNA;

            DeviceId = resNA;
        }

        public RpHeader(string myname, int serial, string model, byte devId, string firmware) {

            // Company and Department are not constructor inputs, so they start as not-available
            // here too and must be set afterwards if known.
            Company = ResourceStrings.GetString("resNA");

            Department = ResourceStrings.GetString("resNA");

            Name = myname;

            // The numeric serial is stored only as text; Serial never returns the number.
            Serial = serial.ToString();

            ModelName = model;

            // Format "X2" gives at least two uppercase hex digits, so 10 becomes "0A" and 255
            // becomes "FF".
            DeviceId = devId.ToString("X2");

            FirmwareVersion = firmware;
        }

        #region Private Variables

        /// <summary>
        /// Neither constructor sets this, so it stays DateTime.MinValue until a caller assigns it;
        /// the same applies to lastBump.
        /// </summary>
        private DateTime reportTime;

        private string name;

        private string serialNumber;

        private string modelName;

        private string deviceId;

        private string firmwareVersion;

        private string department;

        private string company;

        private DateTime lastBump;

        /// <summary>
        /// Unsigned 16-bit value, so the count can range from 0 to 65535.
        /// </summary>
        private UInt16 consecutiveFailedCalBumpAttempts;

        #endregion



        #region Properties

        public DateTime ReportTime {
            get {
                return reportTime;
            }
            set {
                reportTime = value;
            }
        }

        public string Name {
            get {
                return name;
            }
            set {
                name = value;
            }
        }

        public string Serial {
            get {
                return serialNumber;
            }
            set {
                serialNumber = value;
            }
        }

        public string ModelName {
            get {
                return modelName;
            }
            set {
                modelName = value;
            }
        }

        public string DeviceId {
            get {
                return deviceId;
            }
            set {
                deviceId = value;
            }
        }

        public string FirmwareVersion {
            get {
                return firmwareVersion;
            }
            set {
                firmwareVersion = value;
            }
        }

        public string Department {
            get {
                return department;
            }
            set {
                department = value;
            }
        }

        public string Company {
            get {
                return company;
            }
            set {
                company = value;
            }
        }

        public DateTime LastBump {
            get {
                return lastBump;
            }
            set {
                lastBump = value;
            }
        }

        public UInt16 ConsecutiveFailedCalBumpAttempts {
            get {
                return consecutiveFailedCalBumpAttempts;
            }
            set {
                consecutiveFailedCalBumpAttempts = value;
            }
        }

        #endregion
    }

    /// <summary>
    /// Has no constructor of its own, so every string is null and the timestamp is
    /// DateTime.MinValue until set.
    /// </summary>
    public class RpSessionEvent {

        #region Private Variables

        private DateTime eventTimeStamp;

        private string eventType;

        private string eventCode;

        private string location;

        private string eventValue;

        #endregion



        #region Properties

        public DateTime EventTimeStamp {
            get {
                return eventTimeStamp;
            }
            set {
                eventTimeStamp = value;
            }
        }

        public string EventType {
            get {
                return eventType;
            }
            set {
                eventType = value;
            }
        }

        public string EventCode {
            get {
                return eventCode;
            }
            set {
                eventCode = value;
            }
        }

        public string Location {
            get {
                return location;
            }
            set {
                location = value;
            }
        }

        /// <summary>
        /// Stored and returned as given, with no culture formatting, unlike RpAlarmData.Threshold.
        /// </summary>
        public string Value {
            get {
                return eventValue;
            }
            set {
                eventValue = value;
            }
        }

        #endregion
    }
}
