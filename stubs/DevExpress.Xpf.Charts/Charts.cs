// Stand-in for DevExpress.Xpf.Charts (not served): the chart control, XY diagram, panes, axes and series the
// log views declare in XAML and set up in code. No chart renderer is rebuilt: the elements keep what is set on
// them (series, data members, bindings); the diagram takes its place in the layout and draws nothing.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;

[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/charts", "DevExpress.Xpf.Charts")]

namespace DevExpress.Xpf.Charts
{
    public enum ScaleType
    {
        Auto,
        Qualitative,
        Numerical,
        DateTime
    }

    /// <summary>A chart part declared in XAML (named, holds values set on it).</summary>
    public abstract class ChartElement : FrameworkElement
    {
    }

    public class Pane : ChartElement
    {
    }

    public class AxisY2D : ChartElement
    {
    }

    public class SecondaryAxisY2D : AxisY2D
    {
    }

    public class PaneCollection : ObservableCollection<Pane>
    {
    }

    public class SecondaryAxisYCollection : ObservableCollection<SecondaryAxisY2D>
    {
    }

    public class SeriesCollection : ObservableCollection<Series>
    {
    }

    public abstract class Series : ChartElement
    {
        public static readonly DependencyProperty DisplayNameProperty =
            DependencyProperty.Register("DisplayName", typeof(string), typeof(Series));

        public static readonly DependencyProperty DataSourceProperty =
            DependencyProperty.Register("DataSource", typeof(object), typeof(Series));

        public static readonly DependencyProperty VisibleProperty =
            DependencyProperty.Register("Visible", typeof(bool), typeof(Series), new PropertyMetadata(true));

        public string DisplayName
        {
            get { return (string)GetValue(DisplayNameProperty); }
            set { SetValue(DisplayNameProperty, value); }
        }

        public object DataSource
        {
            get { return GetValue(DataSourceProperty); }
            set { SetValue(DataSourceProperty, value); }
        }

        public bool Visible
        {
            get { return (bool)GetValue(VisibleProperty); }
            set { SetValue(VisibleProperty, value); }
        }

        public ScaleType ArgumentScaleType { get; set; }
        public string ArgumentDataMember { get; set; }
        public string ValueDataMember { get; set; }
        public string ToolTipHintDataMember { get; set; }
        public string CrosshairLabelPattern { get; set; }
        public bool LabelsVisibility { get; set; }
    }

    public abstract class XYSeries : Series
    {
        public static readonly DependencyProperty BrushProperty =
            DependencyProperty.Register("Brush", typeof(SolidColorBrush), typeof(XYSeries));

        public SolidColorBrush Brush
        {
            get { return (SolidColorBrush)GetValue(BrushProperty); }
            set { SetValue(BrushProperty, value); }
        }
    }

    public abstract class XYSeries2D : XYSeries
    {
    }

    public class AreaSeries2D : XYSeries2D
    {
    }

    public class AreaStepSeries2D : AreaSeries2D
    {
    }

    public class LineSeries2D : XYSeries2D
    {
        public int MarkerSize { get; set; }
        public bool MarkerVisible { get; set; }
        public Line2DAnimationBase SeriesAnimation { get; set; }
    }

    public abstract class Line2DAnimationBase
    {
        public TimeSpan Duration { get; set; }
    }

    public class Line2DSlideFromBottomAnimation : Line2DAnimationBase
    {
    }

    [ContentProperty("Series")]
    public abstract class Diagram : Control
    {
        private readonly SeriesCollection _series = new SeriesCollection();

        public SeriesCollection Series
        {
            get { return _series; }
        }
    }

    public class XYDiagram2D : Diagram
    {
        public static readonly DependencyProperty SeriesAxisYProperty =
            DependencyProperty.RegisterAttached("SeriesAxisY", typeof(AxisY2D), typeof(XYDiagram2D));

        public static readonly DependencyProperty SeriesPaneProperty =
            DependencyProperty.RegisterAttached("SeriesPane", typeof(Pane), typeof(XYDiagram2D));

        private readonly PaneCollection _panes = new PaneCollection();
        private readonly SecondaryAxisYCollection _secondaryAxesY = new SecondaryAxisYCollection();

        public static AxisY2D GetSeriesAxisY(DependencyObject series)
        {
            return (AxisY2D)series.GetValue(SeriesAxisYProperty);
        }

        public static void SetSeriesAxisY(DependencyObject series, AxisY2D value)
        {
            series.SetValue(SeriesAxisYProperty, value);
        }

        public static Pane GetSeriesPane(DependencyObject series)
        {
            return (Pane)series.GetValue(SeriesPaneProperty);
        }

        public static void SetSeriesPane(DependencyObject series, Pane value)
        {
            series.SetValue(SeriesPaneProperty, value);
        }

        public Pane DefaultPane { get; set; }
        public AxisY2D AxisY { get; set; }

        public PaneCollection Panes
        {
            get { return _panes; }
        }

        public SecondaryAxisYCollection SecondaryAxesY
        {
            get { return _secondaryAxesY; }
        }
    }

    public class CrosshairGroupHeaderElement
    {
        public CrosshairGroupHeaderElement()
        {
            Visible = true;
        }

        public bool Visible { get; set; }
    }

    public class CrosshairElementGroup
    {
        public CrosshairElementGroup()
        {
            HeaderElement = new CrosshairGroupHeaderElement();
        }

        public CrosshairGroupHeaderElement HeaderElement { get; private set; }
    }

    public class CustomDrawCrosshairEventArgs : EventArgs
    {
        public CustomDrawCrosshairEventArgs(List<CrosshairElementGroup> crosshairElementGroups)
        {
            CrosshairElementGroups = crosshairElementGroups;
        }

        public List<CrosshairElementGroup> CrosshairElementGroups { get; private set; }
    }

    public delegate void CustomDrawCrosshairEventHandler(object sender, CustomDrawCrosshairEventArgs e);

    /// <summary>Shows its diagram as its content, so the diagram is laid out in the view.</summary>
    [ContentProperty("Diagram")]
    public class ChartControl : ContentControl
    {
        public event CustomDrawCrosshairEventHandler CustomDrawCrosshair;

        public Diagram Diagram
        {
            get { return Content as Diagram; }
            set { Content = value; }
        }
    }
}
