/*
 * Fills a periodic multi-chart control with each item's datalog points and alarm lines, and lets
 * the user switch to a single series. The constructor stores the records and sensors, hooks a
 * right-click context menu built from the same series, and draws every series. Choosing a menu
 * entry clears the control and redraws only that entry's series from the stored records, with
 * fresh alarm lines. Disposing releases the chart control passed in.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Elronex.Link.Controls;
using Elronex.Stellar;
using Elronex.Stellar.Data;
using Elronex.Stellar.Datalog;
using Nevron.Chart;
using Nevron.Chart.WinForm;
using Nevron.GraphicsCore;
using System;

namespace Elronex.Link.Charting
{
	public sealed class PeriodicMultiPlot : IDisposable
	{
		private readonly PeriodicChartContextMenu popupMenu;
		private readonly NChartControl chartControl;
		private readonly IEnumerable<DataChartItem> allSeries;
		private readonly PeriodicRecordTable allRecords;
		private readonly SensorCollection sensorCollection;
		private readonly Control parent;
        private bool disposed;

		public PeriodicMultiPlot(Control parentControl, IEnumerable<DataChartItem> series, NChartControl chart, PeriodicRecordTable records, SensorCollection sensors)
		{
			this.chartControl = chart;
			this.allSeries = series;
			this.allRecords = records;
			this.sensorCollection = sensors;
			this.parent = parentControl;
			
			// Menu entries carry their DataChartItem in Tag, which ChartBrowserClick casts back.
			popupMenu = new PeriodicChartContextMenu( series, ChartBrowserClick );
			chartControl.MouseClick += ChartControlMouseClick;
			
			// Add Plot Data to NChartControl
			
			AddMultipleSeries( allSeries, allRecords, sensorCollection );
			chartControl.Refresh();
		}
		private void ChartBrowserClick( object sender, EventArgs e )
		{
			ToolStripItem item = (ToolStripItem) sender;
			ShowIndividualSeries( (DataChartItem)item.Tag );
		}
		private void ChartControlMouseClick( object sender, MouseEventArgs e )
		{
			if( e.Button == MouseButtons.Right )
			{
				// Opens the menu at the current screen mouse position, relative to the parent
				// control.
				popupMenu.Show( parent, Control.MousePosition );
			}
		}
		/// <summary>
		/// Empties the item's X values, Y values and constant lines before refilling them, so that
		/// points and alarm lines are not appended to the old ones.
		/// </summary>
		public void ShowIndividualSeries( DataChartItem chartItem )
		{
			chartControl.Clear();
			chartItem.DataSeries.XValues.Clear();
			chartItem.DataSeries.Values.Clear();
			chartItem.Chart.Axis(StandardAxis.PrimaryY).ConstLines.Clear();
			GasSensor tempSensor =  sensorCollection.GetSensor(chartItem.Site);
			AlarmData alarms = tempSensor.Alarms;
			
			List<TimeChartPoint> tempData = allRecords.GetColumn( chartItem.Site );

			AddSeries( chartItem, tempSensor, alarms, tempData );
		}
		/// <summary>
		/// Each point plots its XCoord against its PeakRecord. Each alarm accepted by
		/// DeviceRuleHelper.ShouldDrawAlarmLine adds a red, half-transparent (alpha 125) constant Y
		/// line at Scale times the sensor's ResolutionFactor. For example, a scale of 50 with a
		/// factor of 0.1 draws the line at 5.
		/// </summary>
		private void AddSeries( ChartItem seriesItem, GasSensor sensor, AlarmData alarms, IEnumerable<TimeChartPoint> seriesData )
		{
			foreach( TimeChartPoint item in seriesData )
			{
				seriesItem.DataSeries.XValues.Add( item.XCoord );
				seriesItem.DataSeries.Values.Add( item.PeakRecord );
			}
			
			foreach( Alarm item in alarms )
			{
				if (DeviceRuleHelper.ShouldDrawAlarmLine(item))
				{
					NAxisConstLine constLine = seriesItem.Chart.Axis(StandardAxis.PrimaryY).ConstLines.Add();

					constLine.StrokeStyle.Color = Color.Red;
					constLine.FillStyle = new NColorFillStyle(new NArgbColor(125, Color.Red));
					constLine.Value = item.Scale*sensor.SensorInfo.ResolutionFactor;
				}
			}

			chartControl.Refresh();
		}
		private void AddMultipleSeries( IEnumerable<DataChartItem> charts, PeriodicRecordTable periodicRecords, SensorCollection sensors )
		{
			foreach( DataChartItem item in charts )
				AddSeries( item, sensors.GetSensor( item.Site ), sensors.GetSensor( item.Site ).Alarms, periodicRecords.GetColumn( item.Site ));
		}
        
        // Boilerplate IDisposable impl...
        private void Dispose( Boolean disposing )
        {
            if ( !disposed )
            {
                if ( disposing )
                {
					chartControl.Dispose();
                }
            }
			
            disposed = true;
        }
		
        public void Dispose()
        {
            Dispose( true );
        }
	}
}
