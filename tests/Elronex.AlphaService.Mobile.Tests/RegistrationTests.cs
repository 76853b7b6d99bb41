/*
 * Drives RegisterNodeInCloudHandler against a local REST endpoint. Settings, common settings and
 * the database shim are mocked, and a real IotCertificate works inside a fresh temporary folder.
 * With a valid code, the handler must save a certificate with its private key, store the
 * registration once and queue a completion message. With an unknown code, it must store nothing,
 * leave no certificate file and queue no message.
 */
using System.IO;
using System.Linq;
using Elronex.AlphaService.Addin.Mobile;
using Elronex.AlphaService.Contracts;
using Elronex.AlphaService.Messages.Cloud;
using Elronex.AlphaService.Mobile.Messages;
using Elronex.AlphaService.Mobile.RestApi;
using Elronex.AlphaService.Mobile.RestApi.ApiCalls;
using Elronex.Library;
using Elronex.Library.Settings;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Moq;

namespace Elronex.AlphaService.Mobile.Tests
{
    /// <summary>
    /// Registration of the node with the cloud's REST endpoint, here the local one started by .ci/setup.d/mosquitto.sh.
    /// </summary>
    [TestClass]
    public class RegistrationTests
    {
        private const string Endpoint = "http://127.0.0.1:4201";
        /// <summary>
        /// Per-test temporary folder; the settings file name points into it, and the unknown-code
        /// test looks for the certificate file there.
        /// </summary>
        private string _folder;
        private Mock<IDatabaseShim> _shim;
        private Mock<IServiceLocator> _locator;
        private Mock<ISettings> _settings;

        [TestInitialize]
        public void Setup()
        {
            // A random name under the temp path keeps tests from seeing each other's files.
            _folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(_folder);
            _settings = new Mock<ISettings>();
            _settings.SetupGet(m => m.FileName).Returns(Path.Combine(_folder, "alphaService.xml"));
            // A default MobileSettings unless a test replaces this setup, as the client-id test
            // does.
            _settings.Setup(m => m.Read(It.IsAny<MobileSettings>())).Returns(new MobileSettings());
            var commonSettings = new Mock<ICommonSettings>();
            commonSettings.SetupGet(m => m.UniqueSystemId).Returns("node-1");
            _shim = new Mock<IDatabaseShim>();
            _locator = new Mock<IServiceLocator>();
            _locator.Setup(m => m.Resolve<ISettings>()).Returns(_settings.Object);
            _locator.Setup(m => m.Resolve<ICommonSettings>()).Returns(commonSettings.Object);
            _locator.Setup(m => m.Resolve<IDatabaseShim>()).Returns(_shim.Object);
            // A real IotCertificate built on the same locator, so saving and loading touch actual
            // files.
            _locator.Setup(m => m.Resolve<IIotCertificate>()).Returns(new IotCertificate(_locator.Object));
        }

        [TestCleanup]
        public void Cleanup()
        {
            // Deletes the folder recursively, including any saved certificate.
            Directory.Delete(_folder, true);
        }

        private RegisterNodeInCloudResponse Register(RegisterNodeInCloudHandler handler, string code)
        {
            // Builds a real REST client aimed at Endpoint, so each registration is an HTTP call to
            // the local server.
            var connectionData = new RestApiConnectionData(new MobileSettings { RestApiConnectionString = Endpoint }, _locator.Object);
            var args = new RestApiCallArgs { RestClient = new RestClientFactory().Create(connectionData) };
            return handler.Execute(args, new RegisterNodeInCloudRequest { code = code, name = "Station 1" });
        }

        [TestMethod]
        public void Register_WithValidCode_SavesCertificateAndStoresRegistration()
        {
            var handler = new RegisterNodeInCloudHandler(_locator.Object);

            var response = Register(handler, "A2-TEST-CODE");

            Assert.AreEqual(RegisterNodeInCloudResponse.State.SUCCESS, response.state);
            Assert.AreEqual("Test Company", response.customer_name);
            // A fresh IotCertificate must load the saved certificate from disk, private key
            // included.
            Assert.IsTrue(new IotCertificate(_locator.Object).LoadFromFile().HasPrivateKey);
            // Every argument but the second is checked exactly, and the call must happen once.
            _shim.Verify(m => m.StoreCloudRegistration("node-1", It.IsAny<string>(), "test-customer", "Station 1", "Test Company",
                "a2-node-node-1", "localhost", Endpoint), Times.Once());
            Assert.IsInstanceOfType(handler.GetAdditionalMessages().Single(), typeof(MobileMessageRegistrationComplete));
        }

        [TestMethod]
        public void Register_WithAClientIdSet_StoresTheRegistrationUnderTheIdTheConnectionLooksUp()
        {
            var mobileSettings = new MobileSettings { ClientId = "client-7", RestApiConnectionString = Endpoint };
            _settings.Setup(m => m.Read(It.IsAny<MobileSettings>())).Returns(mobileSettings);

            var response = Register(new RegisterNodeInCloudHandler(_locator.Object), "A2-TEST-CODE");

            Assert.AreEqual(RegisterNodeInCloudResponse.State.SUCCESS, response.state);
            // The expected id comes from RestApiConnectionData itself, so the test holds whatever
            // mapping from ClientId the connection uses.
            var clientId = new RestApiConnectionData(mobileSettings, _locator.Object).ClientId;
            _shim.Verify(m => m.StoreCloudRegistration(clientId, It.IsAny<string>(), It.IsAny<string>(), It.IsAny<string>(), It.IsAny<string>(),
                It.IsAny<string>(), It.IsAny<string>(), It.IsAny<string>()), Times.Once());
        }

        [TestMethod]
        public void Register_WithUnknownCode_ReportsInvalidCodeAndStoresNothing()
        {
            var handler = new RegisterNodeInCloudHandler(_locator.Object);

            var response = Register(handler, "WRONG-CODE");

            Assert.AreEqual(RegisterNodeInCloudResponse.State.INVALID_CREDENTIALS, response.state);
            // A rejected code must leave no certificate file in the folder.
            Assert.IsFalse(File.Exists(Path.Combine(_folder, "elronex-a2-iot.pfx")));
            _shim.Verify(m => m.StoreCloudRegistration(It.IsAny<string>(), It.IsAny<string>(), It.IsAny<string>(), It.IsAny<string>(),
                It.IsAny<string>(), It.IsAny<string>(), It.IsAny<string>(), It.IsAny<string>()), Times.Never());
            Assert.IsFalse(handler.GetAdditionalMessages().Any());
        }
    }
}
