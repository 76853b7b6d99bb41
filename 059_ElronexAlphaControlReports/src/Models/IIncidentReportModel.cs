using System;

namespace Elronex.AlphaControl.Reports.Models
{
    /// <summary>
    /// Represents a model which is required for an incident report on alpha-scouts.
    /// </summary>
    public interface IIncidentReportModel
    {
        /// <summary>
        /// These hold encoded image data for the chart and its legend, which are placed into the
        /// report as they are.
        /// </summary>
        byte[] GraphImage { get; set; }

        byte[] LegendImage { get; set; }

        /// <summary>
        /// Gets or sets the serial number.
        /// </summary>
        /// <value>The incident report serial number.</value>
        string SerialNumber { get; set; }

        /// <summary>
        /// Gets or sets the incident start date.
        /// </summary>
        /// <value>The incident start date.</value>
        DateTime IncidentStartDate { get; set; }

        /// <summary>
        /// Gets or sets the incident end date.
        /// </summary>
        /// <value>The incident end date.</value>
        DateTime IncidentEndDate { get; set; }

        /// <summary>
        /// Gets or sets the log download date.
        /// </summary>
        /// <value>The log download date.</value>
        DateTime LogDownloadDate { get; set; }
    }
}
