namespace Elronex.Library.Licensing
{
    /// <summary>
    /// The licence of this machine: who it is registered to and what its key covers. Type,
    /// region and devices stay null until a key has been validated.
    /// </summary>
    public interface IAlphaControlLicense
    {
        string Name { get; set; }
        int MaxVersion { get; set; }
        LicenseTypes? LicenseType { get; set; }
        Regioncodes? Regioncode { get; set; }
        DeviceTypes? SupportedDevices { get; set; }
        int DaysLeft { get; set; }
        string Link { get; set; }
        bool IsValid { get; }

        /// <summary>
        /// True when key was issued for this name, version, type, region and devices.
        /// </summary>
        bool IsLicenseKeyValid(string key);

        void CopyFrom(IAlphaControlLicense license);
    }
}
