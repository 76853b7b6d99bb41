/*
 * Shows the time elapsed since StartedBreathingAt, measured against the telemetry service's
 * SystemTime. The constructor registers Tick with the service every 50 ms, keyed by this instance,
 * and Dispose removes that registration. Tick clears Time when no start time is set and otherwise
 * recomputes it. Time is a plain auto-property, so change notifications come only from Tick.
 */
using System;

using Elronex.A2.Core.Telemetry;

namespace Elronex.AlphaControl.Application.ViewModels.Telemetry
{
    public class TelemetryTimerSinceStartedBreathingViewModel : ViewModelBase, ITelemetryTimerViewModel
    {
        private ITelemetryService _telemetryService;

        public TelemetryTimerSinceStartedBreathingViewModel(ITelemetryService telemetryService)
        {
            _telemetryService = telemetryService;

            _telemetryService.AddTimer(this, TimeSpan.FromMilliseconds(50), Tick);
        }

        public override void Dispose(bool disposing, bool disposed)
        {
            // The service reference is nulled after unregistering, so a second Dispose skips
            // RemoveTimer and any Tick still delivered returns early.
            if (_telemetryService != null) { 
                _telemetryService.RemoveTimer(this);
            }
            _telemetryService = null;

            base.Dispose(disposing, disposed);
        }

        public DateTime? StartedBreathingAt { get; set; }

        #region Implementation of ITelemetryTimerViewModel

        public bool CanShowParTimerIcon
        {
            get { return false; }
        }

        public bool CanShowTimerUp
        {
            get { return true; }
        }

        public bool CanShowTimerDown
        {
            get { return false; }
        }

        public virtual bool CanShowValues
        {
            get
            {
                // Hidden while no start time is known, and for a zero or negative elapsed span,
                // for example when StartedBreathingAt lies ahead of SystemTime.
                return Time.HasValue && Time.Value.TotalMinutes > 0;
            }
        }

        public TimeSpan? Time { get; set; }

        #endregion

        private void Tick()
        {
            if (_telemetryService == null)
            {
                return;
            }

            if (!StartedBreathingAt.HasValue)
            {
                // Notifies only on the change to null, so clearing the start time causes one
                // redraw rather than one every 50 ms.
                if (Time != null)
                {
                    Time = null;
                    NotifyOfPropertyChange(() => Time);
                    NotifyOfPropertyChange(() => CanShowValues);
                }
                return;
            }

            try
            {
                var newTime = StartedBreathingAt.HasValue 
                                ? (TimeSpan?) (_telemetryService.SystemTime - StartedBreathingAt.Value) 
                                : (TimeSpan?) null;

                // The first value after a start time appears is stored here without notifying; the
                // seconds check below then matches it and returns.
                if (Time == null)
                {
                    Time = newTime;
                }

                // Notifies only when the seconds component changes, which limits redraws to about
                // one per second.
                if (Time == null || newTime.Value.Seconds == Time.Value.Seconds)
                {
                    return;
                }

                // Example: a start of 10:00:00 with SystemTime 10:00:05.30 gives 00:00:05.30; a
                // tick at 10:00:05.35 still has 5 seconds and returns, while one at 10:00:06.00
                // stores and announces 00:00:06.
                Time = newTime;
                NotifyOfPropertyChange(() => Time);
                NotifyOfPropertyChange(() => CanShowValues);
            }
            catch
            {
            }
        }

    }
}
