/*
 * Wraps a report Type together with a display name, description and style; instances come only
 * from CreateInstance, which hands the type to the private constructor.
 */
using System;
using System.ComponentModel;
using Elronex.AlphaControl.Reports.Domain.Enums;

namespace Elronex.AlphaControl.Reports.Domain
{
    public class BindableReport
    {
        public string Name { get; set; }

        public string Description { get; set; }

        public ReportStyle Style { get; set; }

        /// <summary>
        /// Assigned only by the constructor; the private setter blocks changes from outside.
        /// </summary>
        public Type EncapsulatedReportType { get; private set; }

        public static BindableReport CreateInstance(Type report)
        {
            return new BindableReport(report);
        }

        private BindableReport(Type reportType)
        {
            this.EncapsulatedReportType = reportType;
        }
    }
}
