/*
 * Edits an optional thermal alarm setting made of an operational state and an alarm type, and
 * converts it into a ThermalAlarmMode message. Only State drives Exists, so a model holding just
 * an alarm type converts to null.
 */
using ELRONEX.Scba.G1;

namespace Elronex.AlphaControl.Domain.Models.G1TagModels
{
    public class G1ThermalAlarmModeModel : ValidationChildModelBase
    {
        private SystemConfiguration.OperationalState? _state;
        public SystemConfiguration.OperationalState? State
        {
            get { return _state; }
            set
            {
                if (_state != value)
                {
                    _state = value;
                    // Exists is updated before the notifications, so OnExistsChanged runs inside
                    // this setter and AlarmType is announced twice when Exists flips.
                    Exists = _state.HasValue;
                    NotifyOfPropertyChange(() => State);
                    NotifyOfPropertyChange(() => AlarmType);
                }
            }
        }


        private SystemConfiguration.ThermalAlarmType? _alarmType;

        public SystemConfiguration.ThermalAlarmType? AlarmType
        {
            get { return _alarmType; }
            set
            {
                if (_alarmType != value)
                {
                    _alarmType = value;
                    NotifyOfPropertyChange(() => AlarmType);
                }
            }
        }


        public G1ThermalAlarmModeModel()
        {
        }

        public G1ThermalAlarmModeModel(SystemConfiguration.ThermalAlarmMode mode)
        {
            State = mode.operationalState;

            // The type is copied only when the message carries one, leaving AlarmType null
            // otherwise.
            if (mode.HasType)
            {
                AlarmType = mode.type;
            }
        }

        protected override void OnExistsChanged()
        {
            // After the base hook, AlarmType is re-announced so a bound view re-reads it when the
            // setting appears or disappears.
            base.OnExistsChanged();
            NotifyOfPropertyChange(() => AlarmType);
        }

        public SystemConfiguration.ThermalAlarmMode ToProto()
        {
            // A model built with the parameterless constructor and never given a State returns
            // null here.
            if (!Exists || State is null)
                return null;

            var message = new SystemConfiguration.ThermalAlarmMode
            {
                operationalState = State.Value
            };

            // The alarm type is sent only in the ENABLED state; in other states a held AlarmType
            // is dropped.
            if (State == SystemConfiguration.OperationalState.ENABLED)
                if (AlarmType != null) message.type = AlarmType.Value;

            return message;
        }
    }
}
