// Stand-in for WPF's routed event handler (PresentationCore), which Mono lacks: the Caliburn.Micro stand-in hooks a
// view's Loaded event with it. Nothing raises routed events here.
namespace System.Windows
{
    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public class RoutedEventArgs : EventArgs
    {
    }
}
