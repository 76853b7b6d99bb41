/*
 * Describes one bundled library for the license list: every property returns a fixed literal, so
 * the entry never changes at runtime.
 */
using System.ComponentModel.Composition;
using Elronex.Library;

namespace Elronex.AlphaControl.ViewModels.SoftwareLicenses
{
    /// <summary>
    /// The MEF export adds this entry to any ImportMany of ISoftwareLicense along with the other
    /// license classes.
    /// </summary>
    [Export(typeof(ISoftwareLicense))]
    class SoftwareNLog : ISoftwareLicense
    {
        #region ISoftwareLicense Members

        public SoftwareLicenseType LicenseType
        {
            get { return SoftwareLicenseType.Software; }
        }

        public string Name
        {
            get { return "NLog Software"; }
        }

        public string Link
        {
            get { return "http://nlog-project.org/"; }
        }

        public string Text
        {
            // Holds only a brief notice line, not the full license body.
            get { return "Copyright © 2004-2011 Tom Miller (NLog License)"; }
        }

        #endregion
    }
}
