/*
 * Covers the licence rules that alphaCONTROL starts with. A registration is written to a local
 * machine registry value and read back, and raw text in that value makes the read throw. A shell
 * started without a key opens the licence screen and refuses the main menu. The key check refuses
 * every key tried. The value is removed after each test, so no registration carries into the next
 * one.
 */
using System;
using Caliburn.Micro;
using Elronex.AlphaControl.Application.ViewModels;
using Elronex.AlphaControl.Application.ViewModels.Settings.SystemSettings;
using Elronex.Library;
using Elronex.Library.Licensing;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Microsoft.Win32;

namespace Elronex.A2.Tests
{
    /// <summary>
    /// The licence rules alphaCONTROL starts with: the registration stored in the machine registry, and the key
    /// check that no key passes.
    /// </summary>
    [TestClass]
    public class LicensingTests
    {
        private const string RegistryPath = @"SOFTWARE\ELRONEX\A2";
        private const string RegistryValue = "{0A3F436B-01CF-4057-96FA-806E7B71496E}";

        [TestCleanup]
        public void RemoveRegistration()
        {
            // When the key is absent, OpenSubKey yields null, and the null-conditional call below
            // then does nothing.
            using (var key = Registry.LocalMachine.OpenSubKey(RegistryPath, true))
            {
                // Passing false makes a missing value no error, so cleanup also works after tests
                // that never wrote one.
                key?.DeleteValue(RegistryValue, false);
            }
        }

        [TestMethod]
        public void Registration_WrittenToTheRegistry_IsReadBack_AndNoneReadsAsNull()
        {
            var service = new LicensingService();
            // Removed first, because a registration left by an earlier run would make the null
            // read fail.
            RemoveRegistration();
            Assert.IsNull(service.GetRegistryInfo());

            var written = new RegistryInfo { Name = "Fire Brigade North", Serial = "AAAAA-BBBBB-CCCCC-DDDDD-EEEEE" };
            Assert.AreEqual(LicensingRegistryInfoReturnCode.Success, service.SetRegistryInfo(written));

            var read = service.GetRegistryInfo();
            Assert.AreEqual(written.Name, read.Name);
            Assert.AreEqual(written.Serial, read.Serial);
        }

        [TestMethod]
        public void Registration_ThatIsNotLicenceData_ThrowsLicensingException()
        {
            var service = new LicensingService();
            // Writing plain text reports Success; only the later read rejects it.
            Assert.AreEqual(LicensingRegistryInfoReturnCode.Success, service.SetRegistryInfo("not licence data"));

            Assert.ThrowsException<LicensingException>(() => service.GetRegistryInfo());
        }

        [TestMethod]
        public void Shell_StartedWithoutAKey_OpensTheLicenceScreen_AndRefusesTheMainMenu()
        {
            // No key and an evaluation runtime that answers not licensed: a licence without type and days.
            ServiceLocator.Instance.Remove<IAlphaControlLicense>();
            ServiceLocator.Instance.Add<IAlphaControlLicense>(new Elronex.Library.Licensing.License());
            ServiceLocator.Instance.Remove<IEventAggregator>();
            ServiceLocator.Instance.Add<IEventAggregator>(new EventAggregator());
            // A no-op BuildUp stops Caliburn from injecting into the view models the shell
            // creates, since no container is set up here.
            IoC.BuildUp = instance => { };

            var shell = new ShellViewModel();
            Assert.IsInstanceOfType(shell.ActiveItem, typeof(SystemLicenseMinimalViewModel));
            Assert.IsTrue(shell.IsEvaluationExpired);

            shell.ShowMainMenu();
            Assert.IsNull(shell.ActiveItem);
        }

        [TestMethod]
        public void KeyCheck_RefusesEveryKey_ForThisVersionAndEveryOlderOne()
        {
            var service = new LicensingService();
            foreach (var key in new[] { "AAAAA-BBBBB-CCCCC-DDDDD-EEEEE", "12345-67890-ABCDE-FGHIJ-KLMNO", string.Empty })
            {
                // A fresh licence each round, so IsValid set by one key cannot carry into the
                // next.
                var license = new Elronex.Library.Licensing.License { Name = "Fire Brigade North", MaxVersion = 3 };

                // The key is passed as the assertion message to show which of the three failed,
                // including the empty one.
                Assert.IsFalse(service.IsLicenseValid(license, key), key);
                Assert.IsNull(service.FindDeprecatedLicenseFor(license, key), key);
                Assert.IsFalse(license.IsValid, key);
            }
        }
    }
}
