/*
 * Fills a DevExpress report page from a model passed to the constructor. The model sits in a
 * read-only field, and its values are copied into labels and picture boxes only when printing
 * starts, in OnBeforePrint. Images arrive as byte arrays and are decoded into Image objects.
 * InitializeComponent builds the layout: values and their captions go in a group header that
 * repeats on every page, and the two images go in the detail band.
 */
using System.Linq;
using Elronex.AlphaControl.Reports.Models;
using Elronex.AlphaControl.Reports.Controls;
namespace Elronex.AlphaControl.Reports
{
    public class M1Report : ElronexBaseReport, IIncidentReport
    {
        private readonly M1ReportModel _reportModel;
        public M1Report(M1ReportModel reportModel)
        {
            // This call creates every label and picture box, so it must run before any other
            // member touches those controls.
            InitializeComponent();

            // The model's values are read only later, when printing begins.
            this._reportModel = reportModel;
        }

        protected override void OnBeforePrint(System.Drawing.Printing.PrintEventArgs e)
        {
            // An image is assigned only when its byte array is non-null and non-empty. Otherwise
            // the picture box keeps its current image, and an empty array never reaches the
            // decoder.
            if (this._reportModel.GraphImage != null && this._reportModel.GraphImage.Any())
            {
                this.imageGraph.Image = ByteArrayToImage(this._reportModel.GraphImage);
            }

            if (this._reportModel.LegendImage != null && this._reportModel.LegendImage.Any())
            {
                this.imageLegend.Image = ByteArrayToImage(this._reportModel.LegendImage);
            }

            this.lblSerialNumber.Text = this._reportModel.SerialNumber;
            // Shows the date only. Both this label and its caption are set Visible = false in the
            // layout, so the value does not print unless they are made visible.
            this.lblDownloadedAt.Text = this._reportModel.LogDownloadDate.ToShortDateString();
            // Start and end print the date, then a space, then the time, each in the current
            // culture's short format.
            this.lblIncidentStart.Text = this._reportModel.IncidentStartDate.ToShortDateString() + " " + this._reportModel.IncidentStartDate.ToShortTimeString();
            this.lblIncidentEnd.Text   = this._reportModel.IncidentEndDate.ToShortDateString() + " " + this._reportModel.IncidentEndDate.ToShortTimeString();
            this.lblTightnessCheck.Text = _reportModel.ShortCheckResult;
            this.lblTagTeam.Text = _reportModel.TagTeam;
            this.lblTagUser.Text = _reportModel.TagUser;
            this.lblCpsMode.Text = _reportModel.CpsMode;
            
            base.OnBeforePrint(e);
        }

        System.Drawing.Image ByteArrayToImage(byte[] byteArrayIn)
        {
            // The stream is not disposed here, because GDI+ needs the source stream to stay open
            // for as long as the image is used. Bytes that are not a valid image make FromStream
            // throw.
            System.IO.MemoryStream ms = new System.IO.MemoryStream(byteArrayIn);
            return System.Drawing.Image.FromStream(ms);
        }

        #region Component Designer generated code
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraReports.UI.XRPictureBox imageGraph;
        private DevExpress.XtraReports.UI.GroupHeaderBand GroupHeader1;
        private DevExpress.XtraReports.UI.XRLabel lblSerialNumber;
        private Controls.XRLanguageLabel lblHeaderSerialNumber;
        private DevExpress.XtraReports.UI.XRLabel lblDownloadedAt;
        private Controls.XRLanguageLabel lblHeaderDownloadedAt;
        private Controls.XRLanguageLabel lblHeaderIncidentStart;
        private DevExpress.XtraReports.UI.XRLabel lblIncidentStart;
        private Controls.XRLanguageLabel lblHeaderIncidentEnd;
        private DevExpress.XtraReports.UI.XRLabel lblIncidentEnd;
        private DevExpress.XtraReports.UI.XRPictureBox imageLegend;
        private DevExpress.XtraReports.UI.XRLabel lblTightnessCheck;
        private Controls.XRLanguageLabel xrLanguageLabel3;
        private Controls.XRLanguageLabel lblHeaderTightnessCheck;
        private Controls.XRLanguageLabel lblHeaderTagUser;
        private DevExpress.XtraReports.UI.XRLabel lblTagUser;
        private Controls.XRLanguageLabel lblHeaderTagTeam;
        private DevExpress.XtraReports.UI.XRLabel lblTagTeam;
        private DevExpress.XtraReports.UI.XRLabel lblCpsMode;
        private Controls.XRLanguageLabel lblHeaderCpsMode;

		/// <summary>
		/// Designer components are released only on an explicit dispose, and the base report then
		/// frees its own resources.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.imageGraph = new DevExpress.XtraReports.UI.XRPictureBox();
			this.GroupHeader1 = new DevExpress.XtraReports.UI.GroupHeaderBand();
			this.lblCpsMode = new DevExpress.XtraReports.UI.XRLabel();
			this.lblHeaderCpsMode = new Elronex.AlphaControl.Reports.Controls.XRLanguageLabel();
			this.lblHeaderTagUser = new Elronex.AlphaControl.Reports.Controls.XRLanguageLabel();
			this.lblTagUser = new DevExpress.XtraReports.UI.XRLabel();
			this.lblHeaderTagTeam = new Elronex.AlphaControl.Reports.Controls.XRLanguageLabel();
			this.lblTagTeam = new DevExpress.XtraReports.UI.XRLabel();
			this.lblHeaderTightnessCheck = new Elronex.AlphaControl.Reports.Controls.XRLanguageLabel();
			this.lblTightnessCheck = new DevExpress.XtraReports.UI.XRLabel();
			this.lblHeaderIncidentStart = new Elronex.AlphaControl.Reports.Controls.XRLanguageLabel();
			this.lblIncidentStart = new DevExpress.XtraReports.UI.XRLabel();
			this.lblHeaderIncidentEnd = new Elronex.AlphaControl.Reports.Controls.XRLanguageLabel();
			this.lblIncidentEnd = new DevExpress.XtraReports.UI.XRLabel();
			this.lblDownloadedAt = new DevExpress.XtraReports.UI.XRLabel();
			this.lblHeaderDownloadedAt = new Elronex.AlphaControl.Reports.Controls.XRLanguageLabel();
			this.lblSerialNumber = new DevExpress.XtraReports.UI.XRLabel();
			this.lblHeaderSerialNumber = new Elronex.AlphaControl.Reports.Controls.XRLanguageLabel();
			this.imageLegend = new DevExpress.XtraReports.UI.XRPictureBox();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			// 
			// lblReportHeader
			// 
			this.lblReportHeader.ResourceKey = "M1IncidentLog_Header";
			this.lblReportHeader.StylePriority.UseFont = false;
			this.lblReportHeader.StylePriority.UseForeColor = false;
			this.lblReportHeader.Text = "M1 Incident Log";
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
			this.lblCustomerOrganisation.ResourceKey = "M1IncidentLog_Header";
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
            this.lblCpsMode,
            this.lblHeaderCpsMode,
            this.lblHeaderTagUser,
            this.lblTagUser,
            this.lblHeaderTagTeam,
            this.lblTagTeam,
            this.lblHeaderTightnessCheck,
            this.lblTightnessCheck,
            this.lblHeaderIncidentStart,
            this.lblIncidentStart,
            this.lblHeaderIncidentEnd,
            this.lblIncidentEnd,
            this.lblDownloadedAt,
            this.lblHeaderDownloadedAt,
            this.lblSerialNumber,
            this.lblHeaderSerialNumber});
			this.GroupHeader1.HeightF = 102F;
			this.GroupHeader1.Name = "GroupHeader1";
			this.GroupHeader1.RepeatEveryPage = true;
			// 
			// lblCpsMode
			// 
			this.lblCpsMode.Font = new System.Drawing.Font("Arial", 10F);
			this.lblCpsMode.LocationFloat = new DevExpress.Utils.PointFloat(448.4375F, 55.99998F);
			this.lblCpsMode.Name = "lblCpsMode";
			this.lblCpsMode.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
			this.lblCpsMode.SizeF = new System.Drawing.SizeF(152.0834F, 23F);
			this.lblCpsMode.StylePriority.UseFont = false;
			// 
			// lblHeaderCpsMode
			// 
			this.lblHeaderCpsMode.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
			this.lblHeaderCpsMode.LocationFloat = new DevExpress.Utils.PointFloat(317.1875F, 55.99998F);
			this.lblHeaderCpsMode.Name = "lblHeaderCpsMode";
			this.lblHeaderCpsMode.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
			this.lblHeaderCpsMode.ResourceKey = "IncidentLog_CpsMode";
			this.lblHeaderCpsMode.SizeF = new System.Drawing.SizeF(131.25F, 23F);
			this.lblHeaderCpsMode.StylePriority.UseFont = false;
			this.lblHeaderCpsMode.Text = "CPS mode:";
			// 
			// lblHeaderTagUser
			// 
			this.lblHeaderTagUser.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
			this.lblHeaderTagUser.LocationFloat = new DevExpress.Utils.PointFloat(10.0001F, 32.99999F);
			this.lblHeaderTagUser.Name = "lblHeaderTagUser";
			this.lblHeaderTagUser.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
			this.lblHeaderTagUser.ResourceKey = "IncidentLog_TagUser";
			this.lblHeaderTagUser.SizeF = new System.Drawing.SizeF(141.2499F, 23F);
			this.lblHeaderTagUser.StylePriority.UseFont = false;
			this.lblHeaderTagUser.Text = "TAG User:";
			// 
			// lblTagUser
			// 
			this.lblTagUser.Font = new System.Drawing.Font("Arial", 10F);
			this.lblTagUser.LocationFloat = new DevExpress.Utils.PointFloat(151.25F, 33F);
			this.lblTagUser.Name = "lblTagUser";
			this.lblTagUser.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
			this.lblTagUser.SizeF = new System.Drawing.SizeF(145.8333F, 23F);
			this.lblTagUser.StylePriority.UseFont = false;
			// 
			// lblHeaderTagTeam
			// 
			this.lblHeaderTagTeam.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
			this.lblHeaderTagTeam.LocationFloat = new DevExpress.Utils.PointFloat(10.0001F, 55.99998F);
			this.lblHeaderTagTeam.Name = "lblHeaderTagTeam";
			this.lblHeaderTagTeam.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
			this.lblHeaderTagTeam.ResourceKey = "IncidentLog_TagTeam";
			this.lblHeaderTagTeam.SizeF = new System.Drawing.SizeF(141.2499F, 23F);
			this.lblHeaderTagTeam.StylePriority.UseFont = false;
			this.lblHeaderTagTeam.Text = "TAG Team:";
			// 
			// lblTagTeam
			// 
			this.lblTagTeam.Font = new System.Drawing.Font("Arial", 10F);
			this.lblTagTeam.LocationFloat = new DevExpress.Utils.PointFloat(151.25F, 56F);
			this.lblTagTeam.Name = "lblTagTeam";
			this.lblTagTeam.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
			this.lblTagTeam.SizeF = new System.Drawing.SizeF(145.8333F, 23F);
			this.lblTagTeam.StylePriority.UseFont = false;
			// 
			// lblHeaderTightnessCheck
			// 
			this.lblHeaderTightnessCheck.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
			this.lblHeaderTightnessCheck.LocationFloat = new DevExpress.Utils.PointFloat(10.0001F, 78.99996F);
			this.lblHeaderTightnessCheck.Name = "lblHeaderTightnessCheck";
			this.lblHeaderTightnessCheck.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
			this.lblHeaderTightnessCheck.ResourceKey = "IncidentLog_ShortCheck";
			this.lblHeaderTightnessCheck.SizeF = new System.Drawing.SizeF(141.25F, 23F);
			this.lblHeaderTightnessCheck.StylePriority.UseFont = false;
			this.lblHeaderTightnessCheck.Text = "Tightness check:";
			// 
			// lblTightnessCheck
			// 
			this.lblTightnessCheck.Font = new System.Drawing.Font("Arial", 10F);
			this.lblTightnessCheck.LocationFloat = new DevExpress.Utils.PointFloat(151.25F, 79F);
			this.lblTightnessCheck.Name = "lblTightnessCheck";
			this.lblTightnessCheck.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
			this.lblTightnessCheck.SizeF = new System.Drawing.SizeF(449.2709F, 23F);
			this.lblTightnessCheck.StylePriority.UseFont = false;
			// 
			// lblHeaderIncidentStart
			// 
			this.lblHeaderIncidentStart.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
			this.lblHeaderIncidentStart.LocationFloat = new DevExpress.Utils.PointFloat(317.1875F, 10.00001F);
			this.lblHeaderIncidentStart.Name = "lblHeaderIncidentStart";
			this.lblHeaderIncidentStart.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
			this.lblHeaderIncidentStart.ResourceKey = "IncidentLog_StartDate";
			this.lblHeaderIncidentStart.SizeF = new System.Drawing.SizeF(131.25F, 23F);
			this.lblHeaderIncidentStart.StylePriority.UseFont = false;
			this.lblHeaderIncidentStart.Text = "Incident Start:";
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
			// lblHeaderIncidentEnd
			// 
			this.lblHeaderIncidentEnd.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
			this.lblHeaderIncidentEnd.LocationFloat = new DevExpress.Utils.PointFloat(317.1875F, 32.99999F);
			this.lblHeaderIncidentEnd.Name = "lblHeaderIncidentEnd";
			this.lblHeaderIncidentEnd.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
			this.lblHeaderIncidentEnd.ResourceKey = "IncidentLog_EndDate";
			this.lblHeaderIncidentEnd.SizeF = new System.Drawing.SizeF(131.25F, 23F);
			this.lblHeaderIncidentEnd.StylePriority.UseFont = false;
			this.lblHeaderIncidentEnd.Text = "Incident End:";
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
			// lblHeaderDownloadedAt
			// 
			this.lblHeaderDownloadedAt.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
			this.lblHeaderDownloadedAt.LocationFloat = new DevExpress.Utils.PointFloat(317.1875F, 55.99998F);
			this.lblHeaderDownloadedAt.Name = "lblHeaderDownloadedAt";
			this.lblHeaderDownloadedAt.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
			this.lblHeaderDownloadedAt.ResourceKey = "IncidentLog_Downloaded";
			this.lblHeaderDownloadedAt.SizeF = new System.Drawing.SizeF(131.25F, 23F);
			this.lblHeaderDownloadedAt.StylePriority.UseFont = false;
			this.lblHeaderDownloadedAt.Text = "Downloaded:";
			this.lblHeaderDownloadedAt.Visible = false;
			// 
			// lblSerialNumber
			// 
			this.lblSerialNumber.Font = new System.Drawing.Font("Arial", 10F);
			this.lblSerialNumber.LocationFloat = new DevExpress.Utils.PointFloat(151.25F, 10.00001F);
			this.lblSerialNumber.Name = "lblSerialNumber";
			this.lblSerialNumber.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
			this.lblSerialNumber.SizeF = new System.Drawing.SizeF(145.8333F, 23F);
			this.lblSerialNumber.StylePriority.UseFont = false;
			// 
			// lblHeaderSerialNumber
			// 
			this.lblHeaderSerialNumber.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
			this.lblHeaderSerialNumber.LocationFloat = new DevExpress.Utils.PointFloat(9.999974F, 10.00001F);
			this.lblHeaderSerialNumber.Name = "lblHeaderSerialNumber";
			this.lblHeaderSerialNumber.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
			this.lblHeaderSerialNumber.ResourceKey = "SerialNumber";
			this.lblHeaderSerialNumber.SizeF = new System.Drawing.SizeF(141.25F, 23F);
			this.lblHeaderSerialNumber.StylePriority.UseFont = false;
			this.lblHeaderSerialNumber.Text = "Serial number:";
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
			// M1Report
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

        /// <summary>
        /// Callers reach this only through IIncidentReport. It passes the same path straight to the
        /// base report's PDF export.
        /// </summary>
        void IIncidentReport.ExportToPdf(string exportPath)
        {
            base.ExportToPdf(exportPath);
        }
    }
}
