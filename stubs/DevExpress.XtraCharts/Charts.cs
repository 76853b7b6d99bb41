// Stand-in for DevExpress.XtraCharts (not served): a series keeps its name, view type and points;
// a chart in a report writes them out as text. No chart is drawn.
using System.Collections.ObjectModel;
using DevExpress.Utils;

namespace DevExpress.XtraCharts
{
    public enum ViewType
    {
        Bar,
        Pie
    }

    public enum PointView
    {
        ArgumentAndValues
    }

    public class PointOptions
    {
        public PointView PointView { get; set; }
    }

    public class SeriesLabel
    {
        public SeriesLabel()
        {
            PointOptions = new PointOptions();
        }

        public PointOptions PointOptions { get; private set; }
    }

    public class SeriesPoint
    {
        public SeriesPoint(object argument, params double[] values)
        {
            Argument = argument;
            Values = values;
        }

        public object Argument { get; private set; }

        public double[] Values { get; private set; }
    }

    public class SeriesPointCollection : Collection<SeriesPoint>
    {
    }

    public class Series
    {
        public Series(string name, ViewType view)
        {
            Name = name;
            View = view;
            Points = new SeriesPointCollection();
            Label = new SeriesLabel();
        }

        public string Name { get; set; }

        public ViewType View { get; private set; }

        public SeriesPointCollection Points { get; private set; }

        public DefaultBoolean LabelsVisibility { get; set; }

        public SeriesLabel Label { get; private set; }
    }

    public class SeriesCollection : Collection<Series>
    {
    }
}
