/*
 * Represents one bundled serialization library in the license list, with every property returning
 * a constant literal and no state.
 */
using System.ComponentModel.Composition;
using Elronex.Library;

namespace Elronex.AlphaControl.ViewModels.SoftwareLicenses
{
    /// <summary>
    /// The MEF export makes this entry visible to any importer of ISoftwareLicense, alongside the
    /// other license classes.
    /// </summary>
    [Export(typeof(ISoftwareLicense))]
    class SoftwareProtobuf_NET : ISoftwareLicense
    {
        #region ISoftwareLicense Members

        public SoftwareLicenseType LicenseType
        {
            get { return SoftwareLicenseType.Software; }
        }

        public string Name
        {
            get { return "Protobuf.NET"; }
        }

        public string Link
        {
            get { return "http://code.google.com/p/protobuf/"; }
        }

        public string Text
        {
            get { return "Copyright © 2008 Ben Carter (Apache 2.0 License)"; }
        }

        #endregion
    }
}
