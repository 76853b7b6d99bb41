/*
 * Lets a user enter a licensee name and a five-part key, checks them with the licensing service,
 * and writes the license to the registry on a background task. The constructor sets four
 * visibility flags from the current license, so the view shows either the registered license or
 * one of three trial-expiry notices. Register validates on the calling thread and records a
 * LicenseValidationState; the background write then records a LicensingRegistryInfoReturnCode.
 * RegisteringWasInvalid and RegisteringErrorText are derived from those two fields. After a
 * successful write, the continuation updates the shared license, clears the input, switches the
 * personal network service on or off, and calls the OnSuccess hook.
 */
using System;
using System.ComponentModel.Composition;
using System.Threading.Tasks;

using Caliburn.Micro;

using Elronex.AlphaControl.Application.Messages;
using Elronex.AlphaControl.Domain;
using Elronex.AlphaControl.Domain.Licensing;
using Elronex.AlphaControl.Properties;
using Elronex.AlphaService.Database;
using Elronex.Library;
using Elronex.Library.Extensions;
using Elronex.Library.Licensing;
using Elronex.A2.Core.AlphaPersonalNetwork;

namespace Elronex.AlphaControl.Application.ViewModels.Settings.SystemSettings
{
   [PartCreationPolicy(CreationPolicy.NonShared)]
   [Export(typeof(SystemLicenseInputViewModel))]
   public class SystemLicenseInputViewModel : ViewModelBase
   {

      /// <summary>
      /// These are the input fields. Each key part must be exactly five characters before
      /// CanRegister allows registration.
      /// </summary>
      string _licenseeName;
      string _keyFirstPart;
      string _keySecondPart;
      string _keyThirdPart;
      string _keyFourthPart;
      string _keyFifthPart;

      bool _licenseInfoVisibility;
      bool _trialLicenseExpiredVisibility;
      bool _trialLicenseExpiresTomorrowVisibility;
      bool _trialLicenseExpiresSomedayVisibility;

      /// <summary>
      /// Null in either field means that step has not produced a result yet. The synchronous check
      /// sets the validation state, and the background registry write sets the return code.
      /// </summary>
      LicensingRegistryInfoReturnCode? _registeringReturnCode;
      LicenseValidationState? _licenseValidationState;
      /// <summary>
      /// Holds the version of a deprecated license found for the entered key; it is used only to
      /// format the deprecated-version message.
      /// </summary>
      Version _licenseVersion;
      /// <summary>
      /// Holds the hyphen-joined key from the last Register call, which the background task and the
      /// LicenseInUse message lookup both reuse.
      /// </summary>
      string _validationSerial;

      public SystemLicenseInputViewModel()
      {
         var alphaControlLicense = ServiceLocator.Instance.Resolve<IAlphaControlLicense>();

         // Without a license type the user is on trial, and exactly one of the three trial flags
         // is set: DaysLeft of 0 or below gives expired, 1 gives tomorrow, 5 gives someday. With a
         // license type all three are false and only the license info is shown.
         TrialLicenseExpiredVisibility = !alphaControlLicense.LicenseType.HasValue && !(alphaControlLicense.DaysLeft > 0);
         TrialLicenseExpiresTomorrowVisibility = !alphaControlLicense.LicenseType.HasValue && alphaControlLicense.DaysLeft == 1;
         TrialLicenseExpiresSomedayVisibility = !alphaControlLicense.LicenseType.HasValue && alphaControlLicense.DaysLeft > 1;
         LicenseInfoVisibility = alphaControlLicense.LicenseType.HasValue;
      }

      #region Properties

      public string LicenseeName
      {
         get { return _licenseeName; }
         set
         {
            _licenseeName = value;

            NotifyOfPropertyChange(() => LicenseeName);
            // Each input setter re-raises CanRegister, so the register button tracks the typed
            // values.
            NotifyOfPropertyChange(() => CanRegister);
         }
      }

      public string KeyFirstPart
      {
         get { return _keyFirstPart; }
         set
         {
            _keyFirstPart = value;

            NotifyOfPropertyChange(() => KeyFirstPart);
            NotifyOfPropertyChange(() => CanRegister);
         }
      }

      public string KeySecondPart
      {
         get { return _keySecondPart; }
         set
         {
            _keySecondPart = value;

            NotifyOfPropertyChange(() => KeySecondPart);
            NotifyOfPropertyChange(() => CanRegister);
         }
      }

      public string KeyThirdPart
      {
         get { return _keyThirdPart; }
         set
         {
            _keyThirdPart = value;

            NotifyOfPropertyChange(() => KeyThirdPart);
            NotifyOfPropertyChange(() => CanRegister);
         }
      }

      public string KeyFourthPart
      {
         get { return _keyFourthPart; }
         set
         {
            _keyFourthPart = value;

            NotifyOfPropertyChange(() => KeyFourthPart);
            NotifyOfPropertyChange(() => CanRegister);
         }
      }

      public string KeyFifthPart
      {
         get { return _keyFifthPart; }
         set
         {
            _keyFifthPart = value;

            NotifyOfPropertyChange(() => KeyFifthPart);
            NotifyOfPropertyChange(() => CanRegister);
         }
      }

      public LicenseTypes? LicenseType
      {
         get
         {
            // LicenseType and RegisteredTo are read live from the license service on each get, so
            // the view refreshes them only after an explicit notification such as the one in
            // LicenseInfoVisibility.
            return ServiceLocator.Instance.Resolve<IAlphaControlLicense>().LicenseType;
         }
      }

      public string RegisteredTo
      {
         get
         {
            return ServiceLocator.Instance.Resolve<IAlphaControlLicense>().Name ?? string.Empty;
         }
      }


      /// <summary>
      /// Example: state Valid with return code LicenseInUse gives true, while state Valid with no
      /// return code yet gives false.
      /// </summary>
      public bool RegisteringWasInvalid
      {
         get
         {
            // if unclear return
            if (_licenseValidationState == null)
               return false;

            // in case of any invalid licenses we return
            if (!_licenseValidationState.Value.Equals(LicenseValidationState.Valid))
               return true;

            // we don't need to check when  _registeringReturnCode is null; here we check no error case
            return _registeringReturnCode != null && !_registeringReturnCode.Value.Equals(LicensingRegistryInfoReturnCode.NoError);
         }
      }

      public string RegisteringErrorText
      {
         get
         {
            // There is no text until a validation has run. Valid falls into the default branch,
            // where the registry return code decides the message.
            if (_licenseValidationState == null)
               return null;

            switch (_licenseValidationState.Value)
            {
               case LicenseValidationState.InvalidNameKeyCombination:
                  return Resources.LicensingInvalidNameKeyCombination;
               case LicenseValidationState.DeprecatedProductVersion:
                  // The message names both the running version and the version the deprecated
                  // license was found for.
                  return string.Format(
                     Resources.LicensingDeprecatedProductVersion,
                     AboutViewModel.CurrentVersionAsString(),
                     AboutViewModel.VersionAsString(_licenseVersion));
               default:
                  {
                     if (_registeringReturnCode == null)
                        return null;

                     switch (_registeringReturnCode.Value)
                     {
                        case LicensingRegistryInfoReturnCode.UnauthorizedAccess:
                        case LicensingRegistryInfoReturnCode.SecurityError:
                           return Resources.LicensingRunAsAdmin;

                        case LicensingRegistryInfoReturnCode.LicenseInUse:
                           // The lookup names the current holder of the key. If it throws or finds
                           // nothing, the message is formatted with a null argument.
                           string lastUsed = null;
                           try
                           {
                              var info = ServiceLocator.Instance.Resolve<ILicenator>().GetLicenseInfo(_validationSerial);
                              lastUsed = info?.Name;
                           }
                           catch (Exception)
                           {
                              // We are doing nothing in case of an exception, just display default message
                           }

                           return string.Format(Resources.LicensingLicenseAlreadyInUse, lastUsed);

                        case LicensingRegistryInfoReturnCode.ObjectNotFound:
                        case LicensingRegistryInfoReturnCode.FileNotFound:
                        case LicensingRegistryInfoReturnCode.FileIsGone:
                        case LicensingRegistryInfoReturnCode.InvalidMachineForLicense:
                        case LicensingRegistryInfoReturnCode.LicenseStillValid:
                        case LicensingRegistryInfoReturnCode.ValueReadOnly:
                           // These codes share one message that includes the code's name.
                           // FileNotFound is also what the background task returns after any
                           // exception.
                           return string.Format(Resources.LicensingRunAsFailed, _registeringReturnCode.Value);

                        default:
                           // NoError and any unlisted code give no text.
                           return null;
                     }
                  }
            }
         }
      }

      /// <summary>
      /// Gets the number of days left.
      /// </summary>
      public int TrialDaysLeft
      {
         get
         {
            return ServiceLocator.Instance.Resolve<IAlphaControlLicense>().DaysLeft;
         }
      }

      public bool TrialLicenseExpiresSomedayVisibility
      {
         get
         {
            return _trialLicenseExpiresSomedayVisibility;
         }
         set
         {
            _trialLicenseExpiresSomedayVisibility = value;
            NotifyOfPropertyChange(() => TrialLicenseExpiresSomedayVisibility);
         }
      }

      public bool TrialLicenseExpiresTomorrowVisibility
      {
         get
         {
            return _trialLicenseExpiresTomorrowVisibility;
         }
         set
         {
            _trialLicenseExpiresTomorrowVisibility = value;
            NotifyOfPropertyChange(() => TrialLicenseExpiresTomorrowVisibility);
         }
      }

      public bool TrialLicenseExpiredVisibility
      {
         get
         {
            return _trialLicenseExpiredVisibility;
         }
         set
         {
            _trialLicenseExpiredVisibility = value;
            NotifyOfPropertyChange(() => TrialLicenseExpiredVisibility);
         }
      }

      public bool LicenseInfoVisibility
      {
         get
         {
            return _licenseInfoVisibility;
         }
         set
         {
            _licenseInfoVisibility = value;
            NotifyOfPropertyChange(() => RegisteredTo);
            NotifyOfPropertyChange(() => LicenseType);
            NotifyOfPropertyChange(() => LicenseInfoVisibility);
         }
      }
      #endregion

      #region Predicates

      public bool CanRegister
      {
         get
         {
            // The whitespace checks come first and short-circuit, so Length is never read on a
            // null part. A part made of five spaces still fails.
            return !string.IsNullOrWhiteSpace(LicenseeName) &&
                   !string.IsNullOrWhiteSpace(KeyFirstPart) &&
                   !string.IsNullOrWhiteSpace(KeySecondPart) &&
                   !string.IsNullOrWhiteSpace(KeyThirdPart) &&
                   !string.IsNullOrWhiteSpace(KeyFourthPart) &&
                   !string.IsNullOrWhiteSpace(KeyFifthPart) &&
                   KeyFirstPart.Length == 5 &&
                   KeySecondPart.Length == 5 &&
                   KeyThirdPart.Length == 5 &&
                   KeyFourthPart.Length == 5 &&
                   KeyFifthPart.Length == 5;
         }
      }
      #endregion

      #region Methods

      public void Register()
      {
         // Create license with info from the view
         var validationLicense = new Elronex.Library.Licensing.License();
         // With five 5-character parts the serial is 29 characters long: 25 key characters plus
         // four hyphens.
         _validationSerial = string.Format("{0}-{1}-{2}-{3}-{4}", KeyFirstPart, KeySecondPart, KeyThirdPart, KeyFourthPart, KeyFifthPart);
         // The name is trimmed before validation, so spaces around the typed name affect neither
         // the check nor the stored license.
         validationLicense.Name = LicenseeName.Trim();
         // The license is checked against the major number of the running version.
         validationLicense.MaxVersion = AboutViewModel.CurrentVersion.Major;

         // If the license is not valid abort
         try
         {
            // A false result has already set its message inside IsLicenseValid. An exception
            // returns silently and leaves whatever state was recorded before it.
            if (!IsLicenseValid(validationLicense, _validationSerial))
               return;
         }
         catch
         {
            return;
         }

         // Start a task to write the license to the registry
         Task
            .Factory.StartNew(() =>
                              {
                                 try
                                 {
                                    // We don't want to access the registry from working copy, if the license is already there
                                    var licenseInfo = ServiceLocator.Instance.Resolve<ILicenator>().GetLicenseInfo(_validationSerial);
                                    // A record for this serial bound to another computer ID stops
                                    // the write and reports LicenseInUse. A record for this
                                    // computer, or no record, lets the registration proceed.
                                    if (licenseInfo != null &&
                                        licenseInfo.SystemID != Computer.UniqueIdOfComputer())
                                    {
                                       return LicensingRegistryInfoReturnCode.LicenseInUse;
                                    }

                                    RegistryInfo i = new RegistryInfo() { Name = validationLicense.Name, Serial = _validationSerial };
                                    return ServiceLocator.Instance.Resolve<ILicensingService>().RegisterLicense(i);
                                 }
                                 catch
                                 {
                                 }

                                 // Any exception in the lookup or the write ends here and is
                                 // reported as FileNotFound.
                                 return LicensingRegistryInfoReturnCode.FileNotFound;
                              })
            // The call back needs to run in the UI thread
            .ContinueWith(t =>
                          {
                             // Only the return code changes here. The validation state stays Valid
                             // from the earlier check, so RegisteringWasInvalid now depends on
                             // this code.
                             SetErrorCode(t.Result);
                             // Write was successful, update the models
                             if (t.Result == LicensingRegistryInfoReturnCode.NoError)
                             {
                                // The validated license is copied into the shared license model
                                // before the invalidation message is published and before the
                                // visibility flags switch, so LicenseType and RegisteredTo read
                                // the new values when re-raised.
                                ServiceLocator.Instance.Resolve<IAlphaControlLicense>().CopyFrom(validationLicense);
                                ServiceLocator.Instance.Resolve<IEventAggregator>().Publish(new InvalidateLicenseMessage());

                                TrialLicenseExpiredVisibility = false;
                                TrialLicenseExpiresTomorrowVisibility = false;
                                TrialLicenseExpiresSomedayVisibility = false;
                                LicenseInfoVisibility = true;
                                NotifyOfPropertyChange(() => LicenseType);
                                NotifyOfPropertyChange(() => RegisteredTo);

                                // Clearing the inputs also re-raises CanRegister, which becomes
                                // false again.
                                LicenseeName = string.Empty;
                                KeyFirstPart = string.Empty;
                                KeySecondPart = string.Empty;
                                KeyThirdPart = string.Empty;
                                KeyFourthPart = string.Empty;
                                KeyFifthPart = string.Empty;

                                ServiceLocator.Instance.Resolve<ILicenator>().ForceUpdate();

                                // This runs after the shared license is updated, because it
                                // decides from the new license type.
                                HandleAlphaPersonalNetwork();
                                OnSuccess();
                             }
                          },
                          TaskScheduler.FromCurrentSynchronizationContext());
      }

      void HandleAlphaPersonalNetwork()
      {
         var license = ServiceLocator.Instance.Resolve<IAlphaControlLicense>();

         // Basic or Pro licenses need the personal network service running; any other type, or no
         // type, stops the service if it is active. Start and stop are skipped when the service is
         // already in the wanted state.
         if (license.LicenseType != null &&
             license.LicenseType.Value.IsIn(LicenseTypes.Basic, LicenseTypes.Pro))
         {
            if (!AlphaPersonalNetworkService.Instance.IsActive)
            {
               AppBootstrapper.StartAlphaPersonalNetwork();
            }
         }
         else
         {
            if (AlphaPersonalNetworkService.Instance.IsActive)
            {
               AlphaPersonalNetworkService.Instance.Stop();
            }
         }
      }

      /// <summary>
      /// This empty hook is called at the end of a successful registration, for derived view models
      /// to override.
      /// </summary>
      protected virtual void OnSuccess()
      {
      }

      #endregion

      #region Helper methods

      bool IsLicenseValid(Elronex.Library.Licensing.License l, string validationSerial)
      {
         var licenseService = ServiceLocator.Instance.Resolve<ILicensingService>();

         var valid = licenseService.IsLicenseValid(l, validationSerial);

         if (valid)
         {
            // A valid result clears any deprecated version left from an earlier attempt.
            _licenseVersion = null;
            SetErrorCode(LicenseValidationState.Valid);
            return true;
         }

         // On failure, a deprecated license found for the name and key selects the
         // deprecated-version message; if none is found, the invalid name/key message is selected.
         var deprecatedVersion = licenseService.FindDeprecatedLicenseFor(l, validationSerial);

         _licenseVersion = deprecatedVersion;
         SetErrorCode(deprecatedVersion == null ? LicenseValidationState.InvalidNameKeyCombination : LicenseValidationState.DeprecatedProductVersion);

         return false;
      }

      void SetErrorCode(LicenseValidationState errorCode)
      {
         _licenseValidationState = errorCode;
         // A new validation result clears the previous registry code, so an old registry error is
         // not shown for the new attempt.
         _registeringReturnCode = null;

         NotifyOfPropertyChange(() => RegisteringErrorText);
         NotifyOfPropertyChange(() => RegisteringWasInvalid);
      }

      void SetErrorCode(LicensingRegistryInfoReturnCode errorCode)
      {
         // The validation state is kept; Register has set it to Valid before any write starts.
         _registeringReturnCode = errorCode;

         NotifyOfPropertyChange(() => RegisteringErrorText);
         NotifyOfPropertyChange(() => RegisteringWasInvalid);
      }

      #endregion
   }
}
