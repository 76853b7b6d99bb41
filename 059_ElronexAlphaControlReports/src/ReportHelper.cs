/*
 * Provides static helpers that show a report in a WPF print preview, export it to a
 * caller-supplied stream in one of six formats, and find available reports by reflection.
 * GetReports creates each matching report type only to read its type, name, style and description
 * into BindableReport entries, and disposes the instance right afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using DevExpress.XtraReports.UI;
using Elronex.AlphaControl.Reports.Domain;
using Elronex.AlphaControl.Reports.Domain.Enums;

namespace Elronex.AlphaControl.Reports
{
    public class ReportHelper
    {
        /// <summary>
        /// Opens the DevExpress WPF preview dialog with the given window as its owner.
        /// </summary>
        public static void ShowPrintPreview(Window owner, XtraReport report)
        {
            DevExpress.Xpf.Printing.PrintHelper.ShowPrintPreviewDialog(owner, report);
        }

        public enum ExportReportFileFormat
        {
            /// <summary>
            ///     Pdf
            /// </summary>
            Pdf,

            /// <summary>
            ///     Rtf
            /// </summary>
            Rtf,

            /// <summary>
            ///     Csv
            /// </summary>
            Csv,

            /// <summary>
            ///     Xls
            /// </summary>
            Xls,

            /// <summary>
            ///     Xlsx
            /// </summary>
            Xlsx,

            /// <summary>
            ///     Html
            /// </summary>
            Html
        }

        /// <summary>
        ///     Exports a report as a particular file type. Selectable formats are:
        ///     - PDF
        ///     - HTML
        ///     - RTF
        ///     - CSV
        ///     - XLS
        ///     - XLSX
        /// </summary>
        /// <param name="report">The report to export</param>
        /// <param name="format">The format file type, as an enum</param>
        /// <param name="destination"></param>
        public static void ExportReport(XtraReport report, ExportReportFileFormat format, Stream destination)
        {
            // Each enum member maps to exactly one DevExpress export call, which writes into the
            // stream the caller passed in.
            switch (format)
            {
                case ExportReportFileFormat.Pdf:
                    report.ExportToPdf(destination);
                    break;
                case ExportReportFileFormat.Csv:
                    report.ExportToCsv(destination);
                    break;
                case ExportReportFileFormat.Xls:
                    report.ExportToXls(destination);
                    break;
                case ExportReportFileFormat.Xlsx:
                    report.ExportToXlsx(destination);
                    break;
                case ExportReportFileFormat.Rtf:
                    report.ExportToRtf(destination);
                    break;
                case ExportReportFileFormat.Html:
                    report.ExportToHtml(destination);
                    break;
                default:
                    // Reached only when an integer value is cast to the enum without matching any
                    // member.
                    throw new ArgumentOutOfRangeException("format");
            }
        }

        /// <summary>
        ///     Gets the reports.
        /// </summary>
        /// <param name="reportType">Type of the report.</param>
        /// <returns>A collection of <see cref="BindableReport" /></returns>
        public static IEnumerable<BindableReport> GetReports(ReportType reportType)
        {
            var reports = new List<BindableReport>();
            var alphaControlReportNamespace = "Elronex.AlphaControl.Reports";
            // Only classes declared directly in this exact namespace qualify, since types in
            // sub-namespaces fail the string comparison. Each type must also implement
            // IAlphaControlReport.
            var types = from t in Assembly.GetExecutingAssembly().GetTypes()
                        where t.IsClass &&
                              t.Namespace == alphaControlReportNamespace &&
                              typeof (IAlphaControlReport).IsAssignableFrom(t)
                        select t;

            foreach (var type in types.ToList())
            {
                // A full report instance is built, running its constructor and layout, just to
                // read its ReportType and metadata. The using block disposes it at once, and
                // BindableReport keeps only the type.
                using (var report = Activator.CreateInstance(type) as IAlphaControlReport)
                {
                    // Types whose created instance does not cast to IAlphaControlReport, and
                    // reports of a different ReportType, are skipped.
                    if (report != null && report.ReportType == reportType)
                    {
                        var bindableReport = BindableReport.CreateInstance(type);
                        bindableReport.Name = report.GetReportName();
                        bindableReport.Style = report.Style;
                        bindableReport.Description = report.GetReportDescription();
                        reports.Add(bindableReport);
                    }
                }
            }
            // Results are sorted by Style and then by Name within each style. If no type matches,
            // the sequence is empty.
            return reports.OrderBy(item => item.Style).ThenBy(item => item.Name);
        }
    }
}
