/*
 * Fills the report's header labels and picture boxes from the model given to the constructor, just
 * before printing, and then hands control to the base report's print handling. Export through
 * IIncidentReport goes to the base report's PDF export.
 */
using Elronex.AlphaControl.Reports.Models;
using System;
using System.Drawing.Printing;
using System.IO;
using System.Drawing;
using System.Linq;

namespace Elronex.AlphaControl.Reports
{
    /// <summary>
    /// Single line SCOUT incident report. It gives incident data.
    /// </summary>
    public partial class SlsReport : ElronexBaseReport, IIncidentReport
    {
        /// <summary>
        /// Read only in OnBeforePrint, so changes made to the model before printing still show in
        /// the report.
        /// </summary>
        private SlsReportModel _reportModel;

        public SlsReport(SlsReportModel reportModel)
        {
            InitializeComponent();
            _reportModel = reportModel;
        }

        protected override void OnBeforePrint(PrintEventArgs e)
        {
            // A null or empty byte array leaves the picture box without an image, rather than
            // letting Image.FromStream fail.
            if (_reportModel.GraphImage != null && _reportModel.GraphImage.Any())
                imageGraph.Image = ByteArrayToImage(_reportModel.GraphImage);

            if (_reportModel.LegendImage != null && _reportModel.LegendImage.Any())
                imageLegend.Image = ByteArrayToImage(_reportModel.LegendImage);

            lblSerialNumber.Text = _reportModel.SerialNumber;
            lblDownloadedAt.Text = _reportModel.LogDownloadDate.ToShortDateString();
            // Date and time follow the current culture's short formats.
            lblIncidentStart.Text = _reportModel.IncidentStartDate.ToShortDateString() + " " +
                _reportModel.IncidentStartDate.ToShortTimeString();

            lblIncidentEnd.Text = _reportModel.IncidentEndDate.ToShortDateString() + " " +
                _reportModel.IncidentEndDate.ToShortTimeString(); ;

            lblShortCheck.Text = _reportModel.ShortCheckResult;

            // Called last, after every label and image has been set.
            base.OnBeforePrint(e);
        }

        private Image ByteArrayToImage(byte[] byteArrayIn)
        {
            // Image.FromStream throws ArgumentException if the bytes are not an image format it
            // recognizes.
            return Image.FromStream(new MemoryStream(byteArrayIn));
        }

        /// <summary>
        /// Explicit implementation, so this method is reachable only through an IIncidentReport
        /// reference.
        /// </summary>
        void IIncidentReport.ExportToPdf(string exportPath)
        {
            base.ExportToPdf(exportPath);
        }
    }
}
