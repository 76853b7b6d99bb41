/*
 * Exports a second non-shared license page view model that inherits all entry, validation and
 * registration behavior from SystemLicenseInputViewModel. Its own private validity check only asks
 * the licensing service and records no validation state.
 */
using Elronex.AlphaControl.Domain;
using Elronex.AlphaControl.Domain.Licensing;
using Elronex.AlphaControl.Properties;
using Elronex.Library;
using Elronex.Library.Licensing;

using System.ComponentModel.Composition;

namespace Elronex.AlphaControl.Application.ViewModels.Settings.SystemSettings
{
   [PartCreationPolicy(CreationPolicy.NonShared)]
   [Export(typeof(SystemLicenseViewModel))]
   public class SystemLicenseViewModel : SystemLicenseInputViewModel
   {
      #region ValidationLicense Check

      bool IsLicenseValid(Elronex.Library.Licensing.License l, string validationSerial)
      {
         return ServiceLocator.Instance
            .Resolve<ILicensingService>().IsLicenseValid(l, validationSerial);
      }

      #endregion
   }
}
