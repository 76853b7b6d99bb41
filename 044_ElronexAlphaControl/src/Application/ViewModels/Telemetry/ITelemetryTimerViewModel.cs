/*
 * Disposable timer display. It holds an optional TimeSpan and flags for showing the par timer
 * icon, up and down timers, and values.
 */
using System;

namespace Elronex.AlphaControl.Application.ViewModels.Telemetry
{
    public interface ITelemetryTimerViewModel : IDisposable
    {
        /// <summary>
        /// Null when there is no time to show.
        /// </summary>
        TimeSpan? Time { get; }

        bool CanShowParTimerIcon { get; }
        bool CanShowTimerUp { get; }
        bool CanShowTimerDown { get; }
        bool CanShowValues { get; }
    }
}
