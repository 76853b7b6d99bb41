/*
 * Builds a printable incident report whose header band holds the serial number, the alphaTAG user
 * and team and the incident start and end, with a graph image and a legend image in the detail
 * band. The constructor stores the model before InitializeComponent lays out the bands and
 * controls. When printing starts, OnBeforePrint copies the model values into the labels and
 * decodes the two byte arrays into images, then hands over to the base report. PDF export through
 * IIncidentReport goes straight to the base report's export.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using DevExpress.XtraReports.UI;
using DevExpress.XtraPrinting;
using Elronex.AlphaControl.Reports.Models;

namespace Elronex.AlphaControl.Reports
{
    public class AlphaLinkReport : ElronexBaseReport, IIncidentReport
    {
        #region Private Fields

        /// <summary>
        /// OnBeforePrint reads this without a null check, so the constructor must receive a
        /// non-null model.
        /// </summary>
        private AlphaLinkReportModel _reportModel;
        private IContainer components;
        private XRPictureBox imageGraph;
        private GroupHeaderBand GroupHeader1;
        private XRLabel lblSerialNumber;
        private Controls.XRLanguageLabel xrLanguageLabel1;
        private XRLabel lblDownloadedAt;
        private Controls.XRLanguageLabel xrLanguageLabel2;
        private XRLabel lblAlphaScoutUptime;
        private Controls.XRLanguageLabel xrLanguageLabel3;
        private Controls.XRLanguageLabel xrLanguageLabel4;
        private XRLabel lblIncidentStart;
        private Controls.XRLanguageLabel xrLanguageLabel5;
        private XRLabel lblIncidentEnd;
        private Controls.XRLanguageLabel xrLanguageLabel8;
        private XRLabel lblAlphaTagTeam;
        private Controls.XRLanguageLabel xrLanguageLabel7;
        private XRLabel lblAlphaTagUser;
        private XRPictureBox imageLegend;

        #endregion

        public AlphaLinkReport(AlphaLinkReportModel reportModel)
        {
            _reportModel = reportModel;
            InitializeComponent();
        }

        protected override void OnBeforePrint(System.Drawing.Printing.PrintEventArgs e)
        {
            // A null or empty array is skipped and the picture box is left as it was, since there
            // is no image data to decode.
            if (_reportModel.GraphImage != null && _reportModel.GraphImage.Any() == true)
            {
                imageGraph.Image = ByteArrayToImage(_reportModel.GraphImage);
            }

            if (_reportModel.LegendImage != null && _reportModel.LegendImage.Any() == true)
            {
                imageLegend.Image = ByteArrayToImage(_reportModel.LegendImage);
            }

            lblSerialNumber.Text = _reportModel.SerialNumber;
            // Only the date part is shown, and this label is hidden by the layout (Visible =
            // false), as is the uptime label below.
            lblDownloadedAt.Text = _reportModel.LogDownloadDate.ToShortDateString();
            // Date and time are joined with one space, each in the current culture's short format.
            lblIncidentStart.Text = _reportModel.IncidentStartDate.ToShortDateString() + " " + _reportModel.IncidentStartDate.ToShortTimeString();
            lblIncidentEnd.Text = _reportModel.IncidentEndDate.ToShortDateString() + " " + _reportModel.IncidentEndDate.ToShortTimeString();
            lblAlphaScoutUptime.Text = _reportModel.AlphaScoutUpTime;
            lblAlphaTagUser.Text = _reportModel.AlphaTagUser;
            lblAlphaTagTeam.Text = _reportModel.AlphaTagTeam;

            base.OnBeforePrint(e);
        }

        private Image ByteArrayToImage(byte[] byteArrayIn)
        {
            // The stream is not disposed here, because an Image created from a stream needs that
            // stream open for as long as the Image is used.
            MemoryStream ms = new MemoryStream(byteArrayIn);
            return Image.FromStream(ms);
        }

        #region Boiler plate and UI

        #region Component Designer generated code

/// <summary> 
/// Die verwendeten Ressourcen bereinigen.
/// </summary>
/// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
protected override void Dispose(bool disposing)
{
    if (disposing && (components != null))
    {
        components.Dispose();
    }
    base.Dispose(disposing);
}

#region Vom Komponenten-Designer generierter Code

/// <summary> 
/// Erforderliche Methode für die Designeruntersützung. 
/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
/// </summary>
private void InitializeComponent()
        {
            this.imageGraph = new DevExpress.XtraReports.UI.XRPictureBox();
            this.GroupHeader1 = new DevExpress.XtraReports.UI.GroupHeaderBand();
            this.xrLanguageLabel8 = new Elronex.AlphaControl.Reports.Controls.XRLanguageLabel();
            this.lblAlphaTagTeam = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLanguageLabel7 = new Elronex.AlphaControl.Reports.Controls.XRLanguageLabel();
            this.lblAlphaTagUser = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLanguageLabel4 = new Elronex.AlphaControl.Reports.Controls.XRLanguageLabel();
            this.lblIncidentStart = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLanguageLabel5 = new Elronex.AlphaControl.Reports.Controls.XRLanguageLabel();
            this.lblIncidentEnd = new DevExpress.XtraReports.UI.XRLabel();
            this.lblAlphaScoutUptime = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLanguageLabel3 = new Elronex.AlphaControl.Reports.Controls.XRLanguageLabel();
            this.lblDownloadedAt = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLanguageLabel2 = new Elronex.AlphaControl.Reports.Controls.XRLanguageLabel();
            this.lblSerialNumber = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLanguageLabel1 = new Elronex.AlphaControl.Reports.Controls.XRLanguageLabel();
            this.imageLegend = new DevExpress.XtraReports.UI.XRPictureBox();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // lblReportHeader
            // 
            this.lblReportHeader.ResourceKey = "AlphaScoutIncidentLog_Header";
            this.lblReportHeader.StylePriority.UseFont = false;
            this.lblReportHeader.StylePriority.UseForeColor = false;
            this.lblReportHeader.Text = "alphaSCOUT Incident Log";
            // 
            // Detail
            // 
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
            this.lblCustomerOrganisation.ResourceKey = "AlphaScoutIncidentLog_Header";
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
            this.xrLanguageLabel8,
            this.lblAlphaTagTeam,
            this.xrLanguageLabel7,
            this.lblAlphaTagUser,
            this.xrLanguageLabel4,
            this.lblIncidentStart,
            this.xrLanguageLabel5,
            this.lblIncidentEnd,
            this.lblAlphaScoutUptime,
            this.xrLanguageLabel3,
            this.lblDownloadedAt,
            this.xrLanguageLabel2,
            this.lblSerialNumber,
            this.xrLanguageLabel1});
            this.GroupHeader1.HeightF = 102F;
            this.GroupHeader1.Name = "GroupHeader1";
            this.GroupHeader1.RepeatEveryPage = true;
            // 
            // xrLanguageLabel8
            // 
            this.xrLanguageLabel8.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.xrLanguageLabel8.LocationFloat = new DevExpress.Utils.PointFloat(10.00004F, 55.99998F);
            this.xrLanguageLabel8.Name = "xrLanguageLabel8";
            this.xrLanguageLabel8.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLanguageLabel8.ResourceKey = "AlphaScoutIncidentLog_Team";
            this.xrLanguageLabel8.SizeF = new System.Drawing.SizeF(131.25F, 23F);
            this.xrLanguageLabel8.StylePriority.UseFont = false;
            this.xrLanguageLabel8.Text = "alphaTAG Team:";
            // 
            // lblAlphaTagTeam
            // 
            this.lblAlphaTagTeam.Font = new System.Drawing.Font("Arial", 10F);
            this.lblAlphaTagTeam.LocationFloat = new DevExpress.Utils.PointFloat(141.25F, 55.99998F);
            this.lblAlphaTagTeam.Name = "lblAlphaTagTeam";
            this.lblAlphaTagTeam.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblAlphaTagTeam.SizeF = new System.Drawing.SizeF(145.8333F, 23F);
            this.lblAlphaTagTeam.StylePriority.UseFont = false;
            // 
            // xrLanguageLabel7
            // 
            this.xrLanguageLabel7.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.xrLanguageLabel7.LocationFloat = new DevExpress.Utils.PointFloat(10.00004F, 32.99999F);
            this.xrLanguageLabel7.Name = "xrLanguageLabel7";
            this.xrLanguageLabel7.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLanguageLabel7.ResourceKey = "AlphaScoutIncidentLog_User";
            this.xrLanguageLabel7.SizeF = new System.Drawing.SizeF(131.25F, 23F);
            this.xrLanguageLabel7.StylePriority.UseFont = false;
            this.xrLanguageLabel7.Text = "alphaTAG User:";
            // 
            // lblAlphaTagUser
            // 
            this.lblAlphaTagUser.Font = new System.Drawing.Font("Arial", 10F);
            this.lblAlphaTagUser.LocationFloat = new DevExpress.Utils.PointFloat(141.25F, 32.99999F);
            this.lblAlphaTagUser.Name = "lblAlphaTagUser";
            this.lblAlphaTagUser.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblAlphaTagUser.SizeF = new System.Drawing.SizeF(145.8333F, 23F);
            this.lblAlphaTagUser.StylePriority.UseFont = false;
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
            // lblAlphaScoutUptime
            // 
            this.lblAlphaScoutUptime.Font = new System.Drawing.Font("Arial", 10F);
            this.lblAlphaScoutUptime.LocationFloat = new DevExpress.Utils.PointFloat(448.4375F, 78.99996F);
            this.lblAlphaScoutUptime.Name = "lblAlphaScoutUptime";
            this.lblAlphaScoutUptime.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblAlphaScoutUptime.SizeF = new System.Drawing.SizeF(152.0834F, 23F);
            this.lblAlphaScoutUptime.StylePriority.UseFont = false;
            this.lblAlphaScoutUptime.Visible = false;
            // 
            // xrLanguageLabel3
            // 
            this.xrLanguageLabel3.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.xrLanguageLabel3.LocationFloat = new DevExpress.Utils.PointFloat(317.1875F, 78.99996F);
            this.xrLanguageLabel3.Name = "xrLanguageLabel3";
            this.xrLanguageLabel3.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLanguageLabel3.ResourceKey = null;
            this.xrLanguageLabel3.SizeF = new System.Drawing.SizeF(131.25F, 23F);
            this.xrLanguageLabel3.StylePriority.UseFont = false;
            this.xrLanguageLabel3.Text = "alphaSCOUT uptime:";
            this.xrLanguageLabel3.Visible = false;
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
            // AlphaLinkReport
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

        #endregion

        #endregion

        #region IIncidentReport Members

        /// <summary>
        /// Explicit interface implementation, so it can be called only through an IIncidentReport
        /// reference.
        /// </summary>
        void IIncidentReport.ExportToPdf(string exportPath)
        {
            base.ExportToPdf(exportPath);
        }

        #endregion
    }
}
