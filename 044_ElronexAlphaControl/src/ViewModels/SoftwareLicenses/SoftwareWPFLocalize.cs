/*
 * Provides one fixed entry for a bundled localization library in the license list; every property
 * returns a literal and nothing changes at runtime.
 */
using System.ComponentModel.Composition;
using Elronex.Library;

namespace Elronex.AlphaControl.ViewModels.SoftwareLicenses
{
    /// <summary>
    /// MEF exports this as ISoftwareLicense, so any importer of that contract receives it with the
    /// other entries.
    /// </summary>
    [Export(typeof(ISoftwareLicense))]
    class SoftwareWPFLocalize : ISoftwareLicense
    {
        #region ISoftwareLicense Members

        public SoftwareLicenseType LicenseType
        {
            get { return SoftwareLicenseType.Software; }
        }

        public string Name
        {
            get { return "WPF Localize Extension"; }
        }

        public string Link
        {
            get { return "http://wpflocalizeextension.codeplex.com/"; }
        }

        public string Text
        {
            // Gives only the license name, not its full text.
            get { return "Ms-PL License"; }
        }

        #endregion
    }
}
