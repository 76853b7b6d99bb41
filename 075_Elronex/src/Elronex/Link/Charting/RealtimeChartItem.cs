/*
 * Wraps a gas sensor's site, cell type name and unit label as a chart item. GetChartableSensors
 * makes one item per sensor, in collection order, and returns an empty list for an empty
 * collection.
 */
using Elronex.Internationalization;
using Elronex.Stellar;
using Nevron.Chart;
using Nevron.Chart.WinForm;

namespace Elronex.Link.Charting
	{
	public class RealtimeChartItem : ChartItem
		{
		public RealtimeChartItem(int site, string label, string unitlabel)
			{
			Site = site;
			Label = label;
			UnitLabel = unitlabel;
			}

		public static System.Collections.Generic.List<RealtimeChartItem> GetChartableSensors(SensorCollection sensors)
			{
			var result = new System.Collections.Generic.List<RealtimeChartItem>();

			foreach (GasSensor sensor in sensors)
				result.Add(new RealtimeChartItem(sensor.Site, sensor.SensorInfo.CellTypeName, sensor.SensorInfo.UnitLabel));

			return result;
			}
		}
	}
