/*
 * Supplies one constant license entry for a bundled animation library: a fixed type, name, link
 * and license label.
 */
using System.ComponentModel.Composition;
using Elronex.Library;

namespace Elronex.AlphaControl.ViewModels.SoftwareLicenses
{
    /// <summary>
    /// Exported through MEF as ISoftwareLicense so the license list gathers it without manual
    /// registration.
    /// </summary>
    [Export(typeof(ISoftwareLicense))]
    class SoftwareWPFAnimatedGif : ISoftwareLicense
    {
        #region ISoftwareLicense Members

        public SoftwareLicenseType LicenseType
        {
            get { return SoftwareLicenseType.Software; }
        }

        public string Name
        {
            // The trailing space is part of the literal and is returned as is.
            get { return "WPF Animated Gif "; }
        }

        public string Link
        {
            get { return "http://wpfanimatedgif.codeplex.com/"; }
        }

        public string Text
        {
            get { return "Apache 2.0 License"; }
        }

        #endregion
    }
}
