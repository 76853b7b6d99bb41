/*
 * Draws an Arc whose swept span is proportional to Value over Maximum: OnRender scales the
 * distance between StartAngle and EndAngle by the capped ratio and passes the resulting end angle
 * to the inherited arc geometry. Maximum and Value are both registered with AffectsRender, so
 * changing either redraws the shape.
 */
using System.Diagnostics.CodeAnalysis;

namespace Elronex.AlphaControl.Controls
{
    using System;
    using System.Windows;
    using System.Windows.Media;

    [SuppressMessage("Microsoft.StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleClass", Justification = "Reviewed. Suppression is OK here because this seems to be a case of a coupled dependency property and it is a small file with just 2 closely related classes")]
    public class CircularProgressBar : Arc
    {
        public static readonly DependencyProperty MaximumProperty = DependencyProperty.Register(
            "Maximum",
            typeof(double),
            typeof(CircularProgressBar),
            new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.AffectsRender, OnMaximumChanged));

        public double Maximum
        {
            get
            {
                return (double)this.GetValue(MaximumProperty);
            }

            set
            {
                this.SetValue(MaximumProperty, value);
            }
        }

        /// <summary>
        /// Static property-changed callback: unboxes the old and new doubles and forwards them to
        /// the instance overload for the control that changed.
        /// </summary>
        private static void OnMaximumChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            CircularProgressBar circularProgressBar = (CircularProgressBar)sender;
            double oldMaximum = (double)e.OldValue;
            double newMaximum = (double)e.NewValue;

            circularProgressBar.OnMaximumChanged(oldMaximum, newMaximum);
        }

        private void OnMaximumChanged(double oldMaximum, double newMaximum)
        {
        }

        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            "Value",
            typeof(double),
            typeof(CircularProgressBar),
            new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.AffectsRender, OnValueChanged));

        public double Value
        {
            get
            {
                return (double)this.GetValue(ValueProperty);
            }

            set
            {
                this.SetValue(ValueProperty, value);
            }
        }

        private static void OnValueChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            CircularProgressBar circularProgressBar = (CircularProgressBar)sender;
            double oldValue = (double)e.OldValue;
            double newValue = (double)e.NewValue;

            circularProgressBar.OnValueChanged(oldValue, newValue);
        }

        private void OnValueChanged(double oldValue, double newValue)
        {
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            // Value is capped at Maximum so the arc never sweeps past EndAngle; Value 150 with
            // Maximum 100 draws the full span.
            double value = Math.Min(this.Value, this.Maximum);

            // End angle = StartAngle + (EndAngle − StartAngle) / Maximum × value; with StartAngle
            // 0, EndAngle 360, Maximum 100 and Value 25 this is 0 + 360 / 100 × 25 = 90, a quarter
            // circle. A full 360 result is trimmed to 359.999 inside GetArcGeometry so the arc can
            // still be drawn.
            drawingContext.DrawGeometry(
                this.Fill,
                new Pen(this.Stroke, this.StrokeThickness),
                this.GetArcGeometry(this.StartAngle, this.StartAngle + ((this.EndAngle - this.StartAngle) / this.Maximum * value)));
        }
    }
}
