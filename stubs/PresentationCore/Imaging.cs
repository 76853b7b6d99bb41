// Stand-in for the image types of WPF's PresentationCore, which Mono lacks: the image of a user record
// (alphaCONTROL's user model and login) is decoded into one. It keeps the stream it is given; nothing is rendered.
using System.IO;

[assembly: System.Reflection.AssemblyVersion("4.0.0.0")]

namespace System.Windows.Media
{
    public abstract class ImageSource : Freezable
    {
    }
}

namespace System.Windows.Media.Imaging
{
    public enum BitmapCacheOption
    {
        OnLoad = 1
    }

    public abstract class BitmapSource : ImageSource
    {
    }

    public sealed class BitmapImage : BitmapSource
    {
        public BitmapCacheOption CacheOption { get; set; }

        public Stream StreamSource { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        protected override Freezable CreateInstanceCore()
        {
            return new BitmapImage();
        }
    }
}
