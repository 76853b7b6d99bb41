using System;
using System.Windows;
using System.Windows.Controls.Primitives;

namespace Elronex.Theme.Controls
{
    /// <summary>
    /// A bar of command buttons that opens over the bottom edge of its parent, as wide as the parent. It closes on a
    /// click outside unless StaysOpen is set; <see cref="Opening"/> is raised before it opens.
    /// </summary>
    public class ApplicationBar : Popup
    {
        public ApplicationBar()
        {
            StaysOpen = false;
            Placement = PlacementMode.Custom;
            CustomPopupPlacementCallback = PlaceAtBottom;
        }

        public event EventHandler Opening;

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            if (e.Property == IsOpenProperty && (bool)e.NewValue)
            {
                var target = PlacementTarget as FrameworkElement ?? Parent as FrameworkElement;
                if (target != null)
                {
                    Width = target.ActualWidth;
                }

                Opening?.Invoke(this, EventArgs.Empty);
            }

            base.OnPropertyChanged(e);
        }

        private static CustomPopupPlacement[] PlaceAtBottom(Size popupSize, Size targetSize, Point offset)
        {
            return new[] { new CustomPopupPlacement(new Point(0, targetSize.Height - popupSize.Height), PopupPrimaryAxis.Horizontal) };
        }
    }
}
