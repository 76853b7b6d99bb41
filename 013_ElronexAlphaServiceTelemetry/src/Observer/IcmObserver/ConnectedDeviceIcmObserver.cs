/*
 * Derives timestamps for observed devices from property changes and a periodic background timer.
 * When DeviceStatus or StartedAt changes, the indication-lost and request-lost flags set or clear
 * IncidentStartedAt, LocationReachedAt and OnWayHomeStartedAt. Values on a companion with a
 * manually attached cylinder and a physical-device incident state are kept rather than cleared.
 * Timer ticks, throttled by BackgroundTimerIntervalInMilliseconds, prune stale entries and then
 * run breathing-start recognition per device, which keeps a pending candidate per device across
 * ticks. Team changes not caused by deserialization are published as a CommandIcmChange message
 * carrying the old and new team ids and names.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Elronex.AlphaService.Telemetry.Helper;
using Elronex.Device.AlphaBase.Messages;
using Elronex.Library.Extensions;
using Elronex.Library.Threading;

namespace Elronex.AlphaService.Telemetry.Observer.IcmObserver
{
    public class ConnectedDeviceIcmObserver : ConnectedDeviceIcmObserverBase<Devices.IIcm>
    {
        private const int BackgroundTimerIntervalInMillisecondsDefault = 1000;
        /// <summary>
        /// Tolerance in bar. If a candidate's pressure is still within 0.5 bar of the current
        /// pressure after the waiting time, the pressure is treated as not having kept falling.
        /// </summary>
        private const double PressureEpsilon = 0.5;

        /// <summary>
        /// A drop of at least 3 bar below the start pressure opens a breathing candidate.
        /// </summary>
        private const int RecognizeBreathingPressureBarDifference = 3;

        private readonly TimeSpan RecognizeBreathingPressureTimeSpan = TimeSpan.FromSeconds(60);
        private IBackgroundTimer _backgroundTimer;

        private DateTime _backgroundTimerLastFired;

        /// <summary>
        /// Keyed by device Id, this holds the candidate time and pressure between ticks. An entry
        /// is removed when it is confirmed, when it is rejected, or when OnTick finds the device no
        /// longer observed.
        /// </summary>
        private IDictionary<Guid, BreathingRecognized> _breathingPossiblyRecognizedAt =
            new ConcurrentDictionary<Guid, BreathingRecognized>();

        /// <summary>
        /// Defines the time in milliseconds on how often the background timer shall be invoked.
        /// If 0 or less then processing is done on every tick.
        /// </summary>
        public int BackgroundTimerIntervalInMilliseconds { get; set; }

        public ConnectedDeviceIcmObserver(IBackgroundTimer backgroundTimer)
        {
            BackgroundTimerIntervalInMilliseconds = BackgroundTimerIntervalInMillisecondsDefault;

            _backgroundTimer = backgroundTimer;
            // Dispose undoes this subscription.
            _backgroundTimer.Tick += BackgroundTimerOnTick;
        }

        protected override void OnPropertyChanging(Devices.IIcm sender, PropertyChangingEventArgs e)
        {
            EnsureProperty(sender, e.PropertyName);
            if (e.PropertyName == "TeamId")
            {
                OnTeamIdChanging(sender, e);
            }
        }

        protected override void OnPropertyChanged(Devices.IIcm sender, PropertyChangedEventArgs e)
        {
            EnsureProperty(sender, e.PropertyName);

            switch (e.PropertyName)
            {
                case "DeviceStatus":
                    DeviceStatusChanged(sender);
                    break;
                case "StartedAt":
                    StartedAtChanged(sender);
                    break;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Unsubscribes once and clears the reference, so the tick handler is no longer
            // attached after disposal.
            if (!_disposed && _backgroundTimer != null)
            {
                _backgroundTimer.Tick -= BackgroundTimerOnTick;
                _backgroundTimer = null;
            }
            base.Dispose(disposing);
        }

        private void DeviceStatusChanged(Devices.IIcm icm)
        {
            if (!CanTryRecognizeChanges(icm))
            {
                return;
            }

            // Incident start and location reached both follow IndicationLost, so within this
            // single call both are set or both are cleared together. Way home follows RequestLost.
            TryRecognizeIncidentStart(icm);
            TryRecognizeLocationReachedAt(icm);
            TryRecognizeWayHomeStart(icm);
        }

        /// <summary>
        /// Rerunning incident start here lets a lost-indication status that arrived before
        /// StartedAt was set take effect once it is.
        /// </summary>
        private void StartedAtChanged(Devices.IIcm icm)
        {
            if (!CanTryRecognizeChanges(icm))
            {
                return;
            }

            TryRecognizeIncidentStart(icm);
        }

        /// <summary>
        /// Returns false while the device has no StartedAt. It also returns false for a companion
        /// with a manually attached cylinder whose physical-device incident state is set while
        /// neither lost flag is present, so that manual state is left alone.
        /// </summary>
        private static bool CanTryRecognizeChanges(Devices.IIcm icm)
        {
            if (icm.StartedAt == null)
            {
                return false;
            }

            var alphaScout = icm as Devices.Handhelds.IAlphaScout;
            if (alphaScout != null && alphaScout.IsCompanionWithManuallyAttachedCylinder)
            {
                if (alphaScout.IncidentStatePhysicalDevice != null &&
                    !alphaScout.DeviceStatus.Contains(IcmStatusFlag.IndicationLost) &&
                    !alphaScout.DeviceStatus.Contains(IcmStatusFlag.RequestLost))
                {
                    return false;
                }
            }

            return true;
        }

        private void TryRecognizeIncidentStart(Devices.IIcm icm)
        {
            // The timestamp is set only once while the flag persists and is cleared when the flag
            // drops.
            if (icm.IncidentStartedAt == null && icm.DeviceStatus.Contains(IcmStatusFlag.IndicationLost))
            {
                icm.IncidentStartedAt = Settings.Now;
                Logger.Info("Incident started at {0} ({1})", icm.IncidentStartedAt, icm);
            }
            else if (icm.IncidentStartedAt != null && !icm.DeviceStatus.Contains(IcmStatusFlag.IndicationLost))
            {
                // do not reset incident status if set manually 
                var alphaScout = icm as Devices.Handhelds.IAlphaScout;
                if (alphaScout != null && alphaScout.IsCompanionWithManuallyAttachedCylinder)
                {
                    if (alphaScout.IncidentStatePhysicalDevice != null)
                    {
                        Logger.Info("avoid resetting the manually set incident status ({0})", icm);
                        return;
                    }
                }

                icm.IncidentStartedAt = null;
            }
        }

        private void TryRecognizeWayHomeStart(Devices.IIcm icm)
        {
            if (icm.OnWayHomeStartedAt == null && icm.DeviceStatus.Contains(IcmStatusFlag.RequestLost))
            {
                icm.OnWayHomeStartedAt = Settings.Now;
                Logger.Info("Way home recognized at {0} ({1})", icm.OnWayHomeStartedAt, icm);
            }
            else if (icm.OnWayHomeStartedAt != null && !icm.DeviceStatus.Contains(IcmStatusFlag.RequestLost))
            {
                // do not reset on way home status if set manually
                var alphaScout = icm as Devices.Handhelds.IAlphaScout;
                if (alphaScout != null && alphaScout.IsCompanionWithManuallyAttachedCylinder)
                {
                    if (alphaScout.IncidentStatePhysicalDevice != null)
                    {
                        Logger.Info("avoid resetting the manually set incident status ({0})", icm);
                        return;
                    }
                }

                icm.OnWayHomeStartedAt = null;
            }
        }

        private void TryRecognizeLocationReachedAt(Devices.IIcm icm)
        {
            if (icm.LocationReachedAt == null && icm.DeviceStatus.Contains(IcmStatusFlag.IndicationLost))
            {
                icm.LocationReachedAt = Settings.Now;
                Logger.Info("Location reached recognized at {0} ({1})", icm.LocationReachedAt, icm);
            }
            else if (icm.LocationReachedAt != null && !icm.DeviceStatus.Contains(IcmStatusFlag.IndicationLost))
            {
                // do not reset location reached if set manually
                var alphaScout = icm as Devices.Handhelds.IAlphaScout;
                if (alphaScout != null && alphaScout.IsCompanionWithManuallyAttachedCylinder)
                {
                    if (alphaScout.IncidentStatePhysicalDevice != null)
                    {
                        Logger.Info("avoid resetting the manually set incident status ({0})", icm);
                        return;
                    }
                }

                icm.LocationReachedAt = null;
            }
        }

        private void BackgroundTimerOnTick(object sender, EventArgs eventArgs)
        {
            // An interval of zero or less runs the work on every tick. Otherwise the work runs
            // only when the last run is older than the interval.
            if (BackgroundTimerIntervalInMilliseconds <= 0 ||
                _backgroundTimerLastFired.IsOlderThan(BackgroundTimerIntervalInMilliseconds))
            {
                try
                {
                    // Exceptions from OnTick are swallowed so that per-device processing still
                    // runs.
                    OnTick();
                }
                catch (Exception)
                {
                }

                ObservedObjects.ForEach(ProcessIcm);
                // Stamped after processing, so the interval counts from the end of the previous
                // run.
                _backgroundTimerLastFired = DateTime.Now;
            }
        }

        /// <summary>
        /// An override that skips the base call leaves entries for removed devices in the candidate
        /// dictionary.
        /// </summary>
        protected virtual void OnTick()
        {
            // remove breathing possibly recognized objects if object has been removed from observer
            _breathingPossiblyRecognizedAt.Keys.Where(key => ObservedObjects.All(obj => obj.Id != key)).ToList()
                .ForEach(key => { _breathingPossiblyRecognizedAt.Remove(key); });
        }

        /// <summary>
        /// Exceptions are swallowed per device, so one failing device does not stop the ForEach
        /// over the rest.
        /// </summary>
        protected virtual void ProcessIcm(Devices.IIcm icm)
        {
            try
            {
                TryRecognizeStartOfBreathing(icm);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Two-stage recognition. With a start of 200 bar, a reading of 197 bar opens a candidate
        /// {197, time}. After 60 s, a reading of 196.7 bar is within 0.5 bar, so the candidate is
        /// dropped; a reading of 195 bar instead sets StartBreathingRecognizedAt to the candidate's
        /// time.
        /// </summary>
        private void TryRecognizeStartOfBreathing(Devices.IIcm icm)
        {
            if (icm.StartBreathingRecognizedAt != null)
            {
                return;
            }

            if (icm.StartedAt == null)
            {
                return;
            }

            var cylinder = icm.Peripherals.FirstOfTypeOrNull<Devices.Peripherals.ICylinder>();
            if (cylinder == null)
            {
                return;
            }

            var alphaScout = icm as Devices.Handhelds.IAlphaScout;
            if (alphaScout != null && alphaScout.IsCompanionWithManuallyAttachedCylinder)
            {
                return;
            }

            if (_breathingPossiblyRecognizedAt.TryGetValue(icm.Id, out var expectedRecognizeAt))
            {
                // Until the candidate has waited 60 s, nothing else is evaluated.
                if (expectedRecognizeAt.Time.IsOlderThan(RecognizeBreathingPressureTimeSpan))
                {
                    if (Math.Abs(expectedRecognizeAt.PressureInBar - cylinder.CurrentPressure.Bar) <=
                        PressureEpsilon)
                    {
                        // After a rejected candidate, control falls through to the drop check
                        // below, which can open a fresh candidate at the current pressure on the
                        // same tick.
                        _breathingPossiblyRecognizedAt.Remove(icm.Id);
                    }
                    else
                    {
                        icm.StartBreathingRecognizedAt = expectedRecognizeAt.Time;
                        _breathingPossiblyRecognizedAt.Remove(icm.Id);

                        Logger.Info("Start breathing recognized at {0} ({1})", icm.StartBreathingRecognizedAt, icm);
                        return;
                    }
                }
                else
                {
                    // we currently have a recognized event -> just return
                    return;
                }
            }

            if (cylinder.CurrentPressure.Bar <= cylinder.StartPressure.Bar - RecognizeBreathingPressureBarDifference)
            {
                // If only the first status has arrived (StartedAt equals CurrentStatusReceivedAt),
                // the candidate is backdated to StartedAt; otherwise it uses the current time.
                _breathingPossiblyRecognizedAt.Add(icm.Id, new BreathingRecognized
                    {PressureInBar = cylinder.CurrentPressure.Bar, Time = icm.StartedAt == icm.CurrentStatusReceivedAt ? icm.StartedAt.Value : Settings.Now});
            }
        }

        private void OnTeamIdChanging(Devices.IIcm sender, PropertyChangingEventArgs e)
        {
            // Only changes carrying a data source are handled, and changes made by deserialization
            // are skipped so that loading state publishes nothing.
            var eventArgsWithDatasource = e as PropertyChangingWithDataSourceEventArgs<Guid?>;
            if (eventArgsWithDatasource == null ||
                eventArgsWithDatasource.DataSource == TelemetryDataSource.ByDeserialization)
            {
                return;
            }

            var teams = Telemetry.Teams.ToSyncEnumerable().ToList();
            // A null id, or an id not found among the team snapshot, yields a null team, so the
            // message carries a null id and name for that side.
            var oldTeam = eventArgsWithDatasource.OldValue == default(Guid?)
                ? null
                : teams.FirstOrDefault(team => team.Id == eventArgsWithDatasource.OldValue.Value);
            var newTeam = eventArgsWithDatasource.NewValue == default(Guid?)
                ? null
                : teams.FirstOrDefault(team => team.Id == eventArgsWithDatasource.NewValue.Value);

            var commandIcmChange = Messages.CommandIcmChange.Of(sender);
            commandIcmChange.events.Add(Messages.CommandIcmChangeEvent.AsTeamChanged(oldTeam?.Id,
                oldTeam?.Name,
                newTeam?.Id,
                newTeam?.Name));
            ServiceBus.Send(commandIcmChange);
        }

        protected void EnsureProperty(object targetObject, string propertyName)
        {
        }

        /// <summary>
        /// A pending breathing candidate: the time it opened and the cylinder pressure in bar at
        /// that moment.
        /// </summary>
        private class BreathingRecognized
        {
            public DateTime Time { get; set; }
            public double PressureInBar { get; set; }
        }
    }
}
