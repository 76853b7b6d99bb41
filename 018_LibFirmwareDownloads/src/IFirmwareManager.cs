using System.Collections.Generic;
using System.Linq;

namespace Lib.FirmwareDownloads
{
    /// <summary>
    /// Interface for the main firmware manager object
    /// </summary>
    /// <remarks>
    /// Use FirmwareManagerFactory.GetManager() to get an instance of a IFirmwareManager
    /// </remarks>
    /// <seealso cref="FirmwareManagerFactory.GetManager"/>
    public interface IFirmwareManager
    {
        /// <summary>
        /// Gets the most recent remote firmware
        /// </summary>
        /// <remarks>
        /// Network connection is required for this operation
        /// </remarks>
        /// <returns>The latests available firmware package on the nuget feed</returns>
        IFirmwarePackage GetLatestRemoteFirmware();

        /// <summary>
        /// Gets the most recent locally available version
        /// </summary>
        /// <remarks>
        /// No network connection is needed for this operation
        /// </remarks>
        /// <returns>The firmware package with the highest version number found locally</returns>
        IFirmwarePackage GetLatestLocalPackage();

        /// <summary>
        /// Gets the locally available versions
        /// </summary>
        /// <remarks>
        /// No network connection is needed for this operation
        /// </remarks>
        /// <returns>A list of local packages</returns>
        IEnumerable<IFirmwarePackage> GetLocalFirmwareList();

        /// <summary>
        /// Gets the available firmware list from the internet
        /// </summary>
        /// <remarks>
        /// Network connection is required for this operation
        /// </remarks>
        /// <returns>List of all firmware packages</returns>
        IEnumerable<IFirmwarePackage> GetRemoteFirmwareList();

        /// <summary>
        /// Retrieves all available firmware packages
        /// </summary>
        /// <remarks>
        /// This call is blocking and thus has to finish before this function returns, it is suggested you call this in a background thread
        /// <para>
        /// Network connection is required for this operation
        /// </para>
        /// </remarks>
        /// <returns>List of all firmware packages</returns>
        IEnumerable<IFirmwarePackage> GetAllAvailableFirmwareListBlocking();

        /// <summary>
        /// Gets or retrieves a specific package
        /// </summary>
        /// <remarks>
        /// Possibly a network connection is needed for this operation
        /// </remarks>
        /// <param name="package">The package that is to be acquired</param>
        /// <returns>The retrieved package</returns>
        /// <exception cref="System.ArgumentException">
        /// When the package was not retrieved by GetAvailableFirmwareListBlocking and is not available locally, it does not 
        /// belong to this repository
        /// </exception>
        /// <exception cref="DownloadFailedException">
        /// When the package is to be downloaded and something goes wrong in that process
        /// </exception>
        IFirmwarePackage GetPackageBlocking(IFirmwarePackage package);

        /// <summary>
        /// Adds a package from a file
        /// </summary>
        /// <param name="path">path to the package file</param>
        /// <returns>the updated package from the added package</returns>
        /// <exception cref="DownloadFailedException">
        /// If the file does not exist or is not valid (cannot be parsed, firmware files not found) 
        /// this exception is thrown <para>Note: no IO exceptions are thrown, instead this exception is thrown with the IO exception as inner</para>
        /// </exception>
        IFirmwarePackage AddPackage(string path);
    }
}
