using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media.Imaging;
using Elronex.AlphaControl.Application.ViewModels;

namespace Elronex.AlphaControl.Presentation.Converters
{
    /// <summary>
    /// Provides access to the resources in form of <see cref="BitmapImage"/>s or <see cref="Uri"/>s for the names of cultures.
    /// It gets a <see cref="CultureMenuViewModel"/> or the <see cref="CultureMenuViewModel.Name"/>.
    /// If a null culture is passed, then the null is returned.
    /// As a fallback, it will return the resource for the part before the first dash, e.g. TR|EN|ES, or a null if none is found.
    /// As an extension for the parameter one can pass a:
    /// - uri | to return only the uri of the bitmap e.g. AlphaSLS;component/Layer A - Presentation/Images/Cultures/TR.png
    /// - text | to return the uri as text 
    /// The converter will search the country resources under the targetUriName.
    /// </summary>
    /// <k>ELRONEX-65</k>
    /// <seealso cref="CultureMenuViewModel"/>
    /// <seealso cref="System.Globalization.CultureInfo.NativeName"/>
    /// <requirement>
    /// The top-right corner displays the country flag and the country name dependent on the current culture.
    /// </requirement>
    public class CultureNameToImageResourceConverter : IValueConverter
    {
        // pattern to find the image resource
        private const string TargetUriNamePattern = "pack://application:,,,/Layer A - Presentation/Images/Cultures/{0}";
        
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }

            // A view model is reduced to its Name, so both accepted inputs go through the same
            // lookup.
            if (value is CultureMenuViewModel)
            {
                value = ((CultureMenuViewModel)value).Name;
            }

            BitmapImage image;
            Uri uri;
            // simple match e.g. FR.png
            var name = value.ToString() + ".png";
            // The full name is tried first, e.g. "de-DE" looks for "de-DE.png" before the fallback
            // "de.png".
            if (TryGetImageByName(name, out image, out uri))
            {
                return this.BuildReturnValue(image, uri, parameter);
            }

            var tokens = value.ToString().Split('-');
            // A name without a dash has no shorter part to fall back to, so a failed exact match
            // returns null here.
            if (tokens.Length <= 1)
            {
                return null;
            }

            name = tokens[0] + ".png";
            if (TryGetImageByName(name, out image, out uri))
            {
                return this.BuildReturnValue(image, uri, parameter);
            }

            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        private bool TryGetImageByName(string name, out BitmapImage image, out Uri uri)
        {
            uri = new Uri(string.Format(TargetUriNamePattern, name), UriKind.Absolute);
            // Any exception while building the image is treated as "not found", which lets Convert
            // move on to the fallback instead of failing the binding.
            try
            {
                image = new BitmapImage(uri);
            }
            catch
            {
                image = null;
            }

            return image != null;
        }

        private object BuildReturnValue(BitmapImage image, Uri uri, object parameter)
        {
            if ("uri".Equals(parameter))
            {
                return uri;
            }

            if ("text".Equals(parameter))
            {
                return uri.ToString();
            }

            // Without a "uri" or "text" parameter, each call creates a new Image element, so no
            // element is shared between bindings.
            return new System.Windows.Controls.Image { Source = image };
        }
    }
}
