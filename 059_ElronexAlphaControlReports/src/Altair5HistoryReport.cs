/*
 * Defines a DevExpress report layout over an incident model. The main Detail band prints the
 * incident number once. The nested DetailReport band repeats for each AltairDataSets item,
 * printing its device fields under a dark separator line. Inside it, a further band lists that
 * item's messages with a column header repeated on every page. Several bound labels print "-" when
 * their value is null.
 */
namespace Elronex.AlphaControl.Reports
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using DevExpress.XtraReports.UI;
    using Domain.Enums;
    using Domain;

    public class Altair5HistoryReport : ElronexBaseReport, IAlphaControlReport
    {
        private IContainer components;
        private Controls.XRLanguageLabel xrLanguageLabel2;
        /// <summary>
        /// Shared by the report and both nested bands, which resolve their DataMember and binding
        /// paths against it. It is created with the components container, so disposing the
        /// container releases it.
        /// </summary>
        private System.Windows.Forms.BindingSource reportDataSource;
        private XRLabel xrLabel2;
        /// <summary>
        /// Holds AltairDetails, AlairMessages and AltarDataSetsHeader, so all three repeat once per
        /// AltairDataSets item.
        /// </summary>
        private DetailReportBand DetailReport;
        private DetailBand AltairDetails;
        private Controls.XRLanguageLabel xrLanguageLabel4;
        private XRLabel xrLabel4;
        private XRLabel xrLabel3;
        private Controls.XRLanguageLabel xrLanguageLabel5;
        private DetailReportBand AlairMessages;
        private DetailBand MessageDetails;
        private XRLabel xrLabel6;
        private XRLabel xrLabel5;
        private GroupHeaderBand MessageDetailsHeader;
        private Controls.XRLanguageLabel xrLanguageLabel3;
        private Controls.XRLanguageLabel xrLanguageLabel1;
        private GroupHeaderBand AltarDataSetsHeader;
        private XRLine xrLine3;
        private XRLine xrLine5;
        private GroupFooterBand MessageDetailsFooter;
        private XRLine xrLine6;
        private XRLabel xrLabel8;
        private Controls.XRLanguageLabel lblTeam;
        private XRLabel xrLabel7;
        private Controls.XRLanguageLabel lblNameAlphaScout;
        private Controls.XRLanguageLabel lblAltair5Sensors;
        private XRLabel xrLabel9;
        private Controls.XRLanguageLabel lblBeginAccountability;
        private XRLabel xrLabel10;

        public Altair5HistoryReport()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Both values are fixed and do not depend on the bound data.
        /// </summary>
        public ReportStyle Style { get { return ReportStyle.Table; } }

        public ReportType ReportType { get { return ReportType.IncidentReport; } }

		protected override void Dispose(bool disposing)
		{
            // The container is released only on the disposing path.
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
		}

        /// <summary>
        /// Message rows bind to AltairDataSets.MessageDataSets on the same binding source, so they
        /// repeat under each detector block and sort ascending by Timestamp. Binding paths are plain
        /// strings, so renamed model properties must be changed here too.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.xrLanguageLabel2 = new Elronex.AlphaControl.Reports.Controls.XRLanguageLabel();
            this.reportDataSource = new System.Windows.Forms.BindingSource(this.components);
            this.xrLabel2 = new DevExpress.XtraReports.UI.XRLabel();
            this.DetailReport = new DevExpress.XtraReports.UI.DetailReportBand();
            this.AltairDetails = new DevExpress.XtraReports.UI.DetailBand();
            this.xrLabel10 = new DevExpress.XtraReports.UI.XRLabel();
            this.lblBeginAccountability = new Elronex.AlphaControl.Reports.Controls.XRLanguageLabel();
            this.xrLabel9 = new DevExpress.XtraReports.UI.XRLabel();
            this.lblAltair5Sensors = new Elronex.AlphaControl.Reports.Controls.XRLanguageLabel();
            this.xrLabel8 = new DevExpress.XtraReports.UI.XRLabel();
            this.lblTeam = new Elronex.AlphaControl.Reports.Controls.XRLanguageLabel();
            this.xrLabel7 = new DevExpress.XtraReports.UI.XRLabel();
            this.lblNameAlphaScout = new Elronex.AlphaControl.Reports.Controls.XRLanguageLabel();
            this.xrLabel4 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel3 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLanguageLabel5 = new Elronex.AlphaControl.Reports.Controls.XRLanguageLabel();
            this.xrLanguageLabel4 = new Elronex.AlphaControl.Reports.Controls.XRLanguageLabel();
            this.AlairMessages = new DevExpress.XtraReports.UI.DetailReportBand();
            this.MessageDetails = new DevExpress.XtraReports.UI.DetailBand();
            this.xrLabel6 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel5 = new DevExpress.XtraReports.UI.XRLabel();
            this.MessageDetailsHeader = new DevExpress.XtraReports.UI.GroupHeaderBand();
            this.xrLine5 = new DevExpress.XtraReports.UI.XRLine();
            this.xrLanguageLabel3 = new Elronex.AlphaControl.Reports.Controls.XRLanguageLabel();
            this.xrLanguageLabel1 = new Elronex.AlphaControl.Reports.Controls.XRLanguageLabel();
            this.MessageDetailsFooter = new DevExpress.XtraReports.UI.GroupFooterBand();
            this.xrLine6 = new DevExpress.XtraReports.UI.XRLine();
            this.AltarDataSetsHeader = new DevExpress.XtraReports.UI.GroupHeaderBand();
            this.xrLine3 = new DevExpress.XtraReports.UI.XRLine();
            ((System.ComponentModel.ISupportInitialize)(this.reportDataSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // lblReportHeader
            // 
            this.lblReportHeader.ResourceKey = "Altair5History_Header";
            this.lblReportHeader.StylePriority.UseFont = false;
            this.lblReportHeader.StylePriority.UseForeColor = false;
            this.lblReportHeader.Text = "ALTAIR5 History";
            // 
            // Detail
            // 
            this.Detail.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel2,
            this.xrLanguageLabel2});
            this.Detail.HeightF = 26.04167F;
            this.Detail.KeepTogetherWithDetailReports = true;
            // 
            // xrLabel1
            // 
            this.xrLabel1.StylePriority.UseFont = false;
            this.xrLabel1.StylePriority.UseForeColor = false;
            this.xrLabel1.StylePriority.UseTextAlignment = false;
            // 
            // lblCustomerOrganisation
            // 
            this.lblCustomerOrganisation.StylePriority.UseFont = false;
            this.lblCustomerOrganisation.StylePriority.UseForeColor = false;
            // 
            // lblReportDescription
            // 
            this.lblReportDescription.ResourceKey = "Altair5History_Description";
            this.lblReportDescription.Text = "Shows a list of altair 5 events per incident";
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
            // xrLanguageLabel2
            // 
            this.xrLanguageLabel2.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.xrLanguageLabel2.LocationFloat = new DevExpress.Utils.PointFloat(1.041698F, 0F);
            this.xrLanguageLabel2.Name = "xrLanguageLabel2";
            this.xrLanguageLabel2.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLanguageLabel2.ResourceKey = "Altair5History_IncidentMissionNumber";
            this.xrLanguageLabel2.SizeF = new System.Drawing.SizeF(200.0001F, 23F);
            this.xrLanguageLabel2.StylePriority.UseFont = false;
            this.xrLanguageLabel2.Text = "Altairs for Mission No.";
            // 
            // reportDataSource
            // 
            this.reportDataSource.DataSource = typeof(Elronex.AlphaControl.Reports.Models.Altair5HistoryReportModel);
            // 
            // xrLabel2
            // 
            this.xrLabel2.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "IncidentNumber")});
            this.xrLabel2.Font = new System.Drawing.Font("Arial", 10F);
            this.xrLabel2.LocationFloat = new DevExpress.Utils.PointFloat(225.9165F, 0F);
            this.xrLabel2.Name = "xrLabel2";
            this.xrLabel2.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel2.SizeF = new System.Drawing.SizeF(423.0421F, 23F);
            this.xrLabel2.StylePriority.UseFont = false;
            this.xrLabel2.Text = "xrLabel2";
            // 
            // DetailReport
            // 
            this.DetailReport.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.AltairDetails,
            this.AlairMessages,
            this.AltarDataSetsHeader});
            this.DetailReport.DataMember = "AltairDataSets";
            this.DetailReport.DataSource = this.reportDataSource;
            this.DetailReport.Level = 0;
            this.DetailReport.Name = "DetailReport";
            // 
            // AltairDetails
            // 
            this.AltairDetails.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel10,
            this.lblBeginAccountability,
            this.xrLabel9,
            this.lblAltair5Sensors,
            this.xrLabel8,
            this.lblTeam,
            this.xrLabel7,
            this.lblNameAlphaScout,
            this.xrLabel4,
            this.xrLabel3,
            this.xrLanguageLabel5,
            this.xrLanguageLabel4});
            this.AltairDetails.HeightF = 156.25F;
            this.AltairDetails.Name = "AltairDetails";
            // 
            // xrLabel10
            // 
            this.xrLabel10.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "AltairDataSets.LoginAt")});
            this.xrLabel10.LocationFloat = new DevExpress.Utils.PointFloat(225.9165F, 125F);
            this.xrLabel10.Name = "xrLabel10";
            this.xrLabel10.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel10.SizeF = new System.Drawing.SizeF(423.0421F, 23F);
            this.xrLabel10.Text = "xrLabel10";
            // 
            // lblBeginAccountability
            // 
            this.lblBeginAccountability.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.lblBeginAccountability.LocationFloat = new DevExpress.Utils.PointFloat(1.041698F, 125F);
            this.lblBeginAccountability.Name = "lblBeginAccountability";
            this.lblBeginAccountability.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblBeginAccountability.ResourceKey = "Altair5History_BeginAccountability";
            this.lblBeginAccountability.SizeF = new System.Drawing.SizeF(200.0001F, 23F);
            this.lblBeginAccountability.StylePriority.UseFont = false;
            this.lblBeginAccountability.Text = "Begin accountability";
            // 
            // xrLabel9
            // 
            this.xrLabel9.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "AltairDataSets.SensorNames")});
            this.xrLabel9.LocationFloat = new DevExpress.Utils.PointFloat(225.9164F, 102F);
            this.xrLabel9.Name = "xrLabel9";
            this.xrLabel9.NullValueText = "-";
            this.xrLabel9.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel9.SizeF = new System.Drawing.SizeF(423.0421F, 23F);
            this.xrLabel9.Text = "xrLabel9";
            // 
            // lblAltair5Sensors
            // 
            this.lblAltair5Sensors.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.lblAltair5Sensors.LocationFloat = new DevExpress.Utils.PointFloat(1.041698F, 102F);
            this.lblAltair5Sensors.Name = "lblAltair5Sensors";
            this.lblAltair5Sensors.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblAltair5Sensors.ResourceKey = "Altair5History_Altair5Sensors";
            this.lblAltair5Sensors.SizeF = new System.Drawing.SizeF(200.0001F, 23F);
            this.lblAltair5Sensors.StylePriority.UseFont = false;
            this.lblAltair5Sensors.Text = "ALTAIR5 sensors";
            // 
            // xrLabel8
            // 
            this.xrLabel8.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "AltairDataSets.Team")});
            this.xrLabel8.LocationFloat = new DevExpress.Utils.PointFloat(225.9165F, 56.00001F);
            this.xrLabel8.Name = "xrLabel8";
            this.xrLabel8.NullValueText = "-";
            this.xrLabel8.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel8.SizeF = new System.Drawing.SizeF(423.0421F, 23F);
            this.xrLabel8.Text = "xrLabel8";
            // 
            // lblTeam
            // 
            this.lblTeam.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.lblTeam.LocationFloat = new DevExpress.Utils.PointFloat(1.041698F, 55.99995F);
            this.lblTeam.Name = "lblTeam";
            this.lblTeam.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblTeam.ResourceKey = "Altair5History_Team";
            this.lblTeam.SizeF = new System.Drawing.SizeF(200.0001F, 23F);
            this.lblTeam.StylePriority.UseFont = false;
            this.lblTeam.Text = "Team";
            // 
            // xrLabel7
            // 
            this.xrLabel7.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "AltairDataSets.NameAlphaScout")});
            this.xrLabel7.LocationFloat = new DevExpress.Utils.PointFloat(225.9164F, 32.99999F);
            this.xrLabel7.Name = "xrLabel7";
            this.xrLabel7.NullValueText = "-";
            this.xrLabel7.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel7.SizeF = new System.Drawing.SizeF(423.0423F, 23F);
            this.xrLabel7.Text = "xrLabel7";
            // 
            // lblNameAlphaScout
            // 
            this.lblNameAlphaScout.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.lblNameAlphaScout.LocationFloat = new DevExpress.Utils.PointFloat(1.041571F, 32.99999F);
            this.lblNameAlphaScout.Name = "lblNameAlphaScout";
            this.lblNameAlphaScout.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblNameAlphaScout.ResourceKey = "Altair5History_AlphaScoutName";
            this.lblNameAlphaScout.SizeF = new System.Drawing.SizeF(200.0001F, 23F);
            this.lblNameAlphaScout.StylePriority.UseFont = false;
            this.lblNameAlphaScout.Text = "alphaSCOUT Name";
            // 
            // xrLabel4
            // 
            this.xrLabel4.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "AltairDataSets.AltairSerialNumber")});
            this.xrLabel4.LocationFloat = new DevExpress.Utils.PointFloat(225.9166F, 78.99996F);
            this.xrLabel4.Name = "xrLabel4";
            this.xrLabel4.NullValueText = "-";
            this.xrLabel4.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel4.SizeF = new System.Drawing.SizeF(423.0421F, 23F);
            this.xrLabel4.Text = "xrLabel4";
            // 
            // xrLabel3
            // 
            this.xrLabel3.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "AltairDataSets.AlphaScoutSerialNo")});
            this.xrLabel3.LocationFloat = new DevExpress.Utils.PointFloat(225.9163F, 10.00001F);
            this.xrLabel3.Name = "xrLabel3";
            this.xrLabel3.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel3.SizeF = new System.Drawing.SizeF(423.0423F, 23F);
            this.xrLabel3.Text = "xrLabel3";
            // 
            // xrLanguageLabel5
            // 
            this.xrLanguageLabel5.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.xrLanguageLabel5.LocationFloat = new DevExpress.Utils.PointFloat(1.041698F, 78.99996F);
            this.xrLanguageLabel5.Name = "xrLanguageLabel5";
            this.xrLanguageLabel5.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLanguageLabel5.ResourceKey = "Altair5History_Altair5SerialNumber";
            this.xrLanguageLabel5.SizeF = new System.Drawing.SizeF(200.0001F, 23F);
            this.xrLanguageLabel5.StylePriority.UseFont = false;
            this.xrLanguageLabel5.Text = "ALTAIR5 serial no.";
            // 
            // xrLanguageLabel4
            // 
            this.xrLanguageLabel4.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.xrLanguageLabel4.LocationFloat = new DevExpress.Utils.PointFloat(1.041571F, 10.00001F);
            this.xrLanguageLabel4.Name = "xrLanguageLabel4";
            this.xrLanguageLabel4.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLanguageLabel4.ResourceKey = "Altair5History_AlphaScoutSerialNumber";
            this.xrLanguageLabel4.SizeF = new System.Drawing.SizeF(200.0001F, 23F);
            this.xrLanguageLabel4.StylePriority.UseFont = false;
            this.xrLanguageLabel4.Text = "alphaSCOUT serial no.";
            // 
            // AlairMessages
            // 
            this.AlairMessages.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.MessageDetails,
            this.MessageDetailsHeader,
            this.MessageDetailsFooter});
            this.AlairMessages.DataMember = "AltairDataSets.MessageDataSets";
            this.AlairMessages.DataSource = this.reportDataSource;
            this.AlairMessages.Level = 0;
            this.AlairMessages.Name = "AlairMessages";
            // 
            // MessageDetails
            // 
            this.MessageDetails.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel6,
            this.xrLabel5});
            this.MessageDetails.HeightF = 25.00001F;
            this.MessageDetails.Name = "MessageDetails";
            this.MessageDetails.SortFields.AddRange(new DevExpress.XtraReports.UI.GroupField[] {
            new DevExpress.XtraReports.UI.GroupField("Timestamp", DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending)});
            // 
            // xrLabel6
            // 
            this.xrLabel6.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "AltairDataSets.MessageDataSets.EventText")});
            this.xrLabel6.LocationFloat = new DevExpress.Utils.PointFloat(225.9167F, 0F);
            this.xrLabel6.Name = "xrLabel6";
            this.xrLabel6.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel6.SizeF = new System.Drawing.SizeF(424.0832F, 23F);
            this.xrLabel6.Text = "xrLabel6";
            // 
            // xrLabel5
            // 
            this.xrLabel5.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "AltairDataSets.MessageDataSets.Timestamp")});
            this.xrLabel5.LocationFloat = new DevExpress.Utils.PointFloat(0.0002543131F, 0F);
            this.xrLabel5.Name = "xrLabel5";
            this.xrLabel5.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel5.SizeF = new System.Drawing.SizeF(199.9999F, 23F);
            this.xrLabel5.Text = "xrLabel5";
            // 
            // MessageDetailsHeader
            // 
            this.MessageDetailsHeader.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLine5,
            this.xrLanguageLabel3,
            this.xrLanguageLabel1});
            this.MessageDetailsHeader.HeightF = 19.81421F;
            this.MessageDetailsHeader.Name = "MessageDetailsHeader";
            this.MessageDetailsHeader.RepeatEveryPage = true;
            // 
            // xrLine5
            // 
            this.xrLine5.LocationFloat = new DevExpress.Utils.PointFloat(0.0002577498F, 16.12501F);
            this.xrLine5.Name = "xrLine5";
            this.xrLine5.SizeF = new System.Drawing.SizeF(648.9583F, 2F);
            // 
            // xrLanguageLabel3
            // 
            this.xrLanguageLabel3.LocationFloat = new DevExpress.Utils.PointFloat(225.9167F, 0F);
            this.xrLanguageLabel3.Name = "xrLanguageLabel3";
            this.xrLanguageLabel3.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLanguageLabel3.ResourceKey = "Altair5History_Message";
            this.xrLanguageLabel3.SizeF = new System.Drawing.SizeF(424.0832F, 16.12501F);
            this.xrLanguageLabel3.Text = "Message";
            // 
            // xrLanguageLabel1
            // 
            this.xrLanguageLabel1.LocationFloat = new DevExpress.Utils.PointFloat(1.041667F, 0F);
            this.xrLanguageLabel1.Name = "xrLanguageLabel1";
            this.xrLanguageLabel1.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLanguageLabel1.ResourceKey = "Altair5History_MessageDate";
            this.xrLanguageLabel1.SizeF = new System.Drawing.SizeF(198.9585F, 16.12501F);
            this.xrLanguageLabel1.Text = "Date";
            // 
            // MessageDetailsFooter
            // 
            this.MessageDetailsFooter.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLine6});
            this.MessageDetailsFooter.HeightF = 37.5F;
            this.MessageDetailsFooter.Name = "MessageDetailsFooter";
            // 
            // xrLine6
            // 
            this.xrLine6.LocationFloat = new DevExpress.Utils.PointFloat(1.041571F, 4.666678F);
            this.xrLine6.Name = "xrLine6";
            this.xrLine6.SizeF = new System.Drawing.SizeF(648.9583F, 2F);
            // 
            // AltarDataSetsHeader
            // 
            this.AltarDataSetsHeader.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLine3});
            this.AltarDataSetsHeader.HeightF = 5.208333F;
            this.AltarDataSetsHeader.Name = "AltarDataSetsHeader";
            // 
            // xrLine3
            // 
            this.xrLine3.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLine3.BorderWidth = 0F;
            this.xrLine3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(80)))), ((int)(((byte)(80)))));
            this.xrLine3.LineWidth = 5;
            this.xrLine3.LocationFloat = new DevExpress.Utils.PointFloat(0.000222524F, 0F);
            this.xrLine3.Name = "xrLine3";
            this.xrLine3.SizeF = new System.Drawing.SizeF(649.9998F, 5F);
            this.xrLine3.StylePriority.UseBorders = false;
            this.xrLine3.StylePriority.UseBorderWidth = false;
            this.xrLine3.StylePriority.UseForeColor = false;
            // 
            // Altair5HistoryReport
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail,
            this.ReportFooter,
            this.DetailReport});
            this.DataSource = this.reportDataSource;
            this.Version = "13.2";
            this.Controls.SetChildIndex(this.DetailReport, 0);
            this.Controls.SetChildIndex(this.ReportFooter, 0);
            this.Controls.SetChildIndex(this.Detail, 0);
            ((System.ComponentModel.ISupportInitialize)(this.reportDataSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }
    }
}
