/*
 * Keeps a list of timers and drives them all from one service timer. The first Register adds a 150
 * ms service timer owned by this handler. Each service tick passes the service's SystemTime to
 * every registered timer. Removing the last timer removes the service timer again. Timers are
 * started as they register, using the same SystemTime.
 */
namespace Elronex.A2.Core.Telemetry
{
    #region using directives

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Elronex.Library.Extensions;

    #endregion

    public class TelemetryTimerHandler : IDisposable
    {
        private ITelemetryService _telemetryService;
        private IList<ITelemetryTimer> _timers = new List<ITelemetryTimer>();        

        public TelemetryTimerHandler(ITelemetryService telemetryService)
        {
            _telemetryService = telemetryService;
        }

        ~TelemetryTimerHandler()
        {
            Dispose();
        }

        public void Dispose()
        {
            if (_telemetryService != null)
            {
                // Removes by owner: this handler is the owner Register passed to AddTimer.
                _telemetryService.RemoveTimer(this);
            }
            _telemetryService = null;

            // For a TelemetryTimer, Dispose stops it, so any timer not yet stopped raises Finished
            // here.
            _timers.ForEach(timer => timer.Dispose());
            _timers.Clear();
        }

        public IEnumerable<IOwnerTelemetryTimer> ByOwner(Object owner)
        {
            return _timers.OfType<IOwnerTelemetryTimer>().Where(timer => timer.Owner == owner);
        }

        public void Register(ITelemetryTimer timer)
        {
            _timers.Add(timer);
            timer.Start(_telemetryService.SystemTime);

            // Only the first registration adds the service timer. Later timers share it.
            if (_timers.Count == 1)
            {
                _telemetryService.AddTimer(this, TimeSpan.FromMilliseconds(150), Tick);
            }
        }

        public void Unregister(ITelemetryTimer timer)
        {
            // An unknown timer is ignored, but the service timer is still removed when the list is
            // empty.
            if (_timers.Contains(timer))
            {
                _timers.Remove(timer);
            }

            if (!_timers.Any())
            {
                _telemetryService.RemoveTimer(this);
            }
        }

        private void Tick()
        {
            // Iterates backwards so a handler that unregisters its own timer during Tick does not
            // cause the next timer to be skipped.
            for (var i = _timers.Count - 1; i >= 0; i--)
            {
                _timers[i].Tick(_telemetryService.SystemTime);
            }
        }
    }
}
