using NuGet;

namespace Lib.FirmwareDownloads
{
    /// <summary>
    /// Internal use interface to obtain the package information, used by the firmware manager
    /// </summary>
    internal interface IInternalFirmwarePackage : IFirmwarePackage
    {
        /// <summary>
        /// The packages itself
        /// </summary>
        IPackage Package { get; }
    }
}
