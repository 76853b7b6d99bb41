/*
 * Picks the incident report class that matches the runtime type of a report model, testing
 * AlphaLink, G1, SLS and M1 models in that order and passing the cast model to the report's
 * constructor.
 */
using Elronex.AlphaControl.Reports.Models;

namespace Elronex.AlphaControl.Reports.Domain
{
    public class IncidentReportFactory : IIncidentReportFactory
    {
        /// <summary>
        /// The first successful cast wins, so if one model type derived from another, the earlier
        /// check would claim it.
        /// </summary>
        public IIncidentReport GetReport(IIncidentReportModel reportModel)
        {
            // AlphaLinkReport
            var alfaLinkReportModel = reportModel as AlphaLinkReportModel;
            if(alfaLinkReportModel != null)
            {
                return new AlphaLinkReport(alfaLinkReportModel);
            }

            // G1Report
            var g1ReportModel = reportModel as G1ReportModel;
            if(g1ReportModel != null)
            {
                return new G1Report(g1ReportModel);
            }

            // SLSReport
            var slsReportModel = reportModel as SlsReportModel;
            if(slsReportModel != null)
            {
                return new SlsReport(slsReportModel);
            }

            // M1Report
            var m1ReportModel = reportModel as M1ReportModel;
            if(m1ReportModel != null)
            {
                return new M1Report(m1ReportModel);
            }

            // A null model or any other model type fails every cast and ends here, so callers must
            // handle a null report.
            return null;
        }
    }
}
