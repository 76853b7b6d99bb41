/*
 * Incident report model that adds only a short-check result string.
 */
namespace Elronex.AlphaControl.Reports.Models
{
    public class SlsReportModel : IncidentReportModelBase
    {
        public string ShortCheckResult { get; set; }

        public SlsReportModel()
        {
        }
    }
}
