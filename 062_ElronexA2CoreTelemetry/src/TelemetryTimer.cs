/*
 * A countdown timer that measures time only from the timestamps passed to Start and Tick, so it
 * runs the same on real or replayed time. Start fixes the start and duration. Each Tick while
 * Running recomputes the milliseconds left, and once the end is reached it moves to Elapsed and
 * raises Elapsed, then Finished. Each Tick while Paused pushes the start forward by the time since
 * the previous Tick, which moves the end out by the length of the pause. Stop raises Finished from
 * any state other than Stopped.
 */
namespace Elronex.A2.Core.Telemetry
{
    using System;

    public class TelemetryTimer : ITelemetryTimer
    {
        #region Fields

        #region Member Variables

        /// <summary>
        /// The effective start. Pauses shift it forward, so after a pause it no longer equals the
        /// time passed to Start.
        /// </summary>
        private DateTime _startedAt;
        /// <summary>
        /// Time of the previous Tick or Start, used to measure how long each paused step lasted.
        /// </summary>
        private DateTime _lastTickAt;
        /// <summary>
        /// Read only while not Stopped. During a pause it stays at its last running value, since
        /// paused ticks do not recompute it.
        /// </summary>
        private Int32 _milliSecondsLeft;

        #endregion

        #endregion

        #region Construction

        public TelemetryTimer(TimeSpan duration)
        {
            Duration = duration;
        }
        
        #endregion

        #region Public members

        #region ISettableTelemetryTimer

        public event EventHandler Elapsed;

        public event EventHandler Finished;

        public TelemetryTimerState State { get; private set; }

        public TimeSpan Duration { get; private set; }

        public TimeSpan TimeLeft
        {
            get
            {
                return TimeSpan.FromMilliseconds(MilliSecondsLeft);
            }
        }

        public Int32 SecondsLeft
        {
            get
            {
                // Rounds up: 1 ms left reports 1 second, and 1001 ms reports 2.
                return (Int32)Math.Ceiling(MilliSecondsLeft / 1000d);
            }
        }

        public Int32 MilliSecondsLeft
        {
            get
            {
                // When Stopped it reports the whole duration, truncated: a 1500.7 ms duration
                // gives 1500.
                return State == TelemetryTimerState.Stopped ? (Int32)Math.Truncate(Duration.TotalMilliseconds) : _milliSecondsLeft;
            }
            set
            {
                // Clamps negatives to zero.
                var milliSeconds = Math.Max(0, value);
                _milliSecondsLeft = milliSeconds;
            }
        }
        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            // Stop comes first so subscribers still get Finished before the handlers are dropped.
            Stop();

            Elapsed = null;
            Finished = null;
        }

        #endregion

        #region ITelemetryTimer
        public void Start(DateTime now)
        {
            Start(Duration, now);
        }

        public void Start(TimeSpan duration, DateTime now)
        {
            // Only from Stopped or Elapsed does this take the new duration and start time. From
            // Running or Paused, both arguments are ignored and only the state becomes Running, so
            // calling Start after Pause resumes with the shifted start.
            if (State == TelemetryTimerState.Stopped || State == TelemetryTimerState.Elapsed)
            {
                Duration = duration;

                _startedAt = now;
                // Setting the last tick to the start means a pause right after Start is measured
                // from here.
                _lastTickAt = _startedAt;

                UpdateSecondsLeft(_startedAt);
            }

            State = TelemetryTimerState.Running;
        }

        public void Stop()
        {
            // Stopping a timer that is Running, Paused or Elapsed raises Finished. An elapsed
            // timer that is later stopped or disposed therefore raises Finished a second time.
            if (State != TelemetryTimerState.Stopped)
            {
                State = TelemetryTimerState.Stopped;
                OnFinished();
            }
        }

        public void Pause()
        {
            // Only a running timer can pause. Pause on a Stopped or Elapsed timer does nothing.
            if (State == TelemetryTimerState.Running)
            {
                State = TelemetryTimerState.Paused;
            }
        }

        public void Tick(DateTime now)
        {
            switch (State)
            {
                case TelemetryTimerState.Running:
                    {
                        // The end uses the shifted start. Started at 10:00:00 for 30 s with 5 s
                        // paused, the end is 10:00:35.
                        var end = _startedAt + Duration;
                        UpdateSecondsLeft(now);

                        // The <= means a Tick exactly at the end elapses. Elapsed timers match no
                        // case in the switch, so the events fire once per run.
                        if (end <= now)
                        {
                            State = TelemetryTimerState.Elapsed;
                            OnElapsed();
                            OnFinished();
                        }
                    }
                    break;
                case TelemetryTimerState.Paused:
                    // The first paused Tick measures from the last running Tick, so up to one tick
                    // interval before Pause also counts as paused. With ticks 150 ms apart, each
                    // paused Tick moves the start by 150 ms.
                    _startedAt += now - _lastTickAt;
                    break;
            }

            // Updated in every state so the next pause is measured from the latest Tick.
            _lastTickAt = now;
        }
        #endregion

        #endregion

        private void UpdateSecondsLeft(DateTime now)
        {
            // Example: a 10 s duration and now 3.2004 s after the start gives 6799.6 ms, which
            // Ceiling turns into 6800.
            var milliSecondsLeft = (_startedAt + Duration - now).TotalMilliseconds;
            MilliSecondsLeft = milliSecondsLeft <= 0 ? 0 : (Int32)Math.Ceiling(milliSecondsLeft);
        }

        private void OnElapsed()
        {
            // Copied to a local so a handler removed between the null check and the call cannot
            // cause a null invocation.
            var handler = Elapsed;

            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        private void OnFinished()
        {
            var handler = Finished;

            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
