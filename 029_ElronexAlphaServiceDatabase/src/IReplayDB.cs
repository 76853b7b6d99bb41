/*
 * Declares an internal, disposable contract for controlling playback of an incident: start, stop,
 * pause, speed changes and jumps to a given time. It also exposes read-only timing and alarm
 * properties, plus events that notify listeners of state changes.
 */
using System;

namespace Elronex.AlphaService.Database {

    internal interface IReplayDB : IDisposable {

        //Properties
        decimal ReplayAcceleration { get; }
        TimeSpan IncidentLength { get; }
        DateTime IncidentStart { get; }
        DateTime IncidentEnd { get; }
        DateTime IncidentNow { get; }
        DateTime[] IncidentAlarms { get; }

        //Events
        event EventHandler ButtonStateChange;
        event EventHandler AccelerationChange;
        event EventHandler ReplayTimeChange;
        event EventHandler ResetTelemetry;

        //Methods
        void ReplayStart();
        void ReplayStop();
        void ReplayPause();
       
        void ReplayFaster();
        void ReplaySlower();

        void ReplayJump(DateTime newNow);

        /// <summary>
        /// The Can* queries report whether the matching action may be called now. Nothing in this
        /// contract forces callers to check them first.
        /// </summary>
        bool CanFaster();
        bool CanSlower();
        bool CanStart();
        bool CanStop();
        bool CanPause();
        bool CanJumpForward();
        bool CanJumpBackward();
    }
}
