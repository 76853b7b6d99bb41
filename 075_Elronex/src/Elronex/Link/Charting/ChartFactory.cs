/*
 * Builds and lays out Nevron chart controls for two uses: a live chart with one line series per
 * realtime item, and periodic datalog plots with date-time X axes, either one series or several
 * stacked series. Each item's NCartesianChart and line series are created and styled first, then
 * positioned as a horizontal band of the parent panel. They are then added to a control whose
 * default charts and legends have been cleared. A manual legend, a shared left guideline, and the
 * zoom, scroll, selector and cursor tools are added next. Range selections and axis cursors go on
 * last.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Elronex.Link.Controls;
using Elronex.Stellar;
using Elronex.Stellar.Data;
using Elronex.Stellar.Datalog;
using Nevron;
using Nevron.Chart;
using Nevron.Chart.WinForm;
using Nevron.Dom;
using Nevron.GraphicsCore;
using Elronex.Internationalization;

namespace Elronex.Link.Charting
{
	public static class ChartFactory
	{
		/// <summary>
		/// Left, Top, Right and Bottom bound the plot area as percentages of the parent panel, and
		/// PositionChart splits the Top-to-Bottom span among the charts.
		/// </summary>
		private const Int32 Left = 5;
		private const Int32 Top = 10;
		private const Int32 Right = 98;
		private const Int32 Bottom = 95;
		/// <summary>
		/// Total vertical gap percentage; PositionChart divides it by the chart count and takes
		/// each share out of that chart's band height.
		/// </summary>
		private const Int32 GapPct = 12;

		/// <summary>
		/// Paints the lavender background and adds a navy italic title with a solid shadow. The
		/// title is centred horizontally and placed 2% down the parent, and its ContentAlignment
		/// places it relative to that point.
		/// </summary>
		private static void SetChartBackground( INChartControl chartController )
		{
			// Setup BackgroundStyle
			chartController.BackgroundStyle.FillStyle = new NColorFillStyle(Color.Lavender);
			// Setup Title
			NLabel titleLabel = chartController.Labels.AddHeader( ResourceStrings.GetString( "resDataChartHeader" ) );
            titleLabel.TextStyle.FontStyle = new NFontStyle(ResourceStrings.GetFont("UI_CHART_FONT", 16, FontStyle.Italic));
            titleLabel.TextStyle.FillStyle = new NColorFillStyle( Color.Navy );
			titleLabel.TextStyle.ShadowStyle.Type = ShadowType.Solid;
			titleLabel.TextStyle.ShadowStyle.Color = Color.LemonChiffon;
			titleLabel.ContentAlignment = ContentAlignment.BottomCenter;
			titleLabel.Location = new NPointL( new NLength( 50, NRelativeUnit.ParentPercentage ), new NLength( 2, NRelativeUnit.ParentPercentage ) );
			titleLabel.Cache = true;
		}
        public static NChartControl GetScrollingChart()
        {
            // Uses OpenGL rendering. The periodic controls built further down use GDI.
            NChartControl chart = new NChartControl
                                      {
                                          Settings = { RenderDevice = RenderDevice.OpenGL },
                                          Dock = System.Windows.Forms.DockStyle.Fill
                                      };


            SetChartBackground(chart);
            return chart;
        }
		/// <summary>
		/// Each item gets its own chart, created and positioned before the control holds it. Charts
		/// already in the control and its default legend are then cleared, so the control ends with
		/// exactly one chart per item, in list order. Each chart is then added beside its manual
		/// legend entry, and all the charts are aligned on one left guideline.
		/// </summary>
		public static NChartControl GetRealTimeChart( List<RealtimeChartItem> chartSeries )
		{
            NChartControl chartControl = GetScrollingChart();

			Int32 i = 0;
			foreach(RealtimeChartItem item in chartSeries)
			{
				item.Chart = new NCartesianChart();
				ConfigureRTChart( item );
				PositionChart( (NCartesianChart)item.Chart, i++, chartSeries.Count);
                chartControl.Charts.Add(item.Chart);
			}

			chartControl.Charts.Clear();
			chartControl.Legends.Clear();

			NLegend legend = chartControl.Legends.Add();
			legend.Mode = LegendMode.Manual;
			legend.Data.ExpandMode = LegendExpandMode.ColsOnly;

			// One guideline with every chart as a target lines up the left edges of the stacked
			// plot areas.
			NGuideline guideline = new NGuideline( PanelSide.Left );

			foreach(RealtimeChartItem item in chartSeries)
			{
				legend.Data.Items.Add( GetLegendItem( item ));
				chartControl.Charts.Add( item.Chart );
				guideline.Targets.Add( (INGuidelineTarget)item.Chart );
			}

            chartControl.Document.RootPanel.Guidelines.Add(guideline);
			chartControl.Refresh();
			return chartControl;
		}
		/// <summary>
		/// Integer math on percentages: with 3 charts, gap = 12/3 = 4, band = (95-10)/3 = 28, so
		/// index 1 starts at y = 38 and is 28-4 = 24 tall and 93 wide. A totalCharts of zero throws
		/// DivideByZeroException.
		/// </summary>
		public static void PositionChart( NCartesianChart chart, Int32 index, Int32 totalCharts )
		{
		    Int32 gap = GapPct/totalCharts;
			Int32 chartHeightPct = (Bottom-Top)/totalCharts;
			Int32 y = Top + (index * chartHeightPct);
            
			chart.Location = new NPointL(
				new NLength( Left, NRelativeUnit.ParentPercentage ), new NLength( y, NRelativeUnit.ParentPercentage ) );

			chart.Size = new NSizeL(
				new NLength( Right-Left, NRelativeUnit.ParentPercentage ), 
				new NLength( chartHeightPct - gap, NRelativeUnit.ParentPercentage ) );
		}
		/// <summary>
		/// Live-chart styling. The X axis is ordinal with automatic labels off, so its labels come
		/// only from the point counter that RealtimeChartTimer adds with each reading. The series
		/// name uses the same "label, two spaces, unit" form as the legend entry.
		/// </summary>
		private static void ConfigureRTChart( ChartItem item )
		{
			// configure the regular axes
			item.Chart.Axis( StandardAxis.Depth ).Visible = false;
			item.Chart.Projection.SetPredefinedProjection( PredefinedProjection.Orthogonal );
			item.Chart.BoundsMode = BoundsMode.Stretch;
			item.Chart.Wall( ChartWallType.Left ).Width = 0;

			// configure an X axis
			item.Chart.Axis( StandardAxis.PrimaryX ).Visible = true;

			// configure an Y axis
            NRangeAxisView rangeView = new NRangeAxisView(new NRange1DD(0, 1), true, false);
			item.Chart.Axis( StandardAxis.PrimaryY ).View = rangeView;

			NOrdinalScaleConfigurator configurator = item.Chart.Axis( StandardAxis.PrimaryX ).ScaleConfigurator as NOrdinalScaleConfigurator;
			configurator.AutoLabels = false;

			// The series is stored on the item so that the timer can append values to it later.
			item.DataSeries = (NLineSeries)item.Chart.Series.Add( SeriesType.Line );
			
			// configure symbols
            item.DataSeries.MarkerStyle.PointShape = PointShape.LineCross;
            item.DataSeries.MarkerStyle.Visible = true;

            // configure text
            item.DataSeries.Name = item.Label + "  " + item.UnitLabel;
            // Shows each point's value as a data label, formatted by GetFormatter.
            item.DataSeries.DataLabelStyle.Format = "<value>";
            item.DataSeries.DataLabelStyle.Visible = true;
            item.DataSeries.Values.ValueFormatter = GetFormatter();

			// configure lines
			item.DataSeries.BorderStyle.Color = Color.DarkOrange;
			item.DataSeries.BorderStyle.Width = new NLength(2, NGraphicsUnit.Pixel);
			item.DataSeries.FillStyle = new NColorFillStyle(Color.DarkOrange);

			item.DataSeries.Labels.Add( item.Label );
			NStandardScaleConfigurator stdConfig = item.Chart.Axis( StandardAxis.PrimaryY ).ScaleConfigurator as NStandardScaleConfigurator;
			stdConfig.Title.Text = item.Label;
		}
		/// <summary>
		/// One decimal place in the current resource culture, so 12.345 is shown as "12.3" with
		/// that culture's decimal separator.
		/// </summary>
		private static NNumericValueFormatter GetFormatter()
		{
			var formatter = new NNumericValueFormatter( "0.0" );
			formatter.CultureInfo = ResourceStrings.GetCurrentResourceCulture();
			return formatter;
		}
		/// <summary>
		/// Wraps the shown items, the record table and the sensors in a GDI-rendered control. Its
		/// legends are cleared so that the caller adds its own manual legend.
		/// </summary>
		private static PeriodicMultiPlotControl GetMultiChart( IEnumerable<DataChartItem> chartSeries, PeriodicRecordTable records, SensorCollection sensors )
		{
            var chart = new PeriodicMultiPlotControl(chartSeries, records, sensors)
            {
                Settings = 
                { RenderDevice = RenderDevice.GDI },
                Dock = System.Windows.Forms.DockStyle.Fill
            };

			// remove the default stuff
			chart.Legends.Clear();

			SetChartBackground( chart );
			return chart;
		}
		/// <summary>
		/// Single-series counterpart of GetMultiChart: it takes one item, its data points and its
		/// sensor.
		/// </summary>
		private static PeriodicPlotControl GetSingleChart( ChartItem chart, IEnumerable<TimeChartPoint> data, GasSensor sensor )
		{
            var ctrl = new PeriodicPlotControl(chart, data, sensor)
                           {
                               Settings = 
                { RenderDevice = RenderDevice.GDI },                                                           
                                        Dock = System.Windows.Forms.DockStyle.Fill
                               };


			// remove the default stuff
			ctrl.Legends.Clear();

			SetChartBackground( ctrl );

			return ctrl;
		}
        /// <summary>
        /// Order matters: the item's chart and series are created and positioned before the control
        /// is built with the item. Range selection and cursor are added only after the chart is in
        /// the control. The braces after the guideline only scope the three calls that attach the
        /// single chart.
        /// </summary>
        public static PeriodicPlotControl GetSinglePeriodicChart(DataChartItem chartItem, List<TimeChartPoint> data, GasSensor sensor)
		{
            chartItem.Chart = new NCartesianChart();

            ConfigureDataChart(chartItem);
			PositionChart( (NCartesianChart)chartItem.Chart, 0, 1 );

            var chart = GetSingleChart(chartItem, data, sensor);
            ConfigureZoomTool(chart);

            chart.Charts.Clear();
            chart.Legends.Clear();
            
            var legend = chart.Legends.Add();
			legend.Mode = LegendMode.Manual;
			legend.Data.ExpandMode = LegendExpandMode.ColsOnly;

            var guideline = new NGuideline(PanelSide.Left);
            {
                legend.Data.Items.Add(GetLegendItem(chartItem));
                chart.Charts.Add(chartItem.Chart);
                guideline.Targets.Add((INGuidelineTarget) chartItem.Chart);
            }

            chart.Document.RootPanel.Guidelines.Add(guideline);
            ConfigureRange(chartItem);
            ConfigureAxisCursor(chartItem);
            chart.Refresh();

            return chart;
        }
		/// <summary>
		/// Two passes: the first counts only items with Show set, so that PositionChart divides the
		/// area among visible charts alone. With 5 items of which 2 are shown, each band is
		/// (95-10)/2 = 42%. Hidden items get no chart and are not passed on.
		/// </summary>
		public static PeriodicMultiPlotControl GetPeriodicChart( List<DataChartItem> chartSeries, PeriodicRecordTable records, SensorCollection sensors )
		{
			Int32 tempItemCount = 0;
			Int32 itemCount = 0;
			List<DataChartItem> shownItems = new List<DataChartItem>();
		
			// First must determine the overall number of charts to build
			
			foreach( DataChartItem temp in chartSeries )
			{
				DataChartItem item = temp;
				if(item.Show)
					tempItemCount++;
			}
			
			foreach(DataChartItem temp in chartSeries)
			{
			    DataChartItem item = temp;
			    if( item.Show )
				{
					item.Chart = new NCartesianChart();
					shownItems.Add( item );
					ConfigureDataChart( item );
					PositionChart((NCartesianChart)item.Chart, itemCount++, tempItemCount );
				}
			}
			
			PeriodicMultiPlotControl chartControl = GetMultiChart( shownItems, records, sensors );
			ConfigureZoomTool( chartControl );

			// Clears whatever the control holds before the shown charts are added in order with
			// their legend entries and guideline targets.
			chartControl.Charts.Clear();
			chartControl.Legends.Clear();
			
			NLegend legend = chartControl.Legends.Add();
			legend.Mode = LegendMode.Manual;
			legend.Data.ExpandMode = LegendExpandMode.ColsOnly;
			
			NGuideline guideline = new NGuideline( PanelSide.Left );
			
			foreach(DataChartItem temp in shownItems)
			{
				DataChartItem item = temp;
				legend.Data.Items.Add( GetLegendItem( item ));
				chartControl.Charts.Add( item.Chart );
				guideline.Targets.Add( (INGuidelineTarget)item.Chart );
			}

			chartControl.Document.RootPanel.Guidelines.Add( guideline );
			// Range selections and linked cursors are configured after the charts are in the
			// control.
			ConfigureRangeSelections( shownItems );
			ConfigureAxisCursors( shownItems );

			chartControl.Refresh();
			return chartControl;
		}
		/// <summary>
		/// The legend is in Manual mode, so each entry is built here from the item's label and unit
		/// with a black diagonal-cross mark.
		/// </summary>
		private static NLegendItemCellData GetLegendItem( ChartItem item )
		{
			string text = String.Format( "{0}  {1}", item.Label, item.UnitLabel );

		    return new NLegendItemCellData
		    {
		        Text = text,
		        MarkShape = LegendMarkShape.LineDiagonalCross,
		        MarkLineStyle = {Color = Color.Black}
		    };
		}
		/// <summary>
		/// Replaces any existing tools with data zoom, axis scroll, selector and cursor tools.
		/// AlwaysZoomIn is off, so zooming is not restricted to zooming in.
		/// </summary>
		private static void ConfigureZoomTool( NChartControl chartControl )
		{
			chartControl.Controller.Tools.Clear();
			
			NDataZoomTool dataZoomTool = new NDataZoomTool();
			dataZoomTool.AlwaysZoomIn = false;

			chartControl.Controller.Tools.Add( dataZoomTool );
			chartControl.Controller.Tools.Add( new NAxisScrollTool() );
			chartControl.Controller.Tools.Add( new NSelectorTool() );
			chartControl.Controller.Tools.Add( new NCursorTool() );
			
		}
		/// <summary>
		/// Periodic-chart styling. The X axis uses a date-time scale with labels turned 90 degrees
		/// and units picked automatically from seconds to years. Paging views on both axes support
		/// zooming and scrolling. UseXValues makes points sit at their XValues (times) rather than
		/// at their index.
		/// </summary>
		private static void ConfigureDataChart( ChartItem item )
		{
			// configure the regular axes
			item.Chart.Axis( StandardAxis.Depth ).Visible = false;
			item.Chart.Projection.SetPredefinedProjection( PredefinedProjection.Orthogonal );
			item.Chart.BoundsMode = BoundsMode.Stretch;
			item.Chart.Wall( ChartWallType.Left ).Width = 0;

			// configure an X axis

			item.Chart.Axis( StandardAxis.PrimaryX ).Visible = true;
			// configure an Y axis
            NRangeAxisView rangeView = new NRangeAxisView(new NRange1DD(0, 1), true, false);
			item.Chart.Axis( StandardAxis.PrimaryY ).View = rangeView;    

            NDateTimeScaleConfigurator dateTimeConfigurator = new NDateTimeScaleConfigurator { LabelStyle = { Angle = new NScaleLabelAngle(ScaleLabelAngleMode.UseCustomAngle, 90) } };
			dateTimeConfigurator.EnableUnitSensitiveFormatting = true;
			dateTimeConfigurator.AutoDateTimeUnits = new NDateTimeUnit[] { 
                NDateTimeUnit.Second, 
                NDateTimeUnit.Minute,
                NDateTimeUnit.Hour,
                NDateTimeUnit.Day, 
                NDateTimeUnit.Month, 
                NDateTimeUnit.Year
             };

			dateTimeConfigurator.LabelStyle.ContentAlignment = ContentAlignment.MiddleLeft;			
						
			item.Chart.Axis( StandardAxis.PrimaryX ).ScaleConfigurator = dateTimeConfigurator;
			item.Chart.Axis( StandardAxis.PrimaryX ).PagingView = new NNumericAxisPagingView();
			item.Chart.Axis( StandardAxis.PrimaryY ).PagingView = new NNumericAxisPagingView();

			// The Y axis title shows the item's label.
			NStandardScaleConfigurator configurator2 = item.Chart.Axis( StandardAxis.PrimaryY ).ScaleConfigurator as NStandardScaleConfigurator;
				configurator2.Title.Text = item.Label;

			
			item.DataSeries = (NLineSeries)item.Chart.Series.Add( SeriesType.Line );
			
			// configure symbols
			NMarkerStyle markerStyle = item.DataSeries.MarkerStyle;
			markerStyle.PointShape = PointShape.Ellipse;
			// Marker size is 2% of the parent in each direction, so it scales with the chart.
			markerStyle.Height = new NLength( 2, NRelativeUnit.ParentPercentage );
			markerStyle.Width = new NLength( 2, NRelativeUnit.ParentPercentage );
			markerStyle.Visible = true;
			item.DataSeries.MarkerStyle = markerStyle;
			item.DataSeries.UseXValues = true;

			// configure legend
			item.DataSeries.Legend.Mode = SeriesLegendMode.Series;
			item.DataSeries.DataLabelStyle.Visible = false;			
			
			// Uses the same "0.0" pattern as the live chart, but without setting a culture on the
			// formatter.
			item.DataSeries.Values.ValueFormatter = new NNumericValueFormatter( "0.0" );
			
			// configure lines
			item.DataSeries.BorderStyle.Color = Color.Black;
            item.DataSeries.BorderStyle.Width = new NLength(2, NGraphicsUnit.Pixel);
			item.DataSeries.FillStyle = new NColorFillStyle( Color.Black );
		}

		private static void ConfigureRangeSelections( IEnumerable<DataChartItem> chartItems )
		{
			foreach(DataChartItem item in chartItems)
				ConfigureRange( item );
		}
        /// <summary>
        /// Keeps exactly one range selection per chart, tied to the primary X and Y axes. Vertical
        /// edges snap to the ruler minimum and maximum, and horizontal edges do not snap.
        /// </summary>
        private static void ConfigureRange(ChartItem item)
        {
            ((NCartesianChart) item.Chart).RangeSelections.Clear();

            var rangeSelection = new NRangeSelection
                                     {
                                         HorizontalAxisId = (int) StandardAxis.PrimaryX,
                                         VerticalAxisId = (int) StandardAxis.PrimaryY,
                                         PreserveAspectRatio = false,
                                         HorizontalAxisValueSnapMode = AxisValueSnapMode.None,
                                         VerticalAxisValueSnapMode = AxisValueSnapMode.RulerMinMax
                                     };
            ((NCartesianChart)item.Chart).RangeSelections.Add( rangeSelection );
		}
		/// <summary>
		/// Puts one ruler-snapped cursor on each chart's X axis, then makes every cursor a slave of
		/// every other one so that moving one moves them all. With 3 charts each cursor gets 2
		/// slaves, 6 links in total.
		/// </summary>
		private static void ConfigureAxisCursors( IEnumerable<DataChartItem> chartItems )
		{
			List<NAxisCursor> cursors = new List<NAxisCursor>();

		    foreach(DataChartItem item in chartItems)
			{
				NAxisCursor cursor = new NAxisCursor()
									     {
									         AxisValueSnapMode = AxisValueSnapMode.Ruler,
									         BeginEndAxis = (int) StandardAxis.PrimaryY
									     };

				cursors.Add(cursor);
				item.Chart.Axis(StandardAxis.PrimaryX).Cursors.Add( cursor );
			}

			foreach(NAxisCursor cursorSink in cursors)
			{
                NAxisCursor cursor = cursorSink;
			    foreach(NAxisCursor cursorSource in cursors)
                    if (cursorSource != cursor)
                        cursor.Slaves.Add(cursorSource);
			}
		}
		/// <summary>
		/// Single-chart form of ConfigureAxisCursors, with one cursor and no slaves.
		/// </summary>
		private static void ConfigureAxisCursor( ChartItem item )
		{
			NAxisCursor cursor = new NAxisCursor
									 {
									     AxisValueSnapMode = AxisValueSnapMode.Ruler,
									     BeginEndAxis = (int) StandardAxis.PrimaryY
									 };

			item.Chart.Axis( StandardAxis.PrimaryX ).Cursors.Add( cursor );
		}
	}
}
