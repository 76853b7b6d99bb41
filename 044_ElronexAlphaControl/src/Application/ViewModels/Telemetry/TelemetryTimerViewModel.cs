/*
 * Mirrors an ITelemetryTimer into bindable properties. The constructor registers Tick with the
 * telemetry service at a 50 ms interval, keyed by this instance. On each tick, while the timer is
 * neither Stopped nor Elapsed, UpdateValues copies the state, milliseconds left and seconds left,
 * and the setters notify only for values that changed. Time is derived from MilliSecondsLeft and
 * Direction rather than stored, and Dispose unregisters the timer.
 */
using System;

using Elronex.A2.Core.Telemetry;
using Elronex.AlphaControl.Domain.Settings;
using Elronex.Library.Extensions;

namespace Elronex.AlphaControl.Application.ViewModels.Telemetry
{
    public class TelemetryTimerViewModel : ViewModelBase, ITelemetryTimerViewModel
    {

        private ITelemetryService _telemetryService;

        private readonly ITelemetryTimer _telemetryTimer;

        private TelemetryTimerState _state;
        private int _milliSecondsLeft;
        private int _secondsLeft;

        private TelemetryTimerDirection _direction;

        public TelemetryTimerViewModel(ITelemetryService telemetryService, ITelemetryTimer telemetryTimer)
        {
            _telemetryService = telemetryService;
            _telemetryTimer = telemetryTimer;

            _telemetryService.AddTimer(this, TimeSpan.FromMilliseconds(50), Tick);
        }

        public override void Dispose(bool disposing, bool disposed)
        {
            // Nulling the service after RemoveTimer makes repeated Dispose calls skip the
            // unregister step.
            if (_telemetryService != null)
            { 
                _telemetryService.RemoveTimer(this);
            }
            _telemetryService = null;

            base.Dispose(disposing, disposed);
        }

        public TelemetryTimerState State
        {
            get { return _state; }

            set
            {
                if (_state != value)
                {
                    _state = value;
                    NotifyOfPropertyChange(() => State);
                }
            }
        }

        public int DurationInSeconds
        {
            // Truncates toward zero: a duration of 90.9 s reports 90.
            get { return (int) _telemetryTimer.Duration.TotalSeconds; }
        }

        public int MilliSecondsLeft
        {
            get { return _milliSecondsLeft; }

            set
            {
                if (_milliSecondsLeft != value)
                {
                    _milliSecondsLeft = value;
                    NotifyOfPropertyChange(() => MilliSecondsLeft);
                }
            }
        }

        public int SecondsLeft
        {
            get { return _secondsLeft; }

            set
            {
                if (_secondsLeft != value)
                {
                    _secondsLeft = value;
                    // Time is announced again only here, when the whole seconds change, so the
                    // time display redraws about once a second even when MilliSecondsLeft moves on
                    // every tick.
                    NotifyOfPropertyChange(() => SecondsLeft);
                    NotifyOfPropertyChange(() => Time);
                }
            }
        }

        #region Implementation of ITelemetryTimerViewModel

        public virtual bool CanShowParTimerIcon
        {
            get { return false; }
        }

        public virtual bool CanShowTimerUp
        {
            get { return false; }
        }

        public virtual bool CanShowTimerDown
        {
            get { return true; }
        }

        public virtual bool CanShowValues
        {
            get { return true; }
        }

        public TimeSpan? Time
        {
            // Up shows MilliSecondsLeft directly, and any other direction shows Duration minus it.
            // With a Duration of 300 s and 120000 ms left, Up gives 2:00 and Down gives 3:00. The
            // result is never null.
            get { return Direction == TelemetryTimerDirection.Up ? TimeSpan.FromMilliseconds(MilliSecondsLeft)
                                                    : _telemetryTimer.Duration - TimeSpan.FromMilliseconds(MilliSecondsLeft); }
        }

        public TelemetryTimerDirection Direction
        {
            get { return _direction; }

            set
            {
                if (value != _direction)
                {
                    _direction = value;
                    NotifyOfPropertyChange(() => Direction);
                    // Time depends on Direction, so it is announced again whenever the direction
                    // changes.
                    NotifyOfPropertyChange(() => Time);
                }
            }
        }

        #endregion

        private void Tick()
        {
            try
            {
                // Once the timer is Stopped or Elapsed, no further values are copied, so the
                // properties keep what the last running tick saw.
                if (!_telemetryTimer.State.IsIn(TelemetryTimerState.Stopped, TelemetryTimerState.Elapsed))
                {
                    UpdateValues();
                }
            }
            catch
            {
            }
        }

        private void UpdateValues()
        {
            // State is copied first, then MilliSecondsLeft, then SecondsLeft, whose setter is the
            // one that also raises Time.
            State = _telemetryTimer.State;
            MilliSecondsLeft = _telemetryTimer.MilliSecondsLeft;
            SecondsLeft = _telemetryTimer.SecondsLeft;
        }

    }
}
