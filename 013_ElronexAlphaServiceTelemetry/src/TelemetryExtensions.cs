/*
 * Provides query and move helpers over the telemetry model. In it, nodes own base stations, base
 * stations own ICMs and notifications, and teams and sectors refer to devices and teams by id.
 * List-returning queries take the telemetry read lock, walk nodes, stations and ICMs, and copy the
 * result with ToList before the lock is released. The two move methods take the write lock and
 * call those queries from inside it. A device belongs to a sector either directly or through a
 * team the sector lists. The static UseLocking switch decides how the collection walks routed
 * through GetThreadSafeAccess are enumerated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elronex.AlphaService.Telemetry.Devices;
using Elronex.AlphaService.Telemetry.Devices.BaseStations;
using Elronex.AlphaService.Telemetry.Devices.Handhelds;
using Elronex.AlphaService.Telemetry.Devices.Peripherals;
using Elronex.AlphaService.Telemetry.Helper;
using Elronex.AlphaService.Telemetry.Messages;
using Elronex.Library.Extensions;
using Elronex.Library;

namespace Elronex.AlphaService.Telemetry
{
    /// <summary>
    /// Extension methods on ITelemetry; the only state the class keeps is the static UseLocking
    /// flag.
    /// </summary>
    public static class TelemetryExtensions
    {
        /// <summary>
        /// Read by GetThreadSafeAccess on each walk. True enumerates the collections directly, and
        /// false enumerates them through ToSyncEnumerable. Being static, a change affects every
        /// caller in the process.
        /// </summary>
        public static bool UseLocking { get; set; } = true;

        /// <summary>
        /// Gibt eine Liste aller angemeldeten ICM's
        /// zurück welche sich noch nicht im State 'COMPLETED' befinden
        /// </summary>
        /// <param name="telemetry"></param>
        /// <returns></returns>
        public static IEnumerable<IIcm> IcmsPending(this ITelemetry telemetry)
        {
            // The ToList at the end is needed because LINQ queries are deferred. Without it, the
            // walk would run after the using block had already released the read lock.
            using (telemetry.ReadLock.Acquire())
            {
                // Only ICMs that are IAlphaScout are considered, so other ICM kinds are left out
                // whatever their logon state, even though the result is typed as IIcm.
                return GetThreadSafeAccess(telemetry.Nodes)
                        .SelectMany(node => GetThreadSafeAccess(node.BaseStations))
                    .SelectMany(station => GetThreadSafeAccess(station.Icms))
                    .OfType<IAlphaScout>()
                    .Where(item => item.LogonState != TelemetryStateIcmLogonState.COMPLETED)
                    .ToList();
            }
        }


        public static IEnumerable<IIcm> IcmsWithoutTeam(this ITelemetry telemetry)
        {
            using (telemetry.ReadLock.Acquire())
            {
                // Team.Devices holds ids, so membership is tested by icm.Id. The list is built
                // once so that the filter below does not walk all teams again for every ICM.
                var icmsInTeams = GetThreadSafeAccess(telemetry.Teams)
                    .SelectMany(team => GetThreadSafeAccess(team.Devices))
                    .ToList();

                return GetThreadSafeAccess(telemetry.Nodes)
                    .SelectMany(node => GetThreadSafeAccess(node.BaseStations))
                    .SelectMany(station => GetThreadSafeAccess(station.Icms))
                    .Where(icm => !icmsInTeams.Contains(icm.Id))
                    .ToList();
            }
        }

        public static IEnumerable<IIcm> IcmsWithoutSector(this ITelemetry telemetry)
        {
            using (telemetry.ReadLock.Acquire())
            {
                // GetIcmsOfSector counts both ICMs listed directly in a sector and ICMs of the
                // sector's teams. Here the comparison is on the ICM objects, not on their ids.
                var icmsInSectors = GetThreadSafeAccess(telemetry.Sectors)
                    .SelectMany(telemetry.GetIcmsOfSector)
                    .ToList();

                return GetThreadSafeAccess(telemetry.Nodes)
                    .SelectMany(node => GetThreadSafeAccess(node.BaseStations)
                    .SelectMany(station => GetThreadSafeAccess(station.Icms)))
                    .Where(icm => !icmsInSectors.Contains(icm))
                    .ToList();
            }
        }

        /// <summary>
        /// Gibt eine Liste aller ICM's zurück
        /// </summary>
        /// <param name="telemetry"></param>
        /// <returns></returns>
        public static IEnumerable<IIcm> Icms(this ITelemetry telemetry)
        {
            // Flattens nodes to base stations to ICMs in collection order. No Distinct is applied,
            // so an ICM reachable through two stations appears twice.
            using (telemetry.ReadLock.Acquire())
                return GetThreadSafeAccess(telemetry.Nodes)
                        .SelectMany(node => GetThreadSafeAccess(node.BaseStations)
                    .SelectMany(station => GetThreadSafeAccess(station.Icms)))
                    .ToList();
        }

        /// <summary>
        /// Verschiebt einen Melder von einem Team in ein anderes Team
        /// </summary>
        /// <param name="telemetry"></param>
        /// <param name="icm"></param>
        /// <param name="targetTeam"></param>
        public static void MoveIcmToTeam(this ITelemetry telemetry, IIcm icm, ITeam targetTeam, DateTime timestamp, TelemetryDataSource dataSource = TelemetryDataSource.ByProperty)
        {
            // The whole move runs under the write lock. Helpers such as GetTeamOfIcm take the read
            // lock again inside it, so the lock must let the write holder also acquire the read
            // lock.
            using (telemetry.WriteLock.Acquire())
            {
                var currentTeam = telemetry.GetTeamOfIcm(icm);
                // The old team's sector is captured before that team is changed or possibly
                // removed below. It is used further down to keep the icm in that sector when it is
                // left without a team.
                var currentSector = currentTeam is null ? null : telemetry.GetSectorOfTeam(currentTeam);

                if (currentTeam != null)
                {
                    currentTeam.RemoveDevicesAndUpdate(timestamp, new[] { icm.Id });

                    // A team left with no devices after the removal is taken out of the telemetry.
                    if (!currentTeam.Devices.Any())
                    {
                        telemetry.RemoveTeam(currentTeam);
                    }
                }

                // GetSectorOfIcm first matches sectors listing the icm id directly, then sectors
                // whose teams contain it. The icm id is removed from the sector found, and nothing
                // happens when none is found.
                var currentDistributors = telemetry.GetSectorOfIcm(icm);
                if (currentDistributors != null)
                {
                    currentDistributors.RemoveDevicesAndUpdate(timestamp, new[] { icm.Id });
                }

                // The Contains check keeps the id from being added twice when the icm already
                // belongs to the target team.
                if (targetTeam != null && !targetTeam.Devices.Contains(icm.Id))
                    targetTeam.AddDevicesAndUpdate(timestamp, new[] { icm.Id });

                // A null target or one with an empty Guid clears the icm's team id. Otherwise the
                // target's id is stored, tagged with dataSource.
                icm.SetTeamId(targetTeam != null && targetTeam.Id != Guid.Empty ? targetTeam.Id : (Guid?)null, dataSource);

                // Without a real target team, the icm goes back into the old team's sector as a
                // direct device. Example: an icm in team T of sector S moved to null leaves T, T
                // is dropped if now empty, and S gets the icm id in its Devices.
                if (targetTeam is null || targetTeam.Id == Guid.Empty)
                {
                    if (currentSector != null && !currentSector.Devices.Contains(icm.Id))
                    {
                        currentSector.AddDevicesAndUpdate(timestamp, new[] { icm.Id });
                    }
                }
                else
                {
                    // Registers a target team that telemetry.Teams does not hold yet, such as a
                    // new Team returned by FindTeamByIdOrName.
                    if (!telemetry.Teams.Contains(targetTeam))
                    {
                        telemetry.Teams.Add(targetTeam);
                    }
                }
            }
        }

        /// <summary>
        /// Gibt alle Meldungen der AlphaBase und der
        /// angemeldeten ICM's zurück
        /// </summary>
        /// <param name="telemetry"></param>
        /// <returns></returns>
        public static IEnumerable<INotification> Notifications(this ITelemetry telemetry)
        {
            using (telemetry.ReadLock.Acquire())
            {
                // Gathers three sources: base station notifications, ICM notifications, and
                // notifications of Altair peripherals attached to ICMs.
                var baseStationNotifications = GetThreadSafeAccess(telemetry.Nodes)
                        .SelectMany(node => GetThreadSafeAccess(node.BaseStations)
                    .SelectMany(station => GetThreadSafeAccess(station.Notifications)))
                    .ToList();

                // Icms acquires the read lock again while it is already held here, so the lock
                // must allow the same thread to take it twice.
                var icmNotifications = Icms(telemetry)
                    .SelectMany(icm => GetThreadSafeAccess(icm.Notifications))
                    .ToList();

                var altairNotifications = Icms(telemetry)
                    .SelectMany(icm => GetThreadSafeAccess(icm.Peripherals)
                    .OfType<IAltair>()
                    .SelectMany(altair => GetThreadSafeAccess(altair.Notifications)))
                    .ToList();

                // The merged list is sorted ascending by CreatedAt. OrderBy is stable, so equal
                // timestamps keep the order base station, then ICM, then Altair.
                return baseStationNotifications
                    .Concat(icmNotifications)
                    .Concat(altairNotifications)
                    .OrderBy(notification => notification.CreatedAt)
                    .ToList();
            }
        }

        /// <summary>
        /// Sucht ein Team anhand einer ICM Id
        /// </summary>
        /// <param name="telemetry"></param>
        /// <param name="icm"></param>
        /// <returns></returns>
        public static ITeam GetTeamOfIcm(this ITelemetry telemetry, IIcm icm)
        {
            // Returns the first team in Teams order whose Devices hold the icm id, or null. If
            // several teams list the id, only the first is returned.
            using (telemetry.ReadLock.Acquire())
                return GetThreadSafeAccess(telemetry.Teams)
                    .FirstOrDefault(team => GetThreadSafeAccess(team.Devices)
                    .Contains(icm.Id));
        }

        /// <summary>
        /// Sucht ein ICM anhand einer
        /// Team Id
        /// </summary>
        /// <param name="telemetry"></param>
        /// <param name="team"></param>
        /// <returns></returns>
        public static IEnumerable<IIcm> GetIcmsOfTeam(this ITelemetry telemetry, ITeam team)
        {
            // team.Devices is enumerated anew for each ICM tested. The result follows node and
            // station order, not the order of team.Devices.
            using (telemetry.ReadLock.Acquire())
                return GetThreadSafeAccess(telemetry.Nodes)
                        .SelectMany(node => GetThreadSafeAccess(node.BaseStations)
                    .SelectMany(station => GetThreadSafeAccess(station.Icms)))
                    .Where(icm => GetThreadSafeAccess(team.Devices).Contains(icm.Id))
                    .ToList();
        }

        /// <summary>
        /// Gibt das Team anhand der Id 
        /// oder des Namens zurück
        /// </summary>
        /// <param name="telemetry"></param>
        /// <param name="id"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public static ITeam FindTeamByIdOrName(this ITelemetry telemetry, Guid? id, string name)
        {
            // With neither an id nor a non-blank name there is nothing to match or create, so null
            // is returned.
            if (!id.HasValue && string.IsNullOrWhiteSpace(name))
            {
                return null;
            }

            // The read lock is held only while the teams are copied.
            List<ITeam> teams;
            using (telemetry.ReadLock.Acquire())
                teams = GetThreadSafeAccess(telemetry.Teams).ToList();
            // An id match wins over a name match, and a null id matches no team. Names compare
            // case-insensitively, so the name "alpha" finds a team named "ALPHA".
            var team = teams.FirstOrDefault(item => item.Id == id) ?? teams.FirstOrDefault(item => string.Equals(item.Name, name, StringComparison.OrdinalIgnoreCase));

            // Past the early return, at least one of id or name is usable, so a miss yields a new
            // Team carrying whatever was given. It is not added to telemetry.Teams here; the move
            // methods add it when it becomes their target.
            if (team == null && (id != null || string.IsNullOrWhiteSpace(name) == false))
            {
                team = new Team();
                if (id != null)
                {
                    team.Id = id.Value;
                }

                if (string.IsNullOrWhiteSpace(name) == false)
                {
                    team.Name = name;
                }
            }

            return team;
        }



        // Lunars
        #region Lunars

        public static IEnumerable<ILunar> Lunars(this ITelemetry telemetry)
        {
            // Lunars are base stations themselves, picked out by type from the stations of every
            // node.
            using (telemetry.ReadLock.Acquire())
                return GetThreadSafeAccess(telemetry.Nodes)
                        .SelectMany(node => GetThreadSafeAccess(node.BaseStations))
                    .OfType<ILunar>()
                    .ToList();
        }

        /// <summary>
        /// Gibt alle Lunars zurück, welche nicht in einem Team enthalten sind
        /// </summary>
        /// <param name="telemetry"></param>
        /// <returns></returns>
        public static IEnumerable<ILunar> LunarsWithoutTeam(this ITelemetry telemetry)
        {
            using (telemetry.ReadLock.Acquire())
            {
                // Collects the device ids of all teams once. A lunar counts as teamed if its id is
                // in any team.
                var devicesInTeams = GetThreadSafeAccess(telemetry.Teams)
                    .SelectMany(team => GetThreadSafeAccess(team.Devices))
                    .ToList();

                return Lunars(telemetry)
                    .Where(lunar => !devicesInTeams.Contains(lunar.Id))
                    .ToList();
            }
        }

        /// <summary>
        /// Sucht ein Team anhand einer Lunar Id
        /// </summary>
        public static ITeam GetTeamOfLunar(this ITelemetry telemetry, ILunar lunar)
        {
            // Returns the first team in Teams order that lists the lunar id, or null.
            using (telemetry.ReadLock.Acquire())
                return GetThreadSafeAccess(telemetry.Teams)
                    .FirstOrDefault(team => GetThreadSafeAccess(team.Devices).Contains(lunar.Id));
        }

        /// <summary>
        /// Sucht ein Lunar anhand einer Team Id
        /// </summary>
        public static IEnumerable<ILunar> GetLunarsOfTeam(this ITelemetry telemetry, ITeam team)
        {
            // Calls Lunars under the already held read lock and keeps the lunars whose id is in
            // team.Devices.
            using (telemetry.ReadLock.Acquire())
                return Lunars(telemetry)
                    .Where(lunar => GetThreadSafeAccess(team.Devices).Contains(lunar.Id))
                    .ToList();
        }

        /// <summary>
        /// Verschiebt einen Lunar von einem Team in ein anderes Team
        /// </summary>
        public static void MoveLunarToTeam(this ITelemetry telemetry, ILunar lunar, ITeam targetTeam, DateTime timeStamp, TelemetryDataSource dataSource = TelemetryDataSource.ByProperty)
        {
            // Moves the lunar together with its ICMs. Team membership changes for all of them,
            // while sector removal touches only the lunar id.
            using (telemetry.WriteLock.Acquire())
            {
                // Entfernt Lunar aus aktuellem Team  
                var currentTeam = telemetry.GetTeamOfLunar(lunar);
                // The old team's sector is captured before the team is changed or removed below.
                // It receives the lunar and its ICMs if no real target team is given.
                var currentDistributors = currentTeam is null ? null : telemetry.GetSectorOfTeam(currentTeam);
                // The id list holds the lunar's ICM ids followed by the lunar id. For example, a
                // lunar L with ICMs A and B gives [A, B, L].
                var lunarAndIcms = lunar
                    .Icms
                    .Select(icm => icm.Id)
                    .Concat(new[] { lunar.Id })
                    .ToList();

                if (currentTeam != null)
                {
                    currentTeam.RemoveDevicesAndUpdate(timeStamp, lunarAndIcms);

                    if (!currentTeam.Devices.Any())
                    {
                        telemetry.RemoveTeam(currentTeam);
                    }
                }

                // Entfernt Lunar aus aktuellem Sector  
                var currentSectorOfLunar = telemetry.GetSectorOfLunar(lunar);
                if (currentSectorOfLunar != null)
                {
                    // Only the lunar id is removed from the sector found by GetSectorOfLunar,
                    // which looks at direct sector devices first and then at the sector's teams.
                    currentSectorOfLunar.RemoveDevicesAndUpdate(timeStamp, new[] { lunar.Id });
                }

                // Fügt Lunar zum einem neuen Team hinzu
                if (targetTeam != null && !targetTeam.Devices.Contains(lunar.Id))
                    targetTeam.AddDevicesAndUpdate(timeStamp, lunarAndIcms);

                // Unlike MoveIcmToTeam, the target id is passed on as is, so a target with an
                // empty Guid stores Guid.Empty rather than null. Each ICM of the lunar gets the
                // same team id.
                lunar.SetTeamId(targetTeam?.Id, dataSource);
                lunar.Icms.ForEach(icm => icm.SetTeamId(targetTeam?.Id, dataSource));

                // With no real target, the lunar and all its ICMs are added as direct devices of
                // the old team's sector.
                if (targetTeam is null || targetTeam.Id == Guid.Empty)
                {
                    if (currentDistributors != null)
                    {
                        currentDistributors.AddDevicesAndUpdate(timeStamp, lunarAndIcms);
                    }
                }

                // Any non-null target, including one with an empty Guid, is added to
                // telemetry.Teams if missing.
                if (targetTeam != null)
                {
                    if (!telemetry.Teams.Contains(targetTeam))
                    {
                        telemetry.Teams.Add(targetTeam);
                    }
                }

            }
        }

        #endregion

        /// <summary>
        /// Umrechnung in Lokale Systemzeit
        /// </summary>
        /// <param name="telemetry"></param>
        /// <param name="icm"></param>
        /// <param name="remoteTime"></param>
        /// <returns></returns>
        public static DateTime RemoteTimeToLocalTime(this ITelemetry telemetry, IIcm icm, DateTime remoteTime)
        {
            using (telemetry.ReadLock.Acquire())
            {
                var localTime = telemetry.Settings.Now;
                // Finds the first node whose base stations hold this icm. That node's last state
                // exchange gives the offset between the remote clock and this machine.
                var node = GetThreadSafeAccess(telemetry.Nodes)
                    .FirstOrDefault(n => GetThreadSafeAccess(n.BaseStations)
                        .SelectMany(x => GetThreadSafeAccess(x.Icms))
                        .Contains(icm));

                // Without the node or either timestamp no offset is known, and the current local
                // time from Settings.Now is returned in place of a conversion.
                if (node is null || !node.LastStateReceivedAt.HasValue || !node.LastStateSentAt.HasValue)
                {
                    return localTime;
                }

                // Shifts remoteTime by the gap between send and receive, which includes any delay
                // in between. Example: sent at remote 10:00:00, received at local 10:00:05 and
                // remoteTime 09:59:00 give a diff of 00:01:00 and a result of 09:59:05.
                var localRemoteTimeDiff = node.LastStateSentAt.Value - remoteTime;
                return node.LastStateReceivedAt.Value - localRemoteTimeDiff;
            }
        }
        /// <summary>
        /// Umrechnung in Remote Systemzeit
        /// </summary>
        /// <param name="telemetry"></param>
        /// <param name="icm"></param>
        /// <returns></returns>
        public static DateTime LocalTimeToRemoteTime(this ITelemetry telemetry, IIcm icm)
        {
            using (telemetry.ReadLock.Acquire())
            {
                // This direction converts the current local time, not a value passed in.
                var localTime = telemetry.Settings.Now;
                var node = GetThreadSafeAccess(telemetry.Nodes)
                    .FirstOrDefault(n => GetThreadSafeAccess(n.BaseStations)
                        .SelectMany(x => GetThreadSafeAccess(x.Icms))
                        .Contains(icm));

                if (node is null || !node.LastStateReceivedAt.HasValue || !node.LastStateSentAt.HasValue)
                {
                    return localTime;
                }

                // Adds the time elapsed since the last receive to the last send time. Example:
                // received 10:00:05, sent 10:00:00 and now 10:02:05 give a diff of 00:02:00 and a
                // result of 10:02:00.
                var localRemoteTimeDiff = localTime - node.LastStateReceivedAt.Value;
                return node.LastStateSentAt.Value + localRemoteTimeDiff;
            }
        }
        /// <summary>
        /// Gibt alle Icms eines Sectors zurück
        /// </summary>
        /// <param name="telemetry"></param>
        /// <param name="sector"></param>
        /// <returns></returns>
        public static IEnumerable<IIcm> GetIcmsOfSector(this ITelemetry telemetry, ISector sector)
        {
            using (telemetry.ReadLock.Acquire())
            {
                // The sector's teams are resolved once. Each ICM is then checked against the
                // direct sector devices and against those teams' devices.
                var teamsOfSector = telemetry.GetTeamsOfSector(sector);

                return GetThreadSafeAccess(telemetry.Nodes)
                        .SelectMany(node => GetThreadSafeAccess(node.BaseStations)
                    .SelectMany(station => station.Icms))
                    .Where(icm => GetThreadSafeAccess(sector.Devices).Contains(icm.Id) || teamsOfSector.Any(team => GetThreadSafeAccess(team.Devices).Contains(icm.Id)))
                    .ToList();
            }
        }

        /// <summary>
        /// Gibt alle Teams eines Sectors zurück
        /// </summary>
        /// <param name="telemetry"></param>
        /// <param name="sector"></param>
        /// <returns></returns>
        public static IEnumerable<ITeam> GetTeamsOfSector(this ITelemetry telemetry, ISector sector)
        {
            // Keeps teams whose id the sector lists, in telemetry.Teams order. Ids in sector.Teams
            // without a matching team are skipped.
            using (telemetry.ReadLock.Acquire())
                return GetThreadSafeAccess(telemetry.Teams)
                    .Where(team => GetThreadSafeAccess(sector.Teams).Contains(team.Id))
                    .ToList();
        }

        /// <summary>
        /// Gibt einen Sector anhand eines Icms zurück
        /// </summary>
        /// <param name="telemetry"></param>
        /// <param name="icm"></param>
        /// <returns></returns>
        public static ISector GetSectorOfIcm(this ITelemetry telemetry, IIcm icm)
        {
            // Direct sector membership is tried first. Only if no sector lists the icm id are
            // sectors searched through their teams' ICMs, which runs GetTeamsOfSector and
            // GetIcmsOfTeam per sector. Returns null if neither search finds one.
            using (telemetry.ReadLock.Acquire())
                return GetThreadSafeAccess(telemetry.Sectors).FirstOrDefault(sector => GetThreadSafeAccess(sector.Devices).Contains(icm.Id)) ??
                       GetThreadSafeAccess(telemetry.Sectors).FirstOrDefault(sector => telemetry.GetTeamsOfSector(sector).SelectMany(telemetry.GetIcmsOfTeam).Contains(icm));
        }

        /// <summary>
        /// Gibt einen Sector anhand eines Lunar zurück
        /// </summary>
        /// <param name="telemetry"></param>
        /// <param name="lunar"></param>
        /// <returns></returns>
        public static ISector GetSectorOfLunar(this ITelemetry telemetry, ILunar lunar)
        {
            // Same two-step search as for ICMs, using the lunar id and GetLunarsOfTeam.
            using (telemetry.ReadLock.Acquire())
                return GetThreadSafeAccess(telemetry.Sectors).FirstOrDefault(s => GetThreadSafeAccess(s.Devices).Contains(lunar.Id)) ??
                   GetThreadSafeAccess(telemetry.Sectors).FirstOrDefault(s => telemetry.GetTeamsOfSector(s).SelectMany(telemetry.GetLunarsOfTeam).Contains(lunar));
        }

        /// <summary>
        /// Gibt einen Sector anhand eines Icms zurück
        /// </summary>
        /// <param name="telemetry"></param>
        /// <param name="icm"></param>
        /// <returns></returns>
        public static IEnumerable<ISector> GetSectorsOfIcm(this ITelemetry telemetry, IIcm icm)
        {
            // Collects every matching sector, not just the first. Direct matches come first, and
            // Union drops a sector that matches both directly and through a team.
            using (telemetry.ReadLock.Acquire())
                return GetThreadSafeAccess(telemetry.Sectors).Where(sector => GetThreadSafeAccess(sector.Devices).Contains(icm.Id))
                    .Union(GetThreadSafeAccess(telemetry.Sectors).Where(sector => telemetry.GetTeamsOfSector(sector).SelectMany(telemetry.GetIcmsOfTeam).Contains(icm)))
                    .ToList();
        }

        /// <summary>
        /// Gibt den Sector des Teams zurück
        /// </summary>
        /// <param name="telemetry"></param>
        /// <param name="team"></param>
        /// <returns></returns>
        public static ISector GetSectorOfTeam(this ITelemetry telemetry, ITeam team)
        {
            // Returns the first sector whose Teams list holds the team id, or null.
            using (telemetry.ReadLock.Acquire())
                return GetThreadSafeAccess(telemetry.Sectors).FirstOrDefault(sector => GetThreadSafeAccess(sector.Teams).Contains(team.Id));
        }

        private static IEnumerable<T> GetThreadSafeAccess<T>(ThreadSafeObservableCollection<T> collection)
        {
            return UseLocking ? collection : collection.ToSyncEnumerable();
        }

        /// <summary>
        /// Check whether icm is monitored by another CG
        /// </summary>
        /// <param name="telemetry"></param>
        /// <param name="icm"></param>
        /// <returns></returns>
        public static bool IsMonitored(this ITelemetry telemetry, IIcm icm)
        {
            // The overloads without the flag pass true, so the local node's view state counts as
            // well.
            return IsMonitored(telemetry, icm, true);
        }

        /// <summary>
        /// Check whether icm is monitored by another CG
        /// </summary>
        /// <param name="telemetry"></param>
        /// <param name="icm"></param>
        /// <param name="includeMyOwnNode"></param>
        /// <returns></returns>
        public static bool IsMonitored(this ITelemetry telemetry, IIcm icm, Boolean includeMyOwnNode)
        {
            using (telemetry.ReadLock.Acquire())
            {
                // When includeMyOwnNode is false, Except removes telemetry.LocalNode from the
                // nodes. The icm counts as monitored if any remaining node's view state lists an
                // item with the same Id.
                return GetThreadSafeAccess(telemetry.Nodes)
                    .Except(includeMyOwnNode ? Enumerable.Empty<ITelemetryNode>() : new[] { telemetry.LocalNode })
                    .SelectMany(node => node.ViewState.MonitoredIcms)
                    .Any(item => item.Id.Equals(icm.Id));
            }
        }

        /// <summary>
        /// Check whether team is monitored by another CG
        /// </summary>
        /// <param name="telemetry"></param>
        /// <param name="team"></param>
        /// <returns></returns>
        public static bool IsMonitored(this ITelemetry telemetry, ITeam team)
        {
            return IsMonitored(telemetry, team, true);
        }

        /// <summary>
        /// Check whether team is monitored by another CG
        /// </summary>
        /// <param name="telemetry"></param>
        /// <param name="team"></param>
        /// <param name="includeMyOwnNode"></param>
        /// <returns></returns>
        public static bool IsMonitored(this ITelemetry telemetry, ITeam team, Boolean includeMyOwnNode)
        {
            using (telemetry.ReadLock.Acquire())
            {
                // Same check against each node's MonitoredTeams, matching by team Id.
                return GetThreadSafeAccess(telemetry.Nodes)
                    .Except(includeMyOwnNode ? Enumerable.Empty<ITelemetryNode>() : new[] { telemetry.LocalNode })
                    .SelectMany(node => node.ViewState.MonitoredTeams)
                    .Any(item => item.Id.Equals(team.Id));
            }
        }

        /// <summary>
        /// Check whether telemetry is monitored by another CG
        /// </summary>
        /// <param name="telemetry"></param>
        /// <param name="baseStation"></param>
        /// <returns></returns>
        public static bool IsMonitored(this ITelemetry telemetry, IBaseStation baseStation)
        {
            return IsMonitored(telemetry, baseStation, true);
        }

        /// <summary>
        /// Check whether telemetry is monitored by another CG
        /// </summary>
        /// <param name="telemetry"></param>
        /// <param name="baseStation"></param>
        /// <param name="includeMyOwnNode"></param>
        /// <returns></returns>
        public static bool IsMonitored(this ITelemetry telemetry, IBaseStation baseStation, Boolean includeMyOwnNode)
        {
            using (telemetry.ReadLock.Acquire())
            {
                // Same check against each node's MonitoredAlphaBases, matching the base station
                // Id.
                return GetThreadSafeAccess(telemetry.Nodes)
                    .Except(includeMyOwnNode ? Enumerable.Empty<ITelemetryNode>() : new[] { telemetry.LocalNode })
                    .SelectMany(node => node.ViewState.MonitoredAlphaBases)
                    .Any(item => item.Id.Equals(baseStation.Id));
            }
        }

        /// <summary>
        /// Check whether sector is monitored by another CG
        /// </summary>
        /// <param name="telemetry"></param>
        /// <param name="sector"></param>
        /// <returns></returns>
        public static bool IsMonitored(this ITelemetry telemetry, ISector sector)
        {
            return IsMonitored(telemetry, sector, true);
        }

        /// <summary>
        /// Check whether sector is monitored by another CG
        /// </summary>
        /// <param name="telemetry"></param>
        /// <param name="sector"></param>
        /// <param name="includeMyOwnNode"></param>
        /// <returns></returns>
        public static bool IsMonitored(this ITelemetry telemetry, ISector sector, Boolean includeMyOwnNode)
        {
            using (telemetry.ReadLock.Acquire())
            {
                // Same check against each node's MonitoredSectors, matching the sector Id.
                return GetThreadSafeAccess(telemetry.Nodes)
                    .Except(includeMyOwnNode ? Enumerable.Empty<ITelemetryNode>() : new[] { telemetry.LocalNode })
                    .SelectMany(node => node.ViewState.MonitoredSectors)
                    .Any(item => item.Id.Equals(sector.Id));
            }
        }
    }
}
