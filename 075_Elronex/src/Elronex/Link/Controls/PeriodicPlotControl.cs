/*
 * Draws one sensor's periodic data on a Nevron chart in the constructor. Each time point becomes
 * an X/Y pair, and every alarm the rule helper selects becomes a red line on the Y axis.
 */
using System.Collections.Generic;
using System.Drawing;
using Elronex.Link.Charting;
using Elronex.Stellar;
using Elronex.Stellar.Data;
using Nevron.Chart;
using Nevron.Chart.WinForm;
using Nevron.GraphicsCore;

namespace Elronex.Link.Controls
{
    public sealed class PeriodicPlotControl : NChartControl
    {
        public PeriodicPlotControl(ChartItem series, IEnumerable<TimeChartPoint> chartData, GasSensor sensor)
        {
            foreach (TimeChartPoint p in chartData)
            {
                // Points whose PeakRecord is 3276 or higher are left out of the plot, and all
                // lower values are kept.
                if (p.PeakRecord < 3276)
                {
                    series.DataSeries.XValues.Add(p.XCoord);
                    series.DataSeries.Values.Add(p.PeakRecord);
                }
            }
            foreach (Alarm alarm in sensor.Alarms)
            {
                if (DeviceRuleHelper.ShouldDrawAlarmLine(alarm))
                {
                    NAxisConstLine line1 = series.Chart.Axis(StandardAxis.PrimaryY).ConstLines.Add();
                    line1.StrokeStyle.Color = Color.Red;
                    line1.FillStyle = new NColorFillStyle(new NArgbColor(125, Color.Red));
                    line1.Value = alarm.Scale * sensor.SensorInfo.ResolutionFactor;
                }
            }
            Refresh();
        }
    }
}
