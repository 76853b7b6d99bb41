/*
 * Fills a DevExpress incident report from a G1ReportModel just before it prints. The constructor
 * only stores the model, and OnBeforePrint reads it, so the values the model holds at print time
 * are the ones shown. The serial number and incident start and end times go into labels in a group
 * header that repeats on every page. The graph and legend images are decoded from byte arrays into
 * two auto-sized picture boxes in the detail band. PDF export through IIncidentReport goes
 * straight to the inherited export.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.IO;
using DevExpress.XtraReports.UI;
using Elronex.AlphaControl.Reports.Controls;
using Elronex.AlphaControl.Reports.Models;

namespace Elronex.AlphaControl.Reports {
    public class G1Report : ElronexBaseReport, IIncidentReport {

        private readonly G1ReportModel _reportModel;

        public G1Report(G1ReportModel reportModel) {
            InitializeComponent();

            _reportModel = reportModel;
        }
        
        /// <summary>
        /// This event fires prior to the document being printed
        /// </summary>
        /// <param name="e">Contains information about the state of the xtrareport before printing</param>
        protected override void OnBeforePrint(PrintEventArgs e) {
            // Each image is set only when its byte array is non-null and non-empty; otherwise the
            // picture box keeps no image.
            if (_reportModel.GraphImage != null && _reportModel.GraphImage.Any()) {
                imageGraph.Image = ByteArrayToImage(_reportModel.GraphImage);
            }

            if (_reportModel.LegendImage != null && _reportModel.LegendImage.Any()) {
                imageLegend.Image = ByteArrayToImage(_reportModel.LegendImage);
            }

            // The download date label and its caption are hidden in the layout, but the label is
            // still filled.
            lblSerialNumber.Text = _reportModel.SerialNumber;
            lblDownloadedAt.Text = _reportModel.LogDownloadDate.ToShortDateString();
            // The start and end times are each printed as the current culture's short date, a
            // space, then its short time, without seconds.
            lblIncidentStart.Text = $"{_reportModel.IncidentStartDate.ToShortDateString()} {_reportModel.IncidentStartDate.ToShortTimeString()}";
            lblIncidentEnd.Text = $"{_reportModel.IncidentEndDate.ToShortDateString()} {_reportModel.IncidentEndDate.ToShortTimeString()}";

            // The base call comes last, so base processing sees the labels and images already
            // filled.
            base.OnBeforePrint(e);
        }

        /// <summary>
        /// The stream stays open because GDI+ needs it for the lifetime of an image made by
        /// Image.FromStream. Bytes that are not a valid image make FromStream throw.
        /// </summary>
        private Image ByteArrayToImage(byte[] byteArrayIn) {
            var ms = new MemoryStream(byteArrayIn);

            return Image.FromStream(ms);
        }

        /// <summary>
        /// Cleans up any resources being used
        /// </summary>
        /// <param name="disposing">True if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer generated code
        
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.imageGraph = new DevExpress.XtraReports.UI.XRPictureBox();
            this.GroupHeader1 = new DevExpress.XtraReports.UI.GroupHeaderBand();
            this.xrLanguageLabel4 = new Elronex.AlphaControl.Reports.Controls.XRLanguageLabel();
            this.lblIncidentStart = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLanguageLabel5 = new Elronex.AlphaControl.Reports.Controls.XRLanguageLabel();
            this.lblIncidentEnd = new DevExpress.XtraReports.UI.XRLabel();
            this.lblDownloadedAt = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLanguageLabel2 = new Elronex.AlphaControl.Reports.Controls.XRLanguageLabel();
            this.lblSerialNumber = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLanguageLabel1 = new Elronex.AlphaControl.Reports.Controls.XRLanguageLabel();
            this.imageLegend = new DevExpress.XtraReports.UI.XRPictureBox();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // Detail
            // 
            this.lblReportHeader.ResourceKey = "G1IncidentLog_Header";
            this.lblReportHeader.StylePriority.UseFont = false;
            this.lblReportHeader.StylePriority.UseForeColor = false;
            this.lblReportHeader.Text = "G1 Incident Log";
            this.Detail.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.imageLegend,
            this.imageGraph});
            this.Detail.HeightF = 174.3755F;
            this.Detail.KeepTogether = true;
            // 
            // ReportFooter
            // 
            this.ReportFooter.HeightF = 1.041667F;
            // 
            // xrLabel1
            // 
            this.xrLabel1.StylePriority.UseFont = false;
            this.xrLabel1.StylePriority.UseForeColor = false;
            this.xrLabel1.StylePriority.UseTextAlignment = false;
            // 
            // lblCustomerOrganisation
            // 
            this.lblCustomerOrganisation.ResourceKey = "G1IncidentLog_Header";
            this.lblCustomerOrganisation.StylePriority.UseFont = false;
            this.lblCustomerOrganisation.StylePriority.UseForeColor = false;
            // 
            // xrLine2
            // 
            this.xrLine2.StylePriority.UseBorderColor = false;
            this.xrLine2.StylePriority.UseBorderWidth = false;
            this.xrLine2.StylePriority.UseForeColor = false;
            // 
            // xrLanguagePageInfo1
            // 
            this.xrLanguagePageInfo1.StylePriority.UseTextAlignment = false;
            // 
            // xrLine1
            // 
            this.xrLine1.StylePriority.UseBorderColor = false;
            this.xrLine1.StylePriority.UseBorderWidth = false;
            this.xrLine1.StylePriority.UseForeColor = false;
            // 
            // imageGraph
            // 
            this.imageGraph.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.imageGraph.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.imageGraph.Name = "imageGraph";
            this.imageGraph.SizeF = new System.Drawing.SizeF(331.25F, 56.2501F);
            this.imageGraph.Sizing = DevExpress.XtraPrinting.ImageSizeMode.AutoSize;
            this.imageGraph.StylePriority.UseBorders = false;
            // 
            // GroupHeader1
            // 
            this.GroupHeader1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLanguageLabel4,
            this.lblIncidentStart,
            this.xrLanguageLabel5,
            this.lblIncidentEnd,
            this.lblDownloadedAt,
            this.xrLanguageLabel2,
            this.lblSerialNumber,
            this.xrLanguageLabel1});
            this.GroupHeader1.HeightF = 102F;
            this.GroupHeader1.Name = "GroupHeader1";
            this.GroupHeader1.RepeatEveryPage = true;
            // 
            // xrLanguageLabel4
            // 
            this.xrLanguageLabel4.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.xrLanguageLabel4.LocationFloat = new DevExpress.Utils.PointFloat(317.1875F, 10.00001F);
            this.xrLanguageLabel4.Name = "xrLanguageLabel4";
            this.xrLanguageLabel4.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLanguageLabel4.ResourceKey = "IncidentLog_StartDate";
            this.xrLanguageLabel4.SizeF = new System.Drawing.SizeF(131.25F, 23F);
            this.xrLanguageLabel4.StylePriority.UseFont = false;
            this.xrLanguageLabel4.Text = "Incident Start:";
            // 
            // lblIncidentStart
            // 
            this.lblIncidentStart.Font = new System.Drawing.Font("Arial", 10F);
            this.lblIncidentStart.LocationFloat = new DevExpress.Utils.PointFloat(448.4375F, 10.00001F);
            this.lblIncidentStart.Name = "lblIncidentStart";
            this.lblIncidentStart.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblIncidentStart.SizeF = new System.Drawing.SizeF(152.0833F, 23F);
            this.lblIncidentStart.StylePriority.UseFont = false;
            // 
            // xrLanguageLabel5
            // 
            this.xrLanguageLabel5.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.xrLanguageLabel5.LocationFloat = new DevExpress.Utils.PointFloat(317.1875F, 32.99999F);
            this.xrLanguageLabel5.Name = "xrLanguageLabel5";
            this.xrLanguageLabel5.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLanguageLabel5.ResourceKey = "IncidentLog_EndDate";
            this.xrLanguageLabel5.SizeF = new System.Drawing.SizeF(131.25F, 23F);
            this.xrLanguageLabel5.StylePriority.UseFont = false;
            this.xrLanguageLabel5.Text = "Incident End:";
            // 
            // lblIncidentEnd
            // 
            this.lblIncidentEnd.Font = new System.Drawing.Font("Arial", 10F);
            this.lblIncidentEnd.LocationFloat = new DevExpress.Utils.PointFloat(448.4375F, 32.99999F);
            this.lblIncidentEnd.Name = "lblIncidentEnd";
            this.lblIncidentEnd.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblIncidentEnd.SizeF = new System.Drawing.SizeF(152.0833F, 23F);
            this.lblIncidentEnd.StylePriority.UseFont = false;
            // 
            // lblDownloadedAt
            // 
            this.lblDownloadedAt.Font = new System.Drawing.Font("Arial", 10F);
            this.lblDownloadedAt.LocationFloat = new DevExpress.Utils.PointFloat(448.4375F, 55.99998F);
            this.lblDownloadedAt.Name = "lblDownloadedAt";
            this.lblDownloadedAt.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblDownloadedAt.SizeF = new System.Drawing.SizeF(152.0834F, 23F);
            this.lblDownloadedAt.StylePriority.UseFont = false;
            this.lblDownloadedAt.Visible = false;
            // 
            // xrLanguageLabel2
            // 
            this.xrLanguageLabel2.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.xrLanguageLabel2.LocationFloat = new DevExpress.Utils.PointFloat(317.1875F, 55.99998F);
            this.xrLanguageLabel2.Name = "xrLanguageLabel2";
            this.xrLanguageLabel2.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLanguageLabel2.ResourceKey = "IncidentLog_Downloaded";
            this.xrLanguageLabel2.SizeF = new System.Drawing.SizeF(131.25F, 23F);
            this.xrLanguageLabel2.StylePriority.UseFont = false;
            this.xrLanguageLabel2.Text = "Downloaded:";
            this.xrLanguageLabel2.Visible = false;
            // 
            // lblSerialNumber
            // 
            this.lblSerialNumber.Font = new System.Drawing.Font("Arial", 10F);
            this.lblSerialNumber.LocationFloat = new DevExpress.Utils.PointFloat(141.25F, 10.00001F);
            this.lblSerialNumber.Name = "lblSerialNumber";
            this.lblSerialNumber.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblSerialNumber.SizeF = new System.Drawing.SizeF(145.8333F, 23F);
            this.lblSerialNumber.StylePriority.UseFont = false;
            // 
            // xrLanguageLabel1
            // 
            this.xrLanguageLabel1.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.xrLanguageLabel1.LocationFloat = new DevExpress.Utils.PointFloat(10.00001F, 10.00001F);
            this.xrLanguageLabel1.Name = "xrLanguageLabel1";
            this.xrLanguageLabel1.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLanguageLabel1.ResourceKey = "SerialNumber";
            this.xrLanguageLabel1.SizeF = new System.Drawing.SizeF(131.25F, 23F);
            this.xrLanguageLabel1.StylePriority.UseFont = false;
            this.xrLanguageLabel1.Text = "Serial number:";
            // 
            // imageLegend
            // 
            this.imageLegend.BorderColor = System.Drawing.Color.Orange;
            this.imageLegend.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.imageLegend.LocationFloat = new DevExpress.Utils.PointFloat(86.45843F, 119.7922F);
            this.imageLegend.Name = "imageLegend";
            this.imageLegend.SizeF = new System.Drawing.SizeF(331.25F, 53.54166F);
            this.imageLegend.Sizing = DevExpress.XtraPrinting.ImageSizeMode.AutoSize;
            this.imageLegend.StylePriority.UseBorderColor = false;
            this.imageLegend.StylePriority.UseBorders = false;
            // 
            // G1Report
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail,
            this.ReportFooter,
            this.GroupHeader1});
            this.Version = "15.1";
            this.Controls.SetChildIndex(this.GroupHeader1, 0);
            this.Controls.SetChildIndex(this.ReportFooter, 0);
            this.Controls.SetChildIndex(this.Detail, 0);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }

        #endregion

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraReports.UI.XRPictureBox imageGraph;
        private DevExpress.XtraReports.UI.GroupHeaderBand GroupHeader1;
        private DevExpress.XtraReports.UI.XRLabel lblSerialNumber;
        private Elronex.AlphaControl.Reports.Controls.XRLanguageLabel xrLanguageLabel1;
        private DevExpress.XtraReports.UI.XRLabel lblDownloadedAt;
        private Elronex.AlphaControl.Reports.Controls.XRLanguageLabel xrLanguageLabel2;
        private Elronex.AlphaControl.Reports.Controls.XRLanguageLabel xrLanguageLabel4;
        private DevExpress.XtraReports.UI.XRLabel lblIncidentStart;
        private Elronex.AlphaControl.Reports.Controls.XRLanguageLabel xrLanguageLabel5;
        private DevExpress.XtraReports.UI.XRLabel lblIncidentEnd;
        private DevExpress.XtraReports.UI.XRPictureBox imageLegend;

        /// <summary>
        /// This explicit interface member forwards to the inherited ExportToPdf with the same path.
        /// </summary>
        void IIncidentReport.ExportToPdf(string exportPath) => ExportToPdf(exportPath);
    }
}
