/*
 * Plots several periodic sensor series on one Nevron chart. The constructor keeps the series,
 * record table and sensor collection, then fills every series at once. ShowIndividualSeries later
 * reuses those stored objects to draw a single series. Both paths go through AddSeries, which
 * copies time points into the series and draws red alarm lines on the Y axis.
 */
using System.Collections.Generic;
using System.Drawing;
using Elronex.Link.Charting;
using Elronex.Stellar;
using Elronex.Stellar.Data;
using Elronex.Stellar.Datalog;
using Nevron.Chart;
using Nevron.Chart.WinForm;
using Nevron.GraphicsCore;

namespace Elronex.Link.Controls
{
    public sealed class PeriodicMultiPlotControl : NChartControl
    {
        private readonly IEnumerable<DataChartItem> allSeries;
        private readonly PeriodicRecordTable allRecords;
        private readonly SensorCollection sensorCollection;

        public PeriodicMultiPlotControl(IEnumerable<DataChartItem> series, PeriodicRecordTable records, SensorCollection sensors)
        {
            allSeries = series;
            allRecords = records;
            sensorCollection = sensors;
            AddMultipleSeries(allSeries, allRecords, sensorCollection);
            Refresh();

        }
        /// <summary>
        /// Each chart's Site keys both the sensor lookup and the record column, so a series is
        /// paired with the sensor and data of the same site.
        /// </summary>
        public void AddMultipleSeries(IEnumerable<DataChartItem> charts, PeriodicRecordTable periodicRecords,
            SensorCollection sensors)
        {
            foreach (DataChartItem chart in charts)
            {
                AddSeries(chart, sensors.GetSensor(chart.Site), sensors.GetSensor(chart.Site).Alarms,
                    periodicRecords.GetColumn(chart.Site));
                
            }

        }
        public void ShowIndividualSeries(DataChartItem chartItem)
        {
            Clear();
            GasSensor sensor = sensorCollection.GetSensor(chartItem.Site);
            AlarmData alarms = sensor.Alarms;
            List<TimeChartPoint> chartPointList = allRecords.GetColumn(chartItem.Site);
            AddSeries(chartItem, sensor, alarms, chartPointList);




        }

        /// <summary>
        /// Points are appended to the series' existing X and Y lists rather than replacing them. An
        /// alarm line sits at Scale times the sensor's ResolutionFactor, so a Scale of 200 with a
        /// factor of 0.1 places it at 20.
        /// </summary>
        void AddSeries(ChartItem seriesItem, GasSensor sensor, AlarmData alarms, IEnumerable<TimeChartPoint> seriesData)
        {
            foreach (TimeChartPoint p in seriesData)
            {
                seriesItem.DataSeries.XValues.Add(p.XCoord);
                seriesItem.DataSeries.Values.Add(p.PeakRecord);
            }
            foreach (Alarm alarm in alarms)
            {
                if (DeviceRuleHelper.ShouldDrawAlarmLine(alarm))
                {
                    NAxisConstLine line1 = seriesItem.Chart.Axis(StandardAxis.PrimaryY).ConstLines.Add();
                    line1.StrokeStyle.Color = Color.Red;
                    // Alpha 125 of 255 makes the red fill about half transparent.
                    line1.FillStyle = new NColorFillStyle(new NArgbColor(125, Color.Red));
                    line1.Value = alarm.Scale * sensor.SensorInfo.ResolutionFactor;
                }
            }
            Refresh();
        }
    }
}
