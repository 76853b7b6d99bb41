using Elronex.AlphaService.Contracts.Interfaces;
using Elronex.Library;
using Elronex.Library.Licensing;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Elronex.AlphaService.Addin.G1.TagWriter.Tests
{
    [TestClass]
    public class LicenceGateTests
    {
        /// <summary>
        /// The host starts a tag writer add-in only when its CheckForStart allows it. Neither a
        /// missing licence nor one naming every device whose key is not valid opens the gate.
        /// </summary>
        [TestMethod]
        public void TagWriterAddins_WithoutValidLicence_DoNotStart()
        {
            ICheckingAddin g1 = new Addin();
            ICheckingAddin sls = new SLS.Addin();

            ServiceLocator.Instance.Remove<License>();
            Assert.IsFalse(g1.CheckForStart());
            Assert.IsFalse(sls.CheckForStart());

            var license = new License { Name = "Test", LicenseType = LicenseTypes.Full, SupportedDevices = DeviceTypes.G1 | DeviceTypes.Sls | DeviceTypes.M1 };
            Assert.IsFalse(license.IsLicenseKeyValid("AAAAA-BBBBB-CCCCC-DDDDD-EEEEE"));
            ServiceLocator.Instance.Add(license);
            try
            {
                Assert.IsFalse(g1.CheckForStart());
                Assert.IsFalse(sls.CheckForStart());
                Assert.IsFalse(g1.IsStarted || sls.IsStarted);
            }
            finally
            {
                ServiceLocator.Instance.Remove<License>();
            }
        }
    }
}
