/*
 * On each layout pass, the tile header adapts to the bound view model. The context menu and status
 * dots are shown or hidden by the DataContext type, and the header's second column is sized to
 * match. The header text is then measured with MeasureString. If the text fits, it is shifted
 * right so it clears the right-hand controls; otherwise it is left unshifted.
 */
namespace Elronex.AlphaControl.Presentation.Views.Telemetry.Tiles
{
	using Elronex.AlphaControl.Application.ViewModels.Telemetry.Tiles;
	using Elronex.AlphaControl.Application.ViewModels.Telemetry;
	using System;
	using System.Globalization;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Media;

    /// <summary>
    /// Interaction logic for TileFrameView.xaml
    /// </summary>
    public partial class TileFrameView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TileFrameView" /> class.
        /// </summary>
        public TileFrameView()
        {
			this.InitializeComponent();
		}

		private void TileFrameView_OnLayoutUpdated(object sender, EventArgs e)
		{
			GridContextMenu.Visibility = this.DataContext is TelemetryMonitoringIcmViewModel || this.DataContext is TelemetryMonitoringPendingIcmViewModel ? Visibility.Collapsed : Visibility.Visible;
			StatusDots.Visibility = this.DataContext is TelemetryMonitoringIcmViewModel ? Visibility.Collapsed : Visibility.Visible;

			BorderTileHeader.ColumnDefinitions[1].Width = GridContextMenu.Visibility == Visibility.Visible ? new GridLength(35) : new GridLength(0);

			// A collapsed context menu has zero width, so the navigation element plus 10 is used
			// instead.
			var possibleRightWidth = GridContextMenu.ActualWidth > 0 ? GridContextMenu.ActualWidth : NavigateContext.ActualWidth + 10;

			var rect = MeasureString(TextBlockTileHeader, TextBlockTileHeader.Text);
			rect = RenderTransform.TransformBounds(rect);

			// Example: ActualWidth 300 and possibleRightWidth 35 leave 230 for the text; if it
			// fits, the shift is 17.5.
			if (rect.Width <= ActualWidth - 2 * possibleRightWidth)
			{
				// An existing TranslateTransform is kept rather than replaced on every pass.
				if (TextBlockTileHeader.RenderTransform is TranslateTransform == false)
				{
					TextBlockTileHeader.RenderTransform = new TranslateTransform(possibleRightWidth / 2, 0);
				}
			}
			else
			{
				TextBlockTileHeader.RenderTransform = null;
			}
		}

		private static Rect MeasureString(TextBlock textBlock, string candidate)
		{
			var formattedText = new FormattedText(
				candidate,
				CultureInfo.CurrentCulture,
				FlowDirection.LeftToRight,
				new Typeface(textBlock.FontFamily, textBlock.FontStyle, textBlock.FontWeight, textBlock.FontStretch),
				textBlock.FontSize,
				Brushes.Black);

			// The size comes from the font metrics alone and ignores the TextBlock's padding and
			// wrapping.
			return new Rect(0, 0, formattedText.Width, formattedText.Height);
		}
	}
}
