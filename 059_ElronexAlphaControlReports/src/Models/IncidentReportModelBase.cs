/*
 * Shared data for per-device incident reports: the serial number, incident start and end, log
 * download time, and chart and legend images as raw bytes.
 */
using System;

namespace Elronex.AlphaControl.Reports.Models
{
    public class IncidentReportModelBase : IIncidentReportModel
    {
        public byte[] GraphImage { get; set; }

        public byte[] LegendImage { get; set; }

        public string SerialNumber { get; set; }

        public DateTime IncidentStartDate { get; set; }

        public DateTime IncidentEndDate { get; set; }

        public DateTime LogDownloadDate { get; set; }

        public IncidentReportModelBase()
        {
        }
    }
}
