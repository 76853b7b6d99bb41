/*
 * Replays a stored incident by sending its saved telemetry states over a service bus on a
 * simulated clock. The constructor loads the incident's time span and alarm times, then starts a
 * read-ahead task that deserializes states in timestamp order into a bounded BlockingCollection. A
 * timeline task, started by ReplayStart or a jump, sends each queued state once IncidentNow has
 * reached its timestamp, then moves IncidentNow on by one second after a sleep scaled by the
 * chosen speed. The replay methods steer both tasks through shared stop, pause and new-now flags,
 * and a jump makes the read-ahead rebuild its queue.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Elronex.AlphaService.Telemetry;
using Elronex.AlphaService.Telemetry.Helper;
using Elronex.AlphaService.Telemetry.Messages;
using Elronex.ServiceBus;
using ProtoBuf;

namespace Elronex.AlphaService.Database
{
    public class ReplayDB : IReplayDB, IDisposable
    {
        #region Private variables

        private static readonly NLog.Logger Logger = Elronex.Library.NLogManager.GetLogger(typeof(ReplayDB));

        /// <summary>
        /// Guards _acceleration, which the control methods change while the timeline reads it to
        /// size its sleep.
        /// </summary>
        private readonly object _lockAcc = new object();
        /// <summary>
        /// Guards writes to _now; reads of IncidentNow take no lock.
        /// </summary>
        private readonly object _lockNow = new object();
        /// <summary>
        /// Guards writes to _rereadState, which the read-ahead sets and the timeline clears.
        /// </summary>
        private readonly object _lockState = new object();

        private readonly Guid _incidentID;
        private DateTime _incidentStart;
        private DateTime _incidentEnd;
        private DateTime _now;

        private readonly IServiceBus _serviceBus;

        /// <summary>
        /// FindIndex yields 4, the position of 1.0 in AccelerationFactor, so replay begins at
        /// real-time speed.
        /// </summary>
        private int _acceleration = Array.FindIndex(
                                                    AccelerationFactor,
                                                    x => x == 1.0M
                                                   );

        /// <summary>
        /// Starts true, but ReplayStart still does a full start the first time because no timeline
        /// task exists yet.
        /// </summary>
        private bool _isPaused = true;
        private bool _isNewNow;
        private bool _isStopped;
        /// <summary>
        /// Set after each queue rebuild so the timeline drops any state it took from the previous
        /// queue.
        /// </summary>
        private bool _rereadState;

        /// <summary>
        /// Capacity of the state queue. It is overwritten from the ReadAhead setting in the
        /// constructor, and a value below 1 makes the BlockingCollection constructor throw.
        /// </summary>
        private readonly int _maxReadAhead = 20;

        private readonly DateTime[] _alarms;

        private BlockingCollection<State> _states;

        private Task _taskReadAhead;
        private Task _taskTimeLine;

        /// <summary>
        /// One deserialized telemetry message with the stored row's ID and timestamp; the timestamp
        /// decides when the timeline may send it.
        /// </summary>
        private class State
        {
            public TelemetryState TelemetryState { get; set; }
            public DateTime TimeStamp { get; set; }
            public Guid ID { get; set; }
        }

        #endregion Private variables

        #region Constructors

        /// <summary>
        /// If no incident has this ID, start, end and now all stay at the default DateTime, and
        /// reading still proceeds.
        /// </summary>
        public ReplayDB(Guid ID, IServiceBusFactory serviceBusFactory)
        {
            _incidentID = ID;
            _serviceBus = serviceBusFactory.Create(
                                                  ServiceBusEndPointNameHelper.Concat(
                                                                                      ServiceBusEndPointNames.Replay,
                                                                                      ServiceBusEndPointNames.Outgoing
                                                                                     )
                                                 );

            using (var repository = GetRepository<Incident>())
            {
                var incident = repository.Query().FirstOrDefault(x => x.ID == _incidentID);
                if (incident != null)
                {
                    _now = _incidentStart = incident.StartedAt;
                    // The end is taken from the latest stored state. FirstOrDefault gives
                    // DateTime.MinValue when there are none, which fails the comparison below and
                    // falls back to EndedAt, or to the incident's own TimeStamp.
                    var endTime = incident.IncidentProtoBufs
                                          .OrderByDescending(x => x.TimeStamp)
                                          .Select(x => x.TimeStamp)
                                          .FirstOrDefault();

                    if (endTime > _incidentStart)
                    {
                        _incidentEnd = endTime;
                    }
                    else
                    {
                        if (incident.EndedAt.HasValue)
                        {
                            _incidentEnd = incident.EndedAt.Value;
                        }
                        else
                        {
                            _incidentEnd = incident.TimeStamp;
                        }
                    }

                    // Moving the end one second on makes IncidentEnd minus one second equal the
                    // last state time. ReplayStop and CanJumpForward rely on this; for example, a
                    // last state at 10:00:05 gives an end of 10:00:06.
                    _incidentEnd = _incidentEnd.AddSeconds(1);
                }
            }

            _alarms = GetAllAlarms(_incidentID);

            var dbSettings = new DatabaseSettings();
            var settings = Elronex.Library.ServiceLocator.Instance.Resolve<Elronex.Library.Settings.ISettings>();
            settings.Read(dbSettings);
            _maxReadAhead = dbSettings.ReadAhead;

            // Reading starts here, before any ReplayStart, so the first states are already queued
            // while replay is paused.
            StartReadAhead();
        }

        #endregion Constructors

        #region Events

        public event EventHandler ButtonStateChange;

        private void OnButtonStateChanged()
        {
            if (ButtonStateChange != null)
            {
                ButtonStateChange(this, EventArgs.Empty);
            }
        }

        public event EventHandler AccelerationChange;

        private void OnAccelerationChanged()
        {
            if (AccelerationChange != null)
            {
                AccelerationChange(this, EventArgs.Empty);
            }
        }

        public event EventHandler ReplayTimeChange;

        private void OnReplayTimeChanged()
        {
            if (ReplayTimeChange != null)
            {
                ReplayTimeChange(this, EventArgs.Empty);
            }
        }

        public event EventHandler ResetTelemetry;

        /// <summary>
        /// After the reset, an alarm overlay is hidden when IncidentNow lies before it or more than
        /// MaxShowOverlay seconds after it. For example, an alarm at 10:00:00 with now at 10:00:07
        /// gives 7 &gt; 5, so AlarmShown is cleared.
        /// </summary>
        private void OnResetTelemetry()
        {
            if (ResetTelemetry != null)
            {
                ResetTelemetry(this, EventArgs.Empty);
            }

            if (AlarmShown != null)
            {
                var span = IncidentNow - ((DateTime)AlarmShown);
                var totalSeconds = span.TotalSeconds;

                if (totalSeconds < 0 || totalSeconds > MaxShowOverlay)
                {
                    AlarmShown = null;
                    HideAlarms();
                }
            }
        }

        #endregion Events

        #region All Threads

        /// <summary>
        /// Runs until the queue is drained and finished with the clock past the end, or until
        /// replay is stopped. On exit it marks replay stopped and unpaused so the button states
        /// show a fresh start is possible.
        /// </summary>
        private void TimeLine()
        {
            Logger.Trace("TimeLine-Thread started.");

            State state = null;
            while (true)
            {
                // Read ahead ended and nothing to do ?
                if (_states.IsCompleted && IncidentNow > _incidentEnd)
                {
                    break;
                }

                if (_isPaused)
                {
                    while (!_isStopped && _isPaused)
                    {
                        if (HasDataToShow(ref state))
                        {
                            // While paused, a wait of -1 sends states that are already due without
                            // sleeping or advancing the clock, so a jump made during a pause still
                            // shows the states at the new time.
                            DoTimeLine(ref state, -1);
                        }
                        else
                        {
                            Thread.Sleep(250);
                        }
                    }
                }

                if (_isStopped)
                {
                    break;
                }

                DoTimeLine(ref state, 0);
            }

            _isStopped = true;
            _isPaused = false;

            OnButtonStateChanged();

            Logger.Trace("TimeLine-Thread ended.");
        }

        /// <summary>
        /// The held state travels by ref between calls, so a state taken early but not yet due is
        /// kept rather than lost. TryTake does not block; it returns null when the queue is empty.
        /// Reading the _states field on every call picks up a queue rebuilt by the read-ahead.
        /// </summary>
        private bool HasDataToShow(ref State state)
        {
            if (_rereadState)
            {
                state = null;
                lock (_lockState)
                {
                    _rereadState = false;
                }
            }

            if (state == null)
            {
                _states.TryTake(out state);
            }

            return state != null && state.TimeStamp <= IncidentNow;
        }

        /// <summary>
        /// Sends every due state, then sleeps one replay second and advances the clock. A wait of 0
        /// means the sleep is derived from the speed: 1000 / 0.2 gives 5000 ms and 1000 / 10 gives
        /// 100 ms, and Convert rounds 1000 / 0.6 to 1667.
        /// </summary>
        private void DoTimeLine(ref State state, int wait)
        {
            while (HasDataToShow(ref state))
            {
                _serviceBus.Send(state.TelemetryState);
                Logger.Trace("Send state {0} Timestamp: {1} at {2}", state.ID, state.TimeStamp,
                    DateTime.Now.ToString("hh:mm:ss:ffffff"));

                state = null;
            }

            if (wait == 0)
            {
                lock (_lockAcc)
                {
                    wait = Convert.ToInt32(1000 / AccelerationFactor[_acceleration]);
                }
            }

            if (wait < 0)
            {
                return;
            }

            Thread.Sleep(wait);
            // A jump during the sleep means the held state came from the queue being replaced.
            if (_isNewNow)
            {
                state = null;
            }

            IncidentNow = IncidentNow.AddSeconds(1);
        }

        /// <summary>
        /// This function reads ahead the states of the incident:
        ///     - All states if it is the first time.
        ///     - The latest state of each node before IncidentNow and all newer states if the IncidentNow changes.
        /// </summary>
        protected void ReadAhead()
        {
            Logger.Trace("Read ahead startet.");

            // Called once per task run, before the first pass of the loop.
            if (ClearNotifications != null)
            {
                ClearNotifications();
            }

            do
            {
                // Each pass builds a new bounded queue, so a jump throws away everything that was
                // read ahead for the old now. The old queue is left to the collector: the timeline
                // thread may still be reading it.
                _states = new BlockingCollection<State>(_maxReadAhead);

                using (var db = GetRepository<IncidentProtoBuf>())
                {
                    // At the incident start there is no earlier state to rebuild, so a pending
                    // jump is handled as a plain read from the start.
                    if (IncidentNow == _incidentStart)
                    {
                        _isNewNow = false;
                    }

                    // After a jump, each node that has states before the new now first gets its
                    // latest such state queued. Displays then show every node as it was at that
                    // moment before newer states follow. The node list and the per-node lookups
                    // use two separate repositories.
                    if (_isNewNow)
                    {
                        using (var db2 = GetRepository<IncidentProtoBuf>())
                        {
                            Logger.Trace("A new Now detected while collecting data.");
                            db2.Query()
                              .Where(p => p.IncidentID == _incidentID && p.TimeStamp < IncidentNow)
                              .OrderBy(x => x.TimeStamp)
                              .Select(x => x.NodeID)
                              .Distinct()
                              .ToList()
                              .ForEach(node =>
                                       {
                                           var dbState =
                                               db.Query()
                                                  .Where(
                                                         p =>
                                                         p.IncidentID == _incidentID &&
                                                         p.TimeStamp <
                                                         IncidentNow &&
                                                         p.NodeID ==
                                                         node)
                                                  .OrderByDescending(x => x.TimeStamp)
                                                  .FirstOrDefault();

                                           if (dbState != null)
                                           {
                                               var newState = BuildTelemetryState(dbState);
                                               AddStateToCollection(newState);
                                            }
                                       });
                        }
                        _isNewNow = false;
                    }

                    // Set only after the new queue exists and the rebuild states are in it.
                    lock (_lockState)
                    {
                        _rereadState = true;
                    }

                    // All states at or after the current now, in time order, enumerated lazily
                    // while they are added.
                    var dBTelemetryStates =
                        db.Select(x => x.IncidentID == _incidentID)
                          .Where(x => x.TimeStamp >= IncidentNow)
                          .OrderBy(x => x.TimeStamp);

                    if (dBTelemetryStates.Any())
                    {
                        foreach (var dbState in dBTelemetryStates)
                        {
                            if (_isStopped)
                            {
                                break;
                            }

                            if (_isNewNow)
                            {
                                // Leaving on a jump keeps the queue open, so the do-while below
                                // runs another pass for the new now.
                                break;
                            }

                            var newState = BuildTelemetryState(dbState);
                            if (!AddStateToCollection(newState))
                            {
                                // A false return means the queue was disposed, so the task ends at
                                // once without completing it.
                                return;
                            }
                        }
                    }

                    // Completing only when no jump interrupted the pass lets the timeline see
                    // IsCompleted once the queue drains; an interrupted queue stays open and the
                    // loop repeats.
                    if (!_isNewNow)
                    {
                        _states.CompleteAdding();
                    }
                }
            }
            while (!_isStopped && (!_states.IsAddingCompleted && _taskReadAhead != null));

            Logger.Trace("Read ahead ended.");
        }

        /// <summary>
        /// Retries every 50 ms instead of blocking so that a stop or jump can abandon the wait. In
        /// those cases the state is dropped, but true is still returned. The method returns false
        /// only when the queue field is null after Dispose.
        /// </summary>
        private bool AddStateToCollection(State state)
        {
            if (_states != null)
            {
                while (!_states.TryAdd(state, TimeSpan.FromMilliseconds(50)))
                {
                    if (_isStopped)
                    {
                        break;
                    }

                    if (_isNewNow)
                    {
                        break;
                    }
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Copies the stored bytes into a MemoryStream and rewinds it so protobuf-net reads from
        /// the first byte. Each node's view_state is then cleared, so sent states never carry one.
        /// </summary>
        private State BuildTelemetryState(IncidentProtoBuf dbState)
        {
            Logger.Trace("Start building TelemetryState-message, TimeStamp: {0} at {1}", dbState.TimeStamp,
                DateTime.Now.ToString("hh:mm:ss:ffffff"));

            var newState = new State
                           {
                               ID = dbState.ID,
                               TimeStamp = dbState.TimeStamp
                           };

            using (var buffer = new MemoryStream())
            {
                buffer.Write(dbState.TelemetryState, 0,
                             dbState.TelemetryState.Length);
                buffer.Flush();
                buffer.Seek(0, SeekOrigin.Begin);
                newState.TelemetryState = Serializer.Deserialize<TelemetryState>(buffer);

                newState.TelemetryState.nodes
                        .Where(x => x.view_state != null)
                        .ToList()
                        .ForEach(x => x.view_state = null);
            }

            return newState;
        }

        #endregion All Threads

        #region Handling Threads

        /// <summary>
        /// When the task finishes, the continuation disposes it and nulls the field. ReplayStart
        /// and Jump test that null to know a new read-ahead is needed, and ReadAhead's loop stops
        /// repeating once it is gone.
        /// </summary>
        protected virtual void StartReadAhead()
        {
            _taskReadAhead = new Task(ReadAhead);
            _taskReadAhead.Start();
            _taskReadAhead.ContinueWith(task =>
                                        {
                                            _taskReadAhead.Dispose();
                                            _taskReadAhead = null;
                                            Logger.Trace("ReadAhead Task disposed.");
                                        });
        }

        /// <summary>
        /// Allows only one timeline at a time; the continuation nulls the field when the task ends,
        /// so a later start can create a new one.
        /// </summary>
        private void StartTimeLine()
        {
            if (_taskTimeLine != null) // TimeLine still running ?
            {
                return;
            }

            _taskTimeLine = new Task(TimeLine);
            _taskTimeLine.Start();
            _taskTimeLine.ContinueWith(task =>
                                       {
                                           _taskTimeLine.Dispose();
                                           _taskTimeLine = null;
                                           Logger.Trace("TimeLine Task disposed.");
                                       });
        }

        #endregion Handling Threads

        #region IDisposable Support

        /// <summary>
        /// Both tasks see the stop flag. Nulling the queue makes AddStateToCollection return false,
        /// which ends the read-ahead.
        /// </summary>
        public void Dispose()
        {
            _isStopped = true;
            if (_states != null)
            {
                _states.Dispose();
                _states = null;
            }
        }

        #endregion

        #region Replay Interface

        /// <summary>
        /// Time of the alarm overlay currently shown; OnResetTelemetry compares it with
        /// IncidentNow.
        /// </summary>
        public DateTime? AlarmShown { get; set; }
        public Action HideAlarms { get; set; }
        public Action ClearNotifications { get; set; }
        /// <summary>
        /// Seconds an alarm overlay stays valid after its alarm time.
        /// </summary>
        private const double MaxShowOverlay = 5.0;

        /// <summary>
        /// A pause with a live timeline is simply lifted. Otherwise a full start resets the speed
        /// to 1.0 and rewinds to the start when the clock has reached the end. It restarts the
        /// read-ahead unless one is running, starts the timeline and raises every UI event.
        /// </summary>
        public void ReplayStart()
        {
            if (_isPaused && _taskTimeLine != null)
            {
                _isPaused = false;
                OnButtonStateChanged();

                Logger.Trace("Pause ended, replay continues.");
                return;
            }

            _isPaused = false;
            _isStopped = false;

            lock (_lockAcc)
            {
                _acceleration = Array.FindIndex(
                                                AccelerationFactor,
                                                x => x == 1.0M
                                               );
            }

            // For example, once the timeline has run to end plus one second, the next start
            // rewinds. The new-now flag makes the read-ahead rebuild from the start.
            if (IncidentNow >= _incidentEnd)
            {
                IncidentNow = _incidentStart;
                _isNewNow = true;
            }

            OnResetTelemetry();

            if (_taskReadAhead == null || _taskReadAhead.Status != TaskStatus.Running)
            {
                StartReadAhead();
            }

            StartTimeLine();
            OnButtonStateChanged();
            OnAccelerationChanged();
            OnReplayTimeChanged();

            Logger.Trace("Replay started.");
        }

        public void ReplayStop()
        {
            // Parks the clock on the last state time; the timeline and read-ahead leave at their
            // next check of the stop flag.
            IncidentNow = _incidentEnd.AddSeconds(-1);

            _isStopped = true;

            Logger.Trace("Replay stopped.");
        }

        public void ReplayPause()
        {
            // Toggles, so calling this while paused resumes replay.
            _isPaused = !_isPaused;
            OnButtonStateChanged();

            Logger.Trace("Replay paused.");
        }

        public void ReplayFaster()
        {
            lock (_lockAcc)
            {
                _acceleration++;
                // Clamped at the last index, so the fastest speed is 10, or 100 ms per replay
                // second.
                if (_acceleration >= AccelerationFactor.Length)
                {
                    _acceleration = AccelerationFactor.Length - 1;
                }

                OnAccelerationChanged();
                OnButtonStateChanged();

                Logger.Trace("Replay faster. Now 1 sec are {0}ms", 1000 / AccelerationFactor[_acceleration]);
            }
        }

        public void ReplaySlower()
        {
            lock (_lockAcc)
            {
                _acceleration--;
                // Clamped at index 0, so the slowest speed is 0.2, or 5000 ms per replay second.
                if (_acceleration < 0)
                {
                    _acceleration = 0;
                }

                OnAccelerationChanged();
                OnButtonStateChanged();

                Logger.Trace("Replay slower. Now 1 sec are {0}ms", 1000 / AccelerationFactor[_acceleration]);
            }
        }

        public void ReplayJump(DateTime newNow)
        {
            // Only times before the start are clamped; later times are passed to Jump unchanged.
            if (newNow < _incidentStart)
            {
                newNow = IncidentStart;
            }

            Jump(newNow);
        }

        public decimal ReplayAcceleration => AccelerationFactor[_acceleration];

        /// <summary>
        /// Speed changes are offered only while replay is running, neither paused nor stopped.
        /// </summary>
        public bool CanFaster()
        {
            if (CanStart())
            {
                return false;
            }

            return _acceleration < AccelerationFactor.Length - 1;
        }

        public bool CanSlower()
        {
            if (CanStart())
            {
                return false;
            }

            return _acceleration > 0;
        }

        public bool CanStart()
        {
            return _isPaused | _isStopped;
        }

        public bool CanStop()
        {
            return !CanStart();
        }

        public bool CanPause()
        {
            return !_isPaused & !_isStopped;
        }

        public bool CanJumpForward()
        {
            // True while the clock is before the last state time, which is IncidentEnd minus one
            // second.
            return IncidentNow < IncidentEnd.AddSeconds(-1);
        }

        public bool CanJumpBackward()
        {
            return IncidentNow != IncidentStart;
        }

        #endregion REPLAY Interface

        #region Incident Properties

        public TimeSpan IncidentLength => _incidentEnd - _incidentStart;
        public DateTime IncidentStart => _incidentStart;
        public DateTime IncidentEnd => _incidentEnd;

        public DateTime IncidentNow
        {
            get { return _now; }

            private set
            {
                // Unchanged values return early, so ReplayTimeChange fires only on a real change.
                if (value == _now)
                {
                    return;
                }

                lock (_lockNow)
                {
                    _now = value;
                }

                OnReplayTimeChanged();
            }
        }

        public DateTime[] IncidentAlarms => _alarms;

        /// <summary>
        /// Collects the times of alarm-type log entries from three log sources for this incident
        /// and returns them sorted. Each entry is distinct within its source, but the same time may
        /// appear from several sources.
        /// </summary>
        private DateTime[] GetAllAlarms(Guid incidentId)
        {
            var alarms = new List<DateTime>();

            using (var repository = GetRepository<Event>())
            {
                // The IDs of the flagged events are added together into a mask. The sum equals a
                // bitwise OR when each ID is a distinct single bit, for example 1 + 4 = 5 = 1 | 4.
                var allEvents = repository.Query()
                                          .Where(x => x.IsAlphaBase)
                                          .Sum(x => (long)x.ID);
                var alphaScoutEvents = repository.Query()
                                                 .Where(x => x.IsAlphaScout)
                                                 .Sum(x => (long)x.ID);
                // This mask is adjusted in place by EventHelper before it is used.
                EventHelper.SkipDeviceAddedEvents(ref alphaScoutEvents);

                var altairEvents = repository.Query()
                                             .Where(x => x.IsAltair)
                                             .Sum(x => (long)x.ID);

                using (var alphabase = GetRepository<AlphaBaseLog>())
                {
                    // A log entry counts when its Type shares at least one bit with the mask of
                    // its source.
                    alarms.AddRange(
                                    alphabase.Query()
                                             .Where(
                                                    x =>
                                                    (((long)x.Type & allEvents) != 0) &&
                                                    x.AlphaBase.IncidentID == incidentId
                                                   )
                                             .Select(x => x.TimeStamp)
                                             .Distinct()
                                   );
                }

                using (var alphaScout = GetRepository<AlphaScoutLog>())
                {
                    alarms.AddRange(
                                    alphaScout.Query()
                                              .Where(
                                                     x =>
                                                     (((long)x.Type & alphaScoutEvents) != 0) &&
                                                     x.AlphaScout.IncidentID ==
                                                     incidentId
                                                    )
                                              .Select(x => x.TimeStamp)
                                              .Distinct()
                                   );
                }

                using (var altair = GetRepository<AltairLog>())
                {
                    alarms.AddRange(
                                    altair.Query()
                                          .Where(
                                                 x =>
                                                 (((long)x.Type & altairEvents) != 0) &&
                                                 x.Altair.IncidentID == incidentId
                                                )
                                          .Select(x => x.TimeStamp)
                                          .Distinct()
                                   );
                    return alarms.OrderBy(x => x).ToArray();
                }
            }
        }

        /// <summary>
        /// Clears the stop flag and makes sure a timeline is running, but leaves the pause state as
        /// it is. If a read-ahead is still running, it notices the new-now flag and rebuilds its
        /// queue itself; only when none exists is a new one started.
        /// </summary>
        private void Jump(DateTime newNow)
        {
            _isStopped = false;
            StartTimeLine();
            IncidentNow = newNow;
            _isNewNow = true;
            Logger.Debug("New now is {0}", IncidentNow);

            OnResetTelemetry();

            if (_taskReadAhead == null)
            {
                StartReadAhead();
            }

            OnButtonStateChanged();
            OnAccelerationChanged();
            OnReplayTimeChanged();
        }

        #endregion Incident Properties

        /// <summary>
        /// Ten replay speeds, from slowest to fastest; index 4 is real time.
        /// </summary>
        private static readonly decimal[] AccelerationFactor =
        {
            0.2M, 0.4M, 0.6M, 0.8M, 1.0M, 2.0M, 3.0M, 4.0M, 5.0M, 10.0M
        };

        /// <summary>
        /// The factory is resolved again on every call; callers own the repository and dispose it
        /// through using.
        /// </summary>
        private IDatabaseRepository<TEntity> GetRepository<TEntity>() where TEntity : class
        {
            return Elronex.Library.ServiceLocator.Instance.Resolve<IDatabaseRepositoryFactory>().
                CreateDatabaseRepository<TEntity>(
                                                  true,
                                                  true,
                                                  true
                                                 );
        }
    }
}
