/*
 * Main monitoring view for one tile. It carries identity and name, cylinder and timer child view
 * models, system, lost-link and incident-state times, evacuation and radio link states, assignment
 * text and device role flags, with Invalidate.
 */
using System;
using Elronex.AlphaService.Telemetry.Devices;
using Elronex.AlphaService.Telemetry.Messages;
using Caliburn.Micro;

namespace Elronex.AlphaControl.Application.ViewModels.Telemetry.Tiles
{
    public interface ITelemetryMonitoringSubViewModelMain : IDisposable
    {
        Guid Id { get; }
        string Name { get; }
        ITelemetryCylinderViewModel Cylinder { get; }
        DateTime SystemTime { get; }
        /// <summary>
        /// Nullable, so no value is a distinct case from any date.
        /// </summary>
        DateTime? LostLinkRecognizedAt { get; }
        IcmIncidentState IncidentState { get; }
        /// <summary>
        /// Nullable like LostLinkRecognizedAt.
        /// </summary>
        DateTime? IncidentStateTime { get; }
        TelemetryStateIcmEvacuation EvacuationState { get; }
        /// <summary>
        /// A collection, so several radio link states can be present at once.
        /// </summary>
        IObservableCollection<RadioLinkState> RadioLinkStates { get; }
        string Mission { get; }
        string Order { get; }
        string Location { get; }
        string Sector { get; }
        string Description { get; }
        bool IsBeeper { get; }
        bool IsRepeater { get; }
        bool IsCompanion { get; }
        bool IsAlphaMitterAttached { get; }
        ITelemetryTimerViewModel TimerViewModel { get; }

        void Invalidate();
    }
}
