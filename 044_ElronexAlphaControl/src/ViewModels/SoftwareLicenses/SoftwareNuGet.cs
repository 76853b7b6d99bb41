/*
 * Gives one fixed entry for the third-party license list: a constant type, name, link and license
 * label with no state or logic.
 */
using System.ComponentModel.Composition;
using Elronex.Library;

namespace Elronex.AlphaControl.ViewModels.SoftwareLicenses
{
    /// <summary>
    /// Exported via MEF as ISoftwareLicense so importers collect this entry automatically with the
    /// rest.
    /// </summary>
    [Export(typeof(ISoftwareLicense))]
    class SoftwareNuGet : ISoftwareLicense
    {
        #region ISoftwareLicense Members

        public SoftwareLicenseType LicenseType
        {
            get { return SoftwareLicenseType.Software; }
        }

        public string Name
        {
            get { return "NuGet Core"; }
        }

        public string Link
        {
            get { return "http://nuget.codeplex.com/"; }
        }

        public string Text
        {
            // Names the license rather than reproducing its full text.
            get { return "Apache 2.0 License"; }
        }

        #endregion
    }
}
