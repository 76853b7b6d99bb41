/*
 * Keeps the incidents in which a logged event carries one of the checked alarm kinds. The seven
 * check boxes fold into one EventTypes bit mask, which decides both whether the filter applies and
 * what the predicate tests. The same flags round-trip through IcmAlarmSettings.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Caliburn.Micro;
using Elronex.AlphaService.Database;

namespace Elronex.AlphaControl.Application.ViewModels.Filtering.FilterProvider
{
    /// <summary>
    /// Keeps the incidents in which a person raised one of the chosen alarms (the alphaScout logs of
    /// the incident hold the alarm events). Applies only when at least one alarm is chosen.
    /// </summary>
    public class IcmAlarmFilterViewModel : PropertyChangedBase, IIcmAlarmFilterProvider
    {
        public bool LowBatteryAlarm { get; set; }
        public bool TemperatureAlarm { get; set; }
        public bool RadioLinkLost { get; set; }
        public bool LackOfMotion { get; set; }
        public bool ManualAlarm { get; set; }
        public bool PressureAlarm { get; set; }
        public bool RemainingTimeAlarm { get; set; }

        /// <summary>
        /// Applies only when at least one box is checked; with none, the mask is EventTypes.None,
        /// and the predicate would match nothing.
        /// </summary>
        public bool CanBeApplied => GetEventTypes() != EventTypes.None;

        /// <summary>
        /// Unlike the data log filters in this folder, this one reports the Client target.
        /// </summary>
        public ExpressionTarget Target => ExpressionTarget.Client;

        public Expression<Func<Incident, bool>> GetPredicate()
        {
            // The mask is computed once and captured by the expression. Example: LowBatteryAlarm
            // and ManualAlarm checked give BatteryLow | Manual, so a log whose Type is Manual
            // alone leaves a non-zero AND and its incident matches.
            var eventTypes = GetEventTypes();
            // An incident matches if any log of any of its alpha scouts shares at least one bit
            // with the mask.
            return incident => incident.AlphaScouts.Any(scout => scout.AlphaScoutLogs.Any(log => (log.Type & eventTypes) != EventTypes.None));
        }

        /// <summary>
        /// Maps each check box to one flag; the names do not always line up, for example
        /// LackOfMotion sets Motion and LowBatteryAlarm sets BatteryLow.
        /// </summary>
        private EventTypes GetEventTypes()
        {
            var eventTypes = EventTypes.None;
            if (LowBatteryAlarm) eventTypes |= EventTypes.BatteryLow;
            if (TemperatureAlarm) eventTypes |= EventTypes.Temperature;
            if (RadioLinkLost) eventTypes |= EventTypes.RadioLinkLost;
            if (LackOfMotion) eventTypes |= EventTypes.Motion;
            if (ManualAlarm) eventTypes |= EventTypes.Manual;
            if (PressureAlarm) eventTypes |= EventTypes.Pressure;
            if (RemainingTimeAlarm) eventTypes |= EventTypes.RemainingTime;
            return eventTypes;
        }

        public IcmAlarmSettings ToProtoBuf()
        {
            return new IcmAlarmSettings
            {
                low_battery_alarm = LowBatteryAlarm,
                temperature_alarm = TemperatureAlarm,
                radio_link_lost = RadioLinkLost,
                lack_of_motion = LackOfMotion,
                manual_alarm = ManualAlarm,
                pressure_alarm = PressureAlarm,
                remaining_time_alarm = RemainingTimeAlarm,
            };
        }

        public void FromProtoBuf(IcmAlarmSettings settings)
        {
            LowBatteryAlarm = settings.low_battery_alarm;
            TemperatureAlarm = settings.temperature_alarm;
            RadioLinkLost = settings.radio_link_lost;
            LackOfMotion = settings.lack_of_motion;
            ManualAlarm = settings.manual_alarm;
            PressureAlarm = settings.pressure_alarm;
            RemainingTimeAlarm = settings.remaining_time_alarm;
            // An empty property name refreshes every check box at once, since the auto-properties
            // raise no change events.
            NotifyOfPropertyChange(string.Empty);
        }
    }
}
