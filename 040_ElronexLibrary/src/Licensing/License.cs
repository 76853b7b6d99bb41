namespace Elronex.Library.Licensing
{
    public class License : IAlphaControlLicense
    {
        private bool _isKeyValidated;

        public string Name { get; set; }
        public int MaxVersion { get; set; }
        public LicenseTypes? LicenseType { get; set; }
        public Regioncodes? Regioncode { get; set; }
        public DeviceTypes? SupportedDevices { get; set; }
        public int DaysLeft { get; set; }
        public string Link { get; set; }

        /// <summary>
        /// A licence whose key passed IsLicenseKeyValid, or an evaluation (no licence type) with days
        /// left, as the trial runtime counts them; setting the other fields does not make it valid.
        /// </summary>
        public bool IsValid
        {
            get { return (_isKeyValidated && LicenseType.HasValue) || (!LicenseType.HasValue && DaysLeft > 0); }
        }

        /// <summary>
        /// The algorithm that ties a key to name, version, type, region and devices is not part
        /// of this code base, so no key can be verified: every key is refused.
        /// </summary>
        public bool IsLicenseKeyValid(string key)
        {
            _isKeyValidated = false;
            return _isKeyValidated;
        }

        public void CopyFrom(IAlphaControlLicense license)
        {
            if (license == null)
            {
                return;
            }

            Name = license.Name;
            MaxVersion = license.MaxVersion;
            LicenseType = license.LicenseType;
            Regioncode = license.Regioncode;
            SupportedDevices = license.SupportedDevices;
            DaysLeft = license.DaysLeft;
            Link = license.Link;
            // Only a licence valid through its key (it has a type) counts as key-validated; an
            // evaluation valid through its days does not.
            _isKeyValidated = license.IsValid && license.LicenseType.HasValue;
        }
    }
}
