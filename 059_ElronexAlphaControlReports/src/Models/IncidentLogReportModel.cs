/*
 * Report data for one incident's log: the incident, a list of scout entries and a pressure-scale
 * display string.
 */
using Elronex.AlphaControl.Reports.Models.Common;
using System.Collections.Generic;

namespace Elronex.AlphaControl.Reports.Models
{
    public class IncidentLogReportModel
    {
        private List<AlphaScoutModel> _alphaScoutItems;
        private IncidentModel _incident;

        /// <summary>
        /// Getter-only and created in the constructor; callers add scouts to this list.
        /// </summary>
        public List<AlphaScoutModel> AlphaScoutItems
        {
            get
            {
                return this._alphaScoutItems;
            }
        }

        public IncidentModel Incident
        {
            get
            {
                return this._incident;
            }
            set
            {
                _incident = value;
            }
        }

        public string DisplayPressureScale { get; set; }

        public IncidentLogReportModel()
        {
            this._alphaScoutItems = new List<AlphaScoutModel>();
            // Starts with an empty IncidentModel, so Incident is not null unless a caller assigns
            // null.
            this.Incident = new IncidentModel();
        }
    }
}
