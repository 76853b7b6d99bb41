using System.Runtime.InteropServices;
using Elronex.Serialization;

namespace Bootloader.WireTypes
{
    /// <summary>
    /// While a programmer is downloading, do not return the application verion with the ack.
    /// Wait until the entire image has been downloaded.
    /// This will allow the device to run for a while to make sure the download worked.
    /// </summary>
    [LittleEndian]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ApplicationVersion
    {
        public byte AcknowledgementResponse;
        public byte CommandEcho;
        public byte MajorVersion;
        public byte MinorVersion;
        public ushort Build;
        public uint SerialNumber;

        /// <summary>
        /// Byte that unprogrammed flash reads back as, set by the caller before GreaterThan is
        /// used.
        /// </summary>
        internal byte FillChar { get; set; }

        /// <summary>
        /// Compares only the version fields, so ack, echo and serial number do not take part.
        /// </summary>
        public bool Equals(ApplicationVersion version)
        {
            return
                MajorVersion == version.MajorVersion &&
                MinorVersion == version.MinorVersion &&
                Build == version.Build;
        }

        /// <summary>
        /// Returns true when the other version is all fill bytes (blank flash) or this one is
        /// strictly newer. Equal versions return false. Example: 2.1 build 5 is greater than 2.1
        /// build 4, and 2.0 build 9 is not greater than 2.1 build 0.
        /// </summary>
        public bool GreaterThan(ApplicationVersion thatVersion)
        {
            //You are empty, I have data
            if (thatVersion.MajorVersion == FillChar &&
                thatVersion.MinorVersion == FillChar &&
                thatVersion.Build == (ushort)((FillChar << 8) | FillChar))
            {
                return true;
            }

            if (MajorVersion < thatVersion.MajorVersion) return false;
            if (MajorVersion > thatVersion.MajorVersion) return true;
            if (MinorVersion < thatVersion.MinorVersion) return false;
            if (MinorVersion > thatVersion.MinorVersion) return true;
            if (Build > thatVersion.Build) return true;

            return false;
        }
    }
}
