/*
 * Holds a decoded application version reply and compares versions by major, minor and build,
 * ignoring the acknowledgement, echo and serial number fields.
 */
namespace Bootloader.WireTypes
{
    public struct ApplicationVersion
    {
        public byte AcknowledgementResponse;
        public byte CommandEcho;
        public byte MajorVersion;
        public byte MinorVersion;
        public ushort Build;
        public uint SerialNumber;

        /// <summary>
        /// This is an overload, not an override of object.Equals, so object.Equals and collections
        /// still use the default comparison of every field.
        /// </summary>
        public bool Equals(ApplicationVersion version)
        {
            return (this.MajorVersion == version.MajorVersion) && (this.MinorVersion == version.MinorVersion) && (this.Build == version.Build);
        }
        
        /// <summary>
        /// Compares major, then minor, then build: 2.0.0 beats 1.9.9, 1.2.5 beats 1.2.3, and equal
        /// versions give false.
        /// </summary>
        public bool GreaterThan(ApplicationVersion version)
        {
            if (this.MajorVersion > version.MajorVersion)
                return true;
            if (this.MajorVersion < version.MajorVersion)
                return false;
            if (this.MinorVersion > version.MinorVersion)
                return true;
            if (this.MinorVersion < version.MinorVersion)
                return false;
            if (this.Build > version.Build)
                return true;
            return false;
        }
    }
}
