using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Markup;

namespace Elronex.Theme.Controls
{
    /// <summary>
    /// A bar of command buttons that opens over the bottom edge of its parent, as wide as the parent. It closes on a
    /// click outside unless StaysOpen is set; <see cref="Opening"/> is raised before it opens.
    /// </summary>
    [ContentProperty("Content")]
    public class ApplicationBar : Popup
    {
        public static readonly DependencyProperty ContentProperty = DependencyProperty.Register(
            "Content", typeof(UIElement), typeof(ApplicationBar), new PropertyMetadata(null, OnContentChanged));

        private readonly Border _border = new Border();

        public ApplicationBar()
        {
            ThemeManager.Instance.EnsureResources();
            _border.SetResourceReference(Border.BackgroundProperty, ThemeManager.AccentBrushKey);
            Child = _border;
            StaysOpen = false;
            Placement = PlacementMode.Custom;
            CustomPopupPlacementCallback = PlaceAtBottom;
            Loaded += OnLoaded;
        }

        public event EventHandler Opening;

        public UIElement Content
        {
            get { return (UIElement)GetValue(ContentProperty); }
            set { SetValue(ContentProperty, value); }
        }

        private static void OnContentChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((ApplicationBar)d)._border.Child = (UIElement)e.NewValue;
        }

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            if (e.Property == IsOpenProperty && (bool)e.NewValue)
            {
                Opening?.Invoke(this, EventArgs.Empty);
            }

            base.OnPropertyChanged(e);
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            var target = PlacementTarget as FrameworkElement ?? Parent as FrameworkElement;
            if (target != null)
            {
                SetBinding(WidthProperty, new Binding("ActualWidth") { Source = target });
            }
        }

        private static CustomPopupPlacement[] PlaceAtBottom(Size popupSize, Size targetSize, Point offset)
        {
            return new[] { new CustomPopupPlacement(new Point(0, targetSize.Height - popupSize.Height), PopupPrimaryAxis.Horizontal) };
        }
    }
}
