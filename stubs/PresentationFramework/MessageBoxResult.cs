// Stand-in for WPF's message box answer (PresentationFramework), which Mono lacks: alphaCONTROL's dialog routines keep
// the user's answer in it (a Bluetooth screen's connect callback names the error routine). No box is shown here.
namespace System.Windows
{
    public enum MessageBoxResult
    {
        None = 0,
        OK = 1,
        Cancel = 2,
        Yes = 6,
        No = 7
    }
}
