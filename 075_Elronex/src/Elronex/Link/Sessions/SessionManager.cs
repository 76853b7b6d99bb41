/*
 * Keeps the list of open sessions and answers lookups over it, plus two static helpers. Only Add
 * and Remove change the list, and Remove also disposes the session. Lookups match by DisplayName
 * through the indexer, FindFromFileName and SessionAlreadyOpened, or by hash code through IsOpen.
 * ValidateInstrument checks an instrument against what its detector type needs, and
 * TracePeriodicLogInfo writes record counts to the Logger.
 */
using System;
using System.Collections.Generic;
using MELVATIA.StellarSeries;
using Elronex.Stellar;
using Elronex.Stellar.Data;
using Elronex.Detector;
using Elronex.Stellar.Datalog;
using Elronex.Trace;

namespace Elronex.Link.Sessions
{
    internal class SessionManager
    {
        #region Private Fields

        /// <summary>
        /// Add does not check for duplicates, so the same session or two with one DisplayName can
        /// both be listed.
        /// </summary>
        private readonly List<ElronexSession2> sessions = new List<ElronexSession2>();

        #endregion Private Fields

        #region Public Properties

        /// <summary>
        /// Determines if a particular session is already open.
        /// </summary>
        /// <param name="session"></param>
        /// <returns></returns>
        public bool IsOpen(ElronexSession2 session)
        {
            // Sessions match by GetHashCode, not by reference, so two distinct sessions with equal
            // hash codes count as the same open session.
            ElronexSession2 found =
                 sessions.Find(s => { return s.GetHashCode() == session.GetHashCode(); });

            return found != null;
        }

        #endregion Public Properties

        #region Public Indexers

        public ElronexSession2 this[string key]
        {
            get
            {
                // The list is searched twice, once by Exists and once by Find; with duplicate
                // names the first match in insertion order is returned.
                if (sessions.Exists(ses => ses.DisplayName.Equals(key)))
                    return sessions.Find(ses => ses.DisplayName.Equals(key));
                else
                    throw new ArgumentOutOfRangeException("key", "Could not find session with a matching key.");
            }
        }

        #endregion Public Indexers

        #region Public Methods

        /// <summary>
        /// Enumerates the open sessions.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<ElronexSession2> GetSessions()
        {
            // Lazy iterator over the live list: calling Add or Remove while a caller is still
            // enumerating makes the List enumerator throw InvalidOperationException.
            foreach (var session in sessions)
            {
                yield return session;
            }
        }

        public void Add(ElronexSession2 session)
        {
            sessions.Add(session);
        }

        /// <summary>
        /// Removes the currently selected sessions from the workspace.
        /// </summary>
        public void Remove(ElronexSession2 session)
        {
            // A null session is ignored; a non-null session is disposed even when it was not in
            // the list.
            if (session == null) return;
            sessions.Remove(session);
            // make sure we dispose....
            session.Dispose();
        }

        public ElronexSession2 FindFromFileName(string fileName)
        {
            // Returns null when no session has this DisplayName, unlike the indexer, which throws.
            return sessions.Find(session => session.DisplayName == fileName);
        }

        public bool SessionAlreadyOpened(string sessionName)
        {
            ElronexSession2 ms = sessions.Find(session => session.DisplayName == sessionName);
            return ms != null;
        }

        #endregion Public Methods

        #region Public Surrogate Methods

        /// <summary>
        /// Returns false at the first missing part, checking in order: instrument, model, info,
        /// sensors, then the option groups the detector reports.
        /// </summary>
        public static bool ValidateInstrument(Instrument instrument)
        {
            if (instrument == null) return false;
            if (instrument.Model == null) return false;
            if (instrument.Info == null) return false;
            if (instrument.Sensors == null) return false;

            // The detector is loaded from the model name and revision, so the options required
            // depend on the device type.
            GasDetector detector = DetectorMeta.LoadDetector(instrument.Model.Name.ToSupportedDevice(), instrument.Model.Revision);

            // Option groups the detector does not support may be null without failing the check.
            if (detector.HasGeneralOptions())
                if (instrument.GeneralOptions == null) return false;

            if (detector.HasAlarmOptions())
                if (instrument.AlarmOptions == null) return false;

            if (detector.HasDatalogOptions())
                if (instrument.DatalogOptions == null) return false;

            return true;
        }

        /// <summary>
        /// Debugging function. Since the Periodic Log Processing is very sensitive to the data given to
        /// the Periodic.
        /// </summary>
        /// <param name="log"></param>
        internal static void TracePeriodicLogInfo(PeriodicLog log)
        {
            try
            {
                // A log that has not been parsed writes nothing at all, not even the header.
                if (log.ParsedLog == null) return;
                Logger.WriteLine("======= Periodic Log Information =======");
                int tsCount = 0;
                int gasCount = 0;
                int atmCount = 0;


                foreach (var val in log.ParsedLog)
                {
                    // Exact type comparison, so instances of types derived from these record types
                    // are not counted.
                    if (val.GetType() == typeof(Timestamp)) tsCount++;
                    if (val.GetType() == typeof(GasRecord)) gasCount++;
                    if (val.GetType() == typeof(AtmosphericRecord)) atmCount++;
                }

                string ts = string.Format("TimeStamp    Count : {0}", tsCount);
                string atm = string.Format("Atmosphseric Count : {0}", atmCount);
                string gas = string.Format("Gas          Count : {0}", gasCount);
                Logger.WriteLine(ts);
                Logger.WriteLine(atm);
                Logger.WriteLine(gas);
                Logger.WriteLine("======= End Periodic Log Information =======");
            }
            catch
            {
                Logger.WriteLine("Error tracing log info...");
            }
        }
        #endregion Public Surrogate Methods
    }
}
