/*
 * Holds everything read from one instrument: its settings, calibration and bump state, sensors,
 * site data, identity strings and optional downloaded logs. OffLoad.Harvest returns it as Result,
 * filling the log properties only for the options it was asked to download.
 */
using Elronex.Stellar;
using Elronex.Stellar.Datalog;
using LegacyData = Elronex.Stellar.Data;

namespace MELVATIA.StellarSeries
{
    public class Instrument
    {
        /// <summary>
        /// Only the sensor collection, the three strings and the two bump and calibration
        /// parameters get non-null defaults here. SessionLog, PeriodicLog, Model, Info, Sites and
        /// the option objects stay null until something assigns them, so readers must check them
        /// for null.
        /// </summary>
        public Instrument()
        {
            Sensors = new SensorCollection();
            Company = string.Empty;
            Department = string.Empty;
            Name = string.Empty;
            ConsecutiveFailedCalBumpAttempts = new Elronex.Link.Elronex.Stellar.Data.ConsecutiveFailedCalBumpAttemptsParameter(0);
            // The bump timestamp starts at the parameter type's unsupported marker rather than a
            // real time. Until a real value is assigned, the instrument reports no usable
            // last-bump time.
            BumpDueParameters = new Elronex.Link.Elronex.Stellar.Data.LastBumpTimestampParameter(Elronex.Link.Elronex.Stellar.Data.LastBumpTimestampParameter.UnsupportedLastBumpTimestamp);
        }

        #region Properties
        public global::Elronex.Stellar.Datalog.SessionLog SessionLog { get; set; }

        public global::Elronex.Stellar.Datalog.PeriodicLog PeriodicLog { get; set; }

        public LegacyData.DatalogOptions DatalogOptions { get; set; }

        public LegacyData.AlarmOptions AlarmOptions { get; set; }

        public global::Elronex.Link.Elronex.Stellar.Data.GeneralOptions GeneralOptions { get; set; }

        public LegacyData.CalDueParameters CalDueParameters { get; set; }

        public global::Elronex.Link.Elronex.Stellar.Data.LastBumpTimestampParameter BumpDueParameters { get; set; }

        public global::Elronex.Link.Elronex.Stellar.Data.ConsecutiveFailedCalBumpAttemptsParameter ConsecutiveFailedCalBumpAttempts { get; set; }

        public LegacyData.Model Model { get; set; }

        public LegacyData.InstrumentInfo Info { get; set; }

        public SensorCollection Sensors { get; set; }

        public LegacyData.SiteMap Sites { get; set; }

        public string Company { get; set; }

        public string Department { get; set; }

        public string Name { get; set; }

        public int MonthsLeft { get; set; }
        #endregion
    }
}
