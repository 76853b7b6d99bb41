// Stand-in for WPF's keyboard state (PresentationCore), which Mono lacks: the M1 firmware screen asks whether
// Ctrl+Shift is held for a full update. No key is held here.
namespace System.Windows.Input
{
    public static class Keyboard
    {
        public static bool IsKeyDown(Key key)
        {
            return false;
        }
    }
}
