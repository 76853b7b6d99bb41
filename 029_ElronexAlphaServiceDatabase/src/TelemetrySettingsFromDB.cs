/*
 * Supplies telemetry alarm thresholds from the global settings stored in the database, overriding
 * the defaults of the base class. Each getter takes a single shared lock and runs a time-based
 * invalidation that clears all four cached values once the refresh interval has passed. It then
 * loads any missing value through a new GlobalSetting repository and maps the stored enum onto the
 * telemetry mode. The public Invalidate forces that clearing and also invalidates the base.
 */
using System;
using Elronex.AlphaService.Telemetry;
using Elronex.Library.Extensions;
using Elronex.Library.Licensing;

namespace Elronex.AlphaService.Database
{
    public class TelemetrySettingsFromDB : TelemetrySettingsDefault
    {
        private readonly IDatabaseRepositoryFactory _repositoryFactory;

        /// <summary>
        /// Cached values; null means not loaded since the last invalidation.
        /// </summary>
        private int? _remainingTimeAlarmThreshold;
        private PressureThresholdCompliance? _pressureThresholdCompliance;
        private PressureThresholdNfpaAlarm? _pressureThresholdNfpaAlarm;
        private PressureThresholdEnUkAlarm? _pressureThresholdEnUkAlarm;

        private readonly TimeSpan REFRESH_INTERVAL = TimeSpan.FromMinutes(5);
        /// <summary>
        /// Starts at the default DateTime, so the first getter call counts as stale and stamps the
        /// current time.
        /// </summary>
        private DateTime _lastRefresh;

        private readonly object _lock = new object();

        public TelemetrySettingsFromDB(IDatabaseRepositoryFactory repositoryFactory)
            : base()
        {
            this._repositoryFactory = repositoryFactory;
        }

        public override int RemainingTimeAlarmThreshold
        {
            get
            {
                lock (_lock)
                {
                    Invalidate(forced: false);
                    if (_remainingTimeAlarmThreshold == null)
                    {
                        using (var repository = _repositoryFactory.CreateDatabaseRepository<GlobalSetting>(true, true, true))
                        {
                            // Loaded once per refresh interval; later calls return the cached
                            // value.
                            _remainingTimeAlarmThreshold = repository.GetMinuteForRemaingTimeAlarm();
                        }
                    }
                    return _remainingTimeAlarmThreshold.Value;
                }
            }
        }

        public override PressureThresholdComplianceMode PressureThresholdCompliance
        {
            get
            {
                lock (_lock)
                {
                    Invalidate(forced: false);
                    if (_pressureThresholdCompliance == null)
                    {
                        using (var repository = _repositoryFactory.CreateDatabaseRepository<GlobalSetting>(true, true, true))
                        {
                            // Nfpa is passed as the fallback value, and any stored value other
                            // than En maps to NFPA.
                            _pressureThresholdCompliance = repository.GetPressureThresholdCompliance(Elronex.AlphaService.Database.PressureThresholdCompliance.Nfpa);
                        }
                    }
                    return _pressureThresholdCompliance.Value.Equals(Elronex.AlphaService.Database.PressureThresholdCompliance.En)
                               ? PressureThresholdComplianceMode.EN
                               : PressureThresholdComplianceMode.NFPA;
                }
            }
        }

        public override PressureThresholdNfpaAlarmMode PressureThresholdNfpaAlarm
        {
            get
            {
                lock (_lock)
                {
                    Invalidate(forced: false);
                    if (_pressureThresholdNfpaAlarm == null)
                    {
                        using (var repository = _repositoryFactory.CreateDatabaseRepository<GlobalSetting>(true, true, true))
                        {
                            // High is the fallback value, and the default branch also maps any
                            // unlisted stored value to High.
                            _pressureThresholdNfpaAlarm = repository.GetPressureThresholdNfpaAlarm(Elronex.AlphaService.Database.PressureThresholdNfpaAlarm.High);
                        }
                    }
                    switch (_pressureThresholdNfpaAlarm.Value)
                    {
                        case Elronex.AlphaService.Database.PressureThresholdNfpaAlarm.Low:
                            return PressureThresholdNfpaAlarmMode.Low;
                        case Elronex.AlphaService.Database.PressureThresholdNfpaAlarm.Nfpa2024:
                            return PressureThresholdNfpaAlarmMode.Nfpa2024;
                        case Elronex.AlphaService.Database.PressureThresholdNfpaAlarm.High:
                        default:
                            return PressureThresholdNfpaAlarmMode.High;
                    }
                }
            }
        }

        public override PressureThresholdEnUkAlarmMode PressureThresholdEnUkAlarm
        {
            get
            {
                lock (_lock)
                {
                    Invalidate(forced: false);
                    if (_pressureThresholdEnUkAlarm == null)
                    {
                        // The fallback depends on the license: a GreatBritain region code gives
                        // HighUk, any other gives LowNonUk, and a failure to resolve the license
                        // falls back to HighUk.
                        PressureThresholdEnUkAlarm defaultSetting;

                        try
                        {
                            defaultSetting = Elronex.Library.ServiceLocator.Instance.Resolve<Library.Licensing.License>().Regioncode != Regioncodes.GreatBritain ? Elronex.AlphaService.Database.PressureThresholdEnUkAlarm.LowNonUk : Elronex.AlphaService.Database.PressureThresholdEnUkAlarm.HighUk;
                        }
                        catch
                        {
                            defaultSetting = Elronex.AlphaService.Database.PressureThresholdEnUkAlarm.HighUk;
                        }

                        using (var repository = _repositoryFactory.CreateDatabaseRepository<GlobalSetting>(true, true, true))
                        {
                            _pressureThresholdEnUkAlarm = repository.GetPressureThresholdEnUkAlarm(defaultSetting);
                        }
                    }
                    // Only LowNonUk maps to LowNonUk; every other stored value gives HighUk.
                    return _pressureThresholdEnUkAlarm.Value.Equals(Elronex.AlphaService.Database.PressureThresholdEnUkAlarm.LowNonUk)
                               ? PressureThresholdEnUkAlarmMode.LowNonUk
                               : PressureThresholdEnUkAlarmMode.HighUk;
                }
            }
        }

        /// <summary>
        /// Clears the base state, then forces all cached database values to reload on their next
        /// read.
        /// </summary>
        public override void Invalidate()
        {
            base.Invalidate();
            Invalidate(true);
        }

        /// <summary>
        /// Getters call this while already holding _lock. Monitor locks are re-entrant, so the
        /// nested lock on the same thread does not deadlock. A forced call also restarts the
        /// five-minute interval.
        /// </summary>
        private void Invalidate(bool forced)
        {
            lock (_lock)
            {
                if (forced || DateTimeExtensions.IsOlderThan(_lastRefresh, REFRESH_INTERVAL))
                {
                    _remainingTimeAlarmThreshold = null;
                    _pressureThresholdCompliance = null;
                    _pressureThresholdNfpaAlarm = null;
                    _pressureThresholdEnUkAlarm = null;
                    _lastRefresh = DateTime.Now;
                }
            }
        }
    }
}
