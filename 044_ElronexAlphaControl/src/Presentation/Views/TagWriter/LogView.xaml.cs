/*
 * Configures a DevExpress chart for event-line logging at runtime. CustomInit hides crosshair
 * headers, then reconfigures any LineSeries2D already declared on the diagram and captures their
 * Y-axis and pane bindings. It appends seriesCount new line series that reuse those bindings and
 * the same slide-in animation. Each series gets the same data-member names, and its name,
 * visibility and brush bind by index into the data context's EventLines collection.
 */
#region Usings
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Linq;
using DevExpress.Xpf.Charts;
#endregion Usings

namespace Elronex.AlphaControl.Presentation.Views.TagWriter
{
	public static class LogView
	{
		public static void CustomInit(ChartControl chartControl, int seriesCount)
		{
			chartControl.CustomDrawCrosshair +=
				ChartControl_CustomDrawCrosshair;

			// One animation instance is shared by every series configured below.
			Line2DAnimationBase seriesAnimation = new Line2DSlideFromBottomAnimation { Duration = new TimeSpan(0, 0, 3) };
			var seriesAxisYBinding = default(Binding);
			var seriesPaneBinding = default(Binding);
			// Existing series are configured with number = seriesCount, just past the indices the
			// added series use; for seriesCount 3, a declared series binds to EventLines[3] while
			// the new ones use 0, 1 and 2. If several series are declared, the bindings of the
			// last one are kept.
			foreach (var item in chartControl.Diagram.Series.OfType<LineSeries2D>())
			{
				SetupLineSerie2D(seriesCount, item, null, null, seriesAnimation);
				seriesAxisYBinding = item.Bound(XYDiagram2D.SeriesAxisYProperty);
				seriesPaneBinding = item.Bound(XYDiagram2D.SeriesPaneProperty);
			}

			// Series are added only after enumerating the declared ones, so the collection is not
			// modified during that enumeration.
			for (int i = 0; i < seriesCount; i++)
			{
				var s = AddLineSerie2D(chartControl.Diagram.Series);
				SetupLineSerie2D(i, s, seriesAxisYBinding, seriesPaneBinding, seriesAnimation);
			}
		}

		static void ChartControl_CustomDrawCrosshair(object sender, CustomDrawCrosshairEventArgs e)
		{
			e.CrosshairElementGroups.ForEach(x => x.HeaderElement.Visible = false);
		}

		/// <summary>
		/// Returns null when the property has no binding, which SetupLineSerie2D treats as "leave
		/// unset".
		/// </summary>
		private static Binding Bound(this DependencyObject target, DependencyProperty targetProperty)
		{
			return BindingOperations.GetBinding(target, targetProperty);
		}

		private static LineSeries2D AddLineSerie2D(SeriesCollection serie)
		{
			var lineSeries2D = new LineSeries2D();
			serie.Add(lineSeries2D);
			return lineSeries2D;
		}

		private static void SetupLineSerie2D(int number,
			LineSeries2D lineSeries2D,
			BindingBase seriesAxisYBinding,
			BindingBase seriesPaneBinding,
			Line2DAnimationBase seriesAnimation)
		{
			// Point arguments are read from TimeStamp as dates, values from Value, and tooltip
			// hints from AdditionalData.
			lineSeries2D.CrosshairLabelPattern = @"{S} {HINT}";
			lineSeries2D.MarkerSize = 8;
			lineSeries2D.MarkerVisible = true;
			lineSeries2D.ArgumentScaleType = ScaleType.DateTime;
			lineSeries2D.ArgumentDataMember = "TimeStamp";
			lineSeries2D.ValueDataMember = "Value";
			lineSeries2D.ToolTipHintDataMember = "AdditionalData";

			lineSeries2D.LabelsVisibility = false;
			lineSeries2D.SeriesAnimation = seriesAnimation;
			lineSeries2D.Name = "Serie" + number.ToString();
			// Relative binding paths resolve against the chart's data context, so EventLines must
			// contain an item at this index.
			lineSeries2D.SetBinding(Series.DisplayNameProperty, string.Format("EventLines[{0}].LabelText", number));
			lineSeries2D.SetBinding(Series.DataSourceProperty, string.Format("EventLines[{0}].DataPoints", number));
			lineSeries2D.SetBinding(Series.VisibleProperty, string.Format("EventLines[{0}].IsVisible", number));
			lineSeries2D.SetBinding(XYSeries.BrushProperty, string.Format("EventLines[{0}].Color", number));
			if (seriesAxisYBinding != null)
				lineSeries2D.SetBinding(XYDiagram2D.SeriesAxisYProperty, seriesAxisYBinding);
			if (seriesPaneBinding != null)
				lineSeries2D.SetBinding(XYDiagram2D.SeriesPaneProperty, seriesPaneBinding);
		}
	}
}
