namespace Elronex.AlphaControl.Reports.Domain.Enums
{
    /// <summary>
    /// Abstraction of the style/way of displaying.
    /// Designates the format of the report.
    /// </summary>
    public enum ReportStyle
    {
        /// <summary>
        /// This enum selects the layout only. What data is fetched is chosen by ReportType.
        /// </summary>
        Table,
        PieChart,
        BarChart,
    }
}
