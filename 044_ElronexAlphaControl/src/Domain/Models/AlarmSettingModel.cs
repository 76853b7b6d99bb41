/*
 * Holds one alarm's display settings for binding: flags for showing a message, closing it, raising
 * the alarm and playing a sound, each paired with a flag saying whether the user may change it.
 * Every setter stores its value and raises a change notice through the base class, even when the
 * value is unchanged. SoundPath is filled lazily: on first read it loads CommonSettings through
 * the ISettings service, picks the entry named by ResourceKey, and keeps that string for later
 * reads. The constructor registers one validation rule, on SoundPath.
 */
using System;
using System.Linq.Expressions;
using Elronex.AlphaControl.Services.Validation;
using Elronex.AlphaService.Database;
using Elronex.Library;
using Elronex.Library.Settings;
using Elronex.AlphaControl.Domain.Settings;

namespace Elronex.AlphaControl.Domain.Models
{
    public class AlarmSettingModel : ValidationModelBase, IModelView
    {
        /// <summary>
        /// Cache for SoundPath; null means the settings have not been read yet, while an empty
        /// string counts as a loaded value.
        /// </summary>
        private string _soundPath;
        private bool _showMessage;
        private bool _canModifyShowMessage;
        private bool _canModifyCloseMessage;
        private bool _closeMessage;
        private bool _canModifyPlaySound;
        private bool _playSound;
        /// <summary>
        /// Backs the Alarm property, so the field and property names differ.
        /// </summary>
        private bool _isAlarmTrigger;
        private bool _canModifyAlarm;
        private string _resourceKey;

        public Guid ID { get; set; }

        public AlarmSettingAlarmType AlarmType { get; set; }

        public string ResourceKey
        {
            get
            {
                return _resourceKey;
            }

            set
            {
                _resourceKey = value;
                NotifyOfPropertyChange(() => ResourceKey);
                // SoundPath is announced as well, since its first read chooses the setting by this
                // key.
                NotifyOfPropertyChange(() => SoundPath);
            }
        }

        public bool ShowMessage
        {
            get { return _showMessage; }
            // Nothing in this class checks CanModifyShowMessage before storing a new value; the
            // same holds for the other flag and CanModify pairs.
            set
            {
                _showMessage = value;
                NotifyOfPropertyChange(() => ShowMessage);
            }
        }

        public bool CanModifyShowMessage
        {
            get { return _canModifyShowMessage; }
            set
            {
                _canModifyShowMessage = value;
                NotifyOfPropertyChange(() => CanModifyShowMessage);
            }
        }

        public bool CloseMessage
        {
            get { return _closeMessage; }
            set
            {
                _closeMessage = value;
                NotifyOfPropertyChange(() => CloseMessage);
            }
        }

        public bool CanModifyCloseMessage
        {
            get { return _canModifyCloseMessage; }
            set
            {
                _canModifyCloseMessage = value;
                NotifyOfPropertyChange(() => CanModifyCloseMessage);
            }
        }

        public bool Alarm
        {
            get { return _isAlarmTrigger; }
            set
            {
                _isAlarmTrigger = value;
                NotifyOfPropertyChange(() => Alarm);
            }
        }

        public bool CanModifyAlarm
        {
            get { return _canModifyAlarm; }
            set
            {
                _canModifyAlarm = value;
                NotifyOfPropertyChange(() => CanModifyAlarm);
            }
        }

        public bool PlaySound
        {
            get { return _playSound; }
            set
            {
                _playSound = value;
                NotifyOfPropertyChange(() => PlaySound);
            }
        }

        public bool CanModifyPlaySound
        {
            get { return _canModifyPlaySound; }
            set
            {
                _canModifyPlaySound = value;
                NotifyOfPropertyChange(() => CanModifyPlaySound);
            }
        }

        public string SoundPath
        {
            get
            {
                // Once _soundPath holds any non-null value, including one given through the
                // setter, this branch is skipped and no settings are read.
                if (_soundPath == null)
                {
                    // Settings are resolved and read again on every cache miss; a fresh
                    // CommonSettings is filled by ISettings.Read before the switch inspects it.
                    var service = ServiceLocator.Instance.Resolve<ISettings>();
                    var settings = new CommonSettings();
                    service.Read(settings);

                    // Each known key selects the CommonSettings property of the same name; the
                    // string match is exact and case-sensitive, so a key that differs only in case
                    // falls to default.
                    switch (ResourceKey)
                    {
                        case "SettingsAlphaControlAlarmMotionAlarm":
                            {
                                _soundPath = settings.SettingsAlphaControlAlarmMotionAlarm;
                                break;
                            }
                        case "SettingsAlphaControlAlarmManualAlarm":
                            {
                                _soundPath = settings.SettingsAlphaControlAlarmManualAlarm;
                                break;
                            }
                        case "SettingsAlphaControlAlarmPressureAlarm":
                            {
                                _soundPath = settings.SettingsAlphaControlAlarmPressureAlarm;
                                break;
                            }
                        case "SettingsAlphaControlAlarmTemperatureAlarm":
                            {
                                _soundPath = settings.SettingsAlphaControlAlarmTemperatureAlarm;
                                break;
                            }
                        case "SettingsAlphaControlAlarmBatteryAlarm":
                            {
                                _soundPath = settings.SettingsAlphaControlAlarmBatteryAlarm;
                                break;
                            }
                        case "SettingsAlphaControlAlarmLostLinkAlarm":
                            {
                                _soundPath = settings.SettingsAlphaControlAlarmLostLinkAlarm;
                                break;
                            }
                        case "SettingsAlphaControlAlarmRemainingTimeAlarm":
                            {
                                _soundPath = settings.SettingsAlphaControlAlarmRemainingTimeAlarm;
                                break;
                            }
                        case "SettingsAlphaControlAlarmSupplyVoltageAlarm":
                            {
                                _soundPath = settings.SettingsAlphaControlAlarmSupplyVoltageAlarm;
                                break;
                            }
                        case "SettingsAlphaControlAlarmTimerAlarm":
                            {
                                _soundPath = settings.SettingsAlphaControlAlarmTimerAlarm;
                                break;
                            }

                        case "SettingsAlphaControlAltair5Altair5Error":
                            {
                                _soundPath = settings.SettingsAlphaControlAltair5Altair5Error;
                                break;
                            }
                        case "SettingsAlphaControlAltair5Altair5Alarm":
                            {
                                _soundPath = settings.SettingsAlphaControlAltair5Altair5Alarm;
                                break;
                            }
                        case "SettingsAlphaControlAltair5AckReset":
                            {
                                _soundPath = settings.SettingsAlphaControlAltair5AckReset;
                                break;
                            }

                        default:
                            // An unknown non-empty key throws; for example, ResourceKey "Foo"
                            // raises an Exception with the message "No sound file found for Key:
                            // Foo". A null or empty key instead caches an empty path.
                            if (!string.IsNullOrEmpty(ResourceKey))
                            {
                                throw new Exception($"No sound file found for Key: {ResourceKey}");
                            }
                            else
                            {
                                _soundPath = string.Empty;
                            }
                            break;
                    }
                }

                // If the chosen setting is null, _soundPath stays null and the next read repeats
                // the whole lookup.
                return _soundPath;
            }
            set
            {
                // Assigning any value, including null, replaces the cache; null makes the next
                // read look up the settings again.
                _soundPath = value;
                NotifyOfPropertyChange(() => SoundPath);
            }
        }

        public AlarmSettingModel()
        {
            // Registers the IsStringEmptyOrEndsWith rule on SoundPath with the ".wav" argument;
            // the result goes into the inherited _validation field.
            _validation = this
                .WithValidations()
                .ValidateThat<IsStringEmptyOrEndsWith, string>(() => SoundPath, ".wav");
        }

        public static AlarmSettingModel Empty()
        {
            // Setting SoundPath to empty after ResourceKey puts a non-null value in the cache, so
            // this placeholder never touches the settings service when SoundPath is read.
            return new AlarmSettingModel { ResourceKey = string.Empty, SoundPath = string.Empty };
        }
    }
}
