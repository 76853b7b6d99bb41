/*
 * Incident report data plus the scout up-time, tag user and tag team, all held as strings.
 */
namespace Elronex.AlphaControl.Reports.Models
{
    public class AlphaLinkReportModel : IncidentReportModelBase
    {
        public string AlphaScoutUpTime { get; set; }

        public string AlphaTagUser { get; set; }

        public string AlphaTagTeam { get; set; }

        public AlphaLinkReportModel()
        {
        }
    }
}
