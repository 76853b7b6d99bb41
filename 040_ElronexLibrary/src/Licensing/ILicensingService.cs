/*
 * Declares the licensing operations: checking a licence key, finding an older version a key still
 * fits, reading and writing stored licence data, and choosing the tag writer a licence allows. The
 * write methods return LicensingRegistryInfoReturnCode values.
 */
namespace Elronex.Library.Licensing
{
    public interface ILicensingService
    {
        #region Methods

        bool IsLicenseValid(
            IAlphaControlLicense license,
            string key
        );

        System.Version FindDeprecatedLicenseFor(
            IAlphaControlLicense license,
            string key);

        RegistryInfo GetRegistryInfo();

        LicensingRegistryInfoReturnCode RegisterLicense(RegistryInfo registryInfo);

        LicensingRegistryInfoReturnCode SetRegistryInfo(RegistryInfo registryInfo);

        LicensingRegistryInfoReturnCode SetRegistryInfo(string registryInfo);

        DeviceTypes SelectedTagWriter(IAlphaControlLicense license);

        #endregion

    } // end ILicensingService interface
} // end Licensing namespace
