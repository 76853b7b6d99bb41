using DevExpress.XtraReports;

namespace Elronex.AlphaControl.Reports
{
    /// <summary>
    /// Interface representing an incident report.
    /// </summary>
    public interface IIncidentReport : IReport
    {
        /// <summary>
        /// Export report to file.
        /// </summary>
        /// <param name="exportPath">The export path.</param>
        void ExportToPdf(string exportPath);
    }
}
