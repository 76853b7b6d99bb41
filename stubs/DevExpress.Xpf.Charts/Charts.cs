// Stand-in for DevExpress.Xpf.Charts (the WPF chart library is not served): only the elements and members the
// alphaCONTROL log views declare in XAML and set up in code. It holds the diagram, panes, axes and series and their
// bound data; it draws nothing itself (a renderer stand-in that lets the views load and the view models run).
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

    [ContentProperty("Diagram")]
    public class ChartControl : ContentControl
    {
        private XYDiagram2D diagram;

        public XYDiagram2D Diagram
        {
            get { return diagram; }
            set
            {
                diagram = value;
                Content = value;
            }
        }

        public event EventHandler<CustomDrawCrosshairEventArgs> CustomDrawCrosshair;

        protected virtual void OnCustomDrawCrosshair(CustomDrawCrosshairEventArgs e)
        {
            CustomDrawCrosshair?.Invoke(this, e);
        }
    }

    [ContentProperty("Series")]
    public class XYDiagram2D : Control
    {
        public static readonly DependencyProperty SeriesAxisYProperty = DependencyProperty.RegisterAttached(
            "SeriesAxisY", typeof(AxisY2D), typeof(XYDiagram2D));

        public static readonly DependencyProperty SeriesPaneProperty = DependencyProperty.RegisterAttached(
            "SeriesPane", typeof(Pane), typeof(XYDiagram2D));

        public XYDiagram2D()
        {
            Series = new SeriesCollection();
            Panes = new Collection<Pane>();
            SecondaryAxesY = new Collection<SecondaryAxisY2D>();
        }

        public SeriesCollection Series { get; }

        public Collection<Pane> Panes { get; }

        public Collection<SecondaryAxisY2D> SecondaryAxesY { get; }

        public AxisY2D AxisY { get; set; }

        public Pane DefaultPane { get; set; }
    }

    public class Pane : FrameworkElement
    {
    }

    public class AxisY2D : FrameworkElement
    {
    }

    public class SecondaryAxisY2D : AxisY2D
    {
    }

    public class SeriesCollection : ObservableCollection<Series>
    {
    }

    public abstract class Series : FrameworkElement
    {
        public static readonly DependencyProperty DisplayNameProperty = DependencyProperty.Register(
            "DisplayName", typeof(string), typeof(Series));

        public static readonly DependencyProperty DataSourceProperty = DependencyProperty.Register(
            "DataSource", typeof(object), typeof(Series));

        public static readonly DependencyProperty VisibleProperty = DependencyProperty.Register(
            "Visible", typeof(bool), typeof(Series), new PropertyMetadata(true));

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

        public bool LabelsVisibility { get; set; }

        public string CrosshairLabelPattern { get; set; }
    }

    public abstract class XYSeries : Series
    {
        public static readonly DependencyProperty BrushProperty = DependencyProperty.Register(
            "Brush", typeof(Brush), typeof(XYSeries));

        public Brush Brush
        {
            get { return (Brush)GetValue(BrushProperty); }
            set { SetValue(BrushProperty, value); }
        }
    }

    public class LineSeries2D : XYSeries
    {
        public int MarkerSize { get; set; }

        public bool MarkerVisible { get; set; }

        public Line2DAnimationBase SeriesAnimation { get; set; }
    }

    public class AreaSeries2D : XYSeries
    {
    }

    public class AreaStepSeries2D : AreaSeries2D
    {
    }

    public abstract class Line2DAnimationBase
    {
        public TimeSpan Duration { get; set; }
    }

    public class Line2DSlideFromBottomAnimation : Line2DAnimationBase
    {
    }

    public class CrosshairElement
    {
        public bool Visible { get; set; } = true;
    }

    public class CrosshairElementGroup
    {
        public CrosshairElement HeaderElement { get; } = new CrosshairElement();
    }

    public class CustomDrawCrosshairEventArgs : EventArgs
    {
        public List<CrosshairElementGroup> CrosshairElementGroups { get; } = new List<CrosshairElementGroup>();
    }
}
