// Stand-in for Nevron Chart (Nevron.Chart, Nevron.Chart.WinForm, Nevron.GraphicsCore; not
// served): holds the charts, series, axes and labels Link builds and draws them with GDI+ as
// line plots (one panel per chart, a header, alarm lines, series names). Zoom, cursor and
// scroll tools are kept but do nothing.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Nevron.GraphicsCore;

namespace Nevron.GraphicsCore
{
    public enum NRelativeUnit { ParentPercentage }
    public enum NGraphicsUnit { Pixel }
    public enum ShadowType { Solid }

    public struct NLength
    {
        /// <summary>
        /// The unit argument is dropped and only the number is kept, unlike Nevron's NLength, which
        /// also records its measurement unit. ChartBounds in this stub reads a chart's location and
        /// size as percentages of the control whatever unit was passed.
        /// </summary>
        public NLength(float value, NRelativeUnit unit) : this() { Value = value; }
        public NLength(float value, NGraphicsUnit unit) : this() { Value = value; }
        public NLength(float value) : this() { Value = value; }
        public float Value { get; set; }
    }

    public struct NPointL
    {
        public NPointL(NLength x, NLength y) : this() { X = x; Y = y; }
        public NLength X { get; set; }
        public NLength Y { get; set; }
    }

    public struct NSizeL
    {
        public NSizeL(NLength width, NLength height) : this() { Width = width; Height = height; }
        public NLength Width { get; set; }
        public NLength Height { get; set; }
    }

    public struct NArgbColor
    {
        public NArgbColor(int alpha, Color color) : this() { Color = Color.FromArgb(alpha, color); }
        public Color Color { get; set; }
    }

    public class NFillStyle
    {
        public Color Color { get; set; }
    }

    public class NColorFillStyle : NFillStyle
    {
        public NColorFillStyle(Color color) { Color = color; }
        public NColorFillStyle(NArgbColor color) { Color = color.Color; }
    }

    public class NFontStyle
    {
        public NFontStyle(Font font) { Font = font; }
        public Font Font { get; private set; }
    }

    public class NStrokeStyle
    {
        public NStrokeStyle() { Color = Color.Black; Width = new NLength(1); }
        public Color Color { get; set; }
        public NLength Width { get; set; }
    }

    public class NShadowStyle
    {
        public ShadowType Type { get; set; }
        public Color Color { get; set; }
    }

    public class NTextStyle
    {
        public NTextStyle() { ShadowStyle = new NShadowStyle(); }
        public NFontStyle FontStyle { get; set; }
        public NFillStyle FillStyle { get; set; }
        public NShadowStyle ShadowStyle { get; private set; }
    }

    public enum PointShape { Ellipse, LineCross }

    public class NMarkerStyle
    {
        public PointShape PointShape { get; set; }
        public bool Visible { get; set; }
        public NLength Width { get; set; }
        public NLength Height { get; set; }
    }
}

namespace Nevron.Dom
{
    public class NGuidelineCollection : List<Nevron.Chart.NGuideline> { }
}

namespace Nevron.Chart
{
    public enum StandardAxis { PrimaryY, PrimaryX, Depth }
    public enum ChartWallType { Left }
    public enum BoundsMode { Stretch }
    public enum PredefinedProjection { Orthogonal }
    public enum SeriesType { Line }
    public enum LegendMode { Manual }
    public enum LegendExpandMode { ColsOnly }
    public enum LegendMarkShape { LineDiagonalCross }
    public enum SeriesLegendMode { Series }
    public enum PanelSide { Left }
    public enum RenderDevice { GDI, OpenGL }
    public enum NDateTimeUnit { Second, Minute, Hour, Day, Month, Year }
    public enum ScaleLabelAngleMode { UseCustomAngle }
    public enum AxisValueSnapMode { None, Ruler, RulerMinMax }

    public class NNumericValueFormatter
    {
        public NNumericValueFormatter(string format) { Format = format; CultureInfo = CultureInfo.CurrentCulture; }
        public string Format { get; private set; }
        public CultureInfo CultureInfo { get; set; }
        public string FormatValue(double value) { return value.ToString(Format, CultureInfo); }
    }

    public class NDataSeriesDouble : List<double>
    {
        public void Add(DateTime value)
        {
            Add(value.ToOADate());
        }

        public NNumericValueFormatter ValueFormatter { get; set; }
    }

    public class NDataSeriesString : List<string> { }

    public class NDataLabelStyle
    {
        public string Format { get; set; }
        public bool Visible { get; set; }
    }

    public class NSeriesLegend
    {
        public SeriesLegendMode Mode { get; set; }
    }

    public class NSeries
    {
    }

    public class NLineSeries : NSeries
    {
        public NLineSeries()
        {
            Values = new NDataSeriesDouble();
            XValues = new NDataSeriesDouble();
            Labels = new NDataSeriesString();
            MarkerStyle = new NMarkerStyle();
            DataLabelStyle = new NDataLabelStyle();
            BorderStyle = new NStrokeStyle();
            Legend = new NSeriesLegend();
        }

        public NDataSeriesDouble Values { get; private set; }
        public NDataSeriesDouble XValues { get; private set; }
        public NDataSeriesString Labels { get; private set; }
        public bool UseXValues { get; set; }
        public string Name { get; set; }
        public NMarkerStyle MarkerStyle { get; set; }
        public NDataLabelStyle DataLabelStyle { get; private set; }
        public NStrokeStyle BorderStyle { get; private set; }
        public NFillStyle FillStyle { get; set; }
        public NSeriesLegend Legend { get; private set; }
    }

    public class NSeriesCollection : List<NSeries>
    {
        /// <summary>
        /// The type argument is ignored and a line series is always created, unlike Nevron, where
        /// the series created matches the requested SeriesType.
        /// </summary>
        public NSeries Add(SeriesType type)
        {
            var series = new NLineSeries();
            Add(series);
            return series;
        }
    }

    public class NTitle
    {
        public string Text { get; set; }
    }

    public class NScaleLabelAngle
    {
        public NScaleLabelAngle(ScaleLabelAngleMode mode, float angle) { Mode = mode; Angle = angle; }
        public ScaleLabelAngleMode Mode { get; private set; }
        public float Angle { get; private set; }
    }

    public class NScaleLabelStyle
    {
        public NScaleLabelAngle Angle { get; set; }
        public ContentAlignment ContentAlignment { get; set; }
    }

    public class NScaleConfigurator
    {
        public NScaleConfigurator() { Title = new NTitle(); LabelStyle = new NScaleLabelStyle(); }
        public NTitle Title { get; private set; }
        public NScaleLabelStyle LabelStyle { get; private set; }
    }

    public class NStandardScaleConfigurator : NScaleConfigurator { }

    public class NLinearScaleConfigurator : NStandardScaleConfigurator { }

    public class NOrdinalScaleConfigurator : NStandardScaleConfigurator
    {
        public NOrdinalScaleConfigurator() { Labels = new NDataSeriesString(); }
        public bool AutoLabels { get; set; }
        public NDataSeriesString Labels { get; private set; }
    }

    public class NDateTimeScaleConfigurator : NStandardScaleConfigurator
    {
        public bool EnableUnitSensitiveFormatting { get; set; }
        public NDateTimeUnit[] AutoDateTimeUnits { get; set; }
    }

    public class NRange1DD
    {
        public NRange1DD(double begin, double end) { Begin = begin; End = end; }
        public double Begin { get; private set; }
        public double End { get; private set; }
    }

    public class NAxisView { }

    public class NRangeAxisView : NAxisView
    {
        /// <summary>
        /// The two auto flags are ignored and the range is only stored. DrawChart never reads an
        /// axis View, so a range set here does not fix the plotted Y range as it would in Nevron.
        /// </summary>
        public NRangeAxisView(NRange1DD range, bool minAuto, bool maxAuto) { Range = range; }
        public NRange1DD Range { get; private set; }
    }

    public class NNumericAxisPagingView { }

    public class NAxisConstLine
    {
        public NAxisConstLine() { StrokeStyle = new NStrokeStyle(); }
        public NStrokeStyle StrokeStyle { get; private set; }
        public NFillStyle FillStyle { get; set; }
        public double Value { get; set; }
    }

    public class NAxisConstLineCollection : List<NAxisConstLine>
    {
        public NAxisConstLine Add()
        {
            var line = new NAxisConstLine();
            Add(line);
            return line;
        }
    }

    public class NAxisCursor
    {
        public NAxisCursor() { Slaves = new List<NAxisCursor>(); }
        public AxisValueSnapMode AxisValueSnapMode { get; set; }
        public int BeginEndAxis { get; set; }
        public List<NAxisCursor> Slaves { get; private set; }
    }

    public class NAxis
    {
        public NAxis(StandardAxis id)
        {
            Visible = true;
            ConstLines = new NAxisConstLineCollection();
            Cursors = new List<NAxisCursor>();
            ScaleConfigurator = id == StandardAxis.PrimaryX ? new NOrdinalScaleConfigurator() : (NScaleConfigurator)new NStandardScaleConfigurator();
        }

        public bool Visible { get; set; }
        public NAxisView View { get; set; }
        public NScaleConfigurator ScaleConfigurator { get; set; }
        public NAxisConstLineCollection ConstLines { get; private set; }
        public List<NAxisCursor> Cursors { get; private set; }
        public NNumericAxisPagingView PagingView { get; set; }
    }

    public class NProjection
    {
        public PredefinedProjection Projection { get; private set; }
        public void SetPredefinedProjection(PredefinedProjection projection) { Projection = projection; }
    }

    public class NChartWall
    {
        public float Width { get; set; }
    }

    public interface INGuidelineTarget { }

    public class NGuideline
    {
        public NGuideline(PanelSide side) { Targets = new List<INGuidelineTarget>(); }
        public List<INGuidelineTarget> Targets { get; private set; }
    }

    public class NChart : INGuidelineTarget
    {
        private readonly Dictionary<StandardAxis, NAxis> axes = new Dictionary<StandardAxis, NAxis>();
        private readonly Dictionary<ChartWallType, NChartWall> walls = new Dictionary<ChartWallType, NChartWall>();

        public NChart()
        {
            Series = new NSeriesCollection();
            Projection = new NProjection();
        }

        public NSeriesCollection Series { get; private set; }
        public NProjection Projection { get; private set; }
        public BoundsMode BoundsMode { get; set; }
        public NPointL Location { get; set; }
        public NSizeL Size { get; set; }

        public NAxis Axis(StandardAxis axis)
        {
            NAxis a;
            if (!axes.TryGetValue(axis, out a)) axes[axis] = a = new NAxis(axis);
            return a;
        }

        public NChartWall Wall(ChartWallType type)
        {
            NChartWall w;
            if (!walls.TryGetValue(type, out w)) walls[type] = w = new NChartWall();
            return w;
        }
    }

    public class NRangeSelection
    {
        public int HorizontalAxisId { get; set; }
        public int VerticalAxisId { get; set; }
        public bool PreserveAspectRatio { get; set; }
        public AxisValueSnapMode HorizontalAxisValueSnapMode { get; set; }
        public AxisValueSnapMode VerticalAxisValueSnapMode { get; set; }
    }

    public class NCartesianChart : NChart
    {
        public NCartesianChart() { RangeSelections = new List<NRangeSelection>(); }
        public List<NRangeSelection> RangeSelections { get; private set; }
    }

    public class NLegendItemCellData
    {
        public NLegendItemCellData() { MarkLineStyle = new NStrokeStyle(); }
        public string Text { get; set; }
        public LegendMarkShape MarkShape { get; set; }
        public NStrokeStyle MarkLineStyle { get; set; }
    }

    public class NLegendData
    {
        public NLegendData() { Items = new List<NLegendItemCellData>(); }
        public LegendExpandMode ExpandMode { get; set; }
        public List<NLegendItemCellData> Items { get; private set; }
    }

    public class NLegend
    {
        public NLegend() { Data = new NLegendData(); }
        public LegendMode Mode { get; set; }
        public NLegendData Data { get; private set; }
    }

    public class NLegendCollection : List<NLegend>
    {
        public NLegend Add()
        {
            var legend = new NLegend();
            Add(legend);
            return legend;
        }
    }

    public class NChartCollection : List<NChart> { }

    public class NLabel
    {
        public NLabel(string text) { Text = text; TextStyle = new NTextStyle(); }
        public string Text { get; set; }
        public NTextStyle TextStyle { get; private set; }
        public ContentAlignment ContentAlignment { get; set; }
        public NPointL Location { get; set; }
        public bool Cache { get; set; }
    }

    public class NLabelCollection : List<NLabel>
    {
        public NLabel AddHeader(string text)
        {
            var label = new NLabel(text);
            Add(label);
            return label;
        }
    }

    public class NTool { }
    public class NDataZoomTool : NTool { public bool AlwaysZoomIn { get; set; } }
    public class NAxisScrollTool : NTool { }
    public class NSelectorTool : NTool { }
    public class NCursorTool : NTool { }
}

namespace Nevron.Chart.WinForm
{
    using Nevron.Chart;
    using Nevron.Dom;

    public class NBackgroundStyle
    {
        public NFillStyle FillStyle { get; set; }
    }

    public class NRootPanel
    {
        public NRootPanel() { Guidelines = new NGuidelineCollection(); }
        public NGuidelineCollection Guidelines { get; private set; }
    }

    public class NChartDocument
    {
        public NChartDocument() { RootPanel = new NRootPanel(); }
        public NRootPanel RootPanel { get; private set; }
    }

    public class NChartSettings
    {
        public RenderDevice RenderDevice { get; set; }
    }

    public class NController
    {
        public NController() { Tools = new List<NTool>(); }
        public List<NTool> Tools { get; private set; }
    }

    public interface INChartControl
    {
        NBackgroundStyle BackgroundStyle { get; }
        NLabelCollection Labels { get; }
    }

    /// <summary>Draws its charts, one panel per chart at the chart's relative location.</summary>
    public class NChartControl : Control, INChartControl
    {
        public NChartControl()
        {
            Charts = new NChartCollection();
            Legends = new NLegendCollection();
            Labels = new NLabelCollection();
            BackgroundStyle = new NBackgroundStyle();
            Document = new NChartDocument();
            Settings = new NChartSettings();
            Controller = new NController();
            DoubleBuffered = true;
            ResizeRedraw = true;
        }

        public NChartCollection Charts { get; private set; }
        public NLegendCollection Legends { get; private set; }
        public NLabelCollection Labels { get; private set; }
        public NBackgroundStyle BackgroundStyle { get; private set; }
        public NChartDocument Document { get; private set; }
        public NChartSettings Settings { get; private set; }
        public NController Controller { get; private set; }

        public void Clear()
        {
            Charts.Clear();
            Legends.Clear();
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var g = e.Graphics;
            g.Clear(BackgroundStyle.FillStyle != null ? BackgroundStyle.FillStyle.Color : BackColor);
            // Every label is drawn centred horizontally at the top of the control, and Location
            // and ContentAlignment are ignored, unlike Nevron, which places each label at its
            // Location.
            foreach (var label in Labels)
            {
                var font = label.TextStyle.FontStyle != null ? label.TextStyle.FontStyle.Font : Font;
                var color = label.TextStyle.FillStyle != null ? label.TextStyle.FillStyle.Color : ForeColor;
                using (var brush = new SolidBrush(color))
                {
                    var size = g.MeasureString(label.Text ?? string.Empty, font);
                    g.DrawString(label.Text ?? string.Empty, font, brush, (Width - size.Width) / 2, 2);
                }
            }
            foreach (var chart in Charts) DrawChart(g, chart);
        }

        private Rectangle ChartBounds(NChart chart)
        {
            var x = chart.Location.X.Value;
            var y = chart.Location.Y.Value;
            var w = chart.Size.Width.Value;
            var h = chart.Size.Height.Value;
            if (w <= 0 || h <= 0) { x = 5; y = 10; w = 93; h = 85; }
            return new Rectangle((int)(Width * x / 100) + 40, (int)(Height * y / 100), (int)(Width * w / 100) - 40, (int)(Height * h / 100));
        }

        private void DrawChart(Graphics g, NChart chart)
        {
            var box = ChartBounds(chart);
            if (box.Width <= 0 || box.Height <= 0) return;
            g.FillRectangle(Brushes.White, box);
            g.DrawRectangle(Pens.Gray, box);
            var series = chart.Series.OfType<NLineSeries>().ToList();
            var yAxis = chart.Axis(StandardAxis.PrimaryY);
            var ys = series.SelectMany(s => s.Values).Concat(yAxis.ConstLines.Select(l => l.Value)).ToList();
            // The Y range is taken from the series values and constant lines and always includes
            // zero. For example, values 20..80 with an alarm line at 90 plot from 0 to 90,
            // whatever View was set on the axis.
            var yMin = ys.Count > 0 ? Math.Min(0, ys.Min()) : 0;
            var yMax = ys.Count > 0 ? ys.Max() : 1;
            if (yMax <= yMin) yMax = yMin + 1;
            var title = yAxis.ScaleConfigurator != null ? yAxis.ScaleConfigurator.Title.Text : null;
            g.DrawString(title ?? string.Empty, Font, Brushes.Black, box.Left + 2, box.Top + 2);
            g.DrawString(yMax.ToString("0.#", CultureInfo.CurrentCulture), Font, Brushes.Black, box.Left - 38, box.Top);
            g.DrawString(yMin.ToString("0.#", CultureInfo.CurrentCulture), Font, Brushes.Black, box.Left - 38, box.Bottom - Font.Height);
            Func<double, float> toY = v => (float)(box.Bottom - (v - yMin) / (yMax - yMin) * box.Height);
            foreach (var line in yAxis.ConstLines)
            {
                using (var pen = new Pen(line.StrokeStyle.Color)) g.DrawLine(pen, box.Left, toY(line.Value), box.Right, toY(line.Value));
            }
            foreach (var s in series)
            {
                var n = s.Values.Count;
                if (n == 0) continue;
                // Each series is scaled to its own X range, so series in one chart do not share an
                // X axis as they do in Nevron. Ordinal axis labels and marker styles are not
                // drawn.
                var xs = s.UseXValues && s.XValues.Count == n ? s.XValues.ToList() : Enumerable.Range(0, n).Select(i => (double)i).ToList();
                var xMin = xs.Min();
                var xMax = xs.Max();
                if (xMax <= xMin) xMax = xMin + 1;
                var points = new PointF[n];
                for (var i = 0; i < n; i++)
                {
                    points[i] = new PointF((float)(box.Left + (xs[i] - xMin) / (xMax - xMin) * box.Width), toY(s.Values[i]));
                }
                using (var pen = new Pen(s.BorderStyle.Color, Math.Max(1, s.BorderStyle.Width.Value)))
                {
                    if (n > 1) g.DrawLines(pen, points);
                    else g.DrawEllipse(pen, points[0].X - 2, points[0].Y - 2, 4, 4);
                }
                if (s.DataLabelStyle.Visible)
                {
                    var last = s.Values[n - 1];
                    var text = s.Values.ValueFormatter != null ? s.Values.ValueFormatter.FormatValue(last) : last.ToString(CultureInfo.CurrentCulture);
                    g.DrawString(text, Font, Brushes.Black, points[n - 1]);
                }
                // Every series name is drawn at the same spot in the chart's top right corner, so
                // with several series the names overlap. The Legends collection is never drawn,
                // unlike Nevron, which renders its legends.
                g.DrawString(s.Name ?? string.Empty, Font, Brushes.DarkBlue, box.Right - 150, box.Top + 2);
            }
        }
    }
}
