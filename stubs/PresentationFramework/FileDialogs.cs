// Stand-in for WPF's save file dialog (PresentationFramework), which Mono lacks: alphaCONTROL's report dialog asks it
// for the file to export to. No one can answer a dialog here, so it ends as cancelled and nothing is written.
using System.IO;

namespace Microsoft.Win32
{
    public abstract class CommonDialog
    {
        public bool? ShowDialog()
        {
            return false;
        }
    }

    public abstract class FileDialog : CommonDialog
    {
        public string FileName { get; set; }

        public string DefaultExt { get; set; }

        public string Filter { get; set; }

        public int FilterIndex { get; set; } = 1;
    }

    public sealed class SaveFileDialog : FileDialog
    {
        public Stream OpenFile()
        {
            return File.Create(FileName);
        }
    }
}
