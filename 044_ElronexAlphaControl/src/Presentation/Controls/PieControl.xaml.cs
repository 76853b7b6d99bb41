using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Presentation.Controls
{
    /// <summary>
    /// This Control implements the UI representation of a pie.
    /// The pie control can be filled with n-slices, because the
    /// slices are created via dependency property.
    /// </summary>
    public partial class PieControl
    {
        #region Dependency Property
        public ObservableCollection<PieSlice> Pie { get; set; }
        public IList<Brush> PieColors
        {
            get => (IList<Brush>)GetValue(PieColorsProperty);
            set => SetValue(PieColorsProperty, value);
        }
        public static readonly DependencyProperty PieColorsProperty =
            DependencyProperty.Register("PieColors", typeof(IList<Brush>),
            typeof(PieControl), new PropertyMetadata(new List<Brush>(), ColorsChanged));

        public Brush Color1
        {
            get => (Brush)GetValue(Color1Property);
            set => SetValue(Color1Property, value);
        }

        public static readonly DependencyProperty Color1Property =
            DependencyProperty.Register("Color1", typeof(Brush),
            typeof(PieControl), new PropertyMetadata(new SolidColorBrush(Colors.White), ColorChanged));

        public Brush Color2
        {
            get => (Brush)GetValue(Color2Property);
            set => SetValue(Color2Property, value);
        }

        public static readonly DependencyProperty Color2Property =
            DependencyProperty.Register("Color2", typeof(Brush),
            typeof(PieControl), new PropertyMetadata(new SolidColorBrush(Colors.White), ColorChanged));

        public Brush Color3
        {
            get => (Brush)GetValue(Color3Property);
            set => SetValue(Color3Property, value);
        }

        public static readonly DependencyProperty Color3Property =
            DependencyProperty.Register("Color3", typeof(Brush),
            typeof(PieControl), new PropertyMetadata(new SolidColorBrush(Colors.White), ColorChanged));

        public Brush Color4
        {
            get => (Brush)GetValue(Color4Property);
            set => SetValue(Color4Property, value);
        }

        public static readonly DependencyProperty Color4Property =
            DependencyProperty.Register("Color4", typeof(Brush),
            typeof(PieControl), new PropertyMetadata(new SolidColorBrush(Colors.White), ColorChanged));

        public Brush Color5
        {
            get => (Brush)GetValue(Color5Property);
            set => SetValue(Color5Property, value);
        }

        public static readonly DependencyProperty Color5Property =
            DependencyProperty.Register("Color5", typeof(Brush),
            typeof(PieControl), new PropertyMetadata(new SolidColorBrush(Colors.White), ColorChanged));

        public Brush Color6
        {
            get => (Brush)GetValue(Color6Property);
            set => SetValue(Color6Property, value);
        }

        public static readonly DependencyProperty Color6Property =
            DependencyProperty.Register("Color6", typeof(Brush),
            typeof(PieControl), new PropertyMetadata(new SolidColorBrush(Colors.White), ColorChanged));


        public ObservableCollection<string> Data { get; set; }

        public int NumberOfSlices
        {
            get => (int)GetValue(NumberOfSlicesProperty);
            set => SetValue(NumberOfSlicesProperty, value);
        }

        public static readonly DependencyProperty NumberOfSlicesProperty =
            DependencyProperty.Register("NumberOfSlices", typeof(int),
            typeof(PieControl), new PropertyMetadata(0, NumberOfSlicesChanged));
        #endregion

        public int number;
        public PieControl()
        {
            Pie = new ObservableCollection<PieSlice>();
            InitializeComponent();
        }

        /// <summary>
        /// Rebuilds every slice and applies the current Color1 to Color6 brushes to the first six
        /// slices. In this file only the NumberOfSlices change handler calls it.
        /// </summary>
        public void CalculateGeometry()
        {
            Pie.Clear();

            // With NumberOfSlices 0 this is infinity, but the loop does not run and Pie stays
            // empty. Example: 6 slices give 60 degrees each.
            double degree = 360.0 / NumberOfSlices;

            // Set the starting angle on vertical axis:
            // To get the start postion of the slice calculate
            // the X/Y distance from the center
            double angle1 = -1.5707963267948966;
            // This uses Height and Width, not the rendered size, so both must be set before
            // NumberOfSlices changes. If they are unset they are NaN, and so is every coordinate.
            // Example: 100 by 120 gives r = 50.
            double r = Math.Min(Height, Width) / 2;

            // Get the angle in radian and subtract it, otherwise the first slice
            // start's right of the vertical axis
            angle1 -= DegreeToRadian(degree);

            // Y grows downwards on screen, so increasing angles go clockwise. For 6 slices and r =
            // 50, slice 0 runs from -150 to -90 degrees, from (6.7, 25) to the top point (50, 0).
            for (int i = 0; i < NumberOfSlices; i++)
            {
                // Calculate the X/Y-Coordinates of the Arc from the angle and the distance
                var startX = (Math.Cos(angle1) * r) + r;
                var startY = (Math.Sin(angle1) * r) + r;

                var start = new Point(startX, startY);

                angle1 += DegreeToRadian(degree);

                var x1 = (Math.Cos(angle1) * r) + r;
                var y1 = (Math.Sin(angle1) * r) + r;

                // The centre is (r, r) because the drawing square runs from 0 to 2r. The arc flags
                // are rotation 0, large-arc 0 and sweep 1 (clockwise), so the shorter arc is
                // drawn. Each slice is drawn as two half arcs, so each spans 180 degrees or less.
                var end = new Point(x1, y1);

                var midAngle = angle1 - (DegreeToRadian(degree) / 2);
                var mid = new Point((Math.Cos(midAngle) * r) + r, (Math.Sin(midAngle) * r) + r);

                // This segment defines one slice of the pie
                var segment = string.Format(

                    // M = Move to start (Center of the control)
                    // L = Draw a line to the start of the arc
                    // A = Describe an arc
                    // Z = Close the segment by drawing a line back to the center
                    "M{0},{1} L{2},{3} A{4},{5} {6} {7} {8} {9},{10} A{4},{5} {6} {7} {8} {11},{12} z",
                    ToFormattedString(r),
                    ToFormattedString(r),
                    ToFormattedString(Math.Round(start.X, 2)),
                    ToFormattedString(Math.Round(start.Y, 2)),
                    ToFormattedString(r),
                    ToFormattedString(r),
                    0,
                    0,
                    1,
                    ToFormattedString(Math.Round(mid.X, 2)),
                    ToFormattedString(Math.Round(mid.Y, 2)),
                    ToFormattedString(Math.Round(end.X, 2)),
                    ToFormattedString(Math.Round(end.Y, 2)));

                Pie.Add(new PieSlice(new SolidColorBrush(Colors.White), segment));
            }

            SetBrushForSliceAtIndex(Color1, 0);
            SetBrushForSliceAtIndex(Color2, 1);
            SetBrushForSliceAtIndex(Color4, 2);
            SetBrushForSliceAtIndex(Color6, 3);
            SetBrushForSliceAtIndex(Color5, 4);
            SetBrushForSliceAtIndex(Color3, 5);
        }

        private string ToFormattedString(double value)
        {
            // en-GB writes '.' as the decimal separator, which path markup needs. With ',' the
            // values would split into extra coordinates.
            return value.ToString(CultureInfo.CreateSpecificCulture("en-GB"));
        }


        private static void NumberOfSlicesChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            // This fires only when the value changes, so setting the default 0 does not clear Pie.
            PieControl control = (PieControl)obj;
            control.CalculateGeometry();
        }

        private static void ColorChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            if (obj is not PieControl p)
            {
                return;
            }

            // The index mapping is not in name order: Color4 paints slice 2, Color6 slice 3,
            // Color5 slice 4 and Color3 slice 5.
            if (e.Property.Name == "Color1")
            {
                p.SetBrushForSliceAtIndex((Brush)e.NewValue, 0);
            }
            else if (e.Property.Name == "Color2")
            {
                p.SetBrushForSliceAtIndex((Brush)e.NewValue, 1);
            }
            else if (e.Property.Name == "Color4")
            {
                p.SetBrushForSliceAtIndex((Brush)e.NewValue, 2);
            }
            else if (e.Property.Name == "Color6")
            {
                p.SetBrushForSliceAtIndex((Brush)e.NewValue, 3);
            }
            else if (e.Property.Name == "Color5")
            {
                p.SetBrushForSliceAtIndex((Brush)e.NewValue, 4);
            }
            else if (e.Property.Name == "Color3")
            {
                p.SetBrushForSliceAtIndex((Brush)e.NewValue, 5);
            }
        }

        private static void ColorsChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
        }

        protected virtual void SetBrushForSliceAtIndex(Brush brush, int index)
        {
            // An index beyond the current slices yields null, and the brush is dropped rather than
            // kept for slices created later.
            PieSlice slice = Pie.ElementAtOrDefault(index);
            if (slice != null)
            {
                slice.Color = brush;
            }
        }

        private double DegreeToRadian(double angle)
        {
            return Math.PI * angle / 180.0;
        }
    }
}
