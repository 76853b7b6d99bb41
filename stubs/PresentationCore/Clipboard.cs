// Stand-in for WPF's clipboard text format (PresentationCore), which Mono lacks: the asset tag screen's clipboard
// wrapper takes it. Nothing is put on a clipboard here.
namespace System.Windows
{
    public enum TextDataFormat
    {
        UnicodeText = 1
    }
}
