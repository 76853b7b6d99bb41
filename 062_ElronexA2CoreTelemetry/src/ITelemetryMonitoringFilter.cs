/*
 * Declares a filter over base stations, sectors, teams and ICMs. Callers add, remove or clear
 * monitored items of each kind, then pass collections through the Apply overloads to narrow them
 * to what the filter covers. The filter can also report or restore its default state.
 */
namespace Elronex.A2.Core.Telemetry
{
    using System;
    using System.Collections.Generic;
    using Elronex.AlphaService.Telemetry;
    using Elronex.AlphaService.Telemetry.Devices;

    public interface ITelemetryMonitoringFilter : IDisposable
    {
        ViewStateType FilterType { get; set; }

        IEnumerable<IBaseStation> MonitoredBaseStations { get; }
        IEnumerable<ISector> MonitoredSectors { get; }
        IEnumerable<ITeam> MonitoredTeams { get; }

        /// <summary>
        /// A bare Apply(null) binds to this team overload, because every other overload would still
        /// need its visibility flag filled in by default; cast the null to reach the others.
        /// </summary>
        IEnumerable<ITeam> Apply(IEnumerable<ITeam> teams = null);
        IEnumerable<IIcm> Apply(IEnumerable<IIcm> icms = null, bool useVisibilityFilter = true);
        IEnumerable<ITeam> ApplyLegacyOnly(IEnumerable<ITeam> teams = null, bool useVisibilityFilter = true);
        IEnumerable<IBaseStation> Apply(IEnumerable<IBaseStation> baseStations = null, bool useVisibilityFilter = true);
        IEnumerable<ISector> Apply(IEnumerable<ISector> sectors = null, bool useVisibilityFilter = true);
        Boolean IsMonitored(IIcm icm, bool useVisibilityFilter = true);
        /// <summary>
        /// Each kind has two checks: one takes the node's connection state as an argument, the
        /// other does not.
        /// </summary>
        bool IsMonitoredByAnyNode(ITeam team, bool isNodeConnected);
        bool IsMonitoredByAnyNode(ITeam team);
        bool IsMonitoredByAnyNode(ISector sector, bool isNodeConnected);
        bool IsMonitoredByAnyNode(ISector sector);

        void AddMonitoring(IBaseStation baseStation);
        void RemoveMonitoring(IBaseStation baseStation);
        void AddMonitoring(ISector sector);
        void RemoveMonitoring(ISector sector);
        void AddMonitoring(ITeam team);
        void RemoveMonitoring(ITeam team);
        void ClearSectors();
        void ClearBaseStations();
        void ClearTeams();

        Boolean HasValidFilter();
        Boolean IsDefaultFilter();
        void ResetToDefaultFilter();
    }
}
