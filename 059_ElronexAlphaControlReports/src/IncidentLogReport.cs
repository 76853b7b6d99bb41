/*
 * Lays out a report bound to an IncidentLogReportModel: the Detail band prints the incident's
 * number, dispatch center number, date, duration and comment, and a nested chain of detail bands
 * prints the per-scout and per-event rows under it. All bands share one BindingSource, so every
 * binding path is relative to that model. Value fields print "-" when their bound value is null.
 * Captions pair a ResourceKey with English default text, while value cells set ResourceKey to
 * null.
 */
using System.ComponentModel;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

namespace Elronex.AlphaControl.Reports
{
    /// <summary>
    /// Prints each incident (IncidentLogReportModel), then each of its alphaSCOUTs with login,
    /// breathing and logout times, then that scout's event log.
    /// </summary>
    public class IncidentLogReport : ElronexBaseReport, Domain.IAlphaControlReport
    {
        public Domain.Enums.ReportStyle Style => Domain.Enums.ReportStyle.Table;
        public Domain.Enums.ReportType ReportType => Domain.Enums.ReportType.IncidentReport;

        public IncidentLogReport()
        {
            // Adjusts controls inherited from ElronexBaseReport, whose constructor has already run.
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is created in InitializeComponent and owns dataSource, so disposing it
            // releases the BindingSource too.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Called even when components is null, so inherited report parts are still disposed.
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
            this.lblIncidentNo = new Controls.XRLanguageLabel();
            this.xrIncidentNo = new XRLabel();
            this.lblDispatchCenterNo = new Controls.XRLanguageLabel();
            this.xrDispatchCenterNo = new XRLabel();
            this.lblIncidentDate = new Controls.XRLanguageLabel();
            this.xrIncidentDate = new XRLabel();
            this.lblDuration = new Controls.XRLanguageLabel();
            this.xrDuration = new XRLabel();
            this.lblComment = new Controls.XRLanguageLabel();
            this.xrComment = new XRLabel();
            this.AlphaScoutItems = new DetailReportBand();
            this.AlphaScoutItem = new DetailBand();
            this.lblFirefighter = new Controls.XRLanguageLabel();
            this.xrFirefighter = new XRLabel();
            this.lblTeam = new Controls.XRLanguageLabel();
            this.xrTeam = new XRLabel();
            this.lblSerialNo = new Controls.XRLanguageLabel();
            this.xrSerialNo = new XRLabel();
            this.xrScoutTable = new XRTable();
            this.xrScoutTitleRow = new XRTableRow();
            this.xrLoginTitle = new Controls.XRLanguageTableCell();
            this.xrBreathingTitle = new Controls.XRLanguageTableCell();
            this.xrLogoutTitle = new Controls.XRLanguageTableCell();
            this.xrLoginDurationTitle = new Controls.XRLanguageTableCell();
            this.xrUsedPressureTitle = new Controls.XRLanguageTableCell();
            this.xrScoutValueRow = new XRTableRow();
            this.xrLogin = new Controls.XRLanguageTableCell();
            this.xrBreathing = new Controls.XRLanguageTableCell();
            this.xrLogout = new Controls.XRLanguageTableCell();
            this.xrLoginDuration = new Controls.XRLanguageTableCell();
            this.xrUsedPressure = new Controls.XRLanguageTableCell();
            this.EventLogItems = new DetailReportBand();
            this.EventLogHeader = new GroupHeaderBand();
            this.xrEventTitleTable = new XRTable();
            this.xrEventTitleRow = new XRTableRow();
            this.xrEventDateTitle = new Controls.XRLanguageTableCell();
            this.xrEventTitle = new Controls.XRLanguageTableCell();
            this.xrEventPressureTitle = new Controls.XRLanguageTableCell();
            this.EventLogItem = new DetailBand();
            this.xrEventTable = new XRTable();
            this.xrEventRow = new XRTableRow();
            this.xrEventDate = new Controls.XRLanguageTableCell();
            this.xrEvent = new Controls.XRLanguageTableCell();
            this.xrEventPressure = new Controls.XRLanguageTableCell();
            this.AlphaScoutItemFooter = new GroupFooterBand();
            this.xrLine3 = new XRLine();
            ((System.ComponentModel.ISupportInitialize)(this.dataSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrScoutTable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrEventTitleTable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrEventTable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // lblReportHeader
            // 
            this.lblReportHeader.ResourceKey = "IncidentEventLog_Header";
            this.lblReportHeader.Text = "Incident log";
            // 
            // lblReportDescription
            // 
            this.lblReportDescription.ResourceKey = "IncidentEventLog_Description";
            this.lblReportDescription.Text = "Log of the incident with every alphaSCOUT and its events";
            // 
            // dataSource
            // 
            this.dataSource.DataSource = typeof(Elronex.AlphaControl.Reports.Models.IncidentLogReportModel);
            // 
            // Detail
            // 
            this.Detail.Controls.AddRange(new XRControl[] {
            this.lblIncidentNo,
            this.xrIncidentNo,
            this.lblDispatchCenterNo,
            this.xrDispatchCenterNo,
            this.lblIncidentDate,
            this.xrIncidentDate,
            this.lblDuration,
            this.xrDuration,
            this.lblComment,
            this.xrComment});
            this.Detail.HeightF = 115F;
            this.Detail.KeepTogetherWithDetailReports = true;
            // 
            // lblIncidentNo
            // 
            this.lblIncidentNo.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.lblIncidentNo.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.lblIncidentNo.Name = "lblIncidentNo";
            this.lblIncidentNo.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.lblIncidentNo.ResourceKey = "IncidentEventLog_IncidentNo";
            this.lblIncidentNo.SizeF = new System.Drawing.SizeF(159.1667F, 23F);
            this.lblIncidentNo.Text = "Incident no.:";
            // 
            // xrIncidentNo
            // 
            this.xrIncidentNo.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Incident.IncidentMissionNumber")});
            this.xrIncidentNo.LocationFloat = new DevExpress.Utils.PointFloat(159.1667F, 0F);
            this.xrIncidentNo.Name = "xrIncidentNo";
            this.xrIncidentNo.NullValueText = "-";
            this.xrIncidentNo.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrIncidentNo.SizeF = new System.Drawing.SizeF(540.8333F, 23F);
            // 
            // lblDispatchCenterNo
            // 
            this.lblDispatchCenterNo.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.lblDispatchCenterNo.LocationFloat = new DevExpress.Utils.PointFloat(0F, 23F);
            this.lblDispatchCenterNo.Name = "lblDispatchCenterNo";
            this.lblDispatchCenterNo.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.lblDispatchCenterNo.ResourceKey = "IncidentEventLog_DispatchCenterNo";
            this.lblDispatchCenterNo.SizeF = new System.Drawing.SizeF(159.1667F, 23F);
            this.lblDispatchCenterNo.Text = "Dispatch center no.:";
            // 
            // xrDispatchCenterNo
            // 
            this.xrDispatchCenterNo.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Incident.DispatchCenterNumber")});
            this.xrDispatchCenterNo.LocationFloat = new DevExpress.Utils.PointFloat(159.1667F, 23F);
            this.xrDispatchCenterNo.Name = "xrDispatchCenterNo";
            this.xrDispatchCenterNo.NullValueText = "-";
            this.xrDispatchCenterNo.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrDispatchCenterNo.SizeF = new System.Drawing.SizeF(540.8333F, 23F);
            // 
            // lblIncidentDate
            // 
            this.lblIncidentDate.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.lblIncidentDate.LocationFloat = new DevExpress.Utils.PointFloat(0F, 46F);
            this.lblIncidentDate.Name = "lblIncidentDate";
            this.lblIncidentDate.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.lblIncidentDate.ResourceKey = "IncidentEventLog_IncidentDate";
            this.lblIncidentDate.SizeF = new System.Drawing.SizeF(159.1667F, 23F);
            this.lblIncidentDate.Text = "Incident date:";
            // 
            // xrIncidentDate
            // 
            this.xrIncidentDate.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Incident.StartedAt")});
            this.xrIncidentDate.LocationFloat = new DevExpress.Utils.PointFloat(159.1667F, 46F);
            this.xrIncidentDate.Name = "xrIncidentDate";
            this.xrIncidentDate.NullValueText = "-";
            this.xrIncidentDate.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrIncidentDate.SizeF = new System.Drawing.SizeF(540.8333F, 23F);
            // 
            // lblDuration
            // 
            this.lblDuration.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.lblDuration.LocationFloat = new DevExpress.Utils.PointFloat(0F, 69F);
            this.lblDuration.Name = "lblDuration";
            this.lblDuration.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.lblDuration.ResourceKey = "IncidentEventLog_Duration";
            this.lblDuration.SizeF = new System.Drawing.SizeF(159.1667F, 23F);
            this.lblDuration.Text = "Duration:";
            // 
            // xrDuration
            // 
            this.xrDuration.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Incident.DisplayDuration")});
            this.xrDuration.LocationFloat = new DevExpress.Utils.PointFloat(159.1667F, 69F);
            this.xrDuration.Name = "xrDuration";
            this.xrDuration.NullValueText = "-";
            this.xrDuration.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrDuration.SizeF = new System.Drawing.SizeF(540.8333F, 23F);
            // 
            // lblComment
            // 
            this.lblComment.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.lblComment.LocationFloat = new DevExpress.Utils.PointFloat(0F, 92F);
            this.lblComment.Name = "lblComment";
            this.lblComment.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.lblComment.ResourceKey = "IncidentEventLog_Comment";
            this.lblComment.SizeF = new System.Drawing.SizeF(159.1667F, 23F);
            this.lblComment.Text = "Comment:";
            // 
            // xrComment
            // 
            this.xrComment.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Incident.Description")});
            this.xrComment.LocationFloat = new DevExpress.Utils.PointFloat(159.1667F, 92F);
            this.xrComment.Name = "xrComment";
            this.xrComment.NullValueText = "-";
            this.xrComment.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrComment.SizeF = new System.Drawing.SizeF(540.8333F, 23F);
            // 
            // AlphaScoutItems
            // 
            this.AlphaScoutItems.Bands.AddRange(new Band[] {
            this.AlphaScoutItem,
            this.EventLogItems,
            this.AlphaScoutItemFooter});
            this.AlphaScoutItems.DataMember = "AlphaScoutItems";
            this.AlphaScoutItems.DataSource = this.dataSource;
            this.AlphaScoutItems.Level = 0;
            this.AlphaScoutItems.Name = "AlphaScoutItems";
            // 
            // AlphaScoutItem
            // 
            this.AlphaScoutItem.Controls.AddRange(new XRControl[] {
            this.lblFirefighter,
            this.xrFirefighter,
            this.lblTeam,
            this.xrTeam,
            this.lblSerialNo,
            this.xrSerialNo,
            this.xrScoutTable});
            this.AlphaScoutItem.HeightF = 130F;
            this.AlphaScoutItem.Name = "AlphaScoutItem";
            // 
            // lblFirefighter
            // 
            this.lblFirefighter.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.lblFirefighter.LocationFloat = new DevExpress.Utils.PointFloat(0F, 10F);
            this.lblFirefighter.Name = "lblFirefighter";
            this.lblFirefighter.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.lblFirefighter.ResourceKey = "IncidentEventLog_Firefighter";
            this.lblFirefighter.SizeF = new System.Drawing.SizeF(159.1667F, 23F);
            this.lblFirefighter.Text = "Firefighter:";
            // 
            // xrFirefighter
            // 
            this.xrFirefighter.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "AlphaScoutItems.FireFighterName")});
            this.xrFirefighter.LocationFloat = new DevExpress.Utils.PointFloat(159.1667F, 10F);
            this.xrFirefighter.Name = "xrFirefighter";
            this.xrFirefighter.NullValueText = "-";
            this.xrFirefighter.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrFirefighter.SizeF = new System.Drawing.SizeF(540.8333F, 23F);
            // 
            // lblTeam
            // 
            this.lblTeam.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.lblTeam.LocationFloat = new DevExpress.Utils.PointFloat(0F, 33F);
            this.lblTeam.Name = "lblTeam";
            this.lblTeam.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.lblTeam.ResourceKey = "IncidentEventLog_Team";
            this.lblTeam.SizeF = new System.Drawing.SizeF(159.1667F, 23F);
            this.lblTeam.Text = "Team:";
            // 
            // xrTeam
            // 
            this.xrTeam.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "AlphaScoutItems.Team")});
            this.xrTeam.LocationFloat = new DevExpress.Utils.PointFloat(159.1667F, 33F);
            this.xrTeam.Name = "xrTeam";
            this.xrTeam.NullValueText = "-";
            this.xrTeam.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTeam.SizeF = new System.Drawing.SizeF(540.8333F, 23F);
            // 
            // lblSerialNo
            // 
            this.lblSerialNo.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.lblSerialNo.LocationFloat = new DevExpress.Utils.PointFloat(0F, 56F);
            this.lblSerialNo.Name = "lblSerialNo";
            this.lblSerialNo.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.lblSerialNo.ResourceKey = "IncidentEventLog_AlphaScoutSerialNo";
            this.lblSerialNo.SizeF = new System.Drawing.SizeF(159.1667F, 23F);
            this.lblSerialNo.Text = "alphaSCOUT:";
            // 
            // xrSerialNo
            // 
            this.xrSerialNo.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "AlphaScoutItems.SerialNumber")});
            this.xrSerialNo.LocationFloat = new DevExpress.Utils.PointFloat(159.1667F, 56F);
            this.xrSerialNo.Name = "xrSerialNo";
            this.xrSerialNo.NullValueText = "-";
            this.xrSerialNo.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrSerialNo.SizeF = new System.Drawing.SizeF(540.8333F, 23F);
            // 
            // xrScoutTable
            // 
            this.xrScoutTable.Borders = BorderSide.All;
            this.xrScoutTable.LocationFloat = new DevExpress.Utils.PointFloat(0F, 86F);
            this.xrScoutTable.Name = "xrScoutTable";
            this.xrScoutTable.Rows.AddRange(new XRTableRow[] {
            this.xrScoutTitleRow,
            this.xrScoutValueRow});
            this.xrScoutTable.SizeF = new System.Drawing.SizeF(700F, 44F);
            this.xrScoutTable.StylePriority.UseBorders = false;
            // 
            // xrScoutTitleRow
            // 
            this.xrScoutTitleRow.Cells.AddRange(new XRTableCell[] {
            this.xrLoginTitle,
            this.xrBreathingTitle,
            this.xrLogoutTitle,
            this.xrLoginDurationTitle,
            this.xrUsedPressureTitle});
            this.xrScoutTitleRow.Name = "xrScoutTitleRow";
            this.xrScoutTitleRow.Weight = 1D;
            // 
            // xrLoginTitle
            // 
            this.xrLoginTitle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.xrLoginTitle.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.xrLoginTitle.Name = "xrLoginTitle";
            this.xrLoginTitle.ResourceKey = "IncidentEventLog_LoginDateTime";
            this.xrLoginTitle.Text = "Login";
            this.xrLoginTitle.Weight = 1D;
            // 
            // xrBreathingTitle
            // 
            this.xrBreathingTitle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.xrBreathingTitle.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.xrBreathingTitle.Name = "xrBreathingTitle";
            this.xrBreathingTitle.ResourceKey = "IncidentEventLog_StartedBreathingDateTime";
            this.xrBreathingTitle.Text = "Started breathing";
            this.xrBreathingTitle.Weight = 1D;
            // 
            // xrLogoutTitle
            // 
            this.xrLogoutTitle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.xrLogoutTitle.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.xrLogoutTitle.Name = "xrLogoutTitle";
            this.xrLogoutTitle.ResourceKey = "IncidentEventLog_LogoutDateTime";
            this.xrLogoutTitle.Text = "Logout";
            this.xrLogoutTitle.Weight = 1D;
            // 
            // xrLoginDurationTitle
            // 
            this.xrLoginDurationTitle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.xrLoginDurationTitle.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.xrLoginDurationTitle.Name = "xrLoginDurationTitle";
            this.xrLoginDurationTitle.ResourceKey = "IncidentEventLog_LoginDuration";
            this.xrLoginDurationTitle.Text = "Login duration";
            this.xrLoginDurationTitle.Weight = 0.7D;
            // 
            // xrUsedPressureTitle
            // 
            this.xrUsedPressureTitle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.xrUsedPressureTitle.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.xrUsedPressureTitle.Name = "xrUsedPressureTitle";
            this.xrUsedPressureTitle.ResourceKey = "IncidentEventLog_UsedPressure";
            this.xrUsedPressureTitle.Text = "Used pressure";
            this.xrUsedPressureTitle.Weight = 0.7D;
            // 
            // xrScoutValueRow
            // 
            this.xrScoutValueRow.Cells.AddRange(new XRTableCell[] {
            this.xrLogin,
            this.xrBreathing,
            this.xrLogout,
            this.xrLoginDuration,
            this.xrUsedPressure});
            this.xrScoutValueRow.Name = "xrScoutValueRow";
            this.xrScoutValueRow.Weight = 1D;
            // 
            // xrLogin
            // 
            this.xrLogin.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "AlphaScoutItems.LoginDateTime")});
            this.xrLogin.Name = "xrLogin";
            this.xrLogin.NullValueText = "-";
            this.xrLogin.ResourceKey = null;
            this.xrLogin.Weight = 1D;
            // 
            // xrBreathing
            // 
            this.xrBreathing.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "AlphaScoutItems.StartedBreathingDateTime")});
            this.xrBreathing.Name = "xrBreathing";
            this.xrBreathing.NullValueText = "-";
            this.xrBreathing.ResourceKey = null;
            this.xrBreathing.Weight = 1D;
            // 
            // xrLogout
            // 
            this.xrLogout.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "AlphaScoutItems.LogoutDateTime")});
            this.xrLogout.Name = "xrLogout";
            this.xrLogout.NullValueText = "-";
            this.xrLogout.ResourceKey = null;
            this.xrLogout.Weight = 1D;
            // 
            // xrLoginDuration
            // 
            this.xrLoginDuration.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "AlphaScoutItems.LoginDisplayDuration")});
            this.xrLoginDuration.Name = "xrLoginDuration";
            this.xrLoginDuration.NullValueText = "-";
            this.xrLoginDuration.ResourceKey = null;
            this.xrLoginDuration.Weight = 0.7D;
            // 
            // xrUsedPressure
            // 
            this.xrUsedPressure.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "AlphaScoutItems.UsedPressure", "{0:#}")});
            this.xrUsedPressure.Name = "xrUsedPressure";
            this.xrUsedPressure.NullValueText = "-";
            this.xrUsedPressure.ResourceKey = null;
            this.xrUsedPressure.Weight = 0.7D;
            // 
            // EventLogItems
            // 
            this.EventLogItems.Bands.AddRange(new Band[] {
            this.EventLogHeader,
            this.EventLogItem});
            this.EventLogItems.DataMember = "AlphaScoutItems.EventLog";
            this.EventLogItems.DataSource = this.dataSource;
            this.EventLogItems.Level = 0;
            this.EventLogItems.Name = "EventLogItems";
            // 
            // EventLogHeader
            // 
            this.EventLogHeader.Controls.AddRange(new XRControl[] {
            this.xrEventTitleTable});
            this.EventLogHeader.HeightF = 25F;
            this.EventLogHeader.Name = "EventLogHeader";
            this.EventLogHeader.RepeatEveryPage = true;
            // 
            // xrEventTitleTable
            // 
            this.xrEventTitleTable.Borders = BorderSide.All;
            this.xrEventTitleTable.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrEventTitleTable.Name = "xrEventTitleTable";
            this.xrEventTitleTable.Rows.AddRange(new XRTableRow[] {
            this.xrEventTitleRow});
            this.xrEventTitleTable.SizeF = new System.Drawing.SizeF(700F, 25F);
            this.xrEventTitleTable.StylePriority.UseBorders = false;
            // 
            // xrEventTitleRow
            // 
            this.xrEventTitleRow.Cells.AddRange(new XRTableCell[] {
            this.xrEventDateTitle,
            this.xrEventTitle,
            this.xrEventPressureTitle});
            this.xrEventTitleRow.Name = "xrEventTitleRow";
            this.xrEventTitleRow.Weight = 1D;
            // 
            // xrEventDateTitle
            // 
            this.xrEventDateTitle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.xrEventDateTitle.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.xrEventDateTitle.Name = "xrEventDateTitle";
            this.xrEventDateTitle.ResourceKey = "IncidentEventLog_Date";
            this.xrEventDateTitle.Text = "Date";
            this.xrEventDateTitle.Weight = 1.65D;
            // 
            // xrEventTitle
            // 
            this.xrEventTitle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.xrEventTitle.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.xrEventTitle.Name = "xrEventTitle";
            this.xrEventTitle.ResourceKey = "IncidentEventLog_Event";
            this.xrEventTitle.Text = "Event";
            this.xrEventTitle.Weight = 4D;
            // 
            // xrEventPressureTitle
            // 
            this.xrEventPressureTitle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.xrEventPressureTitle.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.xrEventPressureTitle.Name = "xrEventPressureTitle";
            this.xrEventPressureTitle.ResourceKey = "IncidentEventLog_EventPressure";
            this.xrEventPressureTitle.Text = "Pressure";
            this.xrEventPressureTitle.Weight = 1.35D;
            // 
            // EventLogItem
            // 
            this.EventLogItem.Controls.AddRange(new XRControl[] {
            this.xrEventTable});
            this.EventLogItem.HeightF = 25F;
            this.EventLogItem.Name = "EventLogItem";
            // 
            // xrEventTable
            // 
            this.xrEventTable.Borders = ((BorderSide)(((BorderSide.Left | BorderSide.Right) | BorderSide.Bottom)));
            this.xrEventTable.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrEventTable.Name = "xrEventTable";
            this.xrEventTable.Rows.AddRange(new XRTableRow[] {
            this.xrEventRow});
            this.xrEventTable.SizeF = new System.Drawing.SizeF(700F, 25F);
            this.xrEventTable.StylePriority.UseBorders = false;
            // 
            // xrEventRow
            // 
            this.xrEventRow.Cells.AddRange(new XRTableCell[] {
            this.xrEventDate,
            this.xrEvent,
            this.xrEventPressure});
            this.xrEventRow.Name = "xrEventRow";
            this.xrEventRow.Weight = 1D;
            // 
            // xrEventDate
            // 
            this.xrEventDate.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "AlphaScoutItems.EventLog.EventOccuredAtDateTime")});
            this.xrEventDate.Name = "xrEventDate";
            this.xrEventDate.NullValueText = "-";
            this.xrEventDate.ResourceKey = null;
            this.xrEventDate.Weight = 1.65D;
            // 
            // xrEvent
            // 
            this.xrEvent.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "AlphaScoutItems.EventLog.EventText")});
            this.xrEvent.Name = "xrEvent";
            this.xrEvent.NullValueText = "-";
            this.xrEvent.ResourceKey = null;
            this.xrEvent.Weight = 4D;
            // 
            // xrEventPressure
            // 
            this.xrEventPressure.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "AlphaScoutItems.EventLog.PressureAtEventOccurrence", "{0:#}")});
            this.xrEventPressure.Name = "xrEventPressure";
            this.xrEventPressure.NullValueText = "-";
            this.xrEventPressure.ResourceKey = null;
            this.xrEventPressure.Weight = 1.35D;
            // 
            // AlphaScoutItemFooter
            // 
            this.AlphaScoutItemFooter.Controls.AddRange(new XRControl[] {
            this.xrLine3});
            this.AlphaScoutItemFooter.HeightF = 23F;
            this.AlphaScoutItemFooter.Name = "AlphaScoutItemFooter";
            // 
            // xrLine3
            // 
            this.xrLine3.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrLine3.Name = "xrLine3";
            this.xrLine3.SizeF = new System.Drawing.SizeF(700F, 23F);
            // 
            // IncidentLogReport
            // 
            this.Bands.AddRange(new Band[] {
            this.AlphaScoutItems});
            this.DataSource = this.dataSource;
            this.Margins = new System.Drawing.Printing.Margins(100, 50, 45, 20);
            this.Version = "13.2";
            ((System.ComponentModel.ISupportInitialize)(this.dataSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrScoutTable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrEventTitleTable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrEventTable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }

        #endregion

        private IContainer components;
        /// <summary>
        /// Band DataMember paths such as "AlphaScoutItems.EventLog" resolve against this source, so
        /// renaming a model property silently breaks the matching binding string.
        /// </summary>
        private System.Windows.Forms.BindingSource dataSource;
        private Controls.XRLanguageLabel lblIncidentNo;
        private XRLabel xrIncidentNo;
        private Controls.XRLanguageLabel lblDispatchCenterNo;
        private XRLabel xrDispatchCenterNo;
        private Controls.XRLanguageLabel lblIncidentDate;
        private XRLabel xrIncidentDate;
        private Controls.XRLanguageLabel lblDuration;
        private XRLabel xrDuration;
        private Controls.XRLanguageLabel lblComment;
        private XRLabel xrComment;
        /// <summary>
        /// Detail.KeepTogetherWithDetailReports keeps the incident block on the same page as the
        /// scout rows that follow it.
        /// </summary>
        private DetailReportBand AlphaScoutItems;
        private DetailBand AlphaScoutItem;
        private Controls.XRLanguageLabel lblFirefighter;
        private XRLabel xrFirefighter;
        private Controls.XRLanguageLabel lblTeam;
        private XRLabel xrTeam;
        private Controls.XRLanguageLabel lblSerialNo;
        private XRLabel xrSerialNo;
        /// <summary>
        /// Cell weights 1, 1, 1, 0.7 and 0.7 sum to 4.4, so across 700 units a weight of 1 is about
        /// 159 wide and 0.7 about 111.
        /// </summary>
        private XRTable xrScoutTable;
        private XRTableRow xrScoutTitleRow;
        private Controls.XRLanguageTableCell xrLoginTitle;
        private Controls.XRLanguageTableCell xrBreathingTitle;
        private Controls.XRLanguageTableCell xrLogoutTitle;
        private Controls.XRLanguageTableCell xrLoginDurationTitle;
        private Controls.XRLanguageTableCell xrUsedPressureTitle;
        private XRTableRow xrScoutValueRow;
        private Controls.XRLanguageTableCell xrLogin;
        private Controls.XRLanguageTableCell xrBreathing;
        private Controls.XRLanguageTableCell xrLogout;
        private Controls.XRLanguageTableCell xrLoginDuration;
        /// <summary>
        /// Bound with "{0:#}", so used pressure prints as a whole number in the unit the model names.
        /// </summary>
        private Controls.XRLanguageTableCell xrUsedPressure;
        /// <summary>
        /// Placed between AlphaScoutItem and AlphaScoutItemFooter in the band list, so a scout's
        /// events print after its table and before its closing line.
        /// </summary>
        private DetailReportBand EventLogItems;
        /// <summary>
        /// RepeatEveryPage reprints the column titles when one scout's event log runs over a page
        /// break.
        /// </summary>
        private GroupHeaderBand EventLogHeader;
        private XRTable xrEventTitleTable;
        private XRTableRow xrEventTitleRow;
        /// <summary>
        /// Event weights 1.65, 4 and 1.35 sum to 7, giving columns of 165, 400 and 135 on the
        /// 700-wide table.
        /// </summary>
        private Controls.XRLanguageTableCell xrEventDateTitle;
        private Controls.XRLanguageTableCell xrEventTitle;
        private Controls.XRLanguageTableCell xrEventPressureTitle;
        private DetailBand EventLogItem;
        /// <summary>
        /// No top border, because the title row or the previous event row already draws that line.
        /// </summary>
        private XRTable xrEventTable;
        private XRTableRow xrEventRow;
        private Controls.XRLanguageTableCell xrEventDate;
        private Controls.XRLanguageTableCell xrEvent;
        private Controls.XRLanguageTableCell xrEventPressure;
        private GroupFooterBand AlphaScoutItemFooter;
        private XRLine xrLine3;
    }
}
