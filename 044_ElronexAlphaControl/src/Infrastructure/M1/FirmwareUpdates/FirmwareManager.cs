/*
 * Manages firmware packages for one package id, kept in version-named subfolders under a local
 * root and fetched from a NuGet feed. Local lists load every subfolder as a package and switch it
 * to the current culture. Remote lists read package information through FirmwareExtractor without
 * keeping files, and GetPackageBlocking extracts a remote package into its version folder, where
 * the local lists then find it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using NuGet;

namespace Elronex.AlphaControl.Infrastructure.M1.FirmwareUpdates
{
    class FirmwareManager : IFirmwareManager
    {
        private readonly string _packageSource;
        private readonly string _appPackageId;
        private readonly NuGet.IPackageRepositoryFactory _packageRepositoryFactory;
        private readonly NuGet.PhysicalFileSystem _fileSystem;

        internal FirmwareManager(string packageId, string nugetUrl, string baseDirectory)
        {
            _fileSystem = new NuGet.PhysicalFileSystem(Path.Combine(baseDirectory, packageId));
            _packageSource = nugetUrl;
            _appPackageId = packageId;
            _packageRepositoryFactory = new NuGet.PackageRepositoryFactory();
        }

        private List<IFirmwarePackage> CheckForLocalPackages()
        {
            List<IFirmwarePackage> packages = new List<IFirmwarePackage>();
            if (Directory.Exists(_fileSystem.Root))
            {
                // A folder that fails to load, for example one without a readable Info.xml, is
                // left out instead of failing the whole list.
                packages.AddRange(Directory.GetDirectories(_fileSystem.Root)
                        .Select(p =>
                        {
                            try
                            {
                                IFirmwarePackage firmwarePackage = FirmwareLoader.LoadFromFolder(p);
                                firmwarePackage.SwitchCulture(CultureInfo.CurrentCulture);
                                return firmwarePackage;
                            }
                            catch (Exception)
                            {
                                return null;
                            }
                        })
                        .Where(package => package != null));
            }
            return packages;
        }

        public IFirmwarePackage GetLatestLocalPackage()
        {
            List<IFirmwarePackage> packages = CheckForLocalPackages();

            // With no loadable folder the result is null. Otherwise the last folder is the
            // starting point and is replaced only by a strictly higher Version: for 1.0, 2.0, 1.5
            // it starts at 1.5 and ends at 2.0.
            IFirmwarePackage newestPackage = packages.Any() ? packages.Last() : null;

            if (newestPackage != null)
            {
                foreach (IFirmwarePackage package in packages)
                {
                    if (package.Version > newestPackage.Version)
                    {
                        newestPackage = package;
                    }
                }
            }

            return newestPackage;
        }

        public IEnumerable<IFirmwarePackage> GetAllAvailableFirmwareListBlocking()
        {
            var localPackages = CheckForLocalPackages();

            // Server versions already present locally are skipped by comparing System.Version
            // values; a server package whose information cannot be read is silently left out.
            foreach (NuGet.IPackage serverPackage in _packageRepositoryFactory.CreateRepository(_packageSource).FindPackagesById(_appPackageId))
            {
                if (!localPackages.Exists(p => p.Version.Equals(serverPackage.Version.Version)))
                {
                    IFirmwarePackage remoteFirmwarePackage = null;
                    try
                    {
                        remoteFirmwarePackage = FirmwareExtractor.GetPackageInformation(serverPackage);
                    }
                    catch
                    {
                    }

                    if (remoteFirmwarePackage != null)
                    {
                        localPackages.Add(remoteFirmwarePackage);
                    }
                }
            }
            // The result mixes locally available packages with remote-only ones, which have
            // LocallyAvailable false.
            return localPackages;
        }

        public IFirmwarePackage GetLatestRemoteFirmware()
        {
            var repository = _packageRepositoryFactory.CreateRepository(_packageSource);
            NuGet.IPackage package = repository.FindPackage(_appPackageId);
            // A null from FindPackage gives a null result; otherwise only the package information
            // is read and nothing stays on disk.
            return package != null ? FirmwareExtractor.GetPackageInformation(package) : null;
        }

        public IEnumerable<IFirmwarePackage> GetLocalFirmwareList()
        {
            return CheckForLocalPackages();
        }

        public IEnumerable<IFirmwarePackage> GetRemoteFirmwareList()
        {
            var repository = _packageRepositoryFactory.CreateRepository(_packageSource);
            // Unlike GetLatestRemoteFirmware, a failing package is dropped here; ToList runs all
            // downloads before returning.
            return repository.FindPackagesById(_appPackageId)
                    .Select(p => {
                        try
                        {
                            return FirmwareExtractor.GetPackageInformation(p);
                        }
                        catch (Exception)
                        {
                            return null;
                        }
                    })
                    .Where(p => p != null).ToList();
        }

        public IFirmwarePackage GetPackageBlocking(IFirmwarePackage package)
        {
            // A local package is returned unchanged; otherwise the NuGet package wrapped by a
            // remote FirmwarePackage is extracted under the root.
            if (package.LocallyAvailable)
            {
                return package;
            }
            return AddPackage((package as FirmwarePackage).Package);
        }

        private IFirmwarePackage AddPackage(NuGet.IPackage package)
        {
            // The target folder is the version string, so extracting the same version again
            // replaces that folder.
            return FirmwareExtractor.ExtractPackage(Path.Combine(_fileSystem.Root, package.Version.Version.ToString()), _fileSystem, package);
        }

        public IFirmwarePackage AddPackage(string path)
        {
            // Opens a package file from disk and extracts it like a feed package.
            var package = new NuGet.OptimizedZipPackage(path);
            return AddPackage(package);
        }
    }
}
