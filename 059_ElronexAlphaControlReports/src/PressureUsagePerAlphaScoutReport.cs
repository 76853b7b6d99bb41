/*
 * Defines a nested report, built on ElronexBaseReport, over IncidentLogReportModel. The Detail
 * band prints the incident number and start time, and KeepTogetherWithDetailReports keeps them on
 * the same page as the nested bands. AlphaScoutItems repeats for each alphaSCOUT, printing the
 * firefighter, serial number and used pressure. Inside it, PressureItems lists that alphaSCOUT's
 * event log under a header that repeats on every page. Null values print as "-".
 */
using System.ComponentModel;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

namespace Elronex.AlphaControl.Reports
{
    /// <summary>
    /// Prints each incident (IncidentLogReportModel) with, per alphaSCOUT, the used pressure and the
    /// pressure readings of its log from the first valid pressure on.
    /// </summary>
    public class PressureUsagePerAlphaScoutReport : ElronexBaseReport, Domain.IAlphaControlReport
    {
        public Domain.Enums.ReportStyle Style => Domain.Enums.ReportStyle.Table;
        public Domain.Enums.ReportType ReportType => Domain.Enums.ReportType.IncidentReport;

        public PressureUsagePerAlphaScoutReport()
        {
            // Adjusts controls inherited from ElronexBaseReport, whose constructor has already run.
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.dataSource = new System.Windows.Forms.BindingSource(this.components);
            this.lblIncidentNo = new Controls.XRLanguageLabel();
            this.xrIncidentNo = new XRLabel();
            this.xrIncidentStart = new XRLabel();
            this.AlphaScoutItems = new DetailReportBand();
            this.AlphaScoutItem = new DetailBand();
            this.xrFirefighter = new XRLabel();
            this.xrSerialNo = new XRLabel();
            this.lblUsedPressure = new Controls.XRLanguageLabel();
            this.xrUsedPressure = new XRLabel();
            this.xrPressureScale = new XRLabel();
            this.PressureItems = new DetailReportBand();
            this.PressureHeader = new GroupHeaderBand();
            this.xrPressureTitleTable = new XRTable();
            this.xrPressureTitleRow = new XRTableRow();
            this.xrTimeTitle = new Controls.XRLanguageTableCell();
            this.xrPressureTitle = new Controls.XRLanguageTableCell();
            this.xrOtherTitle = new Controls.XRLanguageTableCell();
            this.PressureItem = new DetailBand();
            this.xrPressureTable = new XRTable();
            this.xrPressureRow = new XRTableRow();
            this.xrTime = new Controls.XRLanguageTableCell();
            this.xrPressure = new Controls.XRLanguageTableCell();
            this.xrOther = new Controls.XRLanguageTableCell();
            ((System.ComponentModel.ISupportInitialize)(this.dataSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrPressureTitleTable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrPressureTable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // lblReportHeader
            // 
            this.lblReportHeader.ResourceKey = "PressureUsagePerAlphaScout_Header";
            this.lblReportHeader.Text = "Pressure usage per alphaSCOUT";
            // 
            // lblReportDescription
            // 
            this.lblReportDescription.ResourceKey = "PressureUsagePerAlphaScout_Description";
            this.lblReportDescription.Text = "Pressure readings and used pressure of every alphaSCOUT of the incident";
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
            this.xrIncidentStart});
            this.Detail.HeightF = 23F;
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
            this.xrIncidentNo.SizeF = new System.Drawing.SizeF(270F, 23F);
            // 
            // xrIncidentStart
            // 
            this.xrIncidentStart.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Incident.StartedAt")});
            this.xrIncidentStart.LocationFloat = new DevExpress.Utils.PointFloat(429.1667F, 0F);
            this.xrIncidentStart.Name = "xrIncidentStart";
            this.xrIncidentStart.NullValueText = "-";
            this.xrIncidentStart.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrIncidentStart.SizeF = new System.Drawing.SizeF(270.8333F, 23F);
            this.xrIncidentStart.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // AlphaScoutItems
            // 
            this.AlphaScoutItems.Bands.AddRange(new Band[] {
            this.AlphaScoutItem,
            this.PressureItems});
            this.AlphaScoutItems.DataMember = "AlphaScoutItems";
            this.AlphaScoutItems.DataSource = this.dataSource;
            this.AlphaScoutItems.Level = 0;
            this.AlphaScoutItems.Name = "AlphaScoutItems";
            // 
            // AlphaScoutItem
            // 
            this.AlphaScoutItem.Controls.AddRange(new XRControl[] {
            this.xrFirefighter,
            this.xrSerialNo,
            this.lblUsedPressure,
            this.xrUsedPressure,
            this.xrPressureScale});
            this.AlphaScoutItem.HeightF = 56F;
            this.AlphaScoutItem.Name = "AlphaScoutItem";
            // 
            // xrFirefighter
            // 
            this.xrFirefighter.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "AlphaScoutItems.FireFighterName")});
            this.xrFirefighter.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.xrFirefighter.LocationFloat = new DevExpress.Utils.PointFloat(0F, 10F);
            this.xrFirefighter.Name = "xrFirefighter";
            this.xrFirefighter.NullValueText = "-";
            this.xrFirefighter.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrFirefighter.SizeF = new System.Drawing.SizeF(350F, 23F);
            // 
            // xrSerialNo
            // 
            this.xrSerialNo.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "AlphaScoutItems.SerialNumber")});
            this.xrSerialNo.LocationFloat = new DevExpress.Utils.PointFloat(350F, 10F);
            this.xrSerialNo.Name = "xrSerialNo";
            this.xrSerialNo.NullValueText = "-";
            this.xrSerialNo.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrSerialNo.SizeF = new System.Drawing.SizeF(350F, 23F);
            // 
            // lblUsedPressure
            // 
            this.lblUsedPressure.LocationFloat = new DevExpress.Utils.PointFloat(0F, 33F);
            this.lblUsedPressure.Name = "lblUsedPressure";
            this.lblUsedPressure.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.lblUsedPressure.ResourceKey = "IncidentEventLog_UsedPressure";
            this.lblUsedPressure.SizeF = new System.Drawing.SizeF(159.1667F, 23F);
            this.lblUsedPressure.Text = "Used pressure";
            // 
            // xrUsedPressure
            // 
            this.xrUsedPressure.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "AlphaScoutItems.UsedPressure", "{0:#}")});
            this.xrUsedPressure.LocationFloat = new DevExpress.Utils.PointFloat(159.1667F, 33F);
            this.xrUsedPressure.Name = "xrUsedPressure";
            this.xrUsedPressure.NullValueText = "-";
            this.xrUsedPressure.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrUsedPressure.SizeF = new System.Drawing.SizeF(100F, 23F);
            // 
            // xrPressureScale
            // 
            this.xrPressureScale.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "DisplayPressureScale")});
            this.xrPressureScale.LocationFloat = new DevExpress.Utils.PointFloat(259.1667F, 33F);
            this.xrPressureScale.Name = "xrPressureScale";
            this.xrPressureScale.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrPressureScale.SizeF = new System.Drawing.SizeF(100F, 23F);
            // 
            // PressureItems
            // 
            this.PressureItems.Bands.AddRange(new Band[] {
            this.PressureHeader,
            this.PressureItem});
            this.PressureItems.DataMember = "AlphaScoutItems.EventLog";
            this.PressureItems.DataSource = this.dataSource;
            this.PressureItems.Level = 0;
            this.PressureItems.Name = "PressureItems";
            // 
            // PressureHeader
            // 
            this.PressureHeader.Controls.AddRange(new XRControl[] {
            this.xrPressureTitleTable});
            this.PressureHeader.HeightF = 25F;
            this.PressureHeader.Name = "PressureHeader";
            this.PressureHeader.RepeatEveryPage = true;
            // 
            // xrPressureTitleTable
            // 
            this.xrPressureTitleTable.Borders = BorderSide.All;
            this.xrPressureTitleTable.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrPressureTitleTable.Name = "xrPressureTitleTable";
            this.xrPressureTitleTable.Rows.AddRange(new XRTableRow[] {
            this.xrPressureTitleRow});
            this.xrPressureTitleTable.SizeF = new System.Drawing.SizeF(700F, 25F);
            this.xrPressureTitleTable.StylePriority.UseBorders = false;
            // 
            // xrPressureTitleRow
            // 
            this.xrPressureTitleRow.Cells.AddRange(new XRTableCell[] {
            this.xrTimeTitle,
            this.xrPressureTitle,
            this.xrOtherTitle});
            this.xrPressureTitleRow.Name = "xrPressureTitleRow";
            this.xrPressureTitleRow.Weight = 1D;
            // 
            // xrTimeTitle
            // 
            this.xrTimeTitle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.xrTimeTitle.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.xrTimeTitle.Name = "xrTimeTitle";
            this.xrTimeTitle.ResourceKey = "IncidentEventLog_Time";
            this.xrTimeTitle.Text = "Time";
            this.xrTimeTitle.Weight = 1.65D;
            // 
            // xrPressureTitle
            // 
            this.xrPressureTitle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.xrPressureTitle.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.xrPressureTitle.Name = "xrPressureTitle";
            this.xrPressureTitle.ResourceKey = "PressureUsagePerAlphaScout_LegendTextPressure";
            this.xrPressureTitle.Text = "Pressure";
            this.xrPressureTitle.Weight = 1.35D;
            // 
            // xrOtherTitle
            // 
            this.xrOtherTitle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.xrOtherTitle.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.xrOtherTitle.Name = "xrOtherTitle";
            this.xrOtherTitle.ResourceKey = "PressureUsagePerAlphaScout_LegendTextOther";
            this.xrOtherTitle.Text = "Other events";
            this.xrOtherTitle.Weight = 4D;
            // 
            // PressureItem
            // 
            this.PressureItem.Controls.AddRange(new XRControl[] {
            this.xrPressureTable});
            this.PressureItem.HeightF = 25F;
            this.PressureItem.Name = "PressureItem";
            // 
            // xrPressureTable
            // 
            this.xrPressureTable.Borders = ((BorderSide)(((BorderSide.Left | BorderSide.Right) | BorderSide.Bottom)));
            this.xrPressureTable.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrPressureTable.Name = "xrPressureTable";
            this.xrPressureTable.Rows.AddRange(new XRTableRow[] {
            this.xrPressureRow});
            this.xrPressureTable.SizeF = new System.Drawing.SizeF(700F, 25F);
            this.xrPressureTable.StylePriority.UseBorders = false;
            // 
            // xrPressureRow
            // 
            this.xrPressureRow.Cells.AddRange(new XRTableCell[] {
            this.xrTime,
            this.xrPressure,
            this.xrOther});
            this.xrPressureRow.Name = "xrPressureRow";
            this.xrPressureRow.Weight = 1D;
            // 
            // xrTime
            // 
            this.xrTime.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "AlphaScoutItems.EventLog.EventOccuredAtDateTime")});
            this.xrTime.Name = "xrTime";
            this.xrTime.NullValueText = "-";
            this.xrTime.ResourceKey = null;
            this.xrTime.Weight = 1.65D;
            // 
            // xrPressure
            // 
            this.xrPressure.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "AlphaScoutItems.EventLog.PressureAtEventOccurrence", "{0:#}")});
            this.xrPressure.Name = "xrPressure";
            this.xrPressure.NullValueText = "-";
            this.xrPressure.ResourceKey = null;
            this.xrPressure.Weight = 1.35D;
            // 
            // xrOther
            // 
            this.xrOther.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "AlphaScoutItems.EventLog.EventText")});
            this.xrOther.Name = "xrOther";
            this.xrOther.NullValueText = "-";
            this.xrOther.ResourceKey = null;
            this.xrOther.Weight = 4D;
            // 
            // PressureUsagePerAlphaScoutReport
            // 
            this.Bands.AddRange(new Band[] {
            this.AlphaScoutItems});
            this.DataSource = this.dataSource;
            this.Margins = new System.Drawing.Printing.Margins(100, 50, 45, 20);
            this.Version = "13.2";
            ((System.ComponentModel.ISupportInitialize)(this.dataSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrPressureTitleTable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrPressureTable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }

        #endregion

        private IContainer components;
        private System.Windows.Forms.BindingSource dataSource;
        private Controls.XRLanguageLabel lblIncidentNo;
        private XRLabel xrIncidentNo;
        private XRLabel xrIncidentStart;
        private DetailReportBand AlphaScoutItems;
        private DetailBand AlphaScoutItem;
        private XRLabel xrFirefighter;
        private XRLabel xrSerialNo;
        private Controls.XRLanguageLabel lblUsedPressure;
        /// <summary>
        /// The format {0:#} rounds to a whole number with no decimals, so 183.6 prints as 184. A
        /// zero value prints as empty text, not "-".
        /// </summary>
        private XRLabel xrUsedPressure;
        /// <summary>
        /// The pressure unit the model's values are converted to.
        /// </summary>
        private XRLabel xrPressureScale;
        /// <summary>
        /// The DataMember AlphaScoutItems.EventLog makes this band iterate the log of the current
        /// alphaSCOUT item, so the band must stay nested inside AlphaScoutItems.
        /// </summary>
        private DetailReportBand PressureItems;
        private GroupHeaderBand PressureHeader;
        private XRTable xrPressureTitleTable;
        private XRTableRow xrPressureTitleRow;
        private Controls.XRLanguageTableCell xrTimeTitle;
        private Controls.XRLanguageTableCell xrPressureTitle;
        private Controls.XRLanguageTableCell xrOtherTitle;
        private DetailBand PressureItem;
        /// <summary>
        /// Weights 1.65, 1.35 and 4 add up to 7 across 700 units, so each unit of weight is 100
        /// wide: time gets 165, pressure 135 and other events 400. These weights must match the
        /// title cells.
        /// </summary>
        private XRTable xrPressureTable;
        private XRTableRow xrPressureRow;
        private Controls.XRLanguageTableCell xrTime;
        private Controls.XRLanguageTableCell xrPressure;
        private Controls.XRLanguageTableCell xrOther;
    }
}
