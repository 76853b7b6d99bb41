/*
 * Declares the timer contract and its four states. Timers hold no clock of their own: every Start
 * and Tick call passes in the current time.
 */
namespace Elronex.A2.Core.Telemetry
{
    #region using directives

    using System;
    using Elronex.A2.Core.Telemetry;

    #endregion

    public enum TelemetryTimerState
    {
        Stopped,
        Running,
        Paused,
        /// <summary>
        /// Reached when a running timer's end passes during a Tick. From here, Start begins a new
        /// run just as it does from Stopped.
        /// </summary>
        Elapsed
    }

    public interface ITelemetryTimer : IDisposable
    {
        event EventHandler Elapsed;
        event EventHandler Finished;

        TelemetryTimerState State { get; }
        TimeSpan Duration { get; }
        TimeSpan TimeLeft { get; }
        Int32 SecondsLeft { get; }
        Int32 MilliSecondsLeft { get; }

        void Start(DateTime now);
        void Start(TimeSpan duration, DateTime now);
        void Stop();
        void Pause();
        void Tick(DateTime now);
    }
}
