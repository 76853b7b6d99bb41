/*
 * Update pipeline for a program shipped as a NuGet package. The builder resolves the feed and the
 * default folders. AppUpdater then runs the steps in order: it checks for a newer release,
 * downloads the .nupkg into the temp folder, extracts the setup file next to it and starts that
 * setup. Each step returns a small result object that the next step takes. The temp folder is the
 * state shared by all steps: its presence is read as a leftover update, and RemoveUpdateTempFiles
 * deletes it.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using NuGet;

namespace Elronex.AutoUpdater
{
    /// <summary>
    /// Supplies the version the running program compares against the newest package.
    /// </summary>
    public interface IAppVersionProvider
    {
        Version CurrentVersion { get; }
    }

    /// <summary>
    /// Result of a check: the newest package on the server, if newer than the running version.
    /// </summary>
    public interface IUpdateCheck
    {
        bool UpdateAvailable { get; }
        IPackage UpdatePackage { get; }
    }

    public interface IPreparedUpdate
    {
        string PackageFile { get; }
    }

    public interface IInstalledUpdate
    {
        bool UpdateSuccessful { get; }
        string SetupFile { get; }
    }

    public interface IAppUpdater
    {
        bool OldUpdateExists { get; }
        IUpdateCheck CheckForUpdateBlocking();
        IPreparedUpdate PrepareUpdate(IUpdateCheck update, Action<int> progress = null);
        IInstalledUpdate ApplyPreparedUpdateBlocking(IPreparedUpdate update);
        void LaunchInstalledUpdate(IInstalledUpdate update);
        void RemoveUpdateTempFiles();
    }

    public static class AppUpdaterBuilder
    {
        /// <summary>
        /// The server is the NuGet feed that holds the program's package (id = packageId).
        /// The setting "UpdateServer" (appSettings or environment variable ELRONEX_UPDATE_SERVER)
        /// replaces it; nothing is contacted before CheckForUpdateBlocking.
        /// </summary>
        public static IAppUpdater BuildApplicationUpdater(string packageId, string updateServer,
            string tempDirectory = null, string installDirectory = null, IAppVersionProvider versionProvider = null,
            ICredentials credentials = null, string setupName = "setup.exe")
        {
            // The environment variable wins over the appSettings entry, and the parameter is used
            // only when both are null or empty.
            var server = Environment.GetEnvironmentVariable("ELRONEX_UPDATE_SERVER");
            if (string.IsNullOrEmpty(server)) server = ConfigurationManager.AppSettings["UpdateServer"];
            if (string.IsNullOrEmpty(server)) server = updateServer;
            // By default the temp folder is the system temp path plus packageId + "Update" (for
            // example "Foo" gives ...\FooUpdate), and the install folder is the application base
            // directory.
            return new AppUpdater(packageId, server,
                tempDirectory ?? Path.Combine(Path.GetTempPath(), packageId + "Update"),
                installDirectory ?? AppDomain.CurrentDomain.BaseDirectory,
                versionProvider, setupName ?? "setup.exe");
        }
    }

    internal class AppUpdater : IAppUpdater
    {
        private readonly string packageId;
        private readonly string server;
        private readonly string tempDirectory;
        private readonly string installDirectory;
        private readonly IAppVersionProvider versionProvider;
        private readonly string setupName;

        public AppUpdater(string packageId, string server, string tempDirectory, string installDirectory,
            IAppVersionProvider versionProvider, string setupName)
        {
            this.packageId = packageId;
            this.server = server;
            this.tempDirectory = tempDirectory;
            this.installDirectory = installDirectory;
            this.versionProvider = versionProvider;
            this.setupName = setupName;
        }

        public bool OldUpdateExists
        {
            // Only checks that the temp folder exists, whatever it contains.
            get { return Directory.Exists(tempDirectory); }
        }

        private Version CurrentVersion
        {
            get
            {
                // Falls back to the entry assembly's version, and to 0.0 when there is no entry
                // assembly, so any release on the feed then counts as newer.
                if (versionProvider != null) return versionProvider.CurrentVersion;
                var entry = Assembly.GetEntryAssembly();
                return entry != null ? entry.GetName().Version : new Version(0, 0);
            }
        }

        public IUpdateCheck CheckForUpdateBlocking()
        {
            var repository = PackageRepositoryFactory.Default.CreateRepository(server);
            // Only release versions are kept. They are sorted by their semantic version and the
            // highest is taken, and FirstOrDefault gives null when the feed has none.
            var newest = repository.FindPackagesById(packageId)
                .Where(p => p.IsReleaseVersion())
                .OrderByDescending(p => p.Version)
                .FirstOrDefault();
            var available = newest != null && Normalize(newest.Version.Version) > Normalize(CurrentVersion);
            return new UpdateCheck { UpdateAvailable = available, UpdatePackage = newest };
        }

        /// <summary>
        /// Missing components count as 0, so 2.1 and 2.1.0.0 are the same version.
        /// </summary>
        private static Version Normalize(Version version)
        {
            // Version reports unset Build or Revision as -1, and Math.Max turns that into 0.
            return new Version(version.Major, version.Minor, Math.Max(version.Build, 0), Math.Max(version.Revision, 0));
        }

        public IPreparedUpdate PrepareUpdate(IUpdateCheck update, Action<int> progress = null)
        {
            // PrepareUpdate must only follow a check that found an update; otherwise it throws
            // before touching the disk.
            if (update == null || !update.UpdateAvailable) throw new InvalidOperationException("No update available.");
            Directory.CreateDirectory(tempDirectory);
            var file = Path.Combine(tempDirectory, packageId + "." + update.UpdatePackage.Version + ".nupkg");
            using (var source = update.UpdatePackage.GetStream())
            using (var target = File.Create(file))
            {
                var buffer = new byte[81920];
                long total = 0;
                int read;
                while ((read = source.Read(buffer, 0, buffer.Length)) > 0)
                {
                    target.Write(buffer, 0, read);
                    total += read;
                    // Progress is reported only for seekable streams of known length. It is
                    // computed in long arithmetic: 40960 of 163840 bytes gives 25.
                    if (progress != null && source.CanSeek && source.Length > 0) progress((int)(100 * total / source.Length));
                }
            }
            // The final 100 is reported even when the stream gave no intermediate progress.
            if (progress != null) progress(100);
            return new PreparedUpdate { PackageFile = file };
        }

        public IInstalledUpdate ApplyPreparedUpdateBlocking(IPreparedUpdate update)
        {
            var package = new ZipPackage(update.PackageFile);
            // Matches the file name alone, in any folder of the package and ignoring case, and
            // takes the first match.
            var setup = package.GetFiles().FirstOrDefault(f =>
                string.Equals(Path.GetFileName(f.Path), setupName, StringComparison.OrdinalIgnoreCase));
            // A package without the setup file gives an unsuccessful result with no SetupFile,
            // which LaunchInstalledUpdate then ignores.
            if (setup == null) return new InstalledUpdate { UpdateSuccessful = false };
            // The setup file is written into the temp folder; File.Create replaces an existing
            // file of that name.
            var setupFile = Path.Combine(tempDirectory, setupName);
            using (var source = setup.GetStream())
            using (var target = File.Create(setupFile))
            {
                source.CopyTo(target);
            }
            return new InstalledUpdate { UpdateSuccessful = true, SetupFile = setupFile };
        }

        public void LaunchInstalledUpdate(IInstalledUpdate update)
        {
            if (update == null || !update.UpdateSuccessful) return;
            // Shell execute starts the setup with the install folder as its working directory and
            // does not wait for it.
            Process.Start(new ProcessStartInfo(update.SetupFile) { WorkingDirectory = installDirectory, UseShellExecute = true });
        }

        public void RemoveUpdateTempFiles()
        {
            try
            {
                // Errors from a locked or protected file are swallowed, so the folder can stay and
                // OldUpdateExists can remain true.
                if (Directory.Exists(tempDirectory)) Directory.Delete(tempDirectory, true);
            }
            catch (IOException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }
        }

        /// <summary>
        /// Private result types: only AppUpdater creates them, and the setters are reachable only
        /// through these classes.
        /// </summary>
        private class UpdateCheck : IUpdateCheck
        {
            public bool UpdateAvailable { get; set; }
            public IPackage UpdatePackage { get; set; }
        }

        private class PreparedUpdate : IPreparedUpdate
        {
            public string PackageFile { get; set; }
        }

        private class InstalledUpdate : IInstalledUpdate
        {
            public bool UpdateSuccessful { get; set; }
            public string SetupFile { get; set; }
        }
    }
}
