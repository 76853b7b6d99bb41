using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;

namespace Elronex.Theme.Controls
{
    /// <summary>
    /// A command button that opens its <see cref="Submenu"/> above itself when clicked; a click on a button in the
    /// submenu closes it again.
    /// </summary>
    [ContentProperty("Submenu")]
    public class DropDownCommandButton : CommandButton
    {
        public static readonly DependencyProperty SubmenuProperty = DependencyProperty.Register(
            "Submenu", typeof(Submenu), typeof(DropDownCommandButton), new PropertyMetadata(null, OnSubmenuChanged));

        private readonly Popup _popup;
        private readonly Border _border = new Border();

        public DropDownCommandButton()
        {
            ThemeManager.Instance.EnsureResources();
            _border.SetResourceReference(Border.BackgroundProperty, ThemeManager.AccentBrushKey);
            _popup = new Popup { PlacementTarget = this, Placement = PlacementMode.Top, StaysOpen = false, Child = _border };
            AddLogicalChild(_popup);
            AddHandler(ClickEvent, new RoutedEventHandler(OnAnyClick));
        }

        public Submenu Submenu
        {
            get { return (Submenu)GetValue(SubmenuProperty); }
            set { SetValue(SubmenuProperty, value); }
        }

        protected override IEnumerator LogicalChildren
        {
            get
            {
                var children = new List<object> { _popup };
                var content = base.LogicalChildren;
                while (content != null && content.MoveNext())
                {
                    children.Add(content.Current);
                }

                return children.GetEnumerator();
            }
        }

        private static void OnSubmenuChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((DropDownCommandButton)d)._border.Child = (Submenu)e.NewValue;
        }

        private void OnAnyClick(object sender, RoutedEventArgs e)
        {
            // The own click toggles the submenu; a click bubbling up from a button inside it closes the submenu.
            _popup.IsOpen = ReferenceEquals(e.OriginalSource, this) && !_popup.IsOpen;
        }
    }
}
