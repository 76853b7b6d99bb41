/*
 * Unit tests for the DatabaseShim, which is built over a repository factory. Before each test a
 * fresh mocked factory is made that hands back one mocked CloudRegistration repository, so the
 * calls the shim makes on that repository can be verified. One test compares the public property
 * counts of CloudRegistration and the mobile RegistrationInfo by reflection. Another checks that
 * storing a registration commits it exactly once.
 */
using System;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Moq;
using Elronex.AlphaService.Addin.Mobile;
using Elronex.AlphaService.Database;
using Elronex.AlphaService.Mobile;
using System.Linq;

namespace Elronex.AlphaService.Addin.MobileTests
{
    [TestClass]
    public class DatabaseShimTests
    {
        const string EXPECTED_LOCAL_ID = "Local id";
        const string EXPECTED_CLOUD_ID = "Cloud id";
        const string EXPECTED_CUSTOMER_ID = "Customer id";
        const string EXPECTED_CUSTOMER_NAME = "Customer name";
        const string EXPECTED_NODE_NAME = "Node name";
        const string EXPECTED_IOT_THING_NAME = "IoT thing name";
        const string EXPECTED_IOT_CONNECTION_STRING = "IoT connection string";
        const string EXPECTED_REST_API_CONNECTION_STRING = "Rest API connection string";
        /// <summary>
        /// Guid.NewGuid runs once per test-class instance, so the expected ID changes from test to
        /// test and holds only within one test.
        /// </summary>
        readonly Guid EXPECTED_ID = Guid.NewGuid();

        Mock<IDatabaseRepositoryFactory> _mockRepositoryFactory;
        Mock<IDatabaseRepository<CloudRegistration>> _mockRepoCloudRegistration;

        [TestInitialize]
        public void Setup()
        {
            // The mocks are recreated before each test, so Verify counts only the calls made in
            // the current test.
            _mockRepoCloudRegistration = new Mock<IDatabaseRepository<CloudRegistration>>();
            _mockRepositoryFactory = new Mock<IDatabaseRepositoryFactory>();
            // Any combination of the three flags returns the same mock repository, so the test
            // does not depend on which flags the shim passes.
            _mockRepositoryFactory.Setup(m => m.CreateDatabaseRepository<CloudRegistration>(It.IsAny<bool>(), It.IsAny<bool>(), It.IsAny<bool>())).Returns(_mockRepoCloudRegistration.Object);
        }

        #region Registration Tests
        /// <summary>
        /// Make sure database shim implements same object in the same way to make it easier to use the code.
        /// </summary>
        [TestMethod]
        public void Shim_Has_Same_PropertyCount_As_Database_Object()
        {
            var properties = typeof(CloudRegistration).GetProperties();
            var shimProperties = typeof(AlphaService.Mobile.RegistrationInfo).GetProperties();

            // Names and types are not compared; the test fails only when the two types differ in
            // how many public properties they have.
            Assert.AreEqual(properties.Count(), shimProperties.Count());
        }

        /// <summary>
        /// The test passes only if SaveChanges is called exactly once, so both zero calls and a
        /// second call fail it. The argument strings are arbitrary and are not checked against what
        /// is stored.
        /// </summary>
        [TestMethod]
        public void StoreCloudRegistration_CallsSaveChanged()
        {
            // call method under test
            CreateShim().StoreCloudRegistration("CLIENTID", "CLOUDID", "CUSTOMERID", "NODENAME", "CUSTOMERNAME",
                "IOTTHINGNAME", "IOTENDPOINT", "RESTAPIENDPOINT");

            // check results
            _mockRepoCloudRegistration.Verify(m => m.SaveChanges(), Times.Once());
        }
        #endregion Registration Tests

        #region Helper Methods
        private IDatabaseShim CreateShim()
        {
            // The shim is built over the mocked factory from Setup, so this helper must be called
            // after Setup has run.
            return new DatabaseShim(_mockRepositoryFactory.Object);
        }

        private CloudRegistration CreateCloudRegistration()
        {
            // Fills the registration with EXPECTED_ID and the expected constants, giving known
            // values to compare stored data against.
            return new CloudRegistration()
            {
                ID = EXPECTED_ID,
                LocalID = EXPECTED_LOCAL_ID,
                CloudID = EXPECTED_CLOUD_ID,
                CustomerID = EXPECTED_CUSTOMER_ID,
                CustomerName = EXPECTED_CUSTOMER_NAME,
                NodeName = EXPECTED_NODE_NAME,
                IotThingName = EXPECTED_IOT_THING_NAME,
                IotConnectionString = EXPECTED_IOT_CONNECTION_STRING,
                RestApiConnectionString = EXPECTED_REST_API_CONNECTION_STRING,
            };
        }
        #endregion Helper Methods
    }
}
