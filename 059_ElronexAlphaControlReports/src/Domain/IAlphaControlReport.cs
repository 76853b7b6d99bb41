/*
 * Defines a disposable report that exposes its name, description, style and report type, and takes
 * an untyped sequence of objects as its data.
 */
using System.Collections.Generic;
using Elronex.AlphaControl.Reports.Domain.Enums;

namespace Elronex.AlphaControl.Reports.Domain
{
    public interface IAlphaControlReport : System.IDisposable
    {
        string GetReportName();

        string GetReportDescription();

        ReportStyle Style { get; }

        ReportType ReportType { get; }
        
        void SetDataSource(IEnumerable<object> dataSource);
    }
}
