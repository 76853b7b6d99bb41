/*
 * Report data for one firefighter: a name, an incident and scout, and a list of incident-and-scout
 * items.
 */
using Elronex.AlphaControl.Reports.Models.Common;
using System.Collections.Generic;

namespace Elronex.AlphaControl.Reports.Models
{
    public class IncidentsPerUserReportModel
    {
        private List<IncidentsPerUserReportModel.IncidentReportPerUserItem> _items;

        public string Firefighter { get; set; }

        public IncidentModel Incident { get; set; }

        public AlphaScoutModel AlphaScout { get; set; }

        /// <summary>
        /// The constructor creates an empty list, but the setter lets callers put another list, or
        /// null, in its place.
        /// </summary>
        public List<IncidentsPerUserReportModel.IncidentReportPerUserItem> Items
        {
            get
            {
                return this._items;
            }
            set
            {
                this._items = value;
            }
        }

        public IncidentsPerUserReportModel()
        {
            this.Items = new List<IncidentsPerUserReportModel.IncidentReportPerUserItem>();
        }

        /// <summary>
        /// Pairs one incident with the scout data used in it.
        /// </summary>
        public class IncidentReportPerUserItem
        {
            public IncidentModel Incident { get; set; }

            public AlphaScoutModel AlphaScout { get; set; }
        }
    }
}
