/*
 * Incident report model that adds nothing to the shared incident data.
 */
namespace Elronex.AlphaControl.Reports.Models
{
    public class G1ReportModel : IncidentReportModelBase
    {
        public G1ReportModel()
        {
        }
    }
}
