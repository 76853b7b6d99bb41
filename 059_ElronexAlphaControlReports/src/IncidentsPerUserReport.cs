/*
 * Defines a table report, built on ElronexBaseReport, that prints one row per
 * IncidentsPerUserReportModel item. The constructor runs InitializeComponent, which sets resource
 * keys and default texts on the inherited header labels and binds the report to a BindingSource
 * typed as the model. It then places an eight-cell title row in a header band and an eight-cell
 * value row in the Detail band. Each value cell prints "-" when its bound value is null.
 */
using System.ComponentModel;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

namespace Elronex.AlphaControl.Reports
{
    /// <summary>
    /// Prints one line per firefighter and incident (IncidentsPerUserReportModel): when, which incident,
    /// how long, the alphaSCOUT used and when one and two thirds of the pressure were consumed.
    /// </summary>
    public class IncidentsPerUserReport : ElronexBaseReport, Domain.IAlphaControlReport
    {
        /// <summary>
        /// These fixed values are exposed through Domain.IAlphaControlReport and mark the report as
        /// a table-style incident report.
        /// </summary>
        public Domain.Enums.ReportStyle Style => Domain.Enums.ReportStyle.Table;
        public Domain.Enums.ReportType ReportType => Domain.Enums.ReportType.IncidentReport;

        public IncidentsPerUserReport()
        {
            // Adjusts controls inherited from ElronexBaseReport, whose constructor has already run.
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Runs only when disposing is true. The container also owns the BindingSource created
            // on it, so disposing the container releases that source before the base report is
            // disposed.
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
            this.TitleHeader = new GroupHeaderBand();
            this.xrTitleTable = new XRTable();
            this.xrTitleRow = new XRTableRow();
            this.xrValueTable = new XRTable();
            this.xrValueRow = new XRTableRow();
            this.xrNameTitle = new Controls.XRLanguageTableCell();
            this.xrDateTitle = new Controls.XRLanguageTableCell();
            this.xrIncidentNoTitle = new Controls.XRLanguageTableCell();
            this.xrDurationTitle = new Controls.XRLanguageTableCell();
            this.xrKeywordsTitle = new Controls.XRLanguageTableCell();
            this.xrSerialNoTitle = new Controls.XRLanguageTableCell();
            this.xrOneThirdTitle = new Controls.XRLanguageTableCell();
            this.xrTwoThirdTitle = new Controls.XRLanguageTableCell();
            this.xrName = new Controls.XRLanguageTableCell();
            this.xrDate = new Controls.XRLanguageTableCell();
            this.xrIncidentNo = new Controls.XRLanguageTableCell();
            this.xrDuration = new Controls.XRLanguageTableCell();
            this.xrKeywords = new Controls.XRLanguageTableCell();
            this.xrSerialNo = new Controls.XRLanguageTableCell();
            this.xrOneThird = new Controls.XRLanguageTableCell();
            this.xrTwoThird = new Controls.XRLanguageTableCell();
            ((System.ComponentModel.ISupportInitialize)(this.dataSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTitleTable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrValueTable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // lblReportHeader
            // 
            this.lblReportHeader.ResourceKey = "IncidentsPerUser_Header";
            this.lblReportHeader.Text = "Incidents per user";
            // 
            // lblReportDescription
            // 
            this.lblReportDescription.ResourceKey = "IncidentsPerUser_Description";
            this.lblReportDescription.Text = "List of the incidents of every firefighter";
            // 
            // dataSource
            // 
            this.dataSource.DataSource = typeof(Elronex.AlphaControl.Reports.Models.IncidentsPerUserReportModel);
            // 
            // Detail
            // 
            this.Detail.Controls.AddRange(new XRControl[] {
            this.xrValueTable});
            this.Detail.HeightF = 25F;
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
            this.xrNameTitle,
            this.xrDateTitle,
            this.xrIncidentNoTitle,
            this.xrDurationTitle,
            this.xrKeywordsTitle,
            this.xrSerialNoTitle,
            this.xrOneThirdTitle,
            this.xrTwoThirdTitle});
            this.xrTitleRow.Name = "xrTitleRow";
            this.xrTitleRow.Weight = 1D;
            // 
            // xrNameTitle
            // 
            this.xrNameTitle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.xrNameTitle.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.xrNameTitle.Name = "xrNameTitle";
            this.xrNameTitle.ResourceKey = "IncidentsPerUser_Name";
            this.xrNameTitle.Text = "Name";
            this.xrNameTitle.Weight = 1.4D;
            // 
            // xrDateTitle
            // 
            this.xrDateTitle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.xrDateTitle.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.xrDateTitle.Name = "xrDateTitle";
            this.xrDateTitle.ResourceKey = "IncidentsPerUser_Date";
            this.xrDateTitle.Text = "Date";
            this.xrDateTitle.Weight = 1.2D;
            // 
            // xrIncidentNoTitle
            // 
            this.xrIncidentNoTitle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.xrIncidentNoTitle.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.xrIncidentNoTitle.Name = "xrIncidentNoTitle";
            this.xrIncidentNoTitle.ResourceKey = "IncidentsPerUser_IncidentNo";
            this.xrIncidentNoTitle.Text = "Incident no.";
            this.xrIncidentNoTitle.Weight = 0.8D;
            // 
            // xrDurationTitle
            // 
            this.xrDurationTitle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.xrDurationTitle.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.xrDurationTitle.Name = "xrDurationTitle";
            this.xrDurationTitle.ResourceKey = "IncidentsPerUser_Duration";
            this.xrDurationTitle.Text = "Duration";
            this.xrDurationTitle.Weight = 0.6D;
            // 
            // xrKeywordsTitle
            // 
            this.xrKeywordsTitle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.xrKeywordsTitle.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.xrKeywordsTitle.Name = "xrKeywordsTitle";
            this.xrKeywordsTitle.ResourceKey = "IncidentsPerUser_Keywords";
            this.xrKeywordsTitle.Text = "Keywords";
            this.xrKeywordsTitle.Weight = 1D;
            // 
            // xrSerialNoTitle
            // 
            this.xrSerialNoTitle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.xrSerialNoTitle.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.xrSerialNoTitle.Name = "xrSerialNoTitle";
            this.xrSerialNoTitle.ResourceKey = "IncidentsPerUser_AlphaScoutSerialNo";
            this.xrSerialNoTitle.Text = "alphaSCOUT";
            this.xrSerialNoTitle.Weight = 1.2D;
            // 
            // xrOneThirdTitle
            // 
            this.xrOneThirdTitle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.xrOneThirdTitle.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.xrOneThirdTitle.Name = "xrOneThirdTitle";
            this.xrOneThirdTitle.ResourceKey = "IncidentsPerUser_OneThird";
            this.xrOneThirdTitle.Text = "1/3 consumed";
            this.xrOneThirdTitle.Weight = 1.2D;
            // 
            // xrTwoThirdTitle
            // 
            this.xrTwoThirdTitle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.xrTwoThirdTitle.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.xrTwoThirdTitle.Name = "xrTwoThirdTitle";
            this.xrTwoThirdTitle.ResourceKey = "IncidentsPerUser_TwoThird";
            this.xrTwoThirdTitle.Text = "2/3 consumed";
            this.xrTwoThirdTitle.Weight = 1.2D;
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
            this.xrName,
            this.xrDate,
            this.xrIncidentNo,
            this.xrDuration,
            this.xrKeywords,
            this.xrSerialNo,
            this.xrOneThird,
            this.xrTwoThird});
            this.xrValueRow.Name = "xrValueRow";
            this.xrValueRow.Weight = 1D;
            // 
            // xrName
            // 
            this.xrName.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "AlphaScout.FireFighterName")});
            this.xrName.Name = "xrName";
            this.xrName.NullValueText = "-";
            this.xrName.ResourceKey = null;
            this.xrName.Weight = 1.4D;
            // 
            // xrDate
            // 
            this.xrDate.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Incident.StartedAt")});
            this.xrDate.Name = "xrDate";
            this.xrDate.NullValueText = "-";
            this.xrDate.ResourceKey = null;
            this.xrDate.Weight = 1.2D;
            // 
            // xrIncidentNo
            // 
            this.xrIncidentNo.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Incident.IncidentMissionNumber")});
            this.xrIncidentNo.Name = "xrIncidentNo";
            this.xrIncidentNo.NullValueText = "-";
            this.xrIncidentNo.ResourceKey = null;
            this.xrIncidentNo.Weight = 0.8D;
            // 
            // xrDuration
            // 
            this.xrDuration.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Incident.DisplayDuration")});
            this.xrDuration.Name = "xrDuration";
            this.xrDuration.NullValueText = "-";
            this.xrDuration.ResourceKey = null;
            this.xrDuration.Weight = 0.6D;
            // 
            // xrKeywords
            // 
            this.xrKeywords.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Incident.AlarmKeywords")});
            this.xrKeywords.Name = "xrKeywords";
            this.xrKeywords.NullValueText = "-";
            this.xrKeywords.ResourceKey = null;
            this.xrKeywords.Weight = 1D;
            // 
            // xrSerialNo
            // 
            this.xrSerialNo.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "AlphaScout.SerialNumber")});
            this.xrSerialNo.Name = "xrSerialNo";
            this.xrSerialNo.NullValueText = "-";
            this.xrSerialNo.ResourceKey = null;
            this.xrSerialNo.Weight = 1.2D;
            // 
            // xrOneThird
            // 
            this.xrOneThird.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "AlphaScout.DisplayValueOneThirdOfPressure")});
            this.xrOneThird.Name = "xrOneThird";
            this.xrOneThird.NullValueText = "-";
            this.xrOneThird.ResourceKey = null;
            this.xrOneThird.Weight = 1.2D;
            // 
            // xrTwoThird
            // 
            this.xrTwoThird.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "AlphaScout.DisplayValueTwoThirdOfPressure")});
            this.xrTwoThird.Name = "xrTwoThird";
            this.xrTwoThird.NullValueText = "-";
            this.xrTwoThird.ResourceKey = null;
            this.xrTwoThird.Weight = 1.2D;
            // 
            // IncidentsPerUserReport
            // 
            this.Bands.AddRange(new Band[] {
            this.TitleHeader});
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
        /// <summary>
        /// Its DataSource is the model type rather than a list, so binding paths such as
        /// AlphaScout.SerialNumber resolve against that type's properties.
        /// </summary>
        private System.Windows.Forms.BindingSource dataSource;
        /// <summary>
        /// Repeats on every page so a long list keeps its column titles.
        /// </summary>
        private GroupHeaderBand TitleHeader;
        private XRTable xrTitleTable;
        private XRTableRow xrTitleRow;
        /// <summary>
        /// Leaves out the top border so each row sits against the bottom edge of the row above. Its
        /// cell weights (sum 8.6) must match the title row's so the columns line up; for example,
        /// the name column gets 1.4/8.6 of 700, about 114 units.
        /// </summary>
        private XRTable xrValueTable;
        private XRTableRow xrValueRow;
        private Controls.XRLanguageTableCell xrNameTitle;
        private Controls.XRLanguageTableCell xrDateTitle;
        private Controls.XRLanguageTableCell xrIncidentNoTitle;
        private Controls.XRLanguageTableCell xrDurationTitle;
        private Controls.XRLanguageTableCell xrKeywordsTitle;
        private Controls.XRLanguageTableCell xrSerialNoTitle;
        private Controls.XRLanguageTableCell xrOneThirdTitle;
        private Controls.XRLanguageTableCell xrTwoThirdTitle;
        private Controls.XRLanguageTableCell xrName;
        private Controls.XRLanguageTableCell xrDate;
        private Controls.XRLanguageTableCell xrIncidentNo;
        private Controls.XRLanguageTableCell xrDuration;
        private Controls.XRLanguageTableCell xrKeywords;
        private Controls.XRLanguageTableCell xrSerialNo;
        private Controls.XRLanguageTableCell xrOneThird;
        private Controls.XRLanguageTableCell xrTwoThird;
    }
}
