using System;

namespace Elronex.Library.Licensing
{
    /// <summary>
    /// Validates licence keys, reads and writes the licence and the tag writer selection of this
    /// machine (registry), and answers which licence-gated parts may start.
    /// </summary>
    public interface ILicensingService
    {
        bool IsLicenseValid(IAlphaControlLicense license, string key);

        Version FindDeprecatedLicenseFor(IAlphaControlLicense license, string key);

        /// <summary>
        /// Null when no licence data is stored.
        /// </summary>
        RegistryInfo GetRegistryInfo();

        /// <summary>
        /// Registers via an elevated run of the entry program and returns its exit code.
        /// </summary>
        LicensingRegistryInfoReturnCode RegisterLicense(RegistryInfo registryInfo);

        LicensingRegistryInfoReturnCode SetRegistryInfo(RegistryInfo registryInfo);

        LicensingRegistryInfoReturnCode SetRegistryInfo(string registryInfo);

        LicensingRegistryInfoReturnCode SetTagWriterSelection(string selection);

        DeviceTypes SelectedTagWriter(IAlphaControlLicense license);

        bool CanStartG1(IAlphaControlLicense license);

        bool CanStartSls(IAlphaControlLicense license);
    }
}
