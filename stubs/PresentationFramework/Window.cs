// Stand-in for the types of WPF's PresentationFramework that alphaCONTROL's settings and the Caliburn.Micro stand-in
// hold in fields (Mono has no WPF): the window state the settings file keeps, the element a view model is shown
// in, and the result the dialog routines keep. No element is ever made here; a view model attached to another view
// just finds none.
[assembly: System.Reflection.AssemblyVersion("4.0.0.0")]

namespace System.Windows
{
    public enum WindowState
    {
        Normal = 0,
        Minimized = 1,
        Maximized = 2
    }

    public enum MessageBoxResult
    {
        OK = 1
    }

    public class FrameworkElement : DependencyObject
    {
        public bool IsLoaded { get; private set; }

        public event RoutedEventHandler Loaded;
    }
}
