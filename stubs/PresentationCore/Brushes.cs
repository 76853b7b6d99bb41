// Stand-in for WPF's colour and solid brush (PresentationCore), which Mono lacks: the M1 firmware progress dialog
// colours a unit's reset state with one. The brush keeps its colour; nothing is painted here.
namespace System.Windows.Media
{
    public struct Color
    {
        public byte A { get; private set; }

        public byte R { get; private set; }

        public byte G { get; private set; }

        public byte B { get; private set; }

        public static Color FromArgb(byte a, byte r, byte g, byte b)
        {
            return new Color { A = a, R = r, G = g, B = b };
        }
    }

    public sealed class SolidColorBrush
    {
        public SolidColorBrush(Color color)
        {
            Color = color;
        }

        public Color Color { get; private set; }
    }
}
