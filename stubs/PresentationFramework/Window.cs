// Stand-in for the types of WPF's PresentationFramework that alphaCONTROL's settings and the Caliburn.Micro stand-in
// hold in fields (Mono has no WPF): the window state the settings file keeps, the element a view model is shown in,
// the user controls the filter screens keep a list of and the text box the list screens filter by. No element is ever
// made here; a view model attached to another view just finds none.
[assembly: System.Reflection.AssemblyVersion("4.0.0.0")]

namespace System.Windows
{
    public enum WindowState
    {
        Normal = 0,
        Minimized = 1,
        Maximized = 2
    }

    public class FrameworkElement : DependencyObject
    {
        public bool IsLoaded { get; private set; }

        public event RoutedEventHandler Loaded;
    }
}

namespace System.Windows.Controls
{
    public class UserControl : FrameworkElement
    {
    }

    public class TextBox : FrameworkElement
    {
        public string Text { get; set; }
    }
}
