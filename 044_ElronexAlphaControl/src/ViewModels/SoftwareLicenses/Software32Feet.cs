/*
 * Supplies one fixed entry for the list of third-party software licenses: a license type, display
 * name, link and license label, all returned as constant literals.
 */
using System.ComponentModel.Composition;
using Elronex.Library;

namespace Elronex.AlphaControl.ViewModels.SoftwareLicenses
{
    /// <summary>
    /// The MEF export lets any importer of ISoftwareLicense collect this entry together with the
    /// other exported licenses.
    /// </summary>
    [Export(typeof(ISoftwareLicense))]
    class Software32Feet : ISoftwareLicense
    {
        #region ISoftwareLicense Members

        public SoftwareLicenseType LicenseType
        {
            get { return SoftwareLicenseType.Software; }
        }

        public string Name
        {
            get { return "32feet.NET"; }
        }

        public string Link
        {
            get { return "http://32feet.codeplex.com/"; }
        }

        public string Text
        {
            get { return "Apache 2.0 License"; }
        }

        #endregion
    }
}
