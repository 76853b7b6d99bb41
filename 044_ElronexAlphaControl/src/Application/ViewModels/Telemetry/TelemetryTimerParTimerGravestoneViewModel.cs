/*
 * A timer view model whose output never changes. It reports a zero time rather than null and shows
 * only the countdown indicator. The par-timer icon, count-up indicator and values stay hidden, and
 * it raises no change notifications.
 */
using System;

namespace Elronex.AlphaControl.Application.ViewModels.Telemetry
{
    public class TelemetryTimerParTimerGravestoneViewModel : ViewModelBase, ITelemetryTimerViewModel       
    {

        #region Implementation of ITelemetryTimerViewModel

        public TimeSpan? Time
        {
            get { return TimeSpan.Zero; }
        }

        public bool CanShowParTimerIcon
        {
            get { return false; }
        }

        public bool CanShowTimerUp
        {
            get { return false; }
        }

        public bool CanShowTimerDown
        {
            get { return true; }
        }

        public bool CanShowValues
        {
            get { return false; }
        }

        #endregion
    }
}
