using System.Globalization;

namespace Elronex.Internationalization.Globalization
{
    /// <summary>
    /// Culture information that also carries the language identifier used by a device.
    /// </summary>
    public class CultureInfoWithDeviceSupport : CultureInfo
    {
        /// <summary>
        /// DeviceLanguageId is assigned only in these constructors, and the private setter keeps it
        /// fixed for the object's lifetime. The culture argument goes straight to CultureInfo.
        /// </summary>
        public CultureInfoWithDeviceSupport(int culture, int devId) : base(culture)
        {
            DeviceLanguageId = devId;
        }

        public CultureInfoWithDeviceSupport(string name, int devId) : base(name)
        {
            DeviceLanguageId = devId;
        }

        public CultureInfoWithDeviceSupport(int culture, int devId, bool userOverride) : base(culture, userOverride)
        {
            DeviceLanguageId = devId;
        }

        public CultureInfoWithDeviceSupport(string name, int devId, bool userOverride) : base(name, userOverride)
        {
            DeviceLanguageId = devId;
        }

        public int DeviceLanguageId { get; private set; }

        /// <summary>
        /// The native name with a capital first letter, as the language lists show it.
        /// </summary>
        public string Capitalize()
        {
            return ResourceStrings.Capitalize(this);
        }

    }
}
