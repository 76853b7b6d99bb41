/*
 * Singleton that holds the current theme type and accent colour and turns them into three
 * SolidColorBrush entries in Application.Current.Resources under fixed keys. Light and Dark set
 * both values, republish the brushes and then raise PropertyChanged for the four public colour and
 * type properties. Foreground and Background are computed from the theme type, not stored.
 * EnsureResources publishes lazily the first time a theme Window is built. When there is no
 * current Application, the state still changes but no resources are written.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;

namespace Elronex.Theme
{
    /// <summary>
    /// The two base themes.
    /// </summary>
    public enum ThemeType
    {
        Light,
        Dark
    }

    /// <summary>
    /// Holds the current theme (light or dark with an accent colour) and publishes it as application resources
    /// (ThemeBackgroundBrush, ThemeForegroundBrush, ThemeAccentBrush), which the theme's windows use.
    /// </summary>
    public class ThemeManager : INotifyPropertyChanged
    {
        public const string BackgroundBrushKey = "ThemeBackgroundBrush";
        public const string ForegroundBrushKey = "ThemeForegroundBrush";
        public const string AccentBrushKey = "ThemeAccentBrush";

        /// <summary>
        /// Created with the static initializer, so every caller shares one instance, which starts
        /// as Light with the default accent until Light or Dark is called.
        /// </summary>
        private static readonly ThemeManager _instance = new ThemeManager();

        private ThemeType _themeType = ThemeType.Light;
        private Color _accent = Color.FromRgb(0x1B, 0xA1, 0xE2);

        public static ThemeManager Instance
        {
            get { return _instance; }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public ThemeType ThemeType
        {
            get { return _themeType; }
        }

        public Color Accent
        {
            get { return _accent; }
        }

        public Color Foreground
        {
            // Derived from _themeType on each read. Apply therefore has to raise change
            // notifications for these two properties itself.
            get { return _themeType == ThemeType.Dark ? Colors.White : Colors.Black; }
        }

        public Color Background
        {
            get { return _themeType == ThemeType.Dark ? Color.FromRgb(0x1E, 0x1E, 0x1E) : Colors.White; }
        }

        public void Light(Color accent)
        {
            Apply(ThemeType.Light, accent);
        }

        public void Dark(Color accent)
        {
            Apply(ThemeType.Dark, accent);
        }

        private void Apply(ThemeType themeType, Color accent)
        {
            _themeType = themeType;
            _accent = accent;
            // Brushes are published before the notifications, so handlers that read the resources
            // already see the new theme.
            PublishResources();

            OnPropertyChanged(nameof(ThemeType));
            OnPropertyChanged(nameof(Accent));
            OnPropertyChanged(nameof(Foreground));
            OnPropertyChanged(nameof(Background));
        }

        /// <summary>
        /// Publishes the current theme's brushes unless the application already holds them.
        /// </summary>
        internal void EnsureResources()
        {
            var application = Application.Current;
            // The background key alone is taken to mean that all three brushes are present, and an
            // existing entry is never overwritten here.
            if (application != null && !application.Resources.Contains(BackgroundBrushKey))
            {
                PublishResources();
            }
        }

        private void PublishResources()
        {
            var application = Application.Current;
            if (application != null)
            {
                // Each call stores new brush objects in place of the old entries. Dynamic resource
                // references follow them, while references taken earlier by value keep the old
                // brush.
                application.Resources[BackgroundBrushKey] = new SolidColorBrush(Background);
                application.Resources[ForegroundBrushKey] = new SolidColorBrush(Foreground);
                application.Resources[AccentBrushKey] = new SolidColorBrush(Accent);
            }
        }

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
