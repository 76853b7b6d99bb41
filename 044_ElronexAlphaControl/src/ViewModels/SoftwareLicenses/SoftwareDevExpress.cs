/*
 * Provides one constant entry for the third-party license list, with a fixed type, name, link and
 * notice string and no state.
 */
using System.ComponentModel.Composition;
using Elronex.Library;

namespace Elronex.AlphaControl.ViewModels.SoftwareLicenses
{
    /// <summary>
    /// Exported through MEF as ISoftwareLicense, so importers pick this entry up without any manual
    /// registration.
    /// </summary>
    [Export(typeof(ISoftwareLicense))]
    class SoftwareDevExpress : ISoftwareLicense
    {
        #region ISoftwareLicense Members

        public SoftwareLicenseType LicenseType
        {
            get { return SoftwareLicenseType.Software; }
        }

        public string Name
        {
            get { return "Developer Express Inc."; }
        }

        public string Link
        {
            get { return "https://www.devexpress.com/"; }
        }

        public string Text
        {
            get { return "Copyright © 2000-2014 Developer Express Inc."; }
        }

        #endregion
    }
}
