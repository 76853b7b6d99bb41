/*
 * Report data for one incident's Altair history: the incident number and a list of Altair device
 * data sets that starts empty.
 */
using System.Collections.Generic;

namespace Elronex.AlphaControl.Reports.Models
{
    public class Altair5HistoryReportModel
    {
        public string IncidentNumber { get; set; }

        public List<AltairModel> AltairDataSets { get; set; }

        public Altair5HistoryReportModel()
        {
            AltairDataSets = new List<AltairModel>();
        }
    }
}
