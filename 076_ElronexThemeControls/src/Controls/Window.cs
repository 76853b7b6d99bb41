/*
 * Window subclass whose background and foreground follow the brushes that ThemeManager keeps in
 * the application resources, and whose caption buttons follow the WindowButton flags in Buttons.
 * The constructor makes sure those brushes exist before it references them. Any change of Buttons
 * is turned into WPF's WindowStyle and ResizeMode by OnButtonsChanged.
 */
using System.Windows;

namespace Elronex.Theme.Controls
{
    /// <summary>
    /// Window of the theme: takes its colours from the <see cref="ThemeManager"/> resources and shows only the caption
    /// buttons named in <see cref="Buttons"/> (without Close there is no caption at all).
    /// </summary>
    public class Window : System.Windows.Window
    {
        /// <summary>
        /// The callback runs only when the value changes, so the default of all three buttons never
        /// reaches OnButtonsChanged and the window keeps WPF's own defaults.
        /// </summary>
        public static readonly DependencyProperty ButtonsProperty = DependencyProperty.Register(
            "Buttons", typeof(WindowButton), typeof(Window),
            new FrameworkPropertyMetadata(WindowButton.Close | WindowButton.Minimize | WindowButton.Maximize, OnButtonsChanged));

        public Window()
        {
            ThemeManager.Instance.EnsureResources();
            // SetResourceReference is a dynamic lookup, so when ThemeManager later replaces the
            // brush under this key, the window picks up the new one.
            SetResourceReference(BackgroundProperty, ThemeManager.BackgroundBrushKey);
            SetResourceReference(ForegroundProperty, ThemeManager.ForegroundBrushKey);
        }

        public WindowButton Buttons
        {
            get { return (WindowButton)GetValue(ButtonsProperty); }
            set { SetValue(ButtonsProperty, value); }
        }

        private static void OnButtonsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var window = (Window)d;
            var buttons = (WindowButton)e.NewValue;

            window.WindowStyle = (buttons & WindowButton.Close) != 0 ? WindowStyle.SingleBorderWindow : WindowStyle.None;
            // Maximize takes precedence over Minimize. For example, Close|Minimize gives
            // SingleBorderWindow with CanMinimize, and Maximize alone gives no caption (None) but
            // still CanResize.
            if ((buttons & WindowButton.Maximize) != 0)
            {
                window.ResizeMode = ResizeMode.CanResize;
            }
            else if ((buttons & WindowButton.Minimize) != 0)
            {
                window.ResizeMode = ResizeMode.CanMinimize;
            }
            else
            {
                window.ResizeMode = ResizeMode.NoResize;
            }
        }
    }
}
