/*
 * Gives typed access to GlobalSetting rows, which are keyed by category plus a string key and hold
 * their value as a string. Each getter looks up a Global-category row and parses its Value. It
 * returns a GlobalSettingDefault value when the row is missing or does not parse. Setters write
 * the enum's ToString through UpdateValue, which inserts, updates or deletes the row, so a
 * setter's output is what the matching getter parses back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elronex.Library.Measures;
using Elronex.Library;

namespace Elronex.AlphaService.Database
{
    //  RepositoryGlobalSettingExtensions
    public static class RepositoryGlobalSettingExtensions
    {
        // selection

        public static IEnumerable<GlobalSetting> Select(this IDatabaseRepository<GlobalSetting> repository, GlobalSettingCategory category)
        {
            // Matches on Category alone, returning every key stored under it.
            return repository.Select(item => item.Category == category);
        }

        public static GlobalSetting Select(this IDatabaseRepository<GlobalSetting> repository, GlobalSettingCategory category, string key)
        {
            // Returns null when no row matches; if several rows share the category and key,
            // whichever comes first wins.
            return repository.FirstOrDefault(item => item.Category == category && item.Key == key);
        }

        // update

        public static void UpdateValue(this IDatabaseRepository<GlobalSetting> repository, GlobalSettingCategory category, string key, string value)
        {
            // The lookup comes first so an existing row is updated in place rather than
            // duplicated.
            GlobalSetting globalSetting = repository.Select(category, key);

            // A null, empty or whitespace value removes the setting. For example,
            // UpdateValue(Global, key, "  ") deletes the row, and the getters then fall back to
            // their defaults.
            if (string.IsNullOrWhiteSpace(value))
            {
                // With no row to delete, nothing changes and SaveChanges is skipped.
                if (globalSetting != null)
                {
                    repository.Delete(globalSetting);
                    repository.SaveChanges();
                }
            }
            else
            {
                if (globalSetting == null)
                {
                    // A new row is inserted with only Category and Key. Value is assigned just
                    // after, on the same object, for new and existing rows alike, and one
                    // SaveChanges writes it.
                    globalSetting = new GlobalSetting { Category = category, Key = key };
                    repository.Insert(globalSetting);
                }
                globalSetting.Value = value;
                repository.SaveChanges();
            }
        }

        // special settings

        public static GlobalSettingDisplayUserName GetDisplayUserName(this IDatabaseRepository<GlobalSetting> repository)
        {
            // Enum.TryParse ignores case but also accepts numeric text, so "42" parses to a value
            // with no named member. IsDefined rejects that, and the default is returned.
            var value = repository.Select(GlobalSettingCategory.Global, GlobalSettingOptions.DisplayUserName);
            if (value != null && Enum.TryParse(value.Value, true, out GlobalSettingDisplayUserName displayUserName) && Enum.IsDefined(typeof(GlobalSettingDisplayUserName), displayUserName))
                return displayUserName;

            return GlobalSettingDefault.DisplayUserName;
        }

        public static PressureThresholdCompliance GetPressureThresholdCompliance(this IDatabaseRepository<GlobalSetting> repository)
        {
            // Passes the configured default to the nullable overload and unwraps the result. The
            // result is non-null whenever that default is.
            return repository.GetPressureThresholdCompliance(GlobalSettingDefault.PressureThresholdCompliance).Value;
        }

        /// <summary>
        /// A caller can pass null here to tell a missing or invalid stored value apart from a real
        /// one.
        /// </summary>
        public static PressureThresholdCompliance? GetPressureThresholdCompliance(this IDatabaseRepository<GlobalSetting> repository, PressureThresholdCompliance? defaultCompliance)
        {
            var value = repository.Select(GlobalSettingCategory.Global, GlobalSettingOptions.PressureThresholdCompliance);
            if (value != null && Enum.TryParse(value.Value, true, out PressureThresholdCompliance pressureThresholdCompliance) && Enum.IsDefined(typeof(PressureThresholdCompliance), pressureThresholdCompliance))
                return pressureThresholdCompliance;

            return defaultCompliance;
        }

        public static void SetPressureThresholdCompliance(this IDatabaseRepository<GlobalSetting> repository, PressureThresholdCompliance pressureThresholdCompliance)
        {
            // ToString writes the member name, which the getter above parses back
            // case-insensitively.
            repository.UpdateValue(GlobalSettingCategory.Global, GlobalSettingOptions.PressureThresholdCompliance, pressureThresholdCompliance.ToString());
        }

        public static PressureThresholdNfpaAlarm GetPressureThresholdNfpaAlarm(this IDatabaseRepository<GlobalSetting> repository)
        {
            return repository.GetPressureThresholdNfpaAlarm(GlobalSettingDefault.PressureThresholdNfpaAlarm).Value;
        }

        public static PressureThresholdNfpaAlarm? GetPressureThresholdNfpaAlarm(this IDatabaseRepository<GlobalSetting> repository, PressureThresholdNfpaAlarm? defaultNfpaAlarm)
        {
            var value = repository.Select(GlobalSettingCategory.Global, GlobalSettingOptions.PressureThresholdNfpaAlarm);
            // Same parse-and-validate pattern as the compliance getter, on the NFPA alarm key.
            if (value != null && Enum.TryParse(value.Value, true, out PressureThresholdNfpaAlarm pressureThresholdCompliance) && Enum.IsDefined(typeof(PressureThresholdNfpaAlarm), pressureThresholdCompliance))
                return pressureThresholdCompliance;

            return defaultNfpaAlarm;
        }
        
        public static PressureThresholdEnUkAlarm GetPressureThresholdEnUkAlarm(this IDatabaseRepository<GlobalSetting> repository)
        {
            return repository.GetPressureThresholdEnUkAlarm(GlobalSettingDefault.PressureThresholdEnUkAlarm).Value;
        }

        public static PressureThresholdEnUkAlarm? GetPressureThresholdEnUkAlarm(this IDatabaseRepository<GlobalSetting> repository, PressureThresholdEnUkAlarm? defaultEnUkAlarm)
        {
            var value = repository.Select(GlobalSettingCategory.Global, GlobalSettingOptions.PressureThresholdEnUkAlarm);
            // Same pattern on the EnUk alarm key; only the nullable overload decides between
            // stored and default.
            if (value != null && Enum.TryParse(value.Value, true, out PressureThresholdEnUkAlarm pressureThresholdCompliance) && Enum.IsDefined(typeof(PressureThresholdEnUkAlarm), pressureThresholdCompliance))
                return pressureThresholdCompliance;

            return defaultEnUkAlarm;
        }

        public static void SetPressureThresholdNfpaAlarm(this IDatabaseRepository<GlobalSetting> repository, PressureThresholdNfpaAlarm pressureThresholdNfpaAlarm)
        {
            // Stores the member name; the NFPA getter reads it back.
            repository.UpdateValue(GlobalSettingCategory.Global, GlobalSettingOptions.PressureThresholdNfpaAlarm, pressureThresholdNfpaAlarm.ToString());
        }

        public static void SetPressureThresholdEnUkAlarm(this IDatabaseRepository<GlobalSetting> repository, PressureThresholdEnUkAlarm pressureThresholdEnUkAlarm)
        {
            // Stores the member name; the EnUk getter reads it back.
            repository.UpdateValue(GlobalSettingCategory.Global, GlobalSettingOptions.PressureThresholdEnUkAlarm, pressureThresholdEnUkAlarm.ToString());
        }

        public static DisplayTimerType GetDisplayTimerType(this IDatabaseRepository<GlobalSetting> repository)
        {
            var value = repository.Select(GlobalSettingCategory.Global, GlobalSettingOptions.DisplayTimerType);
            // Undefined numeric text falls back to the default, as in the other enum getters.
            if (value != null && Enum.TryParse(value.Value, true, out DisplayTimerType timerType) && Enum.IsDefined(typeof(DisplayTimerType), timerType))
                return timerType;

            return GlobalSettingDefault.DisplayTimerType;
        }

        public static TemperatureScale GetTemperatureScale(this IDatabaseRepository<GlobalSetting> repository)
        {
            var value = repository.Select(GlobalSettingCategory.Global, GlobalSettingOptions.TemperatureScale);
            if (value!=null && Enum.TryParse(value.Value, true, out TemperatureScale temperatureScale) && Enum.IsDefined(typeof(TemperatureScale), temperatureScale))
                return temperatureScale;

            return GlobalSettingDefault.TemperatureScale;
        }

        public static PressureScale GetPressureScale(this IDatabaseRepository<GlobalSetting> repository)
        {
            var value = repository.Select(GlobalSettingCategory.Global, GlobalSettingOptions.PressureScale);
            if (value != null && Enum.TryParse(value.Value, true, out PressureScale pressureScale) && Enum.IsDefined(typeof(PressureScale), pressureScale))
                return pressureScale;

            return GlobalSettingDefault.PressureScale;
        }

        public static int GetPressureDropPerMinute(this IDatabaseRepository<GlobalSetting> repository)
        {
            var value = repository.Select(GlobalSettingCategory.Global, GlobalSettingOptions.PressureDropPerMinute);
            // No range check is made, so any parsable int comes back as is: "-5" returns -5 and
            // "0" returns 0. Text such as "5.5" fails and yields the default.
            if (value != null && int.TryParse(value.Value, out int pressureDropPerMinute))
                return pressureDropPerMinute;

            return GlobalSettingDefault.PressureDropPerMinute;
        }

        public static int GetMinuteForRemaingTimeAlarm(this IDatabaseRepository<GlobalSetting> repository)
        {
            var value = repository.Select(GlobalSettingCategory.Global, GlobalSettingOptions.MinuteForRemaingTimeAlarm);
            // Same rule: any parsable int is returned unchecked, otherwise the default.
            if (value != null && int.TryParse(value.Value, out int minuteForRemaingTimeAlarm))
                return minuteForRemaingTimeAlarm;

            return GlobalSettingDefault.MinuteForRemaingTimeAlarm;
        }

        public static int GetThresholdValueForPressureAlarm(this IDatabaseRepository<GlobalSetting> repository)
        {
            var value = repository.Select(GlobalSettingCategory.Global, GlobalSettingOptions.ThresholdValueForPressureAlarm);
            if (value != null && int.TryParse(value.Value, out int thresholdValueForPressureAlarm))
                return thresholdValueForPressureAlarm;

            // The fallback is GlobalSettingDefault.PressureThresholdEnAlarmBarNonUk, so changing
            // that default also changes this setting's default.
            return GlobalSettingDefault.PressureThresholdEnAlarmBarNonUk;
        }

        public static bool GetIsSingleEvacuationEnabled(this IDatabaseRepository<GlobalSetting> repository)
        {
            var value = repository.Select(GlobalSettingCategory.Global, GlobalSettingOptions.IsSingleEvacuationEnabled);
            // bool.TryParse accepts only "true" or "false", in any case and with surrounding
            // whitespace. "1" or "yes" fall back to the default.
            if (value != null && bool.TryParse(value.Value, out bool isSingleEvacuationEnabled))
                return isSingleEvacuationEnabled;

            return GlobalSettingDefault.IsSingleEvacuationEnabled;
        }

        public static bool GetIsAdditionalDevicesEnabled(this IDatabaseRepository<GlobalSetting> repository)
        {
            var value = repository.Select(GlobalSettingCategory.Global, GlobalSettingOptions.IsAdditionalDevicesEnabled);
            if (value != null && bool.TryParse(value.Value, out bool isAdditionalDevicesEnabled))
                return isAdditionalDevicesEnabled;

            return GlobalSettingDefault.IsAdditionalDevicesEnabled;
        }

        public static int GetTelemetryMiddlePressureThreshold(this IDatabaseRepository<GlobalSetting> repository)
        {
            var value = repository.Select(GlobalSettingCategory.Global, GlobalSettingOptions.TelemetryMiddlePressureThreshold);
            // The middle and low thresholds are read independently; nothing here keeps one above
            // the other.
            if (value != null && int.TryParse(value.Value, out int MiddlePressureThreshold))
                return MiddlePressureThreshold;

            return GlobalSettingDefault.TelemetryMiddlePressureThreshold;
        }

        public static int GetTelemetryLowPressureThreshold(this IDatabaseRepository<GlobalSetting> repository)
        {
            var value = repository.Select(GlobalSettingCategory.Global, GlobalSettingOptions.TelemetryLowPressureThreshold);
            if (value != null && int.TryParse(value.Value, out int LowPressureThreshold))
                return LowPressureThreshold;

            return GlobalSettingDefault.TelemetryLowPressureThreshold;
        }
    }
}
