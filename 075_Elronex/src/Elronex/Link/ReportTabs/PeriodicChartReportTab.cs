/*
 * Builds one tab per data chart of a session, each holding a single periodic chart. The chart's
 * data column and sensor are both looked up by the chart item's Site. Tabs are made only through
 * New, since the constructor is private.
 */
using System.Collections.Generic;
using Nevron.UI.WinForm.Controls;
using Elronex.Link.Reports;
using Elronex.Internationalization;
using Elronex.Link.Sessions;
using Elronex.Link.Charting;
using Elronex.Link.Controls;
using System.Windows.Forms;

namespace Elronex.Link.ReportTabs
{
    // Represents a TabbedPage containing charts of Periodic Record data.
    internal sealed class PeriodicChartReportTab : ReportTab
    {
        /// <summary>
        /// An iterator, so the session lookups below run only once enumeration starts, and each tab
        /// is built as the caller advances; enumerating twice builds new tabs again.
        /// </summary>
        public static IEnumerable<PeriodicChartReportTab> New(ElronexSession2 session)
        {
            var charts = session.GetDataCharts();
            var table = session.GetPeriodicRecordTable();
            var sensors = session.DataSet.GetSensors();

            foreach (var chart in charts)
            {
                var chartItem = chart;
                var label = chartItem.Label;
                var plot = ChartFactory.GetSinglePeriodicChart(chartItem, table.GetColumn(chartItem.Site),
                    sensors.GetSensor(chartItem.Site));

                yield return new PeriodicChartReportTab(plot, label);
            }
        }

        /// <summary>
        /// The tab title is the chart item's Label.
        /// </summary>
        private PeriodicChartReportTab(Control plot, string title)
        {
            this.Text = title;
            this.Controls.Add(plot);
        }
    }
}
