/*
 * Tracks one sector: an Id, a name, a version counter with the time it last changed, and two
 * ordered lists of team and device Guids. List changes reported through either list's
 * CollectionChanged event reach Update, as do the *AndUpdate helpers, and Update bumps Version
 * unless _lockVersionUpdate is set. ToProtoBuf and FromProtoBuf map the whole state to and from
 * TelemetryStateSector; FromProtoBuf syncs the lists by difference with version bumping switched
 * off. Clone copies a sector by a round trip through that message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elronex.AlphaService.Messages.Helper;
using Elronex.AlphaService.Telemetry.Devices;
using Elronex.AlphaService.Telemetry.Helper;
using Elronex.Library;
using Elronex.Library.Extensions;

namespace Elronex.AlphaService.Telemetry
{
    public class Sector : SynchonizedNotifyPropertyChangedBase, ISector, IDisposable
    {
        /// <summary>
        /// Set only by FromProtoBuf while it syncs the lists; while true, Update returns without
        /// touching Version or VersionChangedAt.
        /// </summary>
        private bool _lockVersionUpdate;
        private Guid _id;
        private string _name;
        private long _version;
        private DateTime _versionChangedAt;

        public Sector()
        {
            Id = Guid.NewGuid();

            // Both collections are handed this object's Lock rather than creating their own.
            Teams = ThreadSafeObservableCollection<Guid>.WithoutDispatcher(Lock);
            Devices = ThreadSafeObservableCollection<Guid>.WithoutDispatcher(Lock);

            // From here on, every list change reported with items calls Update(DateTime.Now), so
            // each edit raises the version.
            Teams.CollectionChanged += TeamsOnCollectionChanged;
            Devices.CollectionChanged += DevicesOnCollectionChanged;
        }

        ~Sector()
        {
            Dispose(false);
        }

        public Guid Id
        {
            get
            {
                using (ReadLock.Acquire())
                {
                    return _id;
                }
            }
            set
            {
                SetPropertyIfChanged(() => Id, ref _id, value);
            }
        }

        public string Name
        {
            get
            {
                using (ReadLock.Acquire())
                {
                    return _name;
                }
            }
            set
            {
                SetPropertyIfChanged(() => Name, ref _name, value);
            }
        }

        public long Version
        {
            get
            {
                using (ReadLock.Acquire())
                {
                    return _version;
                }
            }
            set
            {
                SetPropertyIfChanged(() => Version, ref _version, value);
            }
        }

        public DateTime VersionChangedAt
        {
            get
            {
                using (ReadLock.Acquire())
                {
                    return _versionChangedAt;
                }
            }
            set
            {
                SetPropertyIfChanged(() => VersionChangedAt, ref _versionChangedAt, value);
            }
        }

        /// <summary>
        /// Note the result is true only when both lists have no entries.
        /// </summary>
        public bool IsEmpty => !Teams.Any() && !Devices.Any();

        public ThreadSafeObservableCollection<Guid> Teams { get; private set; }

        public ThreadSafeObservableCollection<Guid> Devices { get; private set; }

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// A CloneType other than the two listed passes through the switch unchanged and copies
        /// like Complete. The copy keeps the same Id, Version and VersionChangedAt, because
        /// FromProtoBuf takes them from the message.
        /// </summary>
        public virtual ISector Clone(CloneType cloneType)
        {
            var protoBuf = ToProtoBuf();

            switch (cloneType)
            {
                case CloneType.Complete:
                    break;
                case CloneType.NoTeams:
                    protoBuf.teams.Clear();
                    break;
            }

            var sector = new Sector();
            sector.FromProtoBuf(protoBuf);

            return sector;
        }

        public void Update(DateTime systemDateTime)
        {
            using (WriteLock.Acquire())
            {
                if (_lockVersionUpdate)
                {
                    return;
                }

                // Example: Version 7 becomes 8 and VersionChangedAt takes the passed time, both
                // set inside the write lock.
                Version += 1;
                VersionChangedAt = systemDateTime;
            }
        }

        public override string ToString()
        {
            return string.IsNullOrWhiteSpace(Name) ? base.ToString() : Name;
        }

        /// <summary>
        /// There is no duplicate check, so a team whose Id is already listed is added a second
        /// time; a null team throws NullReferenceException.
        /// </summary>
        public void AddTeam(ITeam team)
        {
            Teams.Add(team.Id);
        }

        public void RemoveTeam(ITeam team)
        {
            if (Teams.Contains(team.Id))
            {
                Teams.Remove(team.Id);
            }
        }

        /// <summary>
        /// Each AddTeam whose change is reported through CollectionChanged also triggers its own
        /// Update with DateTime.Now, so adding two teams at Version 10 can end at 13, with
        /// VersionChangedAt set to systemDateTime last.
        /// </summary>
        public void AddTeamsAndUpdate(DateTime systemDateTime, IEnumerable<ITeam> teams)
        {
            if (teams == null || teams.IsEmpty())
            {
                return;
            }

            teams.ForEach(AddTeam);

            Update(systemDateTime);
        }

        public void RemoveTeamsAndUpdate(DateTime systemDateTime, IEnumerable<ITeam> teams)
        {
            if (teams == null || teams.IsEmpty())
            {
                return;
            }

            // Comparing counts means Update runs only when something was removed: with teams [A,
            // B] and input [C], both counts are 2 and the version stays put.
            var cacheCount = Teams.Count;

            teams.ForEach(RemoveTeam);

            var newCount = Teams.Count;

            if (cacheCount != newCount)
            {
                Update(systemDateTime);
            }
        }

        public void AddDevicesAndUpdate(DateTime systemDateTime, IEnumerable<Guid> deviceIds)
        {
            if (deviceIds == null || !deviceIds.Any())
            {
                return;
            }

            deviceIds.ForEach(deviceId =>
            {
                if (!Devices.Contains(deviceId))
                {
                    Devices.Add(deviceId);
                }
            });

            // Ids already present were skipped, yet Update still runs whenever the input was
            // non-empty, even if nothing was added.
            Update(systemDateTime);
        }

        public void RemoveDevicesAndUpdate(DateTime systemDateTime, IEnumerable<Guid> deviceIds)
        {
            if (deviceIds == null || !deviceIds.Any())
            {
                return;
            }

            var cacheCount = Devices.Count;

            deviceIds.ForEach(deviceId =>
            {
                if (Devices.Contains(deviceId))
                {
                    Devices.Remove(deviceId);
                }
            });

            var newCount = Devices.Count;

            if (cacheCount != newCount)
            {
                Update(systemDateTime);
            }
        }

        /// <summary>
        /// No Update call of its own; any version change here comes only through the Devices
        /// handler.
        /// </summary>
        public void RemoveIcm(IIcm icm)
        {
            if (Devices.Contains(icm.Id))
            {
                Devices.Remove(icm.Id);
            }
        }

        public Elronex.AlphaService.Telemetry.Messages.TelemetryStateSector ToProtoBuf()
        {
            using (ReadLock.Acquire())
            {
                var protoBuf = new Elronex.AlphaService.Telemetry.Messages.TelemetryStateSector
                {
                    guid = Id.ToByteArray(),
                    name = Name,
                    version = Version,
                    version_changed_at = VersionChangedAt.ToProtoBuf()
                };

                // Each index comes from IndexOf, not the enumeration position, so if IndexOf
                // returns the first match a repeated Id shares the index of its first copy: [A, B,
                // A] gives 0, 1, 0.
                protoBuf.teams.AddRange(Teams.Select(team => new Elronex.AlphaService.Telemetry.Messages.TelemetryStateSector.TelemetrySectorTeam
                {
                    guid = team.ToByteArray(),
                    index = Teams.IndexOf(team)
                }));

                protoBuf.devices.AddRange(Devices.Select(icm => new Elronex.AlphaService.Telemetry.Messages.TelemetryStateSector.TelemetrySectorDevice
                {
                    guid = icm.ToByteArray(),
                    index = Devices.IndexOf(icm)
                }));

                return protoBuf;
            }
        }

        public void FromProtoBuf(Elronex.AlphaService.Telemetry.Messages.TelemetryStateSector protoBuf)
        {
            using (WriteLock.Acquire())
            {
                // new Guid(byte[]) throws when guid is null or not 16 bytes long, before any
                // property or list is changed.
                Id = new Guid(protoBuf.guid);
                Name = protoBuf.name;
                Version = protoBuf.version;
                VersionChangedAt = protoBuf.version_changed_at.ToDateTime();

                // Switching version updates off keeps the list edits below from bumping Version;
                // the finally block restores it even if a sync step throws.
                _lockVersionUpdate = true;

                try
                {
                    TeamsFromProtoBuf(protoBuf);
                    DevicesFromProtoBuf(protoBuf);
                }
                finally
                {
                    _lockVersionUpdate = false;
                }

                // Written again after the sync, so both end equal to the message's values whatever
                // ran during it.
                Version = protoBuf.version;
                VersionChangedAt = protoBuf.version_changed_at.ToDateTime();
            }
        }

        protected virtual void Dispose(bool disposing)
        {
            ClearPropertyChanged();

            // The handlers come off before the lists are emptied, so the clearing below cannot
            // reach them and call Update.
            Teams.CollectionChanged -= TeamsOnCollectionChanged;
            Devices.CollectionChanged -= DevicesOnCollectionChanged;

            Teams.Clear();
            Devices.Clear();
        }

        private void TeamsOnCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs args)
        {
            // A change counts when OldItems or NewItems holds at least one item; an event with
            // both null leaves the version unchanged. The time is the local DateTime.Now, not a
            // caller-supplied value.
            var changed = false;

            if (args.OldItems != null)
            {
                changed = args.OldItems.Count > 0;
            }

            if (args.NewItems != null)
            {
                changed = changed || args.NewItems.Count > 0;
            }

            if (changed)
            {
                Update(DateTime.Now);
            }
        }

        private void DevicesOnCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs args)
        {
            var changed = false;

            if (args.OldItems != null)
            {
                changed = args.OldItems.Count > 0;
            }

            if (args.NewItems != null)
            {
                changed = changed || args.NewItems.Count > 0;
            }

            if (changed)
            {
                Update(DateTime.Now);
            }
        }

        /// <summary>
        /// Syncs by difference instead of replacing: local [A, B, C] against message [C, D] removes
        /// A and B, then appends D, giving [C, D]. Surviving Ids keep their local order and the
        /// message's index field is not read, so [B, A] against [A, B] stays [B, A]. The removal
        /// set is built with ToList first, so Teams is not changed while it is enumerated.
        /// </summary>
        private void TeamsFromProtoBuf(Elronex.AlphaService.Telemetry.Messages.TelemetryStateSector protoBuf)
        {
            // remove obsolete teams
            Teams.Where(localItem => protoBuf.teams.All(remoteItem => localItem != remoteItem.Guid)).ToList().ForEach(removedItem => Teams.Remove(removedItem));

            // add new teams
            var teamsToAdd = protoBuf.teams.Where(remoteItem => Teams.All(localItem => localItem != remoteItem.Guid)).Select(remoteItem => remoteItem.Guid).ToList();

            // teamsToAdd is fully built before anything is added, so an Id listed twice in the
            // message and absent locally gets added twice.
            if (teamsToAdd.Any())
            {
                Teams.AddRange(teamsToAdd);
            }
        }

        /// <summary>
        /// Same difference sync as TeamsFromProtoBuf, applied to Devices, with the same ordering
        /// and duplicate behaviour.
        /// </summary>
        private void DevicesFromProtoBuf(Elronex.AlphaService.Telemetry.Messages.TelemetryStateSector protoBuf)
        {
            // remove obsolete icms
            Devices.Where(localItem => protoBuf.devices.All(remoteItem => localItem != remoteItem.Guid)).ToList().ForEach(removedItem => Devices.Remove(removedItem));

            var devicesToAdd = protoBuf.devices.Where(remoteItem => Devices.All(localItem => localItem != remoteItem.Guid)).Select(remoteItem => remoteItem.Guid).ToList();

            if (devicesToAdd.Any())
            {
                Devices.AddRange(devicesToAdd);
            }
        }
    }
}
