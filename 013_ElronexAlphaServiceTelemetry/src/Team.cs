/*
 * Keeps one team's descriptive text, a list of device Guids and a list of notifications, and
 * tracks a version number with the time it last changed. Local edits and device list changes bump
 * the version through Update, unless a counter raised by LockVersion holds it back; reported
 * Devices changes reach Update through the collection handler with the current time. ToProtoBuf
 * writes the state into a TelemetryStateTeam message, and FromProtoBuf merges such a message back,
 * holding the version lock while it diffs devices so those changes do not bump it. Clone
 * round-trips through the message.
 */
#region using

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using Elronex.AlphaService.Devices;
using Elronex.AlphaService.Messages.Helper;
using Elronex.AlphaService.Telemetry.Devices;
using Elronex.AlphaService.Telemetry.Devices.Handhelds;
using Elronex.AlphaService.Telemetry.Helper;
using Elronex.AlphaService.Telemetry.Messages;
using Elronex.Library;
using Elronex.Library.Extensions;

#endregion

namespace Elronex.AlphaService.Telemetry
{
    public class Team : SynchonizedNotifyPropertyChangedBase, ITeam
    {
        /// <summary>
        /// Nesting counter for LockVersion; while it is above zero, Update returns without touching
        /// Version, and FromProtoBuf leaves Id and the text fields alone.
        /// </summary>
        private int _lockVersionUpdate;
        private Guid _id;
        private string _name;
        private string _mission;
        private string _order;
        private string _location;
        private string _description;
        private long _version;
        private DateTime _versionChangedAt;
        private bool _disposed;

        #region Konstruktoren

        /// <summary>
        /// Starts with a fresh Guid, which FromProtoBuf replaces when it runs unlocked. Both
        /// collections are built on the team's own Lock, and the Devices handler is hooked here so
        /// reported adds and removes bump the version.
        /// </summary>
        public Team()
        {
            Id = Guid.NewGuid();

            Devices = ThreadSafeObservableCollection<Guid>.WithoutDispatcher(Lock);
            Notifications = ThreadSafeObservableCollection<INotification>.WithoutDispatcher(Lock);
            Devices.CollectionChanged += DevicesOnCollectionChanged;
        }

        /// <summary>
        /// The finalizer runs the same teardown as Dispose, with the flag false.
        /// </summary>
        ~Team()
        {
            Dispose(false);
        }

        #endregion

        #region Event

        public event EventHandler Disposing;
        public event EventHandler Disposed;

        #endregion

        #region Properties

        public Guid Id
        {
            get
            {
                using (ReadLock.Acquire())
                {
                    return _id;
                }
            }
            set { SetPropertyIfChanged(() => Id, ref _id, value); }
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
            // Setters of the text fields tag the change as ByProperty; the same fields coming from
            // a message go through SetupPropertyFromProtoBuf tagged ByDeserialization.
            set { SetName(value, TelemetryDataSource.ByProperty); }
        }

        public string Mission
        {
            get
            {
                using (ReadLock.Acquire())
                {
                    return _mission;
                }
            }
            set { SetMission(value, TelemetryDataSource.ByProperty); }
        }

        public string Order
        {
            get
            {
                using (ReadLock.Acquire())
                {
                    return _order;
                }
            }
            set { SetOrder(value, TelemetryDataSource.ByProperty); }
        }

        public string Location
        {
            get
            {
                using (ReadLock.Acquire())
                {
                    return _location;
                }
            }
            set { SetLocation(value, TelemetryDataSource.ByProperty); }
        }

        public string Description
        {
            get
            {
                using (ReadLock.Acquire())
                {
                    return _description;
                }
            }
            set { SetDescription(value, TelemetryDataSource.ByProperty); }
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
            // Assigning Version directly, including the += 1 in Update, is tagged ByProperty;
            // FromProtoBuf goes through SetVersionValueFromSource with ByDeserialization instead.
            set { SetVersionValueFromSource(value, TelemetryDataSource.ByProperty); }
        }

        private void SetVersionValueFromSource(long value, TelemetryDataSource dataSource)
        {
            SetPropertyIfChanged(() => Version, ref _version, value, dataSource);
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
            set { SetPropertyIfChanged(() => VersionChangedAt, ref _versionChangedAt, value); }
        }

        public ThreadSafeObservableCollection<Guid> Devices { get; private set; }
        public ThreadSafeObservableCollection<INotification> Notifications { get; private set; }

        #endregion

        #region Funktionen

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// The copy carries the same Id, text, version and non-local notifications, because the new
        /// Team's generated Guid is overwritten by FromProtoBuf while its lock counter is zero.
        /// OnlyConfiguration empties the message's device list first, so the copy starts with no
        /// devices.
        /// </summary>
        public virtual ITeam Clone(CloneType cloneType)
        {
            var protoBuf = ToProtoBuf();

            if (cloneType == CloneType.OnlyConfiguration)
            {
                protoBuf.devices.Clear();
            }

            var result = new Team();
            result.FromProtoBuf(protoBuf);
            return result;
        }

        /// <summary>
        /// Calls nest: after two LockVersion calls, two UnlockVersion calls are needed before
        /// Update bumps again.
        /// </summary>
        public void LockVersion()
        {
            using (WriteLock.Acquire())
            {
                _lockVersionUpdate++;
            }
        }

        public void UnlockVersion()
        {
            using (WriteLock.Acquire())
            {
                // Extra unlocks stop at zero rather than going negative, so an unmatched
                // UnlockVersion has no effect on later locks.
                if (_lockVersionUpdate > 0)
                {
                    _lockVersionUpdate--;
                }
            }
        }

        /// <summary>
        /// Bumps only if this unlock brings the counter to zero; after two LockVersion calls, one
        /// UnlockVersionAndUpdate leaves the counter at 1 and the version unchanged.
        /// </summary>
        public void UnlockVersionAndUpdate(DateTime systemDateTime)
        {
            UnlockVersion();
            Update(systemDateTime);
        }

        public void Update(DateTime systemDateTime)
        {
            using (WriteLock.Acquire())
            {
                if (_lockVersionUpdate > 0)
                {
                    return;
                }

                // Goes through the Version setter, so the bump is reported like any other property
                // change.
                Version += 1;
                VersionChangedAt = systemDateTime;
            }
        }

        public void AddDevicesAndUpdate(DateTime systemDateTime, IEnumerable<Guid> deviceIds)
        {
            // Null or empty input returns before any version bump.
            if (deviceIds == null || !deviceIds.Any())
            {
                return;
            }

            // Ids are added without a duplicate check, so the same Guid can appear twice. Each
            // reported Add reaches DevicesOnCollectionChanged, which bumps with DateTime.Now; the
            // closing Update bumps once more so VersionChangedAt ends at the caller's time. If
            // each Add is reported, adding two ids unlocked raises Version by three.
            deviceIds.ForEach(Devices.Add);
            Update(systemDateTime);
        }

        public void RemoveDevicesAndUpdate(DateTime systemDateTime, IEnumerable<Guid> deviceIds)
        {
            if (deviceIds == null || !deviceIds.Any())
            {
                return;
            }

            // Comparing the count before and after tells whether anything was removed; ids not in
            // the list are skipped by the Contains check.
            var count = Devices.Count;
            deviceIds.ForEach(deviceId =>
            {
                if (Devices.Contains(deviceId))
                {
                    Devices.Remove(deviceId);
                }
            });

            var currentCount = Devices.Count;
            // The closing Update with the caller's time runs only if something was removed and
            // devices remain: removing one of three gives 3 against 2 and bumps, while removing
            // all gives 0 and skips it, leaving only the bumps from the collection handler.
            if (count != currentCount && currentCount > 0)
            {
                Update(systemDateTime);
            }
        }

        #endregion

        #region ProtoBuf

        public TelemetryStateTeam ToProtoBuf()
        {
            using (ReadLock.Acquire())
            {
                // Version and VersionChangedAt are read through their properties, while the other
                // fields come straight from the backing fields.
                var result = new TelemetryStateTeam()
                    {
                        guid = _id.ToByteArray(),
                        description = _description,
                        location = _location,
                        mission = _mission,
                        name = _name,
                        order = _order,
                        version = Version,
                        version_changed_at = VersionChangedAt.ToProtoBuf()
                    };

                // Each device carries its position; IndexOf returns the first match, so a Guid
                // listed twice gets the same index both times.
                result.devices.AddRange(Devices.Select(icm => new TelemetryStateTeam.TelemetryTeamDevice()
                {
                    guid = icm.ToByteArray(),
                    index = Devices.IndexOf(icm)
                }));

                // Only TeamNotification items that are not local go into the message; any other
                // item is left out.
                result.notifications.AddRange(Notifications
                    .OfType<TeamNotification>()
                    .Where(team => !team.IsLocal)
                    .Select(item => item.ToProtoBuf()));
                return result;
            }
        }

        public void FromProtoBuf(TelemetryStateTeam protoBuf)
        {
            using (WriteLock.Acquire())
            {
                // While the version is locked, the message's Id and text are ignored, but version,
                // devices and notifications are still applied.
                if(_lockVersionUpdate == 0) 
                {
                    Id = new Guid(protoBuf.guid);
                    SetupPropertyFromProtoBuf(protoBuf);
                }
                // Version and timestamp are taken from the message before the device diff.
                SetVersionValueFromSource(protoBuf.version, TelemetryDataSource.ByDeserialization);
                VersionChangedAt = protoBuf.version_changed_at.ToDateTime();
                // Holding the lock makes the collection handler's Update return early, so removing
                // and adding devices here does not bump the version just taken from the message;
                // finally releases it even if the diff throws.
                LockVersion();
                try
                {
                    // Removes local ids absent from the message, then adds message ids absent
                    // locally; neither order nor the message's index values are applied. Local
                    // {A,B} with message {B,C} removes A and adds C, giving {B,C}.
                    Devices.Where(localItem => protoBuf.devices.All(remoteItem => localItem != remoteItem.Guid)).ToList().ForEach(removedItem =>
                    {
                        Devices.Remove(removedItem);
                    });

                    var newIcms = protoBuf.devices.Where(remoteItem => Devices.All(localItem => localItem != remoteItem.Guid)).Select(remoteItem => remoteItem.Guid).ToList();
                    if (newIcms.Any())
                    {
                        Devices.AddRange(newIcms);
                    }
                }
                finally
                {
                    UnlockVersion();
                }
                
                ReadNotificationsFromProtoBuf(protoBuf);
                // Version and timestamp are written again after the notifications merge, so the
                // team ends with the message's values.
                SetVersionValueFromSource(protoBuf.version, TelemetryDataSource.ByDeserialization);
                VersionChangedAt = protoBuf.version_changed_at.ToDateTime();
            }
        }

        /// <summary>
        /// Sets the five text fields tagged ByDeserialization; the Id is set separately by
        /// FromProtoBuf.
        /// </summary>
        private void SetupPropertyFromProtoBuf(TelemetryStateTeam protoBuf)
        {
            SetPropertyIfChanged(() => Name, ref _name, protoBuf.name, TelemetryDataSource.ByDeserialization);
            SetPropertyIfChanged(() => Description, ref _description, protoBuf.description, TelemetryDataSource.ByDeserialization);
            SetPropertyIfChanged(() => Location, ref _location, protoBuf.location, TelemetryDataSource.ByDeserialization);
            SetPropertyIfChanged(() => Mission, ref _mission, protoBuf.mission, TelemetryDataSource.ByDeserialization);
            SetPropertyIfChanged(() => Order, ref _order, protoBuf.order, TelemetryDataSource.ByDeserialization);
        }

        #endregion

        #region Function

        protected virtual void Dispose(bool disposing)
        {
            // Disposing and Disposed fire only on the first call; the clearing steps run on every
            // call, including one from the finalizer.
            var wasDisposed = _disposed;
            if (!wasDisposed)
            {
                OnDisposing();
            }

            ClearPropertyChanged();

            // Unhooking before Clear keeps the final clear from reaching Update.
            Devices.CollectionChanged -= DevicesOnCollectionChanged;
            Devices.Clear();

            _disposed = true;

            if (!wasDisposed)
            {
                OnDisposed();
            }
        }

        private void OnDisposing()
        {
            Disposing?.Invoke(this, EventArgs.Empty);
        }

        private void OnDisposed()
        {
            Disposed?.Invoke(this, EventArgs.Empty);
        }

        private void DevicesOnCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs args)
        {
            var applyChangedEvent = false;
            // An add, remove or replace that carries items counts as a change; args with null or
            // empty item lists, such as a reset, leave the version alone.
            if (args.OldItems != null)
            {
                applyChangedEvent = args.OldItems.Count != 0;
            }
            if (args.NewItems != null)
            {
                applyChangedEvent |= args.NewItems.Count != 0;
            }
            if (applyChangedEvent)
            {
                // Uses the local clock, not a time supplied by the caller.
                Update(DateTime.Now);
            }
        }

        private void ReadNotificationsFromProtoBuf(TelemetryStateTeam protoBuf)
        {
            // Removal candidates are non-local items whose Id is missing from the message; local
            // items are kept. When the list is empty, the other branch just yields an empty list.
            var removedNotifications = Notifications.Any()
                ? Notifications.Where(localItem => !localItem.IsLocal).Where(localItem => protoBuf.notifications.All(remoteItem => localItem.Id != remoteItem.Guid)).ToList()
                : Notifications.ToList();
            removedNotifications.ForEach(removedItem =>
            {
                Notifications.Remove(removedItem);
            });

            // Non-local items must be TeamNotification, or the cast below throws.
            Notifications.Where(localItem => !localItem.IsLocal).ForEach(localItem =>
            {
                // Every remote item left after the removal above has a match in the message; local
                // items never go on the wire and are skipped.
                var matchingNotification = protoBuf.notifications.First(remoteItem => localItem.Id == remoteItem.Guid);
                ((TeamNotification) localItem).FromProtoBuf(matchingNotification);
            });

            // Message items whose Guid matches no local item, local ones included, are created as
            // new TeamNotification objects and appended.
            protoBuf.notifications.Where(remoteItem => Notifications.All(localItem => localItem.Id != remoteItem.Guid)).ForEach(remoteItem =>
            {
                var notification = new TeamNotification();
                notification.FromProtoBuf(remoteItem);
                Notifications.Add(notification);
            });
        }

        #endregion
        
        #region Set Values

        /// <summary>
        /// These methods let callers choose the source tag that the property setters fix to
        /// ByProperty.
        /// </summary>
        public void SetName(string value, TelemetryDataSource dataSource)
        {
            SetPropertyIfChanged(() => Name, ref _name, value, dataSource);
        }

        public void SetMission(string value, TelemetryDataSource dataSource)
        {
            SetPropertyIfChanged(() => Mission, ref _mission, value, dataSource);
        }

        public void SetOrder(string value, TelemetryDataSource dataSource)
        {
            SetPropertyIfChanged(() => Order, ref _order, value, dataSource);
        }

        public void SetLocation(string value, TelemetryDataSource dataSource)
        {
            SetPropertyIfChanged(() => Location, ref _location, value, dataSource);
        }

        public void SetDescription(string value, TelemetryDataSource dataSource)
        {
            SetPropertyIfChanged(() => Description, ref _description, value, dataSource);
        }

        #endregion
    }
}
