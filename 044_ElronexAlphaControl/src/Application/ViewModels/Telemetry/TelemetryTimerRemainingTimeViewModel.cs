/*
 * A settable time display that shows the par-timer icon with neither direction indicator, and
 * shows values only inside a two-hour window.
 */
using System;

namespace Elronex.AlphaControl.Application.ViewModels.Telemetry
{
    public class TelemetryTimerRemainingTimeViewModel : TelemetryTimerSimpleViewModel
    {
        #region Overrides of TelemetryTimerSimpleViewModel

        public override bool CanShowParTimerIcon
        {
            get { return true; }
        }

        public override bool CanShowTimerUp
        {
            get { return false; }
        }

        public override bool CanShowTimerDown
        {
            get { return false; }
        }
        public override bool CanShowValues
        {
            get
            {
                // Both bounds are exclusive: 90 minutes shows values, while null, zero, a negative
                // span or exactly 120 minutes hides them.
                return Time.HasValue && Time.Value.TotalMinutes > 0
                        && Time.Value.TotalMinutes < 120;
            }
        }
        

        public override TimeSpan? Time
        {
            get { return base.Time; }

            set
            {
                base.Time = value;
                // CanShowValues depends on Time, so it is announced again on every set, even when
                // the base setter saw no change and raised nothing.
                NotifyOfPropertyChange(() => CanShowValues);
            }

        }

        #endregion
    }
}
