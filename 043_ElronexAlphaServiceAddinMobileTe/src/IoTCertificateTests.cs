/*
 * Tests for IotCertificate, which takes a service locator and resolves a settings object through
 * it. The mocked settings report a fixed file name and hand back one MobileSettings instance,
 * which each test can change before it creates the certificate. The tests check that the
 * certificate file sits in the settings file's directory and that it uses a default name when
 * ClientCertificate is empty. They also check that saving and loading surface the expected
 * exceptions.
 */
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Moq;
using Elronex.Library;
using Elronex.AlphaService.Mobile;
using System;
using System.IO;
using System.Security.Cryptography;

namespace Elronex.AlphaService.Addin.MobileTests
{
    /// <summary>
    /// Tests where IotCertificate names and stores its certificate file and how loading and saving
    /// fail. The mocks are built before each test.
    /// </summary>
    [TestClass]
    public class IoTCertificateTests
    {
        /// <summary>
        /// Backslashes are swapped for the platform separator so that Path can split the value into
        /// directory and name on Windows and Unix alike; on Unix the value becomes
        /// c:/tmp/test/settings.xml.
        /// </summary>
        private static readonly string DEFAULT_SETTINGS_FILENAME = @"c:\tmp\test\settings.xml".Replace('\\', Path.DirectorySeparatorChar);
        private Mock<IServiceLocator> _mockServiceLocator;
        #region member variables
        #region mock instances
        Mock<Library.Settings.ISettings> _mockSettings;
        #endregion mock instances
        private MobileSettings _mobileSettings;
        #endregion member variables

        [TestInitialize]
        public void Setup()
        {
            _mobileSettings = new MobileSettings();
            _mockSettings = new Mock<Library.Settings.ISettings>();
            _mockSettings.SetupGet(m => m.FileName).Returns(DEFAULT_SETTINGS_FILENAME);
            // The lambda returns the field's value at call time, so IotCertificate reads whatever
            // changes a test has made to _mobileSettings.
            _mockSettings.Setup(m => m.Read(It.IsAny<MobileSettings>())).Returns(() => _mobileSettings);
            _mockServiceLocator = new Mock<IServiceLocator>();
            // ISettings is the only service set up, and it is how IotCertificate reaches the
            // mocked file name and MobileSettings.
            _mockServiceLocator.Setup(m => m.Resolve<Library.Settings.ISettings>()).Returns(_mockSettings.Object);
        }

        [TestMethod]
        public void FileName_ReturnsSettingsPath()
        {
            // call method under test
            var filename = new Addin.Mobile.IotCertificate(_mockServiceLocator.Object).FileName;

            // evaluate the results
            Assert.AreEqual(Path.GetDirectoryName(DEFAULT_SETTINGS_FILENAME), Path.GetDirectoryName(filename));
        }

        [TestMethod]
        public void FileName_WithEmptyCertFileName_ReturnsDefaultName()
        {
            // setup
            _mobileSettings.ClientCertificate = string.Empty;

            // call method under test
            var filename = new Addin.Mobile.IotCertificate(_mockServiceLocator.Object).FileName;

            // evaluate the results
            Assert.AreEqual("elronex-a2-iot.pfx", Path.GetFileName(filename));
        }

        [TestMethod]
        public void FileName_WithGivenCertFileName_ReturnsCertFileName()
        {
            // setup
            _mobileSettings.ClientCertificate = "bla.test";

            // call method under test
            var filename = new Addin.Mobile.IotCertificate(_mockServiceLocator.Object).FileName;

            // evaluate the results
            Assert.AreEqual("bla.test", Path.GetFileName(filename));
        }

        /// <summary>
        /// The test relies on the settings directory not existing on the test machine, so that the
        /// write throws DirectoryNotFoundException.
        /// </summary>
        [ExpectedException(typeof(DirectoryNotFoundException))]
        [TestMethod]
        public void SaveToFile_CreatesFile()
        {
            // Setup test data
            var testdata = new byte[] { 0, 1, 2 };
            var cut = new Addin.Mobile.IotCertificate(_mockServiceLocator.Object);

            // call method under test
            try
            {
                cut.SaveToFile(testdata);
            }
            catch (Exception except)
            {
                // The exception message must name the target path. The exception is then rethrown
                // so that ExpectedException still sees its type.
                Assert.IsTrue(except.Message.Contains(cut.FileName), $"Message {except.Message} dos not contain expected filename {cut.FileName}");
                throw;
            }
        }

        /// <summary>
        /// The test expects loading with the default setup to throw CryptographicException; any
        /// other outcome fails it.
        /// </summary>
        [ExpectedException(typeof(CryptographicException))]
        [TestMethod]
        public void LoadFromFileFails()
        {
            // call method under test
            new Addin.Mobile.IotCertificate(_mockServiceLocator.Object).LoadFromFile();
        }
    }
}
