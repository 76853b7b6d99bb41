using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Security.Permissions;
using NuGet;

namespace Lib.FirmwareDownloads
{
    /// <summary>
    /// Default implementation of IFirmwareManager
    /// </summary>
    internal class FirmwareManager : IFirmwareManager
    {
        private readonly string _packageSource;
        private readonly string _appPackageId;
        private readonly IPackageRepositoryFactory _packageRepositoryFactory;
        private readonly PhysicalFileSystem _fileSystem;

        /// <summary>
        /// Creates an instance of FirmwareManager
        /// </summary>
        /// <seealso cref="FirmwareManagerFactory.GetManager"/>
        /// <param name="packageId">The file name of the package as found on the nuget feed</param>
        /// <param name="nugetUrl">The nuget feed url</param>
        /// <param name="baseDirectory">The location where the locally stored packages should be stored</param>
        internal FirmwareManager(string packageId, string nugetUrl, string baseDirectory)
        {
            // Local packages live under baseDirectory\packageId, each in a subfolder named by its
            // version, as AddPackage builds it.
            _fileSystem = new PhysicalFileSystem(Path.Combine(baseDirectory, packageId));
            _packageSource = nugetUrl;
            _appPackageId = packageId;
            _packageRepositoryFactory = new PackageRepositoryFactory();
        }

        /// <summary>
        /// Checks all the local folders for firmware packages
        /// </summary>
        /// <returns>List of all locally available firmware packages</returns>
        [FileIOPermission(SecurityAction.Assert, Unrestricted = true)]
        private List<IFirmwarePackage> CheckForLocalPackages()
        {
            var packages = new List<IFirmwarePackage>();

            // A missing storage folder means no local packages, not an error.
            if (!Directory.Exists(_fileSystem.Root))
            {
                return packages;
            }

            // Every subfolder is treated as a candidate package. Folders that fail to load are
            // dropped instead of aborting the scan.
            packages.AddRange(Directory.GetDirectories(_fileSystem.Root).Select(p =>
                                                                                    {
                                                                                        try
                                                                                        {
                                                                                            var package = FirmwareLoader.LoadFromFolder(p);
                                                                                            return package;
                                                                                        }
                                                                                        catch (Exception)
                                                                                        {
                                                                                            //No real handling to be done, if the parsing of a package fails it's probably not a package
                                                                                            //Not catching this will result in null packages being added, should be safe to catch
                                                                                            return null;
                                                                                        }
                                                                                    }).Where(package => package != null));

            return packages;
        }

        /// <summary>
        /// Gets the latest locally available version
        /// </summary>
        /// <remarks>
        /// No network connection is needed for this operation, implements IFirmwareManager
        /// </remarks>
        /// <see cref="IFirmwareManager.GetLatestLocalPackage()"/>
        /// <returns>The firmware package with the highest version number found locally</returns>
        public IFirmwarePackage GetLatestLocalPackage()
        {
            var allLocalPackages = CheckForLocalPackages();
            // Starts from the last entry and replaces it only on a strictly higher version. An
            // empty list gives null.
            IFirmwarePackage localFirmware = allLocalPackages.Any() ? allLocalPackages.Last() : null;

            if (localFirmware != null)
            {
                foreach (var package in allLocalPackages)
                {
                    if (package.Version > localFirmware.Version)
                    {
                        localFirmware = package;
                    }
                }
            }

            return localFirmware;
        }

        /// <summary>
        /// Retrieves all available firmware packages
        /// </summary>
        /// <remarks>
        /// This call is blocking and thus has to finish before this function returns, it is suggested you call this in a background thread
        /// | Network connection is required for this operation, implements IFirmwareManager
        /// </remarks>
        /// <see cref="IFirmwareManager.GetAllAvailableFirmwareListBlocking()"/>
        /// <returns>List of all firmware packages</returns>
        public IEnumerable<IFirmwarePackage> GetAllAvailableFirmwareListBlocking()
        {
            // Local packages come first. A remote version is added only when no local package has
            // the same version.
            var allPackages = CheckForLocalPackages();
            IPackageRepository repository = _packageRepositoryFactory.CreateRepository(_packageSource);
            IEnumerable<IPackage> serverPackages = repository.FindPackagesById(_appPackageId);

            foreach (var serverPackage in serverPackages)
            {
                // Compares the System.Version inside the NuGet version with the version read from
                // Description.xml, so the two must agree for a match.
                if (allPackages.Exists(p => p.Version.Equals(serverPackage.Version.Version)))
                {
                    continue;
                }

                IFirmwarePackage package = null;
                // GetPackageInformation downloads and unpacks each package to a temp folder, so
                // every new version costs network and disk work.
                try
                {
                    package = FirmwareExtractor.GetPackageInformation(serverPackage);
                }
                catch (Exception)
                {
                    //No real handling to be done, if the parsing of a package fails it's probably not a package
                    //Not catching this will result in null packages being added, should be safe to catch
                    //Not adding a version if package creation failed is the same as not having a released version;
                }

                // A package that failed to load is skipped. That version is then missing from the
                // result instead of being added as null.
                if (package != null)
                {
                    allPackages.Add(package);
                }
            }

            return allPackages;
        }

        /// <summary>
        /// Gets the most recent remote firmware
        /// </summary>
        /// <remarks>
        /// Network connection is required for this operation, implements IFirmwareManager
        /// </remarks>
        /// <see cref="IFirmwareManager.GetLatestRemoteFirmware()"/>
        /// <returns>The latests available firmware package on the nuget feed</returns>
        public IFirmwarePackage GetLatestRemoteFirmware()
        {
            IPackageRepository repository = _packageRepositoryFactory.CreateRepository(_packageSource);
            // The overload that takes only an id picks the highest version on the feed and returns
            // null when there is none.
            IPackage mostRecent = repository.FindPackage(_appPackageId);
            // Unlike the list methods, any failure here reaches the caller.
            return mostRecent != null ? FirmwareExtractor.GetPackageInformation(mostRecent) : null;
        }

        /// <summary>
        /// Gets the locally available versions
        /// </summary>
        /// <remarks>
        /// No network connection is needed for this operation, implements IFirmwareManager
        /// </remarks>
        /// <see cref="IFirmwareManager.GetLocalFirmwareList()"/>
        /// <returns>A list of local packages</returns>
        public IEnumerable<IFirmwarePackage> GetLocalFirmwareList()
        {
            return CheckForLocalPackages();
        }

        /// <summary>
        /// Gets the available firmware list from the internet
        /// </summary>
        /// <remarks>
        /// Network connection is required for this operation, implements IFirmwareManager
        /// </remarks>
        /// <see cref="IFirmwareManager.GetRemoteFirmwareList()"/>
        /// <returns>List of all available packages</returns>
        public IEnumerable<IFirmwarePackage> GetRemoteFirmwareList()
        {
            IPackageRepository repository = _packageRepositoryFactory.CreateRepository(_packageSource);
            IEnumerable<IPackage> serverPackages = repository.FindPackagesById(_appPackageId);
            // A package that fails becomes null and is filtered out. ToList forces all downloads
            // now instead of during enumeration.
            return (serverPackages.Select(p =>
            {
                try
                {
                    return FirmwareExtractor.GetPackageInformation(p);
                }
                catch (Exception)
                {
                    //No real handling to be done, if the parsing of a package fails it's probably not a package
                    //Not catching this will result in null packages being added, should be safe to catch
                    return null;
                }
            })).Where(p => p != null).
                        ToList();
        }

        /// <summary>
        /// Gets or retrieves a specific package
        /// </summary>
        /// <remarks>
        /// Possibly a network connection is needed for this operation, implements IFirmwareManager
        /// </remarks>
        /// <see cref="IFirmwareManager.GetPackageBlocking"/>
        /// <param name="package">The package that is to be acquired</param>
        /// <returns>The retrieved package</returns>
        /// <exception cref="ArgumentException">
        /// When the package was not retrieved by GetAvailableFirmwareListBlocking and is not available locally, it does not 
        /// belong to this repository
        /// </exception>
        public IFirmwarePackage GetPackageBlocking(IFirmwarePackage package)
        {
            // Local packages are returned unchanged, with no download.
            if (package.LocallyAvailable)
            {
                return package;
            }

            // Only packages read from the feed by this library carry the IPackage that the
            // download needs.
            var internalPackage = package as IInternalFirmwarePackage;
            if (internalPackage == null)
            {
                throw new ArgumentException("Package not of correct type, ensure package came from GetAvailableFirmwareListBlocking method");
            }

            return AddPackage(internalPackage.Package);
        }

        /// <summary>
        /// Adds a package to the local storage
        /// </summary>
        /// <param name="package">the package to be added</param>
        /// <returns>the firmware package as a IFirmwarePackage</returns>
        /// <exception cref="DownloadFailedException">
        /// If the package could not be added, throws this exception so it can be taken care of by higher classes
        /// <para>Note: no IO exceptions are thrown, instead this exception is thrown with the IO exception as inner</para>
        /// </exception>
        private IFirmwarePackage AddPackage(IPackage package)
        {
            string tempPath = Path.Combine(_fileSystem.Root, package.Version.Version.ToString());
            return FirmwareExtractor.ExtractPackage(tempPath, _fileSystem, package);
        }

        /// <summary>
        /// Adds a package from a file
        /// </summary>
        /// <param name="path">path to the package file</param>
        /// <returns>the installed package</returns>
        /// <exception cref="DownloadFailedException">
        /// If the file does not exist or is not valid (cannot be parsed, firmware files not found) 
        /// this exception is thrown <para>Note: no IO exceptions are thrown, instead this exception is thrown with the IO exception as inner</para></exception>
        public IFirmwarePackage AddPackage(string path)
        {
            // Reads a .nupkg or its .g1fw copy from disk. The target folder name comes from the
            // version in its manifest.
            IPackage package = new OptimizedZipPackage(path);
            return AddPackage(package);
        }
    }
}
