/*
 * Keeps a correction on each observed ICM's remaining time. On every throttled background-timer
 * tick, IncrementRemainingTimeCorrection is called on each observed ICM. Whenever an ICM reports a
 * new RemainingTime, its correction is reset, so increments count from the latest value. Dispose
 * unsubscribes from the timer and also disposes the inherited ServiceBus.
 */
using System;
using System.ComponentModel;
using Elronex.AlphaService.Telemetry.Devices;
using Elronex.Library.Extensions;
using Elronex.Library.Threading;

namespace Elronex.AlphaService.Telemetry.Observer.IcmObserver
{
    public class IcmRemainingTimeCorrectionObserver : ConnectedDeviceIcmObserverBase<IIcm>
    {
        private const int BackgroundTimerIntervalInMillisecondsDefault = 1000;

        IBackgroundTimer backgroundTimer;
        DateTime backgroundTimerLastFired;

        public IcmRemainingTimeCorrectionObserver(IBackgroundTimer backgroundTimer)
        {
            BackgroundTimerIntervalInMilliseconds = BackgroundTimerIntervalInMillisecondsDefault;
            this.backgroundTimer = backgroundTimer;
            this.backgroundTimer.Tick += BackgroundTimerOnTick;
        }

        public int BackgroundTimerIntervalInMilliseconds { get; set; }

        protected override void Dispose(bool disposing)
        {
            // Unsubscribes only on the first dispose; nulling the timer stops a repeat attempt.
            if (!_disposed && backgroundTimer != null)
            {
                backgroundTimer.Tick -= BackgroundTimerOnTick;
                backgroundTimer = null;
            }
            // Nulling after disposal keeps a second Dispose call from disposing the ServiceBus
            // again.
            if (ServiceBus != null)
            {
                ServiceBus.Dispose();
                ServiceBus = null;
             }

            base.Dispose(disposing);
        }

        void BackgroundTimerOnTick(object sender, EventArgs eventArgs)
        {
            // Uses the same throttle as the cylinder observer: it runs when the interval is zero
            // or less, or when the last run is older than the interval.
            if (BackgroundTimerIntervalInMilliseconds <= 0 || backgroundTimerLastFired.IsOlderThan(BackgroundTimerIntervalInMilliseconds))
            {
                try
                {
                    OnTick();
                }
                catch (Exception)
                {
                }

                // ProcessIcm catches its own exceptions, so one failing ICM does not stop the
                // others.
                ObservedObjects.ForEach(ProcessIcm);

                backgroundTimerLastFired = DateTime.Now;
            }
        }

        protected virtual void ProcessIcm(IIcm icm)
        {
            try
            {
                icm.IncrementRemainingTimeCorrection();
            }
            catch (Exception)
            {
            }
        }

        protected virtual void OnTick()
        {
        }

        protected override void OnPropertyChanged(IIcm sender, PropertyChangedEventArgs e)
        {
            // EnsureProperty runs for every property change before the RemainingTime check.
            EnsureProperty(sender, e.PropertyName);

            if (e.PropertyName.Equals(nameof(IIcm.RemainingTime)))
            {
                RemainingTimeChanged(sender);
            }
        }

        /// <summary>
        /// A freshly reported RemainingTime restarts the correction from zero.
        /// </summary>
        private void RemainingTimeChanged(IIcm icm)
        {
            icm.ResetRemainingTimeCorrection();
        }
    }
}
