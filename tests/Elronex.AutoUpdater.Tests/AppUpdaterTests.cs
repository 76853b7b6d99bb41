using System;
using System.IO;
using System.Text;
using Elronex.AutoUpdater;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using NuGet;

namespace Elronex.AutoUpdater.Tests
{
    /// <summary>
    /// The update job against a package folder the setting ELRONEX_UPDATE_SERVER points at (the
    /// server address in the program is never contacted).
    /// </summary>
    [TestClass]
    public class AppUpdaterTests
    {
        private string feed;

        [TestInitialize]
        public void MakeFeed()
        {
            feed = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(feed);
            var builder = new PackageBuilder { Id = "ElronexLink", Version = new SemanticVersion("2.1.0"), Description = "update" };
            builder.Authors.Add("test");
            var setup = Path.Combine(feed, "setup.exe");
            File.WriteAllText(setup, "installer");
            builder.Files.Add(new PhysicalPackageFile { SourcePath = setup, TargetPath = "tools/setup.exe" });
            using (var stream = File.Create(Path.Combine(feed, "ElronexLink.2.1.0.nupkg"))) builder.Save(stream);
            File.Delete(setup);
            Environment.SetEnvironmentVariable("ELRONEX_UPDATE_SERVER", feed);
        }

        [TestCleanup]
        public void RemoveFeed()
        {
            Environment.SetEnvironmentVariable("ELRONEX_UPDATE_SERVER", null);
            Directory.Delete(feed, true);
        }

        [TestMethod]
        public void NewerPackageIsFoundFetchedAndItsSetupExtracted()
        {
            var updater = AppUpdaterBuilder.BuildApplicationUpdater("ElronexLink", "http://updates.example/SoftwareUpdates",
                null, null, new VersionOf(new Version(2, 0)), null, "setup.exe");

            var check = updater.CheckForUpdateBlocking();
            Assert.IsTrue(check.UpdateAvailable);
            var installed = updater.ApplyPreparedUpdateBlocking(updater.PrepareUpdate(check));

            Assert.IsTrue(installed.UpdateSuccessful);
            Assert.AreEqual("installer", File.ReadAllText(installed.SetupFile, Encoding.ASCII));
            Assert.IsTrue(updater.OldUpdateExists);
            updater.RemoveUpdateTempFiles();
            Assert.IsFalse(updater.OldUpdateExists);
        }

        [TestMethod]
        public void SameOrOlderVersionIsNoUpdate()
        {
            var updater = AppUpdaterBuilder.BuildApplicationUpdater("ElronexLink", "http://updates.example/SoftwareUpdates",
                versionProvider: new VersionOf(new Version(2, 1, 0)));

            Assert.IsFalse(updater.CheckForUpdateBlocking().UpdateAvailable);
        }

        private class VersionOf : IAppVersionProvider
        {
            public VersionOf(Version version) { CurrentVersion = version; }
            public Version CurrentVersion { get; private set; }
        }
    }
}
