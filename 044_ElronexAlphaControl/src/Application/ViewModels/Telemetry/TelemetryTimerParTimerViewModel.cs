/*
 * Specializes the polling timer view model by fixing its display flags: no par-timer icon, no
 * count-up indicator, and the countdown indicator shown. Time, state and tick handling come
 * unchanged from TelemetryTimerViewModel, including the 50 ms timer that its constructor
 * registers.
 */
using Elronex.A2.Core.Telemetry;
using Elronex.AlphaControl.Domain.Settings;

namespace Elronex.AlphaControl.Application.ViewModels.Telemetry
{
    public class TelemetryTimerParTimerViewModel : TelemetryTimerViewModel
    {

        public TelemetryTimerParTimerViewModel(ITelemetryService telemetryService, ITelemetryTimer telemetryTimer) 
            : base(telemetryService, telemetryTimer)
        {
        }

        #region Overrides of TelemetryTimerViewModel

        public override bool CanShowParTimerIcon
        {
            get { return false; }
        }

        public override bool CanShowTimerUp
        {
            get { return false; }
        }

        public override bool CanShowTimerDown
        {
            get { return true; }
        }

        #endregion

    }
}
