/*
 * Edits the program's common settings and saves them. The settings values live in an
 * AlphaControlSettingsModel. Pressure values are stored in bar and converted to the chosen display
 * unit for editing, and the NFPA alarm level needs the user's confirmation before it can be set to
 * Low. A list of default G1 cylinder sizes is built from the NFPA bottle sizes in the database,
 * headed by a "show dialog" entry, and is rebuilt when the UI culture changes. Any change
 * notification of this view model publishes a DataModifiedMessage unless it is suppressed during
 * that rebuild. SaveRecord copies the values into the global setting mapper and, when the
 * selection changed, the default cylinder into the G1 settings.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;
using Caliburn.Micro;
using Elronex.AlphaControl.Application.Coroutines;
using Elronex.AlphaControl.Application.Messages;
using Elronex.AlphaControl.Domain;
using Elronex.AlphaControl.Domain.Mapper;
using Elronex.AlphaControl.Domain.Models;
using Elronex.AlphaControl.Domain.Settings;
using Elronex.AlphaControl.Foundation.Extensions;
using Elronex.AlphaService.Database;
using Elronex.Library;
using Elronex.Library.Extensions;
using Elronex.Library.Licensing;
using Elronex.Library.Measures;
using Elronex.Library.Settings;
using Resources = Elronex.AlphaControl.Properties.Resources;

namespace Elronex.AlphaControl.Application.ViewModels.Settings.AlphaControl
{

    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(AlphaControlCommonViewModel))]
    public class AlphaControlCommonViewModel : ViewModelBase, IHandle<CultureChangeMessage>
    {
        #region Member

        private readonly AlphaControlSettingsModel _settingsModel;
        private IEventAggregator _messenger;
        private IList<CylinderSize> _cylinderSizes;
        /// <summary>
        /// Index that was last loaded or saved. SaveRecord compares it with the current selection
        /// to decide whether the G1 settings need writing.
        /// </summary>
        private int _selectedCylinderIndexOriginal;
        private int _selectedCylinderIndex;

        /// <summary>
        /// True only while PrepareCylinderSizes raises its own notifications, so loading the list
        /// does not mark the data as modified.
        /// </summary>
        private bool _preventDataModified = false;

        #endregion

        #region Initialization

        public AlphaControlCommonViewModel()
        {
            // Runs before the message aggregator is resolved and before OnCommonSettingChanged is
            // attached, so the notifications it raises publish nothing.
            PrepareCylinderSizes();

            _settingsModel = new AlphaControlSettingsModel();
            _settingsModel.PropertyChanged += (sender, args) =>
            {
                // These four settings have properties of the same name on this view model, so
                // their change notices are passed on by name for bindings on this class.
                if (args.PropertyName == NameOf<AlphaControlSettingsModel>.Property(s => s.PressureDropPerMinute) ||
                    args.PropertyName == NameOf<AlphaControlSettingsModel>.Property(s => s.ThresholdValueForPressureAlarm) ||
                    args.PropertyName == NameOf<AlphaControlSettingsModel>.Property(s => s.PressureThresholdCompliance) ||
                    args.PropertyName == NameOf<AlphaControlSettingsModel>.Property(s => s.PressureThresholdNfpaAlarm))
                {
                    NotifyOfPropertyChange(args.PropertyName);
                }

                //Wenn die Einheit geändert wurde müssen die Werte angepasst werden
                if (args.PropertyName == NameOf<AlphaControlSettingsModel>.Property(s => s.DisplayPressureUnit))
                {
                    NotifyOfPropertyChange(() => PressureDropPerMinute);
                    NotifyOfPropertyChange(() => ThresholdValueForPressureAlarm);
                }

                // Every change of a setting re-evaluates CanSave. This notification also reaches
                // OnCommonSettingChanged, so any edit of Settings publishes a DataModifiedMessage.
                NotifyOfPropertyChange(() => CanSave);
            };

            _messenger = ServiceLocator.Instance.Resolve<IEventAggregator>();
            _messenger.Subscribe(this);

            // Attached last, so only notifications raised after construction signal unsaved data.
            PropertyChanged += OnCommonSettingChanged;
        }

        ~AlphaControlCommonViewModel()
        {
            PropertyChanged -= OnCommonSettingChanged;
        }

        public override void Dispose(bool disposing, bool disposed)
        {
            base.Dispose(disposing, disposed);

            if (_messenger != null)
            {
                // The reference is cleared after unsubscribing, so a second Dispose call skips
                // this block.
                _messenger.Unsubscribe(this);
                _messenger = null;
            }
        }

        private void OnCommonSettingChanged(object sender, PropertyChangedEventArgs e)
        {
            if (!_preventDataModified)
            {
                _messenger.Publish(new DataModifiedMessage());
            }
        }

        #endregion

        #region Properties
        
        public AlphaControlSettingsModel Settings{ get { return _settingsModel; } }

        public int PressureDropPerMinute
        {//setting always entered as dsipalyunit and will be converted to bar - displayed in DislayPressureUnit
            // Values are stored in bar and rounded twice, once for display and once on entry. For
            // a display unit where 1 bar is about 14.5 units, 200 bar shows as 2901; entering 2900
            // stores round(199.95) = 200, which shows as 2901 again.
            get { return (int)System.Math.Round(Pressure.From(PressureScale.Bar, Settings.PressureDropPerMinute).To(Settings.DisplayPressureUnit)); }
            set { Settings.PressureDropPerMinute = (int)System.Math.Round(Pressure.From(Settings.DisplayPressureUnit, value).To(PressureScale.Bar)); }
        }

        public int ThresholdValueForPressureAlarm
        {//setting always entered as dsipalyunit and will be converted to bar - displayed in DislayPressureUnit
            get { return (int)System.Math.Round(Pressure.From(PressureScale.Bar, Settings.ThresholdValueForPressureAlarm).To(Settings.DisplayPressureUnit)); }
            set { Settings.ThresholdValueForPressureAlarm = (int)System.Math.Round(Pressure.From(Settings.DisplayPressureUnit, value).To(PressureScale.Bar)); }
        }

        public PressureThresholdCompliance PressureThresholdCompliance
        {
            get { return Settings.PressureThresholdCompliance; }
            set
            {
                // Returning early on an unchanged value keeps a repeated Nfpa selection from
                // resetting the alarm level again.
                if (PressureThresholdCompliance == value) return;
                Settings.PressureThresholdCompliance = value;
                // Switching to Nfpa resets the NFPA alarm level to High. This goes through
                // the property setter, so the same change notifications are raised.
                if (PressureThresholdCompliance == PressureThresholdCompliance.Nfpa)
                {
                    PressureThresholdNfpaAlarm = PressureThresholdNfpaAlarm.High;
                }
                
                NotifyOfPropertyChange(() => PressureThresholdCompliance);
            }
        }

        public PressureThresholdNfpaAlarm PressureThresholdNfpaAlarm
        {
            get { return Settings.PressureThresholdNfpaAlarm; }
            set
            {
                if (PressureThresholdNfpaAlarm == value) return;
                
                // Low takes effect only after the user confirms the low pressure
                // warning. The notification is raised even after a refusal, so the bound control
                // reverts to the old value.
                if (value == PressureThresholdNfpaAlarm.Low)
                {
                    // The confirmation runs as a coroutine and completes later, so this setter
                    // returns before the value changes.
                    var confirmation = new MessengerConfirmationRoutine(Resources.PressureThresholdComplianceLowPressureWarning);
                    confirmation.Completed += (sender, args) =>
                    {
                        if (confirmation.Result == System.Windows.MessageBoxResult.Yes)
                        {
                            Settings.PressureThresholdNfpaAlarm = value;
                        }
                        NotifyOfPropertyChange(() => PressureThresholdNfpaAlarm);
                    };
                    Coroutine.BeginExecute(confirmation.GetEnumerator());
                }
                else
                {
                    Settings.PressureThresholdNfpaAlarm = value;
                    NotifyOfPropertyChange(() => PressureThresholdNfpaAlarm);
                }
            }
        }

        public int SelectedCylinderIndex
        {
            // The setter has no equality check, so every assignment raises a notification and,
            // unless suppressed, publishes a DataModifiedMessage.
            get { return _selectedCylinderIndex; }
            set 
            { 
                _selectedCylinderIndex = value;
                NotifyOfPropertyChange(() => SelectedCylinderIndex);
            }
        }

        public IEnumerable<string> CylinderSizes
        {
            // Names come in list order, so index 0 is always the "show dialog" entry that
            // PrepareCylinderSizes adds first.
            get { return _cylinderSizes.Select(c => c.Name); }
        }

        public bool CanSave
        {
            get
            {
                // Saving needs both a settings model with no validation error and a current
                // principal with administrator rights.
                return string.IsNullOrEmpty(Settings.Error)
                    && ServiceLocator.Instance.Resolve<IAppPrincipal>().IsAdministrator;
            }
        }

        public bool CanAccessG1DataLog
        {
            get
            {
                var alphaControlLicense = ServiceLocator.Instance.Resolve<IAlphaControlLicense>();
                // A missing license type or device set counts as None, so access needs a Premium
                // or Trial license whose supported devices include G1.
                var isLicenseValid = alphaControlLicense.LicenseType.GetValueOrDefault(LicenseTypes.None).IsIn(LicenseTypes.Premium, LicenseTypes.Trial);
                return isLicenseValid && alphaControlLicense.SupportedDevices.GetValueOrDefault(DeviceTypes.None).HasFlag(DeviceTypes.G1);
            }
        }

        #endregion

        #region Command

        public class CylinderSize
        {
            public System.Guid Id { get; set; }
            public string Name { get; set; }
        }

        public IEnumerable<IResult> SaveRecord()
        {
            // C# does not allow yield return inside a try block that has a catch clause, so the
            // outcome is kept in this flag and the result routine is chosen after the try.
            var success = false;
            try
            {
                var settings = ServiceLocator.Instance.Resolve<IGlobalSettingMapper>();
                
                settings.PressureScale = Settings.DisplayPressureUnit;
                settings.TemperatureScale = Settings.DisplayTemperatureUnit;
                settings.PressureDropPerMinute = Settings.PressureDropPerMinute;
                settings.ThresholdValueForPressureAlarm = Settings.ThresholdValueForPressureAlarm;
                settings.MinuteForRemaingTimeAlarm = Settings.MinuteForRemaingTimeAlarm;
                settings.IsSingleEvacuationEnabled = Settings.IsSingleEvacuationEnabled;
                settings.IsAdditionalDevicesEnabled = Settings.IsAdditionalDevicesEnabled;
                settings.TelemetryMiddlePressureThreshold = Settings.TelemetryMiddlePressureThreshold;
                settings.TelemetryLowPressureThreshold = Settings.TelemetryLowPressureThreshold;
                settings.DisplayTimerType = Settings.DisplayTimerType;
                settings.PressureThresholdCompliance = Settings.PressureThresholdCompliance;
                settings.PressureThresholdNfpaAlarm = Settings.PressureThresholdNfpaAlarm;

                // The G1 settings are written only when the selection differs from the value
                // loaded or last saved, so an untouched default is not rewritten.
                if (_selectedCylinderIndex != _selectedCylinderIndexOriginal)
                {
                    var g1Settings = new G1Settings();
                    ServiceLocator.Instance.Resolve<ISettings>().Read<G1Settings>(g1Settings);

                    // Index 0, the "show dialog" entry, stores null, meaning no default cylinder;
                    // any other index stores that size's Guid, e.g. index 3 stores
                    // _cylinderSizes[3].Id.
                    g1Settings.DefaultDataLogCylinderSizeAsGuid = _selectedCylinderIndex > 0 ? (System.Guid?)_cylinderSizes[_selectedCylinderIndex].Id : null;

                    ServiceLocator.Instance.Resolve<ISettings>().Write(g1Settings);
                    // Saving makes the current selection the new baseline, so saving again without
                    // a change does not rewrite the G1 settings.
                    _selectedCylinderIndexOriginal = _selectedCylinderIndex;
                }

                success = true;
            }
            catch (System.Exception ex)
            {
                // Errors are only logged here; the user sees the generic save error message below.
                Logger.Error(ex, ex.Message);
            }

            if (success == false)
            {
                yield return new MessengerErrorRoutine(Resources.MessageDataErrorDuringSave);
            }
            else
            {
                // The unsaved-data flag is cleared only after a save that threw no exception.
                SettingsSingleton.Instance.UnsavedDataAvailable = false;
                yield return new MessengerInfoRoutine(Resources.MessageDataSuccessfullySaved);
            }
        }

        public void Handle(CultureChangeMessage message)
        {
            if (message.Change == CultureChangeMessage.ChangeType.Changed)
            {
                // Rebuilding loads the localized "show dialog" text again and resets the selection
                // to the stored default, so a cylinder choice that was not saved is lost.
                PrepareCylinderSizes();
            }
        }

        private void PrepareCylinderSizes()
        {
            var cylinderSizes = new List<CylinderSize>();
            cylinderSizes.Add(new CylinderSize() { Id = System.Guid.Parse("{FFFFFFFF-FFFF-FFFF-FFFF-FFFFFFFFFFFF}"), Name = Resources.SettingsAlphaControlDefaultG1CylinderSizeShowDialog });
            using (var repositoryBottleSize = ServiceLocator.Instance.Resolve<IDatabaseRepositoryFactory>().CreateBottleSizeRepository(true, true, true))
            {
                // Only NFPA bottle sizes are listed, after the entry at index 0, so list indexes
                // match CylinderSizes and SelectedCylinderIndex.
                cylinderSizes.AddRange(repositoryBottleSize.Select(BottleStandard.NFPA).Select(b => new CylinderSize()
                {
                    Id = b.ID,
                    Name = b.Name
                }));
            }
            _cylinderSizes = cylinderSizes;

            int defaultCylinderIndex;
            var settings = new G1Settings();
            ServiceLocator.Instance.Resolve<ISettings>().Read<G1Settings>(settings);
            defaultCylinderIndex = -1;
            if (settings.DefaultDataLogCylinderSizeAsGuid.HasValue)
            {
                defaultCylinderIndex = _cylinderSizes.FindIndex(c => c.Id.Equals(settings.DefaultDataLogCylinderSizeAsGuid.Value));
            }
            // A missing or unknown stored Guid gives -1, which falls back to index 0, the "show
            // dialog" entry. Both fields get the same value, so the reloaded selection does not
            // count as a change on the next save.
            _selectedCylinderIndexOriginal = _selectedCylinderIndex = defaultCylinderIndex == -1 ? 0 : defaultCylinderIndex;

            _preventDataModified = true;
            try
            {
                NotifyOfPropertyChange(() => CylinderSizes);
                SelectedCylinderIndex = _selectedCylinderIndexOriginal;
            }
            finally
            {
                // Resetting the flag in finally makes sure later edits still publish
                // DataModifiedMessage, even if a notification above throws.
                _preventDataModified = false;
            }
        }
        #endregion
    }
}
