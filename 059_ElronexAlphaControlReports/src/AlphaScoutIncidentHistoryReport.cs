/*
 * Builds a table-style incident report from a BindingSource typed to
 * AlphaScoutIncidentHistoryModel. The top Detail band shows each scout's serial number. The
 * DetailReport band then walks that record's ScoutIncidentPairs and prints, for each pair, the
 * mission fields, user, team and a login-to-logout table. Inside each pair, EventLogItems lists
 * the pair's event log with a header that repeats on every page. InitializeComponent also moves
 * and relabels header controls inherited from ElronexBaseReport.
 */
using System.ComponentModel;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

namespace Elronex.AlphaControl.Reports
{
    public class AlphaScoutIncidentHistoryReport : ElronexBaseReport, Domain.IAlphaControlReport
    {
        /// <summary>
        /// Both properties return constants, so every instance reports the same style and type.
        /// </summary>
        public Domain.Enums.ReportStyle Style => Domain.Enums.ReportStyle.Table;
        public Domain.Enums.ReportType ReportType => Domain.Enums.ReportType.IncidentReport;

        public AlphaScoutIncidentHistoryReport()
        {
            // Also adjusts controls inherited from ElronexBaseReport, which works because the base
            // constructor has already run.
            InitializeComponent();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is created inside InitializeComponent and owns the BindingSource, so
            // disposing it releases that too.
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
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.dataSource = new System.Windows.Forms.BindingSource(this.components);
            this.xrLanguageLabel7 = new Controls.XRLanguageLabel();
            this.xrLabel8 = new XRLabel();
            this.DetailReport = new DetailReportBand();
            this.ScoutPairItem = new DetailBand();
            this.xrLine3 = new XRLine();
            this.xrLanguageLabel9 = new Controls.XRLanguageLabel();
            this.xrLabel10 = new XRLabel();
            this.xrTable4 = new XRTable();
            this.xrTableRow2 = new XRTableRow();
            this.xrLanguageTableCell3 = new Controls.XRLanguageTableCell();
            this.xrLanguageTableCell4 = new Controls.XRLanguageTableCell();
            this.xrTableCell9 = new Controls.XRLanguageTableCell();
            this.xrTableCell3 = new Controls.XRLanguageTableCell();
            this.xrTableRow5 = new XRTableRow();
            this.xrTableCell5 = new Controls.XRLanguageTableCell();
            this.xrTableCell6 = new Controls.XRLanguageTableCell();
            this.xrTableCell10 = new Controls.XRLanguageTableCell();
            this.xrTableCell7 = new Controls.XRLanguageTableCell();
            this.xrLabel9 = new XRLabel();
            this.xrLanguageLabel8 = new Controls.XRLanguageLabel();
            this.xrLanguageLabel4 = new Controls.XRLanguageLabel();
            this.xrLabel5 = new XRLabel();
            this.xrLanguageLabel5 = new Controls.XRLanguageLabel();
            this.xrLanguageLabel6 = new Controls.XRLanguageLabel();
            this.xrLabel6 = new XRLabel();
            this.xrLabel7 = new XRLabel();
            this.EventLogItems = new DetailReportBand();
            this.EventLogItem = new DetailBand();
            this.xrTable3 = new XRTable();
            this.xrTableRow4 = new XRTableRow();
            this.xrTableCell12 = new Controls.XRLanguageTableCell();
            this.xrTableCell13 = new Controls.XRLanguageTableCell();
            this.xrTableCell16 = new Controls.XRLanguageTableCell();
            this.EventLogHeader = new GroupHeaderBand();
            this.xrTable1 = new XRTable();
            this.xrTableRow1 = new XRTableRow();
            this.xrLanguageTableCell1 = new Controls.XRLanguageTableCell();
            this.xrTableCell14 = new Controls.XRLanguageTableCell();
            this.xrLanguageTableCell2 = new Controls.XRLanguageTableCell();
            this.ScoutPairItemFooter = new GroupFooterBand();
            this.xrLine4 = new XRLine();
            ((System.ComponentModel.ISupportInitialize)(this.dataSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // xrPictureBox2
            // 
            this.xrPictureBox2.LocationFloat = new DevExpress.Utils.PointFloat(516.6665F, 0F);
            // 
            // lblReportHeader
            // 
            this.lblReportHeader.LocationFloat = new DevExpress.Utils.PointFloat(0.0001271566F, 95.00002F);
            this.lblReportHeader.ResourceKey = "AlphaScoutIncidentHistory_Header";
            this.lblReportHeader.SizeF = new System.Drawing.SizeF(699.9999F, 23F);
            this.lblReportHeader.StylePriority.UseFont = false;
            this.lblReportHeader.StylePriority.UseForeColor = false;
            this.lblReportHeader.Text = "alphaSCOUT incident history";
            // 
            // Detail
            // 
            this.Detail.Controls.AddRange(new XRControl[] {
            this.xrLanguageLabel7,
            this.xrLabel8});
            this.Detail.HeightF = 23F;
            this.Detail.KeepTogetherWithDetailReports = true;
            // 
            // xrLabel1
            // 
            this.xrLabel1.LocationFloat = new DevExpress.Utils.PointFloat(499.9999F, 39.66668F);
            this.xrLabel1.SizeF = new System.Drawing.SizeF(200.0002F, 23F);
            this.xrLabel1.StylePriority.UseFont = false;
            this.xrLabel1.StylePriority.UseForeColor = false;
            this.xrLabel1.StylePriority.UseTextAlignment = false;
            // 
            // lblCustomerOrganisation
            // 
            this.lblCustomerOrganisation.SizeF = new System.Drawing.SizeF(699.9998F, 23F);
            this.lblCustomerOrganisation.StylePriority.UseFont = false;
            this.lblCustomerOrganisation.StylePriority.UseForeColor = false;
            // 
            // lblReportDescription
            // 
            this.lblReportDescription.ResourceKey = "AlphaScoutIncidentHistory_Description";
            this.lblReportDescription.Text = "List of incidents per alphaSCOUT";
            // 
            // xrLine2
            // 
            this.xrLine2.LocationFloat = new DevExpress.Utils.PointFloat(0F, 141F);
            this.xrLine2.SizeF = new System.Drawing.SizeF(700F, 16.66667F);
            this.xrLine2.StylePriority.UseBorderColor = false;
            this.xrLine2.StylePriority.UseBorderWidth = false;
            this.xrLine2.StylePriority.UseForeColor = false;
            // 
            // xrLanguagePageInfo1
            // 
            this.xrLanguagePageInfo1.LocationFloat = new DevExpress.Utils.PointFloat(499.9999F, 16.66667F);
            this.xrLanguagePageInfo1.SizeF = new System.Drawing.SizeF(199.9996F, 23F);
            this.xrLanguagePageInfo1.StylePriority.UseTextAlignment = false;
            // 
            // xrLine1
            // 
            this.xrLine1.SizeF = new System.Drawing.SizeF(699.9995F, 16.66667F);
            this.xrLine1.StylePriority.UseBorderColor = false;
            this.xrLine1.StylePriority.UseBorderWidth = false;
            this.xrLine1.StylePriority.UseForeColor = false;
            // 
            // dataSource
            // 
            this.dataSource.DataSource = typeof(Elronex.AlphaControl.Reports.Models.AlphaScoutIncidentHistoryModel);
            // 
            // xrLanguageLabel7
            // 
            this.xrLanguageLabel7.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.xrLanguageLabel7.LocationFloat = new DevExpress.Utils.PointFloat(0.0003178914F, 0F);
            this.xrLanguageLabel7.Name = "xrLanguageLabel7";

            this.xrLanguageLabel7.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLanguageLabel7.ResourceKey = "AlphaScoutIncidentHistory_SCBA";
            this.xrLanguageLabel7.SizeF = new System.Drawing.SizeF(159.1669F, 23F);
            this.xrLanguageLabel7.StylePriority.UseFont = false;
            this.xrLanguageLabel7.StylePriority.UseTextAlignment = false;
            this.xrLanguageLabel7.Text = "SCBA:";
            this.xrLanguageLabel7.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel8
            // 
            this.xrLabel8.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "AlphaScoutSerialNumber")});
            this.xrLabel8.LocationFloat = new DevExpress.Utils.PointFloat(159.1673F, 0F);
            this.xrLabel8.Name = "xrLabel8";
            this.xrLabel8.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel8.SizeF = new System.Drawing.SizeF(540.8329F, 23F);
            this.xrLabel8.StylePriority.UseTextAlignment = false;
            this.xrLabel8.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // DetailReport
            // 
            this.DetailReport.Bands.AddRange(new Band[] {
            this.ScoutPairItem,
            this.EventLogItems,
            this.ScoutPairItemFooter});
            this.DetailReport.DataMember = "ScoutIncidentPairs";
            this.DetailReport.DataSource = this.dataSource;
            this.DetailReport.Level = 0;
            this.DetailReport.Name = "DetailReport";
            // 
            // ScoutPairItem
            // 
            this.ScoutPairItem.Controls.AddRange(new XRControl[] {
            this.xrLine3,
            this.xrLanguageLabel9,
            this.xrLabel10,
            this.xrTable4,
            this.xrLabel9,
            this.xrLanguageLabel8,
            this.xrLanguageLabel4,
            this.xrLabel5,
            this.xrLanguageLabel5,
            this.xrLanguageLabel6,
            this.xrLabel6,
            this.xrLabel7});
            this.ScoutPairItem.HeightF = 270.5005F;
            this.ScoutPairItem.Name = "ScoutPairItem";
            // 
            // xrLine3
            // 
            this.xrLine3.LocationFloat = new DevExpress.Utils.PointFloat(0.000222524F, 0F);
            this.xrLine3.Name = "xrLine3";
            this.xrLine3.SizeF = new System.Drawing.SizeF(699.9999F, 23F);
            // 
            // xrLanguageLabel9
            // 
            this.xrLanguageLabel9.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.xrLanguageLabel9.LocationFloat = new DevExpress.Utils.PointFloat(3.178914E-05F, 136.4586F);
            this.xrLanguageLabel9.Name = "xrLanguageLabel9";

            this.xrLanguageLabel9.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLanguageLabel9.ResourceKey = "IncidentEventLog_Team";
            this.xrLanguageLabel9.SizeF = new System.Drawing.SizeF(159.1667F, 22.99999F);
            this.xrLanguageLabel9.StylePriority.UseFont = false;
            this.xrLanguageLabel9.StylePriority.UseTextAlignment = false;
            this.xrLanguageLabel9.Text = "Team";
            this.xrLanguageLabel9.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel10
            // 
            this.xrLabel10.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "ScoutIncidentPairs.AlphaScoutModel.Team")});
            this.xrLabel10.LocationFloat = new DevExpress.Utils.PointFloat(159.1671F, 136.4586F);
            this.xrLabel10.Name = "xrLabel10";
            this.xrLabel10.NullValueText = "-";
            this.xrLabel10.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel10.SizeF = new System.Drawing.SizeF(540.8325F, 22.99999F);
            this.xrLabel10.StylePriority.UseTextAlignment = false;
            this.xrLabel10.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrTable4
            // 
            this.xrTable4.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.xrTable4.LocationFloat = new DevExpress.Utils.PointFloat(0F, 171.2922F);
            this.xrTable4.Name = "xrTable4";
            this.xrTable4.Rows.AddRange(new XRTableRow[] {
            this.xrTableRow2,
            this.xrTableRow5});
            this.xrTable4.SizeF = new System.Drawing.SizeF(699.9998F, 68.99998F);
            this.xrTable4.StylePriority.UseBorders = false;
            // 
            // xrTableRow2
            // 
            this.xrTableRow2.Cells.AddRange(new XRTableCell[] {
            this.xrLanguageTableCell3,
            this.xrLanguageTableCell4,
            this.xrTableCell9,
            this.xrTableCell3});
            this.xrTableRow2.Name = "xrTableRow2";
            this.xrTableRow2.Weight = 1.7599995422363282D;
            // 
            // xrLanguageTableCell3
            // 
            this.xrLanguageTableCell3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.xrLanguageTableCell3.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.xrLanguageTableCell3.Name = "xrLanguageTableCell3";

            this.xrLanguageTableCell3.Padding = new PaddingInfo(2, 0, 0, 0, 100F);
            this.xrLanguageTableCell3.ResourceKey = "IncidentEventLog_LoginDateTime";
            this.xrLanguageTableCell3.StylePriority.UseBackColor = false;
            this.xrLanguageTableCell3.StylePriority.UseFont = false;
            this.xrLanguageTableCell3.StylePriority.UsePadding = false;
            this.xrLanguageTableCell3.StylePriority.UseTextAlignment = false;
            this.xrLanguageTableCell3.Text = "Login";
            this.xrLanguageTableCell3.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrLanguageTableCell3.Weight = 0.7071430690228002D;
            // 
            // xrLanguageTableCell4
            // 
            this.xrLanguageTableCell4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.xrLanguageTableCell4.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.xrLanguageTableCell4.Name = "xrLanguageTableCell4";

            this.xrLanguageTableCell4.Padding = new PaddingInfo(2, 0, 0, 0, 100F);
            this.xrLanguageTableCell4.ResourceKey = "IncidentEventLog_StartedBreathingDateTime";
            this.xrLanguageTableCell4.StylePriority.UseBackColor = false;
            this.xrLanguageTableCell4.StylePriority.UseFont = false;
            this.xrLanguageTableCell4.StylePriority.UsePadding = false;
            this.xrLanguageTableCell4.StylePriority.UseTextAlignment = false;
            this.xrLanguageTableCell4.Text = "Started breathing";
            this.xrLanguageTableCell4.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrLanguageTableCell4.Weight = 0.7071430690228001D;
            // 
            // xrTableCell9
            // 
            this.xrTableCell9.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.xrTableCell9.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.xrTableCell9.Name = "xrTableCell9";

            this.xrTableCell9.Padding = new PaddingInfo(2, 0, 0, 0, 100F);
            this.xrTableCell9.ResourceKey = "IncidentEventLog_Duration";
            this.xrTableCell9.StylePriority.UseBackColor = false;
            this.xrTableCell9.StylePriority.UseFont = false;
            this.xrTableCell9.StylePriority.UsePadding = false;
            this.xrTableCell9.StylePriority.UseTextAlignment = false;
            this.xrTableCell9.Text = "Duration";
            this.xrTableCell9.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrTableCell9.Weight = 0.3060799278755638D;
            // 
            // xrTableCell3
            // 
            this.xrTableCell3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.xrTableCell3.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.xrTableCell3.Name = "xrTableCell3";

            this.xrTableCell3.Padding = new PaddingInfo(2, 0, 0, 0, 100F);
            this.xrTableCell3.ResourceKey = "IncidentEventLog_LogoutDateTime";
            this.xrTableCell3.StylePriority.UseBackColor = false;
            this.xrTableCell3.StylePriority.UseFont = false;
            this.xrTableCell3.StylePriority.UsePadding = false;
            this.xrTableCell3.StylePriority.UseTextAlignment = false;
            this.xrTableCell3.Text = "Logout";
            this.xrTableCell3.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrTableCell3.Weight = 0.7071430690228001D;
            // 
            // xrTableRow5
            // 
            this.xrTableRow5.Cells.AddRange(new XRTableCell[] {
            this.xrTableCell5,
            this.xrTableCell6,
            this.xrTableCell10,
            this.xrTableCell7});
            this.xrTableRow5.Name = "xrTableRow5";
            this.xrTableRow5.Weight = 1D;
            // 
            // xrTableCell5
            // 
            this.xrTableCell5.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "ScoutIncidentPairs.AlphaScoutModel.LoginDateTime")});
            this.xrTableCell5.Name = "xrTableCell5";
            this.xrTableCell5.NullValueText = "-";
            this.xrTableCell5.Padding = new PaddingInfo(2, 0, 0, 0, 100F);

            this.xrTableCell5.ResourceKey = null;
            this.xrTableCell5.StylePriority.UsePadding = false;
            this.xrTableCell5.StylePriority.UseTextAlignment = false;
            this.xrTableCell5.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrTableCell5.Weight = 0.7071430690228002D;
            // 
            // xrTableCell6
            // 
            this.xrTableCell6.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "ScoutIncidentPairs.AlphaScoutModel.StartedBreathingDateTime")});
            this.xrTableCell6.Name = "xrTableCell6";
            this.xrTableCell6.NullValueText = "-";
            this.xrTableCell6.Padding = new PaddingInfo(2, 0, 0, 0, 100F);

            this.xrTableCell6.ResourceKey = null;
            this.xrTableCell6.StylePriority.UsePadding = false;
            this.xrTableCell6.StylePriority.UseTextAlignment = false;
            this.xrTableCell6.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrTableCell6.Weight = 0.7071430690228001D;
            // 
            // xrTableCell10
            // 
            this.xrTableCell10.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "ScoutIncidentPairs.AlphaScoutModel.LoginDisplayDuration")});
            this.xrTableCell10.Name = "xrTableCell10";
            this.xrTableCell10.NullValueText = "-";
            this.xrTableCell10.Padding = new PaddingInfo(2, 0, 0, 0, 100F);

            this.xrTableCell10.ResourceKey = null;
            this.xrTableCell10.StylePriority.UsePadding = false;
            this.xrTableCell10.StylePriority.UseTextAlignment = false;
            this.xrTableCell10.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrTableCell10.Weight = 0.30607996057297754D;
            // 
            // xrTableCell7
            // 
            this.xrTableCell7.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "ScoutIncidentPairs.AlphaScoutModel.LogoutDateTime")});
            this.xrTableCell7.Name = "xrTableCell7";
            this.xrTableCell7.NullValueText = "-";
            this.xrTableCell7.Padding = new PaddingInfo(2, 0, 0, 0, 100F);

            this.xrTableCell7.ResourceKey = null;
            this.xrTableCell7.StylePriority.UsePadding = false;
            this.xrTableCell7.StylePriority.UseTextAlignment = false;
            this.xrTableCell7.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrTableCell7.Weight = 0.7071427747460771D;
            // 
            // xrLabel9
            // 
            this.xrLabel9.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "ScoutIncidentPairs.AlphaScoutModel.FireFighterName")});
            this.xrLabel9.LocationFloat = new DevExpress.Utils.PointFloat(159.1671F, 113.4586F);
            this.xrLabel9.Name = "xrLabel9";
            this.xrLabel9.NullValueText = "-";
            this.xrLabel9.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel9.SizeF = new System.Drawing.SizeF(540.8326F, 23F);
            this.xrLabel9.StylePriority.UseTextAlignment = false;
            this.xrLabel9.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLanguageLabel8
            // 
            this.xrLanguageLabel8.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.xrLanguageLabel8.LocationFloat = new DevExpress.Utils.PointFloat(1.589457E-05F, 113.4586F);
            this.xrLanguageLabel8.Name = "xrLanguageLabel8";

            this.xrLanguageLabel8.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLanguageLabel8.ResourceKey = "AlphaScoutIncidentHistory_User";
            this.xrLanguageLabel8.SizeF = new System.Drawing.SizeF(159.1669F, 23F);
            this.xrLanguageLabel8.StylePriority.UseFont = false;
            this.xrLanguageLabel8.StylePriority.UseTextAlignment = false;
            this.xrLanguageLabel8.Text = "User:";
            this.xrLanguageLabel8.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLanguageLabel4
            // 
            this.xrLanguageLabel4.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.xrLanguageLabel4.LocationFloat = new DevExpress.Utils.PointFloat(0F, 26.04198F);
            this.xrLanguageLabel4.Name = "xrLanguageLabel4";

            this.xrLanguageLabel4.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLanguageLabel4.ResourceKey = "AlphaScoutIncidentHistory_IncidentNumber";
            this.xrLanguageLabel4.SizeF = new System.Drawing.SizeF(159.1669F, 23F);
            this.xrLanguageLabel4.StylePriority.UseFont = false;
            this.xrLanguageLabel4.StylePriority.UseTextAlignment = false;
            this.xrLanguageLabel4.Text = "Mission number:";
            this.xrLanguageLabel4.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel5
            // 
            this.xrLabel5.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "ScoutIncidentPairs.Incident.IncidentMissionNumber")});
            this.xrLabel5.LocationFloat = new DevExpress.Utils.PointFloat(159.1668F, 26.04198F);
            this.xrLabel5.Name = "xrLabel5";
            this.xrLabel5.NullValueText = "-";
            this.xrLabel5.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel5.SizeF = new System.Drawing.SizeF(540.8328F, 23F);
            this.xrLabel5.StylePriority.UseTextAlignment = false;
            this.xrLabel5.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLanguageLabel5
            // 
            this.xrLanguageLabel5.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.xrLanguageLabel5.LocationFloat = new DevExpress.Utils.PointFloat(0F, 49.042F);
            this.xrLanguageLabel5.Name = "xrLanguageLabel5";

            this.xrLanguageLabel5.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLanguageLabel5.ResourceKey = "AlphaScoutIncidentHistory_StartedAt";
            this.xrLanguageLabel5.SizeF = new System.Drawing.SizeF(159.1669F, 23F);
            this.xrLanguageLabel5.StylePriority.UseFont = false;
            this.xrLanguageLabel5.StylePriority.UseTextAlignment = false;
            this.xrLanguageLabel5.Text = "Misson start:";
            this.xrLanguageLabel5.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLanguageLabel6
            // 
            this.xrLanguageLabel6.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.xrLanguageLabel6.LocationFloat = new DevExpress.Utils.PointFloat(0F, 72.04195F);
            this.xrLanguageLabel6.Name = "xrLanguageLabel6";

            this.xrLanguageLabel6.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLanguageLabel6.ResourceKey = "AlphaScoutIncidentHistory_EndedAt";
            this.xrLanguageLabel6.SizeF = new System.Drawing.SizeF(159.1669F, 23F);
            this.xrLanguageLabel6.StylePriority.UseFont = false;
            this.xrLanguageLabel6.StylePriority.UseTextAlignment = false;
            this.xrLanguageLabel6.Text = "Misson end:";
            this.xrLanguageLabel6.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel6
            // 
            this.xrLabel6.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "ScoutIncidentPairs.Incident.StartedAt")});
            this.xrLabel6.LocationFloat = new DevExpress.Utils.PointFloat(159.1669F, 49.04194F);
            this.xrLabel6.Name = "xrLabel6";
            this.xrLabel6.NullValueText = "-";
            this.xrLabel6.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel6.SizeF = new System.Drawing.SizeF(540.8328F, 23F);
            this.xrLabel6.StylePriority.UseTextAlignment = false;
            this.xrLabel6.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel7
            // 
            this.xrLabel7.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "ScoutIncidentPairs.Incident.EndedAt")});
            this.xrLabel7.LocationFloat = new DevExpress.Utils.PointFloat(159.167F, 72.04195F);
            this.xrLabel7.Name = "xrLabel7";
            this.xrLabel7.NullValueText = "-";
            this.xrLabel7.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel7.SizeF = new System.Drawing.SizeF(540.8325F, 23F);
            this.xrLabel7.StylePriority.UseTextAlignment = false;
            this.xrLabel7.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // EventLogItems
            // 
            this.EventLogItems.Bands.AddRange(new Band[] {
            this.EventLogItem,
            this.EventLogHeader});
            this.EventLogItems.DataMember = "ScoutIncidentPairs.AlphaScoutEventLog";
            this.EventLogItems.DataSource = this.dataSource;
            this.EventLogItems.FilterString = "[EventType] <> \'None\'";
            this.EventLogItems.Level = 0;
            this.EventLogItems.Name = "EventLogItems";
            // 
            // EventLogItem
            // 
            this.EventLogItem.Controls.AddRange(new XRControl[] {
            this.xrTable3});
            this.EventLogItem.HeightF = 25F;
            this.EventLogItem.Name = "EventLogItem";
            // 
            // xrTable3
            // 
            this.xrTable3.LocationFloat = new DevExpress.Utils.PointFloat(0.000222524F, 0F);
            this.xrTable3.Name = "xrTable3";
            this.xrTable3.Rows.AddRange(new XRTableRow[] {
            this.xrTableRow4});
            this.xrTable3.SizeF = new System.Drawing.SizeF(699.9998F, 25F);
            // 
            // xrTableRow4
            // 
            this.xrTableRow4.Cells.AddRange(new XRTableCell[] {
            this.xrTableCell12,
            this.xrTableCell13,
            this.xrTableCell16});
            this.xrTableRow4.Name = "xrTableRow4";
            this.xrTableRow4.Weight = 1D;
            // 
            // xrTableCell12
            // 
            this.xrTableCell12.Borders = ((DevExpress.XtraPrinting.BorderSide)(((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right) 
            | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrTableCell12.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "ScoutIncidentPairs.AlphaScoutEventLog.EventOccuredAtDateTime")});
            this.xrTableCell12.Name = "xrTableCell12";
            this.xrTableCell12.NullValueText = "-";
            this.xrTableCell12.Padding = new PaddingInfo(2, 0, 0, 0, 100F);

            this.xrTableCell12.ResourceKey = null;
            this.xrTableCell12.StylePriority.UseBorders = false;
            this.xrTableCell12.StylePriority.UsePadding = false;
            this.xrTableCell12.StylePriority.UseTextAlignment = false;
            this.xrTableCell12.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrTableCell12.Weight = 1.65D;
            // 
            // xrTableCell13
            // 
            this.xrTableCell13.Borders = ((DevExpress.XtraPrinting.BorderSide)(((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right) 
            | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrTableCell13.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "ScoutIncidentPairs.AlphaScoutEventLog.EventText")});
            this.xrTableCell13.Name = "xrTableCell13";
            this.xrTableCell13.NullValueText = "-";
            this.xrTableCell13.Padding = new PaddingInfo(2, 0, 0, 0, 100F);

            this.xrTableCell13.ResourceKey = null;
            this.xrTableCell13.StylePriority.UseBorders = false;
            this.xrTableCell13.StylePriority.UsePadding = false;
            this.xrTableCell13.StylePriority.UseTextAlignment = false;
            this.xrTableCell13.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrTableCell13.Weight = 4.0141864013671884D;
            // 
            // xrTableCell16
            // 
            this.xrTableCell16.Borders = ((DevExpress.XtraPrinting.BorderSide)(((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right) 
            | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrTableCell16.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "ScoutIncidentPairs.AlphaScoutEventLog.PressureAtEventOccurrence", "{0:#}")});
            this.xrTableCell16.Name = "xrTableCell16";
            this.xrTableCell16.NullValueText = "-";
            this.xrTableCell16.Padding = new PaddingInfo(2, 0, 0, 0, 100F);

            this.xrTableCell16.ResourceKey = null;
            this.xrTableCell16.StylePriority.UseBorders = false;
            this.xrTableCell16.StylePriority.UsePadding = false;
            this.xrTableCell16.StylePriority.UseTextAlignment = false;
            this.xrTableCell16.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrTableCell16.Weight = 1.3358111572265634D;
            // 
            // EventLogHeader
            // 
            this.EventLogHeader.Controls.AddRange(new XRControl[] {
            this.xrTable1});
            this.EventLogHeader.HeightF = 25F;
            this.EventLogHeader.Name = "EventLogHeader";
            this.EventLogHeader.RepeatEveryPage = true;
            // 
            // xrTable1
            // 
            this.xrTable1.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.xrTable1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrTable1.Name = "xrTable1";
            this.xrTable1.Rows.AddRange(new XRTableRow[] {
            this.xrTableRow1});
            this.xrTable1.SizeF = new System.Drawing.SizeF(699.9998F, 25F);
            this.xrTable1.StylePriority.UseBorders = false;
            // 
            // xrTableRow1
            // 
            this.xrTableRow1.Cells.AddRange(new XRTableCell[] {
            this.xrLanguageTableCell1,
            this.xrTableCell14,
            this.xrLanguageTableCell2});
            this.xrTableRow1.Name = "xrTableRow1";
            this.xrTableRow1.Weight = 1D;
            // 
            // xrLanguageTableCell1
            // 
            this.xrLanguageTableCell1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.xrLanguageTableCell1.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.xrLanguageTableCell1.Name = "xrLanguageTableCell1";

            this.xrLanguageTableCell1.Padding = new PaddingInfo(2, 0, 0, 0, 100F);
            this.xrLanguageTableCell1.ResourceKey = "IncidentEventLog_Date";
            this.xrLanguageTableCell1.StylePriority.UseBackColor = false;
            this.xrLanguageTableCell1.StylePriority.UseFont = false;
            this.xrLanguageTableCell1.StylePriority.UsePadding = false;
            this.xrLanguageTableCell1.StylePriority.UseTextAlignment = false;
            this.xrLanguageTableCell1.Text = "Date";
            this.xrLanguageTableCell1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrLanguageTableCell1.Weight = 0.5043356630661224D;
            // 
            // xrTableCell14
            // 
            this.xrTableCell14.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.xrTableCell14.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.xrTableCell14.Name = "xrTableCell14";

            this.xrTableCell14.Padding = new PaddingInfo(2, 0, 0, 0, 100F);
            this.xrTableCell14.ResourceKey = "IncidentEventLog_Event";
            this.xrTableCell14.StylePriority.UseBackColor = false;
            this.xrTableCell14.StylePriority.UseFont = false;
            this.xrTableCell14.StylePriority.UsePadding = false;
            this.xrTableCell14.StylePriority.UseTextAlignment = false;
            this.xrTableCell14.Text = "Event";
            this.xrTableCell14.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrTableCell14.Weight = 1.226968375242801D;
            // 
            // xrLanguageTableCell2
            // 
            this.xrLanguageTableCell2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.xrLanguageTableCell2.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.xrLanguageTableCell2.Name = "xrLanguageTableCell2";

            this.xrLanguageTableCell2.Padding = new PaddingInfo(2, 0, 0, 0, 100F);
            this.xrLanguageTableCell2.ResourceKey = "IncidentEventLog_EventPressure";
            this.xrLanguageTableCell2.StylePriority.UseBackColor = false;
            this.xrLanguageTableCell2.StylePriority.UseFont = false;
            this.xrLanguageTableCell2.StylePriority.UsePadding = false;
            this.xrLanguageTableCell2.StylePriority.UseTextAlignment = false;
            this.xrLanguageTableCell2.Text = "Pressure";
            this.xrLanguageTableCell2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrLanguageTableCell2.Weight = 0.40830101788651785D;
            // 
            // ScoutPairItemFooter
            // 
            this.ScoutPairItemFooter.Controls.AddRange(new XRControl[] {
            this.xrLine4});
            this.ScoutPairItemFooter.HeightF = 23F;
            this.ScoutPairItemFooter.Name = "ScoutPairItemFooter";
            // 
            // xrLine4
            // 
            this.xrLine4.BorderWidth = 3F;
            this.xrLine4.LineWidth = 4;
            this.xrLine4.LocationFloat = new DevExpress.Utils.PointFloat(0.0003178914F, 0F);
            this.xrLine4.Name = "xrLine4";
            this.xrLine4.SizeF = new System.Drawing.SizeF(699.9999F, 23F);
            this.xrLine4.StylePriority.UseBorderWidth = false;
            // 
            // AlphaScoutIncidentHistoryReport
            // 
            this.Bands.AddRange(new Band[] {
            this.Detail,
            this.ReportFooter,
            this.DetailReport});
            this.DataSource = this.dataSource;
            this.Margins = new System.Drawing.Printing.Margins(100, 50, 45, 20);
            this.Version = "13.2";
            this.Controls.SetChildIndex(this.DetailReport, 0);
            this.Controls.SetChildIndex(this.ReportFooter, 0);
            this.Controls.SetChildIndex(this.Detail, 0);
            ((System.ComponentModel.ISupportInitialize)(this.dataSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }

        #endregion

        private IContainer components;
        /// <summary>
        /// Every band binds through this source using string paths such as
        /// "ScoutIncidentPairs.AlphaScoutEventLog". Renaming a model property therefore gives no
        /// compile error; the binding only fails when the report runs.
        /// </summary>
        private System.Windows.Forms.BindingSource dataSource;
        private Controls.XRLanguageLabel xrLanguageLabel7;
        private XRLabel xrLabel8;
        private DetailReportBand DetailReport;
        private DetailBand ScoutPairItem;
        private Controls.XRLanguageLabel xrLanguageLabel8;
        private Controls.XRLanguageLabel xrLanguageLabel4;
        private XRLabel xrLabel5;
        private Controls.XRLanguageLabel xrLanguageLabel5;
        private Controls.XRLanguageLabel xrLanguageLabel6;
        private XRLabel xrLabel6;
        private XRLabel xrLabel7;
        private XRLabel xrLabel9;
        /// <summary>
        /// Because this band is nested in DetailReport, it iterates only the current pair's event
        /// log. Its FilterString drops entries whose EventType is 'None'.
        /// </summary>
        private DetailReportBand EventLogItems;
        private DetailBand EventLogItem;
        private GroupHeaderBand EventLogHeader;
        private XRTable xrTable1;
        private XRTableRow xrTableRow1;
        private Controls.XRLanguageTableCell xrLanguageTableCell1;
        private Controls.XRLanguageTableCell xrTableCell14;
        private Controls.XRLanguageTableCell xrLanguageTableCell2;
        private XRTable xrTable3;
        private XRTableRow xrTableRow4;
        private Controls.XRLanguageTableCell xrTableCell12;
        private Controls.XRLanguageTableCell xrTableCell13;
        private Controls.XRLanguageTableCell xrTableCell16;
        private Controls.XRLanguageLabel xrLanguageLabel9;
        private XRLabel xrLabel10;
        private XRTable xrTable4;
        private XRTableRow xrTableRow2;
        private Controls.XRLanguageTableCell xrLanguageTableCell3;
        private Controls.XRLanguageTableCell xrLanguageTableCell4;
        private Controls.XRLanguageTableCell xrTableCell9;
        private Controls.XRLanguageTableCell xrTableCell3;
        private XRTableRow xrTableRow5;
        private Controls.XRLanguageTableCell xrTableCell5;
        private Controls.XRLanguageTableCell xrTableCell6;
        private Controls.XRLanguageTableCell xrTableCell10;
        private Controls.XRLanguageTableCell xrTableCell7;
        private XRLine xrLine3;
        private GroupFooterBand ScoutPairItemFooter;
        /// <summary>
        /// Sits in the pair's group footer with line width 4, so a heavier rule closes each pair's
        /// block.
        /// </summary>
        private XRLine xrLine4;
    }
}
