/*
 * Edits the alarm settings records of one alarm type and saves them. The base class loads the
 * records and converts between database rows and view models. This class adds the type filter,
 * copies fields onto the row before a save, and afterwards writes the chosen sound file path into
 * the shared common settings. It also lets the user pick and preview a .wav file for the active
 * record, and raises change notifications so that Headline and CanTestSound follow the active
 * record and its SoundPath.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq.Expressions;
using Caliburn.Micro;
using Elronex.AlphaControl.Application.ViewModels.Filtering;
using Elronex.AlphaControl.Domain.Mapper;
using Elronex.AlphaControl.Domain.Models;
using Elronex.AlphaControl.Domain.Settings;
using Elronex.AlphaControl.Foundation.Extensions;
using Elronex.AlphaControl.Services.Media;
using Elronex.AlphaService.Database;
using Elronex.Library.Settings;
using Database = Elronex.AlphaService.Database;
using Resources = Elronex.AlphaControl.Properties.Resources;

namespace Elronex.AlphaControl.Application.ViewModels.Settings.AlphaControl
{
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(AlphaControlAlarmSettingsBaseViewModel))]
    public sealed class AlphaControlAlarmSettingsBaseViewModel : DataViewModelBase<Database.AlarmSetting, AlarmSettingModel>
    {
        #region Member

        /// <summary>
        /// Set once in the constructor and used only by the database filter, so one instance only
        /// ever shows records of this alarm type.
        /// </summary>
        private readonly AlarmSettingAlarmType _alarmType;

        #endregion

        #region Initialization

        public AlphaControlAlarmSettingsBaseViewModel(AlarmSettingAlarmType alarmType)
        {
            _alarmType = alarmType;
            // Runs only after _alarmType is assigned, because loading calls GetWherePredicate,
            // which reads that field.
            InitDataCollection(false);
        }

        #endregion

        #region Private Methods

        protected override void OnBeforeSave(AlarmSettingModel source, Database.AlarmSetting destination, Database.AlphaControl context)
        {
            // SoundPath is not copied onto the row here; OnAfterSave stores it in the common
            // settings instead.
            destination.Alarm = source.Alarm;
            destination.AlarmType = source.AlarmType;
            destination.ID = source.ID;
            destination.CanModifyAlarm = source.CanModifyAlarm;
            destination.CanModifyCloseMessage = source.CanModifyCloseMessage;
            destination.CanModifyPlaySound = source.CanModifyPlaySound;
            destination.CanModifyShowMessage = source.CanModifyShowMessage;
            destination.CloseMessage = source.CloseMessage;
            destination.PlaySound = source.PlaySound;
            destination.ResourceKey = source.ResourceKey;
            destination.ShowMessage = source.ShowMessage;

            base.OnBeforeSave(source, destination, context);
        }

        protected override void OnAfterSave(AlarmSettingModel source, Database.AlarmSetting destination, Database.AlphaControl context)
        {
            // Reads the current common settings first, so the Write below keeps every value that
            // is not reassigned here.
            var commonSettings = new CommonSettings();
            IoC.Get<ISettings>().Read<CommonSettings>(commonSettings);

            // The record's ResourceKey picks which sound setting takes SoundPath, e.g. key
            // "SettingsAlphaControlAlarmBatteryAlarm" sets SettingsAlphaControlAlarmBatteryAlarm.
            // For any other key no field changes, but the settings are still written back
            // unchanged.
            switch (destination.ResourceKey)
            {
                case "SettingsAlphaControlAlarmMotionAlarm":
                    commonSettings.SettingsAlphaControlAlarmMotionAlarm = source.SoundPath;
                    break;
                case "SettingsAlphaControlAlarmManualAlarm":
                    commonSettings.SettingsAlphaControlAlarmManualAlarm = source.SoundPath;
                    break;
                case "SettingsAlphaControlAlarmPressureAlarm":
                    commonSettings.SettingsAlphaControlAlarmPressureAlarm = source.SoundPath;
                    break;
                case "SettingsAlphaControlAlarmTemperatureAlarm":
                    commonSettings.SettingsAlphaControlAlarmTemperatureAlarm = source.SoundPath;
                    break;
                case "SettingsAlphaControlAlarmBatteryAlarm":
                    commonSettings.SettingsAlphaControlAlarmBatteryAlarm = source.SoundPath;
                    break;
                case "SettingsAlphaControlAlarmLostLinkAlarm":
                    commonSettings.SettingsAlphaControlAlarmLostLinkAlarm = source.SoundPath;
                    break;
                case "SettingsAlphaControlAlarmRemainingTimeAlarm":
                    commonSettings.SettingsAlphaControlAlarmRemainingTimeAlarm = source.SoundPath;
                    break;
                case "SettingsAlphaControlAlarmSupplyVoltageAlarm":
                    commonSettings.SettingsAlphaControlAlarmSupplyVoltageAlarm = source.SoundPath;
                    break;
                case "SettingsAlphaControlAlarmTimerAlarm":
                    commonSettings.SettingsAlphaControlAlarmTimerAlarm = source.SoundPath;
                    break;
                case "SettingsAlphaControlAltair5Altair5Error":
                    commonSettings.SettingsAlphaControlAltair5Altair5Error = source.SoundPath;
                    break;
                case "SettingsAlphaControlAltair5Altair5Alarm":
                    commonSettings.SettingsAlphaControlAltair5Altair5Alarm = source.SoundPath;
                    break;
                case "SettingsAlphaControlAltair5AckReset":
                    commonSettings.SettingsAlphaControlAltair5AckReset = source.SoundPath;
                    break;
            }

            IoC.Get<ISettings>().Write(commonSettings);

            base.OnAfterSave(source, destination, context);
        }
        #endregion

        #region Override

        protected override IEnumerable<Expression<Func<Database.AlarmSetting, bool>>> GetWherePredicate(ExpressionTarget expressionTarget)
        {
            // The type filter applies only to database queries; for any other target nothing is
            // yielded, so no condition is added.
            if (expressionTarget.Equals(ExpressionTarget.Database))
                yield return record => record.AlarmType == _alarmType;
        }

        protected override Database.AlarmSetting ConvertToDatabaseObject(AlarmSettingModel viewObject)
        {
            return AlarmSettingMapper.ToDatabaseObject(viewObject);
        }

        protected override AlarmSettingModel ConvertToViewObject(Database.AlarmSetting databaseObject)
        {
            return AlarmSettingMapper.ToViewObject(databaseObject);
        }

        protected override AlarmSettingModel CreateEmptyViewObject()
        {
            return AlarmSettingModel.Empty();
        }

        protected override bool GetFilterResultForItem(Database.AlarmSetting item, string searchPhrase)
        {
            // Matches against the localized text found under the row's ResourceKey, not the key
            // itself, ignoring case; e.g. searching "batt" finds a row whose resource text
            // contains "Battery".
            return Resources.ResourceManager.GetString(item.ResourceKey).Contains(searchPhrase, StringComparison.OrdinalIgnoreCase);   
        }

        #endregion

        #region Properties

        public string Headline
        {
            get
            {
                if (ActiveRecord != null)
                {
                    // Uses the same resource lookup as the search filter, so the heading shows the
                    // localized alarm name.
                    return Resources.ResourceManager.GetString(ActiveRecord.ResourceKey);
                }
                // With no active record the heading is empty rather than null.
                return string.Empty;
            }
        }

        #endregion

        #region Commands

        public override void OnActiveRecordChanged(AlarmSettingModel newActiveRecord)
        {
            base.OnActiveRecordChanged(newActiveRecord);

            // Both properties are computed from ActiveRecord, so a view bound to them only updates
            // when told that the record changed.
            NotifyOfPropertyChange(() => Headline);
            NotifyOfPropertyChange(() => CanTestSound);
        }

        protected override void OnActiveRecordNotifyOfPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only SoundPath affects CanTestSound, so other property changes of the record do not
            // re-evaluate it.
            if (e.PropertyName == NameOf<AlarmSettingModel>.Property(model => model.SoundPath))
            {
                NotifyOfPropertyChange(() => CanTestSound);
            }

            base.OnActiveRecordNotifyOfPropertyChanged(sender, e);
        }

        public void ChooseSound()
        {
            if (ActiveRecord != null)
            {
                // Starts in the shared documents folder, unless the current sound file's folder
                // still exists, in which case the dialog opens there.
                var initialFolder = Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments);
                if (!string.IsNullOrWhiteSpace(ActiveRecord.SoundPath))
                {
                    var fileInfo = new FileInfo(ActiveRecord.SoundPath);
                    var soundFolderName = fileInfo.DirectoryName;
                    var soundFolder = new DirectoryInfo(soundFolderName);
                    if (soundFolder.Exists)
                    {
                        initialFolder = soundFolderName;
                    }
                }
                
                // Configure open file dialog box
                var dlg = new Microsoft.Win32.OpenFileDialog
                {
                    InitialDirectory = initialFolder,
                    DefaultExt = "*.wav",
                    Filter = Resources.SettingsAlphaControlSoundFileFilter + "|*.wav"
                };

                // Show open file dialog box
                var result = dlg.ShowDialog();

                // Process open file dialog box results
                if (result == true)
                {
                    // Writes only to the view model; nothing is saved until the normal save runs,
                    // which then passes the path to OnAfterSave.
                    ActiveRecord.SoundPath = dlg.FileName;
                    NotifyOfPropertyChange(() => ActiveRecord);
                    // CanTestSound is raised here as well, because the new path may point to an
                    // existing .wav file.
                    NotifyOfPropertyChange(() => CanTestSound);
                }
            }
        }

        /// <summary>
        /// Under the Caliburn.Micro naming convention this property enables or disables the
        /// TestSound action.
        /// </summary>
        public bool CanTestSound
        {
            // File.Exists returns false for a null or empty path, so ToLower is never called on a
            // null path. The lower-casing makes the extension check case-insensitive:
            // "C:\Sounds\Alarm.WAV" counts as a .wav file if it exists.
            get { return ActiveRecord != null && File.Exists(ActiveRecord.SoundPath) && ActiveRecord.SoundPath.ToLower().EndsWith(".wav"); }
        }

        public void TestSound()
        {
            // Checks again that the file exists, but not its extension, because the method can be
            // called without going through CanTestSound.
            if (ActiveRecord != null && File.Exists(ActiveRecord.SoundPath))
            {
                var playSound = new WinApiMediaPlayer();
                playSound.Play(ActiveRecord.SoundPath);
            }
        }

        public void ReloadDataCollection()
        {
            // Reloads the records with the same call as the constructor, still limited to this
            // instance's alarm type.
            InitDataCollection(false);
        }

        #endregion
    }
}
