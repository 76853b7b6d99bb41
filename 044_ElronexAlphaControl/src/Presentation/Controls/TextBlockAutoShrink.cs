/*
 * Finds the largest font size, no larger than the first FontSize seen, at which the text fits its
 * parent's width, or its own new width when the parent is not a FrameworkElement. It recomputes on
 * every render size change. The result goes to CalculatedFontSize through the virtual
 * SetCalculatedFontSize, and FontSize itself is left unchanged.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Elronex.AlphaControl.Presentation.Controls
{
    /// <summary>
    /// A text block that works out the largest font size, up to the size it was given, at which
    /// its text fits the width it is laid out in.
    /// </summary>
    public class TextBlockAutoShrink : TextBlock
    {
        private const double MinimumFontSize = 6;

        private double _defaultFontSize = double.NaN;

        public double DefaultFontSize
        {
            get { return double.IsNaN(_defaultFontSize) ? FontSize : _defaultFontSize; }
        }

        public double CalculatedFontSize { get; private set; }

        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            base.OnRenderSizeChanged(sizeInfo);
            // The first size change fixes the starting size, so later FontSize changes no longer
            // move DefaultFontSize.
            if (double.IsNaN(_defaultFontSize))
            {
                _defaultFontSize = FontSize;
            }

            var parent = Parent as FrameworkElement;
            SetCalculatedFontSize(CalculateFontSize(parent != null ? parent.ActualWidth : sizeInfo.NewSize.Width));
        }

        protected virtual void SetCalculatedFontSize(double calculatedFontSize)
        {
            CalculatedFontSize = calculatedFontSize;
        }

        private double CalculateFontSize(double availableWidth)
        {
            var fontSize = DefaultFontSize;
            // Empty text or an infinite width keeps the starting size without measuring.
            if (string.IsNullOrEmpty(Text) || double.IsInfinity(availableWidth))
            {
                return fontSize;
            }

            var typeface = new Typeface(FontFamily, FontStyle, FontWeight, FontStretch);
            // Steps down by 0.5 and stops at 6 even if the text still overflows. For example, from
            // 12 it reaches 9.5 when 10 is still too wide and 9.5 fits.
            while (fontSize > MinimumFontSize && MeasureText(typeface, fontSize) > availableWidth)
            {
                fontSize = Math.Max(MinimumFontSize, fontSize - 0.5);
            }

            return fontSize;
        }

        private double MeasureText(Typeface typeface, double fontSize)
        {
            var text = new FormattedText(Text, CultureInfo.CurrentUICulture, FlowDirection, typeface, fontSize, Foreground);
            return text.WidthIncludingTrailingWhitespace;
        }
    }
}
