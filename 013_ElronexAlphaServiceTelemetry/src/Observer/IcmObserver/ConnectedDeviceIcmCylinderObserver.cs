/*
 * Estimates how much gas each observed cylinder has used and writes the result back to the
 * cylinder's CurrentPressure and to the owning ICM's RemainingTime and PressureCalculatedAt. Work
 * starts on two paths. A throttled background-timer tick runs ProcessCylinder for every observed
 * cylinder, and a cylinder is only depleted once at least 15 seconds have passed since the ICM's
 * latest timestamp. An outside change to CurrentPressure recalculates at once with a zero time
 * delta. Both paths end in CalculatePressure, which runs under a shared lock and sets
 * lockOnPropertyChanged so that the pressure it writes does not start another calculation.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Elronex.AlphaService.Telemetry.Devices;
using Elronex.AlphaService.Telemetry.Devices.Handhelds;
using Elronex.AlphaService.Telemetry.Devices.Peripherals;
using Elronex.Library.Extensions;
using Elronex.Library.Threading;

namespace Elronex.AlphaService.Telemetry.Observer.IcmObserver
{
    public class ConnectedDeviceIcmCylinderObserver : ObserverBase<ICylinder>
    {
        /// <summary>
        /// ProcessCylinder skips a cylinder while its ICM's latest timestamp is younger than this,
        /// so depletion is applied in steps of at least 15 seconds.
        /// </summary>
        private const int CalculatePressureIntervalInSeconds = 15;
        private const int BackgroundTimerIntervalInMillisecondsDefault = 1000;

        /// <summary>
        /// Serializes CalculatePressure between the timer path and the property-change path.
        /// </summary>
        private object _localLock = new object();

        IBackgroundTimer backgroundTimer;
        DateTime backgroundTimerLastFired;
        /// <summary>
        /// True only while CalculatePressure runs; OnPropertyChanged then ignores the
        /// CurrentPressure change caused by the calculation itself instead of calculating again.
        /// </summary>
        bool lockOnPropertyChanged;

        /// <summary>
        /// Subscribes to the shared timer's Tick here; Dispose unsubscribes.
        /// </summary>
        public ConnectedDeviceIcmCylinderObserver(IBackgroundTimer backgroundTimer)
        {
            BackgroundTimerIntervalInMilliseconds = BackgroundTimerIntervalInMillisecondsDefault;
            this.backgroundTimer = backgroundTimer;
            this.backgroundTimer.Tick += BackgroundTimerOnTick;
        }

        /// <summary>
        /// A value of zero or less turns throttling off, so every tick processes all cylinders.
        /// </summary>
        public int BackgroundTimerIntervalInMilliseconds { get; set; }

        protected override void Dispose(bool disposing)
        {
            // Unsubscribes only on the first dispose; nulling the timer stops a later call from
            // trying again.
            if (!_disposed && backgroundTimer != null)
            {
                backgroundTimer.Tick -= BackgroundTimerOnTick;
                backgroundTimer = null;
            }

            base.Dispose(disposing);
        }

        void BackgroundTimerOnTick(object sender, EventArgs eventArgs)
        {
            // Runs only when throttling is off or the last run is older than the interval; the
            // last-run time is recorded after processing, so a long pass pushes the next run back.
            if (BackgroundTimerIntervalInMilliseconds <= 0 || backgroundTimerLastFired.IsOlderThan(BackgroundTimerIntervalInMilliseconds))
            {
                try
                {
                    // Exceptions from the subclass hook are discarded so they cannot stop cylinder
                    // processing.
                    OnTick();
                }
                catch (Exception)
                {
                }

                // ProcessCylinder catches its own exceptions, so one failing cylinder does not
                // stop the others.
                ObservedObjects.ForEach(x => ProcessCylinder(x));

                backgroundTimerLastFired = DateTime.Now;
            }
        }

        protected virtual void OnTick()
        {
        }

        /// <summary>
        /// Runs the checks in order: find the owning ICM, confirm a calculation is required, take
        /// the ICM-side current time, and measure the delta from its latest timestamp. For example,
        /// a delta of 20 seconds passes the 15-second check, and CalculatePressure then depletes
        /// for 20/60 of a minute. Any exception ends this cylinder's run without a change.
        /// </summary>
        protected virtual void ProcessCylinder(ICylinder cylinder)
        {
            try
            {
                IIcm icm = GetIcmOfCylinder(cylinder);

                if (icm == null)
                {
                    return;
                }

                if (!CheckCalculatePressureIsRequired(icm))
                {
                    return;
                }

                // Converts the local clock to the ICM's remote time so that it can be compared
                // with the ICM's own timestamps in GetTimeDelta.
                DateTime currentTime = Telemetry.LocalTimeToRemoteTime(icm);

                TimeSpan timeDelta = GetTimeDelta(icm, currentTime);

                if (timeDelta.TotalSeconds < CalculatePressureIntervalInSeconds)
                {
                    return;
                }

                CalculatePressure(icm, cylinder, currentTime, timeDelta);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Searches only the local node's base stations and returns the first ICM whose peripherals
        /// contain the cylinder, or null, which makes both callers skip the cylinder.
        /// </summary>
        protected virtual IIcm GetIcmOfCylinder(ICylinder cylinder)
        {
            return Telemetry.LocalNode.BaseStations
                .SelectMany(x => x.Icms)
                .FirstOrDefault(y => y.Peripherals.Contains(cylinder));
        }

        /// <summary>
        /// Reacts only to CurrentPressure. The zero delta leaves the pressure unchanged, while
        /// RemainingTime and PressureCalculatedAt are recomputed. Because PressureCalculatedAt
        /// becomes Settings.Now, the next timer-driven depletion is measured from this moment.
        /// </summary>
        protected override void OnPropertyChanged(ICylinder sender, PropertyChangedEventArgs e)
        {
            if (sender == null)
            {
                return;
            }

            if (e.PropertyName == nameof(ICylinder.CurrentPressure))
            {
                if (lockOnPropertyChanged)
                {
                    return;
                }

                IIcm icm = GetIcmOfCylinder(sender);

                if (icm == null)
                {
                    return;
                }

                if (!CheckCalculatePressureIsRequired(icm))
                {
                    return;
                }

                DateTime currentTime = Settings.Now;

                CalculatePressure(icm, sender, currentTime, new TimeSpan());
            }
        }

        /// <summary>
        /// An ICM that is not an IAlphaScout always passes the first part, because the
        /// null-conditional yields null and falls back to true. A scout passes it only when it has
        /// lost its link or is a companion with a manually attached cylinder. In every case the
        /// calculation must also have started.
        /// </summary>
        protected virtual bool CheckCalculatePressureIsRequired(IIcm icm)
        {
            return (((icm as IAlphaScout)?.HasLostLink ?? true)
                    || (icm as IAlphaScout)?.IsCompanionWithManuallyAttachedCylinder == true)
                && CheckCalculatePressureHasStarted(icm);
        }

        protected virtual bool CheckCalculatePressureHasStarted(IIcm icm)
        {
            // Both the start time and the breathing-recognized time must be set.
            return icm.StartedAt != null && icm.StartBreathingRecognizedAt != null;
        }

        /// <summary>
        /// The breather count starts at 1 and adds one for each of HasSecondman and HasEscape that
        /// has a value. With DeltaPressure 30 psi and both set, the rate is 90 psi per minute; over
        /// 0.5 minutes 3000 psi drops to 2955, and the result is clamped at 0.
        /// </summary>
        void CalculatePressure(IIcm icm, ICylinder cylinder, DateTime calculationTime, TimeSpan timeDelta)
        {
            lock (_localLock)
            {
                lockOnPropertyChanged = true;
                try
                {

                int numBreathers = 1;
                if (icm.HasSecondman.HasValue)
                {
                    numBreathers += 1;
                }
                if (icm.HasEscape.HasValue)
                {
                    numBreathers += 1;
                }

                double pressureDepleted = cylinder.DeltaPressure.Psi * numBreathers;
                cylinder.CurrentPressure.Psi = Math.Max(0, cylinder.CurrentPressure.Psi - pressureDepleted * timeDelta.TotalMinutes);

                // Remaining time is only computed for a non-zero depletion rate. For example,
                // 2955 / 90 is about 32.8 minutes.
                if (pressureDepleted != 0)
                {
                    TimeSpan remainingTime = TimeSpan.FromMinutes(cylinder.CurrentPressure.Psi / pressureDepleted);
                    // A negative remaining time is stored as zero.
                    icm.RemainingTime = remainingTime.TotalMilliseconds >= 0 ? remainingTime : TimeSpan.Zero;
                }

                // Recorded as a candidate timestamp for GetTimeDelta, so the next timer run
                // measures its delta from this calculation.
                icm.PressureCalculatedAt = calculationTime;

                Logger.Debug("<--CalculatePressure - Icm: {0}, PressureCalculatedAt: {1}, CurrentPressure: {2}psi / {3}bar, RemainingTime: {4}",
                    icm.Id,
                    icm.PressureCalculatedAt,
                    cylinder.CurrentPressure.Psi,
                    cylinder.CurrentPressure.Bar,
                    icm.RemainingTime);

                }
                finally
                {
                    // The flag is always reset, even when the calculation above throws.
                    lockOnPropertyChanged = false;
                }
            }
        }

        /// <summary>
        /// Takes the latest of the listed timestamps, treating null as DateTime.MinValue.
        /// CurrentStatusReceivedAt is left out for a companion scout with a manually attached
        /// cylinder. If PressureCalculatedAt was 40 seconds ago and LostLinkRecognizedAt 10 seconds
        /// ago, the delta is 10 seconds and ProcessCylinder waits.
        /// </summary>
        private TimeSpan GetTimeDelta(IIcm icm, DateTime currentTime)
        {
            DateTime timeStamp = new System.Collections.Generic.List<DateTime?>()
                {
                    icm.PressureCalculatedAt,
                    icm.LostLinkRecognizedAt,
                    icm is IAlphaScout && ((IAlphaScout)icm).IsCompanionWithManuallyAttachedCylinder
                        ? null as DateTime?
                        : icm.CurrentStatusReceivedAt,
                    icm.StartBreathingRecognizedAt,
                    icm.StartedAt
                }.Max(dateTime => dateTime ?? DateTime.MinValue);

            return currentTime - timeStamp;
        }
    }
}
