using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;

namespace Elronex.Theme.Controls.Popups
{
    /// <summary>
    /// A popup that opens at its placement target as <see cref="Placement"/> says; its content is shown in a framed
    /// callout of the theme's colours.
    /// </summary>
    [ContentProperty("Content")]
    public class PopupWithCallout : Popup
    {
        public static readonly DependencyProperty ContentProperty = DependencyProperty.Register(
            "Content", typeof(UIElement), typeof(PopupWithCallout), new PropertyMetadata(null, OnContentChanged));

        public static readonly new DependencyProperty PlacementProperty = DependencyProperty.Register(
            "Placement", typeof(PopupPlacementMode), typeof(PopupWithCallout), new PropertyMetadata(PopupPlacementMode.BottomRight));

        private readonly Border _border = new Border { BorderThickness = new Thickness(1), Padding = new Thickness(8) };

        public PopupWithCallout()
        {
            ThemeManager.Instance.EnsureResources();
            _border.SetResourceReference(Border.BackgroundProperty, ThemeManager.BackgroundBrushKey);
            _border.SetResourceReference(Border.BorderBrushProperty, ThemeManager.AccentBrushKey);
            Child = _border;
            base.Placement = PlacementMode.Custom;
            CustomPopupPlacementCallback = Place;
        }

        public new PopupPlacementMode Placement
        {
            get { return (PopupPlacementMode)GetValue(PlacementProperty); }
            set { SetValue(PlacementProperty, value); }
        }

        public UIElement Content
        {
            get { return (UIElement)GetValue(ContentProperty); }
            set { SetValue(ContentProperty, value); }
        }

        private static void OnContentChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((PopupWithCallout)d)._border.Child = (UIElement)e.NewValue;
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
