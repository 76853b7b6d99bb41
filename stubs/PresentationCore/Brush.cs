// Stand-in for WPF's brush type (PresentationCore), which Mono lacks: alphaCONTROL's log screens keep one for each alarm
// line of their chart. Nothing is painted.
namespace System.Windows.Media
{
    public abstract class Brush : Freezable
    {
    }
}
