/*
 * Checks the update path against a package folder. The test reads the version the about screen
 * shows and compiles a tiny setup program that only writes an empty marker file. It packs that
 * setup into a package one build number higher and points ELRONEX_UPDATE_SERVER at the folder. It
 * then drives the updater's blocking check and its update coroutine directly. Progress is read
 * from the dialog view model that the messenger hands to Handle.
 */
using System;
using System.CodeDom.Compiler;
using System.IO;
using System.Reflection;
using System.Threading;
using Caliburn.Micro;
using Elronex.AlphaControl.Application;
using Elronex.AlphaControl.Application.Coroutines;
using Elronex.AlphaControl.Application.Messages;
using Elronex.AlphaControl.Application.ViewModels.Dialogs;
using Elronex.AlphaControl.Application.ViewModels.Settings;
using Elronex.AlphaControl.Domain;
using Elronex.AutoUpdater;
using Microsoft.CSharp;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using NuGet;

namespace Elronex.A2.Tests
{
    /// <summary>
    /// The about screen's version is the one alphaCONTROL's update check compares with the newest package on the feed
    /// ELRONEX_UPDATE_SERVER names (a package folder here): a newer package is found, fetched and its setup started (a
    /// small program that leaves a file behind).
    /// </summary>
    [TestClass]
    public class AboutUpdateTests : IHandle<ShellModalDialogShowMessage>
    {
        /// <summary>
        /// Stays null until an update dialog message arrives, so the progress assertion throws if
        /// none was shown.
        /// </summary>
        private UpdateAppViewModel progress;

        public void Handle(ShellModalDialogShowMessage message)
        {
            // The null-coalescing keeps an earlier update view model when a message for some other
            // dialog passes through.
            progress = message.ViewModel as UpdateAppViewModel ?? progress;
        }

        [TestMethod]
        public void APackageNewerThanTheAboutScreenShows_IsFoundFetchedAndItsSetupStarted()
        {
            var messenger = new EventAggregator();
            // The subscription has to exist before the coroutine runs, or Handle never sees the
            // progress dialog.
            messenger.Subscribe(this);
            var shown = new Version(new AboutViewModel(new AppPrincipal(), messenger).Version);
            // A fresh Guid-named folder keeps concurrent or repeated runs from sharing a feed.
            var feed = Path.Combine(Path.GetTempPath(), "elronex-updates-" + Guid.NewGuid().ToString("N"));
            var installed = Path.Combine(feed, "installed");
            Directory.CreateDirectory(feed);
            var setup = Path.Combine(feed, "setup.exe");
            using (var compiler = new CSharpCodeProvider())
            {
                var program = "class Setup { static void Main() { System.IO.File.WriteAllText(@\"" + installed + "\", \"\"); } }";
                Assert.IsFalse(compiler.CompileAssemblyFromSource(new CompilerParameters { GenerateExecutable = true, OutputAssembly = setup }, program).Errors.HasErrors);
            }

            var newer = new Version(shown.Major, shown.Minor, shown.Build + 1, 0);
            var package = new PackageBuilder { Id = "A2Control", Version = new SemanticVersion(newer), Description = "alphaCONTROL" };
            package.Authors.Add("Elronex");
            package.Files.Add(new PhysicalPackageFile { SourcePath = setup, TargetPath = "tools/setup.exe" });
            using (var stream = File.Create(Path.Combine(feed, "A2Control.nupkg")))
            {
                package.Save(stream);
            }

            // Only the packaged copy of the setup is left, so the marker file can only come from a
            // setup fetched from the feed.
            File.Delete(setup);
            Environment.SetEnvironmentVariable("ELRONEX_UPDATE_SERVER", feed);
            IAppUpdater updater = null;
            try
            {
                // The updater the program builds at start; its timed check and, once the user agrees, its update
                // coroutine (the prompt between them ends in WPF's dispatcher, which Mono lacks).
                var updates = new UpdateHandler(messenger);
                // Reads the private field by reflection, so renaming "_updater" in UpdateHandler
                // breaks this line.
                updater = (IAppUpdater)typeof(UpdateHandler).GetField("_updater", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(updates);
                var check = updater.CheckForUpdateBlocking();
                Assert.IsTrue(check.UpdateAvailable);
                Assert.AreEqual(newer, check.UpdatePackage.Version.Version);

                var update = new UpdateAppCoroutine(updater, check, messenger);
                // Wait returns false after 30 seconds, so a stuck coroutine fails the test instead
                // of hanging it.
                Assert.IsTrue(update.ExecuteAsync().Wait(TimeSpan.FromSeconds(30)));
                Assert.IsTrue(update.Installed);
                Assert.AreEqual(100, progress.Progress);
                // Polls because the marker file can appear after the coroutine has already
                // finished.
                Assert.IsTrue(SpinWait.SpinUntil(() => File.Exists(installed), TimeSpan.FromSeconds(30)), "the setup did not run");
            }
            finally
            {
                // Null-conditional, because updater stays null if the handler or the reflection
                // call threw.
                updater?.RemoveUpdateTempFiles();
                Environment.SetEnvironmentVariable("ELRONEX_UPDATE_SERVER", null);
                Directory.Delete(feed, true);
            }
        }
    }
}
