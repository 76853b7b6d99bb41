/*
 * Incident report model that adds a short-check result, tag user, tag team and CPS mode as
 * strings.
 */
namespace Elronex.AlphaControl.Reports.Models
{
    public class M1ReportModel : IncidentReportModelBase
    {
        public string ShortCheckResult { get; set; }

        public string TagUser { get; set; }

        public string TagTeam { get; set; }

        public string CpsMode { get; set; }

        public M1ReportModel()
        {
        }
    }
}
