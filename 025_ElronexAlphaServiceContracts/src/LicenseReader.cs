/*
 * Base class that checks G1 and SLS start permission against a license resolved from the service
 * locator. SetupLicensing must run first: before it runs, licensingService is null and either
 * check throws a NullReferenceException.
 */
using Elronex.Library.Licensing;
using Elronex.Library;

namespace Elronex.AlphaService.Contracts
{
    public class LicenseReader
    {
        private License foundLicense = null;
        private LicensingService licensingService = null;

        protected void SetupLicensing()
        {
            licensingService = new LicensingService();

            // If resolving fails, the exception is swallowed and foundLicense stays null, and that
            // null is then passed to both checks.
            try
            {
                foundLicense = ServiceLocator.Instance.Resolve<License>();
            }
            catch
                {
                /*for console apps IoC is not initialized*/ }
            }

            protected bool CanStartG1()
            {
                return licensingService.CanStartG1(foundLicense);
            }

            protected bool CanStartSls()
            {
                return licensingService.CanStartSls(foundLicense);
            }
        }
}
