/*
 * Collects one instrument session for reporting. It holds the session's events, gas readings and
 * chart matrix rows, flags for errors and for startup and shutdown info, and power-on and
 * power-off status strings with their timestamps. Callers fill the public lists and set the
 * properties directly. HasPeriodicData, the stamp strings, Duration and ToString are computed from
 * that state on each read.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Elronex.Stellar;

namespace Elronex.Link.Reports.ReportObjects
{
    /// <summary>
    /// Normalize the SessionReportRecord to obtain a report
    /// </summary>
    public class RpSessionData : ITaggable
    {
        /// <summary>
        /// Public fields that callers add to. HasPeriodicData reads the count of rpMatrix, and
        /// ToString reads the count of rpEvents.
        /// </summary>
        public List<RpSessionEvent> rpEvents = new List<RpSessionEvent>();
        public List<RpSessionGasReading> rpGasReadings = new List<RpSessionGasReading>();
        public List<RpChartMatrixData> rpMatrix = new List<RpChartMatrixData>();
        
        bool hasErrors;    // If sessions has a negative return code
        bool hasStartupInfo;
        bool hasShutdownInfo;

        string onStatus;            // On data
        string onMode;
        string onBatteryType;
        string onBatteryVoltage;
        string onHours;
        string onInfo;

        string offStatus;           // Off data
        string offMode;
        string offBatteryType;
        string offBatteryVoltage;
        string offHours;
        string offInfo;

        DateTime onStamp;
        DateTime offStamp;

        int tag;

        public bool HasErrors
        {
            get { return hasErrors; }
            set { hasErrors = value; }
        }

        public bool HasStartupInfo
        {
            get { return hasStartupInfo; }
            set { hasStartupInfo = value; }
        }

        public bool HasShutdownInfo
        {
            get { return hasShutdownInfo; }
            set { hasShutdownInfo = value; }
        }

        /// <summary>
        /// DefaultValue is only metadata for designers and serializers. It does not initialize the
        /// field, so an unset property returns null, not "---".
        /// </summary>
        [DefaultValue("---")]
        public string OnStatus {
            get { return onStatus; }
            set { onStatus = value; }
        }

        [DefaultValue("---")]
        public string OnMode {
            get { return onMode; }
            set { onMode = value; }
        }

        [DefaultValue("---")]
        public string OnBatteryType {
            get { return onBatteryType; }
            set { onBatteryType = value; }
        }

        [DefaultValue("---")]
        public string OnBatteryVoltage {
            get { return onBatteryVoltage; }
            set { onBatteryVoltage = value; }
        }

        [DefaultValue("---")]
        public string OnHours {
            get { return onHours; }
            set { onHours = value; }
        }

        [DefaultValue("---")]
        public string OnInfo {
            get { return onInfo; }
            set { onInfo = value; }
        }

        [DefaultValue("---")]
        public string OffStatus {
            get { return offStatus; }
            set { offStatus = value; }
        }

        [DefaultValue("---")]
        public string OffMode {
            get { return offMode; }
            set { offMode = value; }
        }

        [DefaultValue("---")]
        public string OffBatteryType {
            get { return offBatteryType; }
            set { offBatteryType = value; }
        }

        [DefaultValue("---")]
        public string OffBatteryVoltage {
            get { return offBatteryVoltage; }
            set { offBatteryVoltage = value; }
        }

        [DefaultValue("---")]
        public string OffHours {
            get { return offHours; }
            set { offHours = value; }
        }

        [DefaultValue("---")]
        public string OffInfo {
            get { return offInfo; }
            set { offInfo = value; }
        }

        /// <summary>
        /// Becomes true once at least one matrix row has been added.
        /// </summary>
        public bool HasPeriodicData
        {
            get { return rpMatrix.Count > 0; }
        }

        public DateTime OnStamp {
            get { return onStamp; }
            set { onStamp = value; }
        }

        public String OnStampString
        {
            // Formatted with the current culture's general pattern. An unset stamp prints the
            // minimum DateTime.
            get { return OnStamp.ToString(); }
        }

        public DateTime OffStamp {
            get { return offStamp; }
            set { offStamp = value; }
        }

        public String OffStampString
        {
            get { return OffStamp.ToString(); }
        }

        // As Hours with two decimals
        public string Duration
        {
            get
            {
                // An OffStamp with zero ticks means it was never set, so the result is "0.00"
                // whatever OnStamp holds. Otherwise, for example, on at 08:00 and off at 10:30
                // gives 2.5 hours, shown as "2.50". An off time earlier than the on time gives a
                // negative value.
                if (OffStamp.Ticks == 0)
                    return "0.00";
                else
                {
                    TimeSpan diffTime = OffStamp.Subtract(OnStamp);
                    return diffTime.TotalHours.ToString("f2");
                }
            }
        }

        /// <summary>
        /// Reports only the event count, for example "Events:3".
        /// </summary>
        public override string ToString()
        {
            return string.Format("Events:{0}", rpEvents.Count);
        }

        /// <summary>
        /// Required by ITaggable. The value is stored for callers and not used inside this class.
        /// </summary>
        public int Tag
        {
            get { return tag; }
            set { tag = value; }
        }
    }
}
