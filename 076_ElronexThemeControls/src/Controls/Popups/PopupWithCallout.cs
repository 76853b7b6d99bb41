using System.Windows;
using System.Windows.Controls.Primitives;

namespace Elronex.Theme.Controls.Popups
{
    /// <summary>
    /// A popup that opens at its placement target as <see cref="Placement"/> says.
    /// </summary>
    public class PopupWithCallout : Popup
    {
        public static readonly new DependencyProperty PlacementProperty = DependencyProperty.Register(
            "Placement", typeof(PopupPlacementMode), typeof(PopupWithCallout), new PropertyMetadata(PopupPlacementMode.BottomRight));

        public PopupWithCallout()
        {
            base.Placement = PlacementMode.Custom;
            CustomPopupPlacementCallback = Place;
        }

        public new PopupPlacementMode Placement
        {
            get { return (PopupPlacementMode)GetValue(PlacementProperty); }
            set { SetValue(PlacementProperty, value); }
        }

        private CustomPopupPlacement[] Place(Size popupSize, Size targetSize, Point offset)
        {
            if (Placement == PopupPlacementMode.Overlap)
            {
                return new[]
                {
                    new CustomPopupPlacement(new Point((targetSize.Width - popupSize.Width) / 2, (targetSize.Height - popupSize.Height) / 2), PopupPrimaryAxis.None)
                };
            }

            double left = targetSize.Width - popupSize.Width;
            return new[]
            {
                new CustomPopupPlacement(new Point(left, targetSize.Height), PopupPrimaryAxis.Vertical),
                new CustomPopupPlacement(new Point(left, -popupSize.Height), PopupPrimaryAxis.Vertical)
            };
        }
    }
}
