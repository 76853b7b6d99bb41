namespace Elronex.AlphaControl.Reports
{
    partial class SlsReport
    {
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraReports.UI.XRPictureBox imageGraph;
        private DevExpress.XtraReports.UI.GroupHeaderBand GroupHeader1;
        private DevExpress.XtraReports.UI.XRLabel lblSerialNumber;
        private Controls.XRLanguageLabel xrLanguageLabel1;
        private DevExpress.XtraReports.UI.XRLabel lblDownloadedAt;
        private Controls.XRLanguageLabel xrLanguageLabel2;
        private Controls.XRLanguageLabel xrLanguageLabel4;
        private DevExpress.XtraReports.UI.XRLabel lblIncidentStart;
        private Controls.XRLanguageLabel xrLanguageLabel5;
        private DevExpress.XtraReports.UI.XRLabel lblIncidentEnd;
        private DevExpress.XtraReports.UI.XRPictureBox imageLegend;
        private DevExpress.XtraReports.UI.XRLabel lblShortCheck;
        private Controls.XRLanguageLabel xrLanguageLabel3;
        private Controls.XRLanguageLabel xrLanguageLabel6;
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.imageGraph = new DevExpress.XtraReports.UI.XRPictureBox();
            this.GroupHeader1 = new DevExpress.XtraReports.UI.GroupHeaderBand();
            this.xrLanguageLabel6 = new Elronex.AlphaControl.Reports.Controls.XRLanguageLabel();
            this.lblShortCheck = new DevExpress.XtraReports.UI.XRLabel();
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
            // lblReportHeader
            // 
            this.lblReportHeader.ResourceKey = "SingleLineScoutIncidentLog_Header";
            this.lblReportHeader.StylePriority.UseFont = false;
            this.lblReportHeader.StylePriority.UseForeColor = false;
            this.lblReportHeader.Text = "SingleLine SCOUT Incident Log";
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
            this.lblCustomerOrganisation.ResourceKey = "SingleLineScoutIncidentLog_Header";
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
            this.xrLanguageLabel6,
            this.lblShortCheck,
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
            // xrLanguageLabel6
            // 
            this.xrLanguageLabel6.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.xrLanguageLabel6.LocationFloat = new DevExpress.Utils.PointFloat(10.0001F, 55.99998F);
            this.xrLanguageLabel6.Name = "xrLanguageLabel6";
            this.xrLanguageLabel6.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLanguageLabel6.ResourceKey = "IncidentLog_ShortCheck";
            this.xrLanguageLabel6.SizeF = new System.Drawing.SizeF(141.2499F, 23F);
            this.xrLanguageLabel6.StylePriority.UseFont = false;
            this.xrLanguageLabel6.Text = "Tightness check:";
            // 
            // lblShortCheck
            // 
            this.lblShortCheck.Font = new System.Drawing.Font("Arial", 10F);
            this.lblShortCheck.LocationFloat = new DevExpress.Utils.PointFloat(151.25F, 56.00001F);
            this.lblShortCheck.Name = "lblShortCheck";
            this.lblShortCheck.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblShortCheck.SizeF = new System.Drawing.SizeF(449.2708F, 23F);
            this.lblShortCheck.StylePriority.UseFont = false;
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
            this.lblSerialNumber.LocationFloat = new DevExpress.Utils.PointFloat(151.25F, 10F);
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
            this.xrLanguageLabel1.SizeF = new System.Drawing.SizeF(141.25F, 23F);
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
            // SlsReport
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
    }
}
