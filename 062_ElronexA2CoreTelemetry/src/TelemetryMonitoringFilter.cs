/*
 * Filters telemetry collections (ICMs, base stations, sectors, teams) by the monitoring selection
 * kept in the telemetry service's local node view state. That state has a mode and three id lists:
 * NoFiltering passes everything through, Default derives the monitored base stations from the
 * local node, and Custom uses the sector, base station and team lists as edited here. The
 * AddMonitoring and RemoveMonitoring overloads edit those lists and switch to Custom unless the
 * service is a replay. Reads go through the service's read lock and return materialized lists in
 * most branches. Dispose clears the lists and drops the service, so any later call throws
 * NullReferenceException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elronex.AlphaService.Telemetry;
using Elronex.AlphaService.Telemetry.Devices;
using Elronex.AlphaService.Telemetry.Devices.Handhelds;
using Elronex.AlphaService.Telemetry.Messages;
using Elronex.Library;
using Elronex.Library.Extensions;

namespace Elronex.A2.Core.Telemetry
{

    public class TelemetryMonitoringFilter : ITelemetryMonitoringFilter, IDisposable
    {

        /// <summary>
        /// Set to null by Dispose; every member dereferences it.
        /// </summary>
        private ITelemetryService _telemetryService;
        
        /// <summary>
        /// No null check here, so a null service fails on first use rather than at construction.
        /// </summary>
        public TelemetryMonitoringFilter(ITelemetryService telemetryService)
        {
            _telemetryService = telemetryService;
        }

        /// <summary>
        /// The mode lives in the service's local node view state, not in this object.
        /// </summary>
        public ViewStateType FilterType
        {
            get
            {
                return _telemetryService.LocalNode.ViewState.ViewType;
            }

            set
            {
                _telemetryService.LocalNode.ViewState.ViewType = value;

                // Leaving Custom wipes all three selections; in Default, the next read of
                // MonitoredBaseStations fills MonitoredAlphaBases again from the local node.
                if (value.IsIn(ViewStateType.Default, ViewStateType.NoFiltering))
                {
                    _telemetryService.LocalNode.ViewState.MonitoredSectors.Clear();
                    _telemetryService.LocalNode.ViewState.MonitoredAlphaBases.Clear();
                    _telemetryService.LocalNode.ViewState.MonitoredTeams.Clear();
                }
            }
        }

        public IEnumerable<IBaseStation> MonitoredBaseStations
        {
            get
            {
                using (_telemetryService.ReadLock.Acquire())
                {
                    switch (FilterType)
                    {
                        case ViewStateType.Default:
                            // Looks up the node carrying this computer's id and adds its stations
                            // to those of LocalNode.
                            var localNode = _telemetryService.Nodes.FirstOrDefault((node) => node.Id == Computer.UniqueIdOfComputer());
                            var bases = new List<IBaseStation>();
                            bases.AddRange(_telemetryService.LocalNode.BaseStations);

                            if (localNode != null)
                                bases.AddRange(localNode.BaseStations);

                            if (bases.Any())
                            {
                                foreach (var baseStation in bases)
                                {
                                    // Reading this property in Default mode has a side effect:
                                    // each derived station id not already present is recorded in
                                    // MonitoredAlphaBases.
                                    if (_telemetryService.LocalNode.ViewState.MonitoredAlphaBases.All(monitoredItem => monitoredItem.Id != baseStation.Id))
                                        _telemetryService.LocalNode.ViewState.MonitoredAlphaBases.Add(new MonitoredItem(baseStation.Id));
                                }
                            }
                            return bases;

                        case ViewStateType.Custom:
                            // ToList materializes the result while the read lock is held.
                            return _telemetryService.BaseStations.Where((station) => _telemetryService.LocalNode.ViewState.MonitoredAlphaBases.Any((monitoredItem) => monitoredItem.Id == station.Id)).ToList();

                        default:
                            return _telemetryService.BaseStations.ToList();
                    }
                }
            }
        }

        public IEnumerable<ISector> MonitoredSectors
        {
            get
            {
                IList<ISector> sectors;

                using (_telemetryService.ReadLock.Acquire())
                {
                    sectors = _telemetryService.Sectors.Where(sector =>
                        _telemetryService.LocalNode.ViewState.MonitoredSectors.Any( (monitoredItem) => 
                            monitoredItem.Id == sector.Id
                        )).ToList();
                }

                // An entry with Guid.Empty matches no real sector, so a placeholder Sector with
                // that id is appended; this lets callers see it was chosen, and Apply(IIcm) uses
                // it to add ICMs without a sector.
                if (_telemetryService.LocalNode.ViewState.MonitoredSectors.Any(m => m.Id == Guid.Empty))
                {
                    sectors.Add(new Sector
                    {
                        Id = Guid.Empty
                    });
                }

                return sectors;
            }
        }

        public IEnumerable<ITeam> MonitoredTeams
        {
            get
            {
                IList<ITeam> teams;

                using (_telemetryService.ReadLock.Acquire())
                {
                    teams = _telemetryService.Teams.Where(team =>
                        _telemetryService.LocalNode.ViewState.MonitoredTeams.Any(monitoredItem =>
                            monitoredItem.Id == team.Id
                        )).ToList();
                }

                // Same placeholder rule as for sectors, with a Team whose id is Guid.Empty.
                if (_telemetryService.LocalNode.ViewState.MonitoredTeams.Any(m => m.Id == Guid.Empty))
                {
                    teams.Add(new Team
                    {
                        Id = Guid.Empty
                    });
                }

                return teams;
            }
        }

        public void Dispose()
        {
            _telemetryService?.LocalNode?.ViewState?.MonitoredAlphaBases?.Clear();
            _telemetryService?.LocalNode?.ViewState?.MonitoredSectors?.Clear();
            _telemetryService?.LocalNode?.ViewState?.MonitoredTeams?.Clear();
            _telemetryService = null;
        }

        public IEnumerable<ITeam> Apply(IEnumerable<ITeam> teams = null)
        {
            // Evaluated before this method takes the lock, since MonitoredTeams acquires the lock
            // itself.
            var monitoredTeams = MonitoredTeams.ToList();

            using (_telemetryService.ReadLock.Acquire())
            {
                teams = teams ?? _telemetryService.Teams;

                if (FilterType != ViewStateType.NoFiltering)
                {
                    // Every mode except NoFiltering, Default included, keeps only teams whose id
                    // is in the monitored team list.
                    teams = teams.Where(team => monitoredTeams.Any(monitoredTeam => monitoredTeam.Id == team.Id)).ToList();
                }

                return teams;
            }
        }

        public IEnumerable<IIcm> Apply(IEnumerable<IIcm> icms = null, bool useVisibilityFilter = true)
        {
            using (_telemetryService.ReadLock.Acquire())
            {
                icms = icms ?? _telemetryService.Icms;

                if(useVisibilityFilter)
                {
                    // Where is lazy, so in the NoFiltering branch the visibility test runs only
                    // when the caller enumerates the result.
                    icms = icms.Where(IsVisibleItem);
                }

                if (FilterType == ViewStateType.NoFiltering)
                {
                    return icms;
                }

                using (_telemetryService.ReadLock.Acquire())
                {
                    IEnumerable<IIcm> filteredIcms;

                    // A sector selection takes precedence; the base station selection is used only
                    // when no sector is monitored.
                    if (MonitoredSectors.Any())
                    {
                        filteredIcms = MonitoredSectors.SelectMany(sector => _telemetryService.GetIcmsOfSector(sector));

                        if (MonitoredSectors.Any(sector => sector.Id == Guid.Empty))
                            filteredIcms = filteredIcms.Union(_telemetryService.IcmsWithoutSector);
                    }
                    else
                    {
                        filteredIcms = MonitoredBaseStations.SelectMany(station => station.Icms);
                    }

                    // Intersect keeps distinct ICMs present in both sequences, ordered as in
                    // filteredIcms; for example, sectors yielding A, B, C and input B, D give just
                    // B.
                    return filteredIcms.Intersect(icms).ToList();
                }
            }
        }

        [Obsolete("Only for legacy A2 code")]
        public IEnumerable<ITeam> ApplyLegacyOnly(IEnumerable<ITeam> teams = null, bool useVisibilityFilter = true)
        {
            using (_telemetryService.ReadLock.Acquire())
            {
                teams = teams ?? _telemetryService.Teams;

                if (FilterType != ViewStateType.NoFiltering)
                {
                    // A team is kept when at least one of its ICMs passes the ICM filter above, so
                    // this follows sector and station selection instead of the team list.
                    teams = teams.Where(team => Apply(_telemetryService.GetIcmsOfTeam(team), useVisibilityFilter).Any()).ToList();
                }

                return teams;
            }
        }

        public IEnumerable<IBaseStation> Apply(IEnumerable<IBaseStation> baseStations = null, bool useVisibilityFilter = true)
        {
            using (_telemetryService.ReadLock.Acquire())
            {
                baseStations = baseStations ?? _telemetryService.BaseStations;

                switch (FilterType)
                {
                    case ViewStateType.Default:
                        // MonitoredBaseStations is evaluated again for each candidate station.
                        return baseStations.Where((station) => MonitoredBaseStations.Any((monitored) => monitored.Id == station.Id)).ToList();

                    case ViewStateType.Custom:
                        // With sectors chosen, a station is kept when the ContainsAny test finds
                        // one of its ICMs among the ICMs of those sectors.
                        if (MonitoredSectors.Any())
                        {
                            var icmsOfSectors = MonitoredSectors.SelectMany((sector) => _telemetryService.GetIcmsOfSector(sector)).ToList();

                            // The unassigned sector entry adds the ICMs that have no sector.
                            if (MonitoredSectors.Any((sector) => sector.Id == TelemetryService.UnassignedSectorId))
                                icmsOfSectors = icmsOfSectors.Concat(_telemetryService.IcmsWithoutSector).ToList();

                            return baseStations.Where((station) => station.Icms.ContainsAny(icmsOfSectors)).ToList();
                        }

                        // Custom without sectors falls back to the stations listed in
                        // MonitoredAlphaBases.
                        return baseStations.Where((station) => MonitoredBaseStations.Any((monitored) => monitored.Id == station.Id)).ToList();
                    default:
                        // The input is returned as given, without a copy.
                        return baseStations;
                }
            }
        }

        public IEnumerable<ISector> Apply(IEnumerable<ISector> sectors = null, bool useVisibilityFilter = true)
        {
            using (_telemetryService.ReadLock.Acquire())
            {
                sectors = sectors ?? _telemetryService.Sectors;

                switch(FilterType)
                {
                    case ViewStateType.Default:
                    case ViewStateType.Custom:
                        // Both modes share this branch; only Custom with chosen sectors matches
                        // sectors by id directly.
                        if (FilterType == ViewStateType.Custom && MonitoredSectors.Any())
                        {
                            return sectors.Where((sector) => MonitoredSectors.Any((monitored) => monitored.Id == sector.Id)).ToList();
                        }

                        var icms = MonitoredBaseStations.SelectMany((baseStation) => baseStation.Icms).ToList();
                        // Otherwise a sector is kept when it holds an ICM of a monitored base
                        // station; the unassigned sector is tested against the ICMs without a
                        // sector.
                        return sectors.Where((sector) => sector.Id == TelemetryService.UnassignedSectorId ? _telemetryService.IcmsWithoutSector.ContainsAny(icms) : _telemetryService.GetIcmsOfSector(sector).ContainsAny(icms)).ToList();

                    default:
                        return sectors;
                }
            }
        }

        public bool IsMonitored(IIcm icm, bool useVisibilityFilter = true)
        {
            // True only if the ICM passes the visibility check when requested and the current
            // filter.
            return Apply(new[] { icm }, useVisibilityFilter).Any();
        }

        public void AddMonitoring(IBaseStation baseStation)
        {
            // Before switching to Custom, the currently effective stations are copied into the
            // list so the view does not shrink; in NoFiltering with three stations, all three are
            // recorded and stay monitored.
            if (FilterType != ViewStateType.Custom)
            {
                MonitoredBaseStations.ForEach((item) =>
                {
                    if (_telemetryService.LocalNode.ViewState.MonitoredAlphaBases.All((m) => m.Id != item.Id))
                        _telemetryService.LocalNode.ViewState.MonitoredAlphaBases.Add(new MonitoredItem(item.Id));
                });
            }

            if (_telemetryService.LocalNode.ViewState.MonitoredAlphaBases.All((m) => m.Id != baseStation.Id))
                _telemetryService.LocalNode.ViewState.MonitoredAlphaBases.Add(new MonitoredItem(baseStation.Id));

            // A replay service keeps its current mode, so the list edit takes effect only once the
            // mode is Custom.
            if (!(_telemetryService is TelemetryServiceReplay))
            {
                FilterType = ViewStateType.Custom;
            }

            // Base station and sector selections exclude each other; AddMonitoring(ISector) clears
            // the station list in turn.
            _telemetryService.LocalNode.ViewState.MonitoredSectors.Clear();
        }

        public void RemoveMonitoring(IBaseStation baseStation)
        {
            // Same snapshot as in AddMonitoring: in Default with stations X and Y, removing Y
            // leaves Custom with X only.
            if (FilterType != ViewStateType.Custom)
            {
                MonitoredBaseStations.ForEach((item) =>
                {
                    if (_telemetryService.LocalNode.ViewState.MonitoredAlphaBases.All((monitoredItem) => monitoredItem.Id != item.Id))
                        _telemetryService.LocalNode.ViewState.MonitoredAlphaBases.Add(new MonitoredItem(item.Id));
                });
            }

            // Removes the first matching entry; the Add methods never insert a duplicate id.
            if (_telemetryService.LocalNode.ViewState.MonitoredAlphaBases.Any((item) => item.Id == baseStation.Id))
            {
                var monitored = _telemetryService.LocalNode.ViewState.MonitoredAlphaBases.FirstOrDefault((item) => item.Id == baseStation.Id);
                if (monitored != null)
                {
                    _telemetryService.LocalNode.ViewState.MonitoredAlphaBases.Remove(monitored);
                }
            }

            if (!(_telemetryService is TelemetryServiceReplay))
            {
                FilterType = ViewStateType.Custom;
            }

            _telemetryService.LocalNode.ViewState.MonitoredSectors.Clear();
        }

        public void AddMonitoring(ISector sector)
        {
            // Duplicate ids are ignored, so adding the same sector twice keeps one entry.
            if(_telemetryService.LocalNode.ViewState.MonitoredSectors.All((monitoredId) => monitoredId.Id != sector.Id))
            {
                _telemetryService.LocalNode.ViewState.MonitoredSectors.Add(new MonitoredItem(sector.Id));
            }

            if (!(_telemetryService is TelemetryServiceReplay))
            {
                FilterType = ViewStateType.Custom;
            }

            _telemetryService.LocalNode.ViewState.MonitoredAlphaBases.Clear();
        }

        public void RemoveMonitoring(ISector sector)
        {
            // ToList copies the matches first so the list is not modified while being enumerated;
            // every matching entry is removed.
            _telemetryService.LocalNode.ViewState.MonitoredSectors.Where(monitoredItem => monitoredItem.Id == sector.Id)
                .ToList().ForEach((monitored) => {
                    _telemetryService.LocalNode.ViewState.MonitoredSectors.Remove(monitored);
                });

            // Base stations are left untouched; after AddMonitoring(ISector) cleared them,
            // removing the last sector leaves Custom with both lists empty, so Apply(IIcm) returns
            // nothing and HasValidFilter is false.
            if (!(_telemetryService is TelemetryServiceReplay))
            {
                FilterType = ViewStateType.Custom;
            }
        }

        public void AddMonitoring(ITeam team)
        {
            // Team selection is independent: adding a team clears neither sectors nor base
            // stations.
            if (_telemetryService.LocalNode.ViewState.MonitoredTeams.All((monitoredId) => monitoredId.Id != team.Id))
            {
                _telemetryService.LocalNode.ViewState.MonitoredTeams.Add(new MonitoredItem(team.Id));
            }

            if (!(_telemetryService is TelemetryServiceReplay))
            {
                FilterType = ViewStateType.Custom;
            }
        }

        public void RemoveMonitoring(ITeam team)
        {
            _telemetryService.LocalNode.ViewState.MonitoredTeams.Where(monitoredItem => monitoredItem.Id == team.Id)
                .ToList().ForEach((monitored) => {
                    _telemetryService.LocalNode.ViewState.MonitoredTeams.Remove(monitored);
                });

            if (!(_telemetryService is TelemetryServiceReplay))
            {
                FilterType = ViewStateType.Custom;
            }
        }

        /// <summary>
        /// The Clear methods change only their list, never FilterType.
        /// </summary>
        public void ClearSectors()
        {
            _telemetryService.LocalNode.ViewState.MonitoredSectors.Clear();
        }

        public void ClearBaseStations()
        {
            _telemetryService.LocalNode.ViewState.MonitoredAlphaBases.Clear();
        }

        public void ClearTeams()
        {
            _telemetryService.LocalNode.ViewState.MonitoredTeams.Clear();
        }

        public bool HasValidFilter()
        {
            // In Default this is true whenever the local node has a station, and the
            // MonitoredBaseStations call also records those stations in MonitoredAlphaBases.
            return FilterType == ViewStateType.NoFiltering || MonitoredBaseStations.Any() || MonitoredSectors.Any();
        }

        public bool IsDefaultFilter()
        {
            return FilterType == ViewStateType.Default;
        }

        public void ResetToDefaultFilter()
        {
            FilterType = ViewStateType.Default;
        }

        private bool IsVisibleItem(IIcm icm)
        {
            // Every ICM other than an IAlphaScout counts as visible; a scout counts only while
            // logged on.
            return !(icm is IAlphaScout alphaScout) || (alphaScout.LogonState == TelemetryStateIcmLogonState.LoggedOn);
        }

        /// <summary>
        /// Checks every node, the local one included, with no regard to node state.
        /// </summary>
        public bool IsMonitoredByAnyNode(ITeam team)
        {
            using (_telemetryService.ReadLock.Acquire())
            {
                return _telemetryService.Nodes
                    .SelectMany(n => n.ViewState.MonitoredTeams)
                    .Any(t => t.Id.Equals(team.Id));
            }
        }
        /// <summary>
        /// true matches only Connected nodes and false only Disconnected ones; nodes in any other
        /// state are skipped in both cases.
        /// </summary>
        public bool IsMonitoredByAnyNode(ITeam team, bool isNodeConnected)
        {
            using (_telemetryService.ReadLock.Acquire())
            {
                return _telemetryService.Nodes
                    .Where(node => node.State.Equals(isNodeConnected ? TelemetryNodeState.Connected : TelemetryNodeState.Disconnected))
                    .SelectMany(n => n.ViewState.MonitoredTeams)
                    .Any(t => t.Id.Equals(team.Id));
            }
        }
        /// <summary>
        /// Same check over sector selections of every node.
        /// </summary>
        public bool IsMonitoredByAnyNode(ISector sector)
        {
            using (_telemetryService.ReadLock.Acquire())
            {
                return _telemetryService.Nodes
                    .SelectMany(n => n.ViewState.MonitoredSectors)
                    .Any(t => t.Id.Equals(sector.Id));
            }
        }
        /// <summary>
        /// Same state rule as the team overload, applied to sector selections.
        /// </summary>
        public bool IsMonitoredByAnyNode(ISector sector, bool isNodeConnected)
        {
            using (_telemetryService.ReadLock.Acquire())
            {
                return _telemetryService.Nodes
                    .Where(node => node.State.Equals(isNodeConnected ? TelemetryNodeState.Connected : TelemetryNodeState.Disconnected))
                    .SelectMany(n => n.ViewState.MonitoredSectors)
                    .Any(t => t.Id.Equals(sector.Id));
            }
        }
    }

}
