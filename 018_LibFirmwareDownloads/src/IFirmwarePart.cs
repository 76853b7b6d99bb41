namespace Lib.FirmwareDownloads
{
    /// <summary>
    /// Firmware part to all acessiple data
    /// </summary>
    public interface IFirmwarePart
    {
        /// <summary>
        /// The updatable part
        /// 
        /// Latest version of the update can be obtained from the package
        /// </summary>
        UpdatablePart Part { get; }

        /// <summary>
        /// The path to the file, the version returned is the latest version
        /// </summary>
        string FullPath { get; }
    }
}
