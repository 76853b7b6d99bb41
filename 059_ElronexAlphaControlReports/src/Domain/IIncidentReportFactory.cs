/*
 * Declares a factory that turns an incident report model into its matching report.
 */
using Elronex.AlphaControl.Reports.Models;

namespace Elronex.AlphaControl.Reports.Domain
{
    public interface IIncidentReportFactory
    {
        IIncidentReport GetReport(IIncidentReportModel reportModel);
    }
}
