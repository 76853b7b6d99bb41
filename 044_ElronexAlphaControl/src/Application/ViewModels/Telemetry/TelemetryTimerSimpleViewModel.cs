/*
 * Holds a nullable time that is set from outside and announces it to the view. The display flags
 * are virtual defaults that subclasses replace: countdown indicator only, with values always
 * shown.
 */
using System;

namespace Elronex.AlphaControl.Application.ViewModels.Telemetry
{
    public class TelemetryTimerSimpleViewModel : ViewModelBase, ITelemetryTimerViewModel
    {

        private TimeSpan? _time;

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

        public virtual TimeSpan? Time
        {
            get { return _time; }

            set
            {
                // Nullable comparison: assigning null over null, or an equal span, raises no
                // notification.
                if (_time != value)
                {
                    _time = value;
                    NotifyOfPropertyChange(() => Time);
                }
            }
        }

        #endregion
    }
}
