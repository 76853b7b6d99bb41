/*
 * Builds a DevExpress report whose detail band stacks two titled charts, a pie chart and a bar
 * chart, above a nested list of incidents. The report and the list share one BindingSource typed
 * to IncidentStatisticReportModel. The list walks that model's Incidents member and prints one
 * table row per incident. Chart series are not built here; callers reach the charts through
 * PieChart and BarChart.
 */
using System.ComponentModel;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

namespace Elronex.AlphaControl.Reports
{
    /// <summary>
    /// Prints the incident statistic (IncidentStatisticReportModel): the keyword pie chart, the
    /// incidents per month and a list of the incidents.
    /// </summary>
    public class IncidentStatisticsReport : ElronexBaseReport, Domain.IAlphaControlReport
    {
        /// <summary>
        /// Both values are constants, so every instance reports the same style and type whatever
        /// data it is given.
        /// </summary>
        public Domain.Enums.ReportStyle Style => Domain.Enums.ReportStyle.PieChart;
        public Domain.Enums.ReportType ReportType => Domain.Enums.ReportType.IncidentReport;

        public IncidentStatisticsReport()
        {
            // Adjusts controls inherited from ElronexBaseReport, whose constructor has already run.
            InitializeComponent();
        }

        /// <summary>
        /// Keyword share of the incidents; the caller puts the series in before printing.
        /// </summary>
        public XRChart PieChart => this.xrPieChart;

        /// <summary>
        /// Incidents per month; the caller puts the series in before printing.
        /// </summary>
        public XRChart BarChart => this.xrBarChart;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Runs whether or not disposing is true, so the base report's cleanup is never
            // skipped.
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
            this.lblPieChartTitle = new Controls.XRLanguageLabel();
            this.xrPieChart = new XRChart();
            this.lblBarChartTitle = new Controls.XRLanguageLabel();
            this.xrBarChart = new XRChart();
            this.Items = new DetailReportBand();
            this.Item = new DetailBand();
            this.TitleHeader = new GroupHeaderBand();
            this.xrTitleTable = new XRTable();
            this.xrTitleRow = new XRTableRow();
            this.xrValueTable = new XRTable();
            this.xrValueRow = new XRTableRow();
            this.xrStartTitle = new Controls.XRLanguageTableCell();
            this.xrEndTitle = new Controls.XRLanguageTableCell();
            this.xrDurationTitle = new Controls.XRLanguageTableCell();
            this.xrLocationTitle = new Controls.XRLanguageTableCell();
            this.xrKeywordsTitle = new Controls.XRLanguageTableCell();
            this.xrStart = new Controls.XRLanguageTableCell();
            this.xrEnd = new Controls.XRLanguageTableCell();
            this.xrDuration = new Controls.XRLanguageTableCell();
            this.xrLocation = new Controls.XRLanguageTableCell();
            this.xrKeywords = new Controls.XRLanguageTableCell();
            ((System.ComponentModel.ISupportInitialize)(this.dataSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTitleTable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrValueTable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // lblReportHeader
            // 
            this.lblReportHeader.ResourceKey = "IncidentStatistics_Header";
            this.lblReportHeader.Text = "Incident statistics";
            // 
            // lblReportDescription
            // 
            this.lblReportDescription.ResourceKey = "IncidentStatistics_Description";
            this.lblReportDescription.Text = "Statistic of the incidents by alarm keyword and month";
            // 
            // dataSource
            // 
            this.dataSource.DataSource = typeof(Elronex.AlphaControl.Reports.Models.IncidentStatisticReportModel);
            // 
            // Detail
            // 
            this.Detail.Controls.AddRange(new XRControl[] {
            this.lblPieChartTitle,
            this.xrPieChart,
            this.lblBarChartTitle,
            this.xrBarChart});
            this.Detail.HeightF = 556F;
            this.Detail.KeepTogetherWithDetailReports = true;
            // 
            // lblPieChartTitle
            // 
            this.lblPieChartTitle.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.lblPieChartTitle.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.lblPieChartTitle.Name = "lblPieChartTitle";
            this.lblPieChartTitle.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.lblPieChartTitle.ResourceKey = "IncidentStatistics_PieChartTitle";
            this.lblPieChartTitle.SizeF = new System.Drawing.SizeF(700F, 23F);
            this.lblPieChartTitle.Text = "Alarm keywords";
            // 
            // xrPieChart
            // 
            this.xrPieChart.LocationFloat = new DevExpress.Utils.PointFloat(0F, 23F);
            this.xrPieChart.Name = "xrPieChart";
            this.xrPieChart.SizeF = new System.Drawing.SizeF(700F, 250F);
            // 
            // lblBarChartTitle
            // 
            this.lblBarChartTitle.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.lblBarChartTitle.LocationFloat = new DevExpress.Utils.PointFloat(0F, 283F);
            this.lblBarChartTitle.Name = "lblBarChartTitle";
            this.lblBarChartTitle.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.lblBarChartTitle.ResourceKey = "IncidentStatistics_BarChartTitle";
            this.lblBarChartTitle.SizeF = new System.Drawing.SizeF(700F, 23F);
            this.lblBarChartTitle.Text = "Incidents per month";
            // 
            // xrBarChart
            // 
            this.xrBarChart.LocationFloat = new DevExpress.Utils.PointFloat(0F, 306F);
            this.xrBarChart.Name = "xrBarChart";
            this.xrBarChart.SizeF = new System.Drawing.SizeF(700F, 250F);
            // 
            // Items
            // 
            this.Items.Bands.AddRange(new Band[] {
            this.TitleHeader,
            this.Item});
            this.Items.DataMember = "Incidents";
            this.Items.DataSource = this.dataSource;
            this.Items.Level = 0;
            this.Items.Name = "Items";
            // 
            // Item
            // 
            this.Item.Controls.AddRange(new XRControl[] {
            this.xrValueTable});
            this.Item.HeightF = 25F;
            this.Item.Name = "Item";
            // 
            // TitleHeader
            // 
            this.TitleHeader.Controls.AddRange(new XRControl[] {
            this.xrTitleTable});
            this.TitleHeader.HeightF = 25F;
            this.TitleHeader.Name = "TitleHeader";
            this.TitleHeader.RepeatEveryPage = true;
            // 
            // xrTitleTable
            // 
            this.xrTitleTable.Borders = BorderSide.All;
            this.xrTitleTable.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrTitleTable.Name = "xrTitleTable";
            this.xrTitleTable.Rows.AddRange(new XRTableRow[] {
            this.xrTitleRow});
            this.xrTitleTable.SizeF = new System.Drawing.SizeF(700F, 25F);
            this.xrTitleTable.StylePriority.UseBorders = false;
            // 
            // xrTitleRow
            // 
            this.xrTitleRow.Cells.AddRange(new XRTableCell[] {
            this.xrStartTitle,
            this.xrEndTitle,
            this.xrDurationTitle,
            this.xrLocationTitle,
            this.xrKeywordsTitle});
            this.xrTitleRow.Name = "xrTitleRow";
            this.xrTitleRow.Weight = 1D;
            // 
            // xrStartTitle
            // 
            this.xrStartTitle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.xrStartTitle.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.xrStartTitle.Name = "xrStartTitle";
            this.xrStartTitle.ResourceKey = "IncidentStatistics_Start";
            this.xrStartTitle.Text = "Start";
            this.xrStartTitle.Weight = 1.2D;
            // 
            // xrEndTitle
            // 
            this.xrEndTitle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.xrEndTitle.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.xrEndTitle.Name = "xrEndTitle";
            this.xrEndTitle.ResourceKey = "IncidentStatistics_End";
            this.xrEndTitle.Text = "End";
            this.xrEndTitle.Weight = 1.2D;
            // 
            // xrDurationTitle
            // 
            this.xrDurationTitle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.xrDurationTitle.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.xrDurationTitle.Name = "xrDurationTitle";
            this.xrDurationTitle.ResourceKey = "IncidentStatistics_Duration";
            this.xrDurationTitle.Text = "Duration";
            this.xrDurationTitle.Weight = 0.6D;
            // 
            // xrLocationTitle
            // 
            this.xrLocationTitle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.xrLocationTitle.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.xrLocationTitle.Name = "xrLocationTitle";
            this.xrLocationTitle.ResourceKey = "IncidentStatistics_Location";
            this.xrLocationTitle.Text = "Location";
            this.xrLocationTitle.Weight = 1.5D;
            // 
            // xrKeywordsTitle
            // 
            this.xrKeywordsTitle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.xrKeywordsTitle.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.xrKeywordsTitle.Name = "xrKeywordsTitle";
            this.xrKeywordsTitle.ResourceKey = "IncidentStatistics_Keywords";
            this.xrKeywordsTitle.Text = "Keywords";
            this.xrKeywordsTitle.Weight = 1.5D;
            // 
            // xrValueTable
            // 
            this.xrValueTable.Borders = ((BorderSide)(((BorderSide.Left | BorderSide.Right) | BorderSide.Bottom)));
            this.xrValueTable.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrValueTable.Name = "xrValueTable";
            this.xrValueTable.Rows.AddRange(new XRTableRow[] {
            this.xrValueRow});
            this.xrValueTable.SizeF = new System.Drawing.SizeF(700F, 25F);
            this.xrValueTable.StylePriority.UseBorders = false;
            // 
            // xrValueRow
            // 
            this.xrValueRow.Cells.AddRange(new XRTableCell[] {
            this.xrStart,
            this.xrEnd,
            this.xrDuration,
            this.xrLocation,
            this.xrKeywords});
            this.xrValueRow.Name = "xrValueRow";
            this.xrValueRow.Weight = 1D;
            // 
            // xrStart
            // 
            this.xrStart.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Incidents.StartedAt")});
            this.xrStart.Name = "xrStart";
            this.xrStart.NullValueText = "-";
            this.xrStart.ResourceKey = null;
            this.xrStart.Weight = 1.2D;
            // 
            // xrEnd
            // 
            this.xrEnd.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Incidents.EndedAt")});
            this.xrEnd.Name = "xrEnd";
            this.xrEnd.NullValueText = "-";
            this.xrEnd.ResourceKey = null;
            this.xrEnd.Weight = 1.2D;
            // 
            // xrDuration
            // 
            this.xrDuration.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Incidents.DisplayDuration")});
            this.xrDuration.Name = "xrDuration";
            this.xrDuration.NullValueText = "-";
            this.xrDuration.ResourceKey = null;
            this.xrDuration.Weight = 0.6D;
            // 
            // xrLocation
            // 
            this.xrLocation.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Incidents.Location")});
            this.xrLocation.Name = "xrLocation";
            this.xrLocation.NullValueText = "-";
            this.xrLocation.ResourceKey = null;
            this.xrLocation.Weight = 1.5D;
            // 
            // xrKeywords
            // 
            this.xrKeywords.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Incidents.DisplayAlarmKeywords")});
            this.xrKeywords.Name = "xrKeywords";
            this.xrKeywords.NullValueText = "-";
            this.xrKeywords.ResourceKey = null;
            this.xrKeywords.Weight = 1.5D;
            // 
            // IncidentStatisticsReport
            // 
            this.Bands.AddRange(new Band[] {
            this.Items});
            this.DataSource = this.dataSource;
            this.Margins = new System.Drawing.Printing.Margins(100, 50, 45, 20);
            this.Version = "13.2";
            ((System.ComponentModel.ISupportInitialize)(this.dataSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTitleTable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrValueTable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }

        #endregion

        private IContainer components;
        private System.Windows.Forms.BindingSource dataSource;
        private Controls.XRLanguageLabel lblPieChartTitle;
        private XRChart xrPieChart;
        private Controls.XRLanguageLabel lblBarChartTitle;
        private XRChart xrBarChart;
        private DetailReportBand Items;
        /// <summary>
        /// Printed once per incident; its 25-unit height fits the single-row value table.
        /// </summary>
        private DetailBand Item;
        /// <summary>
        /// Repeats on every page so a long list keeps its column titles.
        /// </summary>
        private GroupHeaderBand TitleHeader;
        private XRTable xrTitleTable;
        private XRTableRow xrTitleRow;
        /// <summary>
        /// Title and value cells share the weights 1.2, 1.2, 0.6, 1.5, 1.5 (sum 6) across a width
        /// of 700, so the columns line up; Start, for example, gets 700 × 1.2 / 6 = 140.
        /// </summary>
        private XRTable xrValueTable;
        private XRTableRow xrValueRow;
        private Controls.XRLanguageTableCell xrStartTitle;
        private Controls.XRLanguageTableCell xrEndTitle;
        private Controls.XRLanguageTableCell xrDurationTitle;
        private Controls.XRLanguageTableCell xrLocationTitle;
        private Controls.XRLanguageTableCell xrKeywordsTitle;
        /// <summary>
        /// Each value cell prints "-" when its bound incident field is null.
        /// </summary>
        private Controls.XRLanguageTableCell xrStart;
        private Controls.XRLanguageTableCell xrEnd;
        private Controls.XRLanguageTableCell xrDuration;
        private Controls.XRLanguageTableCell xrLocation;
        private Controls.XRLanguageTableCell xrKeywords;
    }
}
