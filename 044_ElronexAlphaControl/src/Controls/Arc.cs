using System.Diagnostics.CodeAnalysis;

namespace Elronex.AlphaControl.Controls
{
    using System;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Shapes;

    /// <summary>
    /// This arc shape is based off the Arc Segment found here: http://www.codeproject.com/Articles/54610/WPF-Polyline-with-Arc-SegmentGeometry-as-the-Marke.
    /// </summary>
    [SuppressMessage("Microsoft.StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleClass", Justification = "Reviewed. Suppression is OK fer him since I deem him canon.")]
    public class Arc : Shape
    {
        public static readonly DependencyProperty StartAngleProperty =
            DependencyProperty.Register("StartAngle", typeof(double), typeof(Arc), new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.AffectsRender));

        public static readonly DependencyProperty EndAngleProperty =
            DependencyProperty.Register("EndAngle", typeof(double), typeof(Arc), new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.AffectsRender));

        static Arc()
        {
            // Stretch defaults to Fill for Arc and its subclasses.
            StretchProperty.OverrideMetadata(typeof(Arc), new FrameworkPropertyMetadata(Stretch.Fill));
        }

        protected override Geometry DefiningGeometry
        {
            get
            {
                var geometry = new StreamGeometry();

                using (var geometryContext = geometry.Open())
                {
                    // This geometry only spans the render box from corner to corner; the visible
                    // shape comes from GetArcGeometry in OnRender.
                    geometryContext.BeginFigure(new Point(0.0, 0.0), false, false); // starting point
                    geometryContext.LineTo(new Point(this.RenderSize.Width, this.RenderSize.Height), false, false); // ending point
                }

                geometry.Transform = new TranslateTransform(this.StrokeThickness / 2.0, this.StrokeThickness / 2.0);

                return geometry;
            }
        }

        public double StartAngle
        {
            get
            {
                return (double)this.GetValue(StartAngleProperty);
            }

            set
            {
                this.SetValue(StartAngleProperty, value);
            }
        }

        public double EndAngle
        {
            get
            {
                return (double)this.GetValue(EndAngleProperty);
            }

            set
            {
                this.SetValue(EndAngleProperty, value);
            }
        }

        /// <summary>
        /// Creates the arc.
        /// </summary>
        /// <returns>An arc based on the starting angle and end angle.</returns>
        protected Geometry GetArcGeometry()
        {
            return this.GetArcGeometry(this.StartAngle, this.EndAngle);
        }

        /// <summary>
        /// Creates the arc.
        /// </summary>
        /// <param name="startAngle">The starting angle.</param>
        /// <param name="endAngle">The end angle.</param>
        /// <returns>An arc based on the starting angle and end angle.</returns>
        protected Geometry GetArcGeometry(double startAngle, double endAngle)
        {
            // In design mode, with no angles set, render a full circle
            if (DesignerProperties.GetIsInDesignMode(this) && this.StartAngle == this.EndAngle && this.StartAngle == 0.0 && this.EndAngle == 0.0)
            {
                startAngle = 0.0;
                // An arc whose start and end points are equal draws nothing, so a full circle
                // stops just short of 360.
                endAngle = 359.999;
            }

            // If the arc is going to be rendered as a full circle, our starting and end angles have to differ slightly
            if (endAngle >= 360)
            {
                // Only angles of 360 and above are clamped; an end angle past 720 still becomes
                // 359.999.
                endAngle = 359.999;
            }

            Size renderSize = GetRenderSize(this.RenderSize);

            // The smaller angle is always the start and the arc sweeps clockwise, so angles given
            // in reverse order draw the same arc.
            Point startPoint = PointAtAngle(Math.Min(startAngle, endAngle), renderSize);
            Point endPoint = PointAtAngle(Math.Max(startAngle, endAngle), renderSize);

            startPoint.Offset(renderSize.Width / 2.0, renderSize.Height / 2.0);
            endPoint.Offset(renderSize.Width / 2.0, renderSize.Height / 2.0);

            var arcSize = new Size(Math.Max(0.0, renderSize.Width / 2.0), Math.Max(0.0, renderSize.Height / 2.0));
            // The large-arc flag picks the longer of the two possible ellipse arcs when the sweep
            // is over 180 degrees. For example, 0 to 270 gives true.
            bool largeArc = Math.Abs(endAngle - startAngle) > 180.0;

            var geometry = new StreamGeometry();

            using (var geometryContext = geometry.Open())
            {
                geometryContext.BeginFigure(startPoint, false, false); // starting point
                geometryContext.ArcTo(endPoint, arcSize, 0.0, largeArc, SweepDirection.Clockwise, true, false); // middle and ending points
            }

            // The figure is shifted by half the stroke so the pen stays inside the element,
            // matching the stroke removed in GetRenderSize.
            geometry.Transform = new TranslateTransform(this.StrokeThickness / 2.0, this.StrokeThickness / 2.0);

            return geometry;
        }

        /// <summary>
        /// Gets the size to use when rendering the arc.
        /// </summary>
        private Size GetRenderSize(Size containerSize)
        {
            // The arc is kept circular inside the smaller side of the box, with the stroke
            // thickness taken off so the pen fits. For example, 200x100 with a stroke of 10 gives
            // 90x90.
            var size = new Size(Math.Min(containerSize.Width, containerSize.Height), Math.Min(containerSize.Width, containerSize.Height));
            size.Width = Math.Max(0.0, size.Width - this.StrokeThickness);
            size.Height = Math.Max(0.0, size.Height - this.StrokeThickness);

            return size;
        }

        private Point PointAtAngle(double angle, Size containerSize)
        {
            double radians = angle * (Math.PI / 180.0);
            double xr = containerSize.Width / 2.0;
            double yr = containerSize.Height / 2.0;

            // Math.Sin/Cos(radians) = length/radius, therefore: 
            double x = xr * Math.Sin(radians);
            // Angle 0 points up and angles grow clockwise, because y points down in WPF. For
            // example, 90 degrees on a 100x100 size gives (50, 0).
            double y = -yr * Math.Cos(radians);

            return new Point(x, y);
        }

        /// <summary>
        /// When overridden in a derived class, participates in rendering operations that are directed by the layout system. 
        /// The rendering instructions for this element are not used directly when this method is invoked, and are instead 
        /// preserved for later asynchronous use by layout and drawing.
        /// </summary>
        protected override void OnRender(DrawingContext drawingContext)
        {
            // Now that we have our paths, we can draw
            drawingContext.DrawGeometry(this.Fill, new Pen(this.Stroke, this.StrokeThickness), this.GetArcGeometry());
        }

        /// <summary>
        /// When overridden in a derived class, returns a <see cref="T:System.Windows.Size"/> that represents the width and height of the element.
        /// </summary>
        protected override Size MeasureOverride(Size availableSize)
        {
            return base.MeasureOverride(availableSize);
        }

        /// <summary>
        /// When overridden in a derived class, positions child elements and determines a size for a <see cref="T:System.Windows.FrameworkElement"/> derived class.
        /// </summary>
        protected override Size ArrangeOverride(Size finalSize)
        {
            base.ArrangeOverride(finalSize);
            // The element takes the whole final size, so the arc scales with the space it is
            // given.
            return finalSize;
        }
    }
}
