/*
 * Backs the general settings page: a private settings model holds the edited values, and this view
 * model wraps the two pressure-threshold settings to add rules around them. Each change on the
 * model re-raises CanSave, and each property change this view model raises, whether relayed or its
 * own, publishes a DataModifiedMessage to the event aggregator. SaveRecord runs as a Caliburn
 * coroutine. It copies five settings into the global setting mapper, then shows an error or
 * success dialog, and on success it clears the unsaved-data flag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;

using Caliburn.Micro;

using Elronex.AlphaControl.Application.Coroutines;
using Elronex.AlphaControl.Application.Messages;
using Elronex.AlphaControl.Domain;
using Elronex.AlphaControl.Domain.Mapper;
using Elronex.AlphaControl.Domain.Models;
using Elronex.AlphaControl.Properties;
using Elronex.AlphaService.Database;
using Elronex.Library;

using PressureThresholdCompliance = Elronex.AlphaService.Database.PressureThresholdCompliance;
using PressureThresholdNfpaAlarm = Elronex.AlphaService.Database.PressureThresholdNfpaAlarm;

namespace Elronex.AlphaControl.Application.ViewModels.Settings.General
{
   [PartCreationPolicy(CreationPolicy.NonShared)]
   [Export(typeof(GeneralCommonSettingsViewModel))]
   public class GeneralCommonSettingsViewModel : ViewModelBase
   {
      readonly AlphaControlSettingsModel _settingsModel;
      IEventAggregator _messenger;

      public GeneralCommonSettingsViewModel()
      {
         _settingsModel = new AlphaControlSettingsModel();
         // Four setting names are re-raised under the same name on this view model, so bindings to
         // the wrapper properties refresh. CanSave is re-raised on any model change because
         // Settings.Error may have changed with it.
         _settingsModel.PropertyChanged += (sender, args) =>
                                           {
                                              if (args.PropertyName == nameof(Settings.PressureDropPerMinute) ||
                                                  args.PropertyName == nameof(Settings.ThresholdValueForPressureAlarm) ||
                                                  args.PropertyName == nameof(Settings.PressureThresholdCompliance) ||
                                                  args.PropertyName == nameof(Settings.PressureThresholdNfpaAlarm))
                                              {
                                                 NotifyOfPropertyChange(args.PropertyName);
                                              }

                                              NotifyOfPropertyChange(() => CanSave);
                                           };

         _messenger = ServiceLocator.Instance.Resolve<IEventAggregator>();
         // Every notification reaches this handler, so even a CanSave refresh caused by a model
         // edit publishes DataModifiedMessage.
         PropertyChanged += OnCommonSettingChanged;
      }

      public override void Dispose(bool disposing, bool disposed)
      {
         // The handler is detached only while the object is not yet marked disposed; the base
         // class then finishes the dispose.
         if (!disposed)
         {
            PropertyChanged -= OnCommonSettingChanged;
         }

         base.Dispose(disposing, disposed);
      }

      void OnCommonSettingChanged(object sender, PropertyChangedEventArgs e)
      {
         _messenger.Publish(new DataModifiedMessage());
      }

      public AlphaControlSettingsModel Settings
      {
         get { return _settingsModel; }
      }

      public PressureThresholdCompliance PressureThresholdCompliance
      {
         get
         {
            return Settings.PressureThresholdCompliance;
         }
         set
         {
            // Setting the same value returns early, so no notification and no DataModifiedMessage
            // are raised.
            if (PressureThresholdCompliance == value)
                return;

            Settings.PressureThresholdCompliance = value;

            // Choosing Nfpa forces the NFPA alarm to High through
            // the wrapper setter, so that change is notified too.
            if(PressureThresholdCompliance == PressureThresholdCompliance.Nfpa)
               PressureThresholdNfpaAlarm = PressureThresholdNfpaAlarm.High;

            NotifyOfPropertyChange(() => PressureThresholdCompliance);
         }
      }

      public PressureThresholdNfpaAlarm PressureThresholdNfpaAlarm
      {
         get
         {
            return Settings.PressureThresholdNfpaAlarm;
         }
         set
         {
            // This is a same-value guard. Nfpa compliance calls this setter with High, which does
            // nothing if High is already stored.
            if (PressureThresholdNfpaAlarm == value)
               return;

            // Low needs the user to confirm the warning first; on cancel the stored value
            // stays and the notification still fires so the bound control snaps back to it.
            if (value == PressureThresholdNfpaAlarm.Low)
            {
               ServiceLocator.Instance.Resolve<ICoRoutineFactory>().ConfirmationDialog(null, Resources.PressureThresholdComplianceLowPressureWarning)
                  .Execute(a =>
                  {
                     // The stored value comes from the setter's captured argument, so the choice
                     // made when the dialog opened is the one written once the user confirms.
                     if (!a.WasCancelled)
                     {
                        Settings.PressureThresholdNfpaAlarm = value;
                     }
                     NotifyOfPropertyChange(() => PressureThresholdNfpaAlarm);
                  });
            }
            else
            {
               Settings.PressureThresholdNfpaAlarm = value;
               NotifyOfPropertyChange(() => PressureThresholdNfpaAlarm);
            }
         }
      }

      public bool CanSave
      {
         get
         {
            // Saving needs both an empty validation error and an administrator principal. Both are
            // read anew on each query, so the button changes only when CanSave is re-raised.
            return string.IsNullOrEmpty(Settings.Error) && ServiceLocator.Instance.Resolve<IAppPrincipal>().IsAdministrator;
         }
      }

      public IEnumerable<IResult> SaveRecord()
      {
         // The flag carries the outcome out of the try block, because C# does not allow yield
         // return inside a try that has a catch clause.
         bool settingsSuccessfullyExecuted = false;

         try
         {
            IGlobalSettingMapper mapper = ServiceLocator.Instance.Resolve<IGlobalSettingMapper>();

            // The assignments run in order. If one throws, the later ones are skipped, the earlier
            // ones stay assigned, and the error dialog is shown.
            mapper.PressureScale = Settings.DisplayPressureUnit;
            mapper.TelemetryMiddlePressureThreshold = Settings.TelemetryMiddlePressureThreshold;
            mapper.TelemetryLowPressureThreshold = Settings.TelemetryLowPressureThreshold;
            mapper.PressureThresholdCompliance = Settings.PressureThresholdCompliance;
            mapper.PressureThresholdNfpaAlarm = Settings.PressureThresholdNfpaAlarm;

            settingsSuccessfullyExecuted = true;
         }
         catch (Exception e)
         {
            Logger.Error(e, e.Message);
         }

         if (!settingsSuccessfullyExecuted)
         {
            yield return ServiceLocator.Instance.Resolve<ICoRoutineFactory>().ErrorDialog(Resources.MessageDataErrorDuringSave).ExecuteAsync();
         }
         else
         {
            // Only the success path clears the global unsaved-data flag; on failure the flag keeps
            // its value.
            SettingsSingleton.Instance.UnsavedDataAvailable = false;
            yield return ServiceLocator.Instance.Resolve<ICoRoutineFactory>().InfoDialog(Resources.MessageDataSuccessfullySaved).ExecuteAsync();
         }
      }
   }
}
