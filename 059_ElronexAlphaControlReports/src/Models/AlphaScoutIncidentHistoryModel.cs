/*
 * Groups a scout's incident history under its serial number; each pair links one incident, the
 * scout data for it and the scout's event log entries.
 */
using Elronex.AlphaControl.Reports.Models.Common;
using System.Collections.Generic;

namespace Elronex.AlphaControl.Reports.Models
{
    /// <summary>
    /// The log list is created here and has no setter, so callers fill it in place and it is never
    /// null.
    /// </summary>
    public class ScoutIncidentPair
    {
        private List<AlphaScoutLogModel> _alphaScoutEventLog;

        public ScoutIncidentPair()
        {
            this._alphaScoutEventLog = new List<AlphaScoutLogModel>();
        }

        public IncidentModel Incident { get; set; }

        public AlphaScoutModel AlphaScoutModel { get; set; }

        public List<AlphaScoutLogModel> AlphaScoutEventLog
        {
            get
            {
                return this._alphaScoutEventLog;
            }
        }
    }
    public class AlphaScoutIncidentHistoryModel
    {
        private string _scoutSerialNo;
        private List<ScoutIncidentPair> _scoutIncidentPairs;

        public AlphaScoutIncidentHistoryModel()
        {
            this._scoutIncidentPairs = new List<ScoutIncidentPair>();
        }

        public string AlphaScoutSerialNumber
        {
            get
            {
                return _scoutSerialNo;
            }
            set
            {
                _scoutSerialNo = value;
            }
        }

        /// <summary>
        /// Created in the constructor and getter-only, so it starts empty and callers add pairs to
        /// it.
        /// </summary>
        public List<ScoutIncidentPair> ScoutIncidentPairs
        {
            get
            {
                return _scoutIncidentPairs;
            }
        }
    }
}
