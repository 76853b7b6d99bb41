/*
 * Holds one base station's identity, name, state, attached ICM devices and notifications, and
 * converts that state to and from a TelemetryStateBaseStationBase protobuf message. ToProtoBuf
 * takes a snapshot of everything under the read lock. FromProtoBuf takes the write lock and
 * reconciles the local collections with the message by matching each item's Id to the entry's
 * Guid: entries missing from the message are removed, matching ones are updated in place and new
 * ones are created. ICMs are serialized through their AlphaScout or VirtualIcm interfaces. On the
 * way out the runtime type picks the interface, and on the way in the payload that is set picks
 * it. Dispose disposes every ICM before handing off to the base class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Elronex.AlphaService.Telemetry.Helper;
using Elronex.AlphaService.Telemetry.Messages;
using Elronex.Library;
using Elronex.Library.Extensions;
namespace Elronex.AlphaService.Telemetry.Devices.BaseStations
{
    public abstract class BaseStation : DeviceBase, IBaseStation
    {
        #region Constructors
        /// <summary>
        /// Each new instance gets a fresh random Id, which FromProtoBuf later overwrites with the
        /// Guid from the message. Both collections are built around this object's own Lock rather
        /// than a separate one.
        /// </summary>
        public BaseStation()
        {
            Id = Guid.NewGuid();
            Icms = ThreadSafeObservableCollection<IIcm>.WithoutDispatcher(Lock);
            Notifications = ThreadSafeObservableCollection<INotification>.WithoutDispatcher(Lock);
            return;
        }
        #endregion
        #region Public Properties
        /// <summary>
        /// The getters read the field under the read lock, and the setters go through
        /// SetPropertyIfChanged; the same pattern holds for Name and State.
        /// </summary>
        public Guid Id
        {
            get { using(ReadLock.Acquire()) return _id; }
            set { this.SetPropertyIfChanged(() => Id, ref _id, value); }
        }
        public virtual string Name
        {
            get { using(ReadLock.Acquire()) return _name; }
            set { this.SetPropertyIfChanged(() => Name, ref _name, value); }
        }
        public TelemetryStateBaseStationState State
        {
            get { using(ReadLock.Acquire()) return _state; }
            set { this.SetPropertyIfChanged(() => State, ref _state, value); }
        }
        public ThreadSafeObservableCollection<IIcm> Icms { get; private set; }
        public ThreadSafeObservableCollection<INotification> Notifications { get; private set; }
        #endregion
        #region Public Methods
        protected override void Dispose(bool disposing)
        {
            // The trace message is written only on the first call; later calls still run the rest
            // of the method.
            if(!_disposed)
            {
                Logger.Trace("BaseStation {0}: Disposing {1}",
                    Id, GetType().Name);
            }
            _disposed = true;
            // Iterates over a copy, so Dispose on an ICM cannot change the list while it is being
            // walked; the list is cleared only after every ICM has been disposed. The finalizer
            // passes false and leaves the ICMs alone, as they may already be finalized.
            if (disposing)
            {
                Icms.ToList().ForEach(icm => { icm.Dispose(); });
                Icms.Clear();
            }
            base.Dispose(disposing);
        }
        public override string ToString()
        {
            var builder = new StringBuilder();
            builder.AppendLine(string.Format("id={0}", Id));
            if(!string.IsNullOrWhiteSpace(Name)) builder.AppendLine(string.Format("name={0}", Name));
            // Trim drops the final newline before the join, so no trailing separator appears; e.g.
            // Name "North" gives "id=<guid> / name=North", and a blank Name gives just
            // "id=<guid>".
            if(builder.Length > 0) return builder.ToString().Trim().Replace(Environment.NewLine, " / ");
            return base.ToString();
        }
        public TelemetryStateBaseStationBase ToProtoBuf()
        {
            // Reads the backing fields directly rather than the properties, whose getters would
            // each take the read lock again.
            using(ReadLock.Acquire())
            {
                var protoBuf = new TelemetryStateBaseStationBase
                {
                    guid = _id.ToByteArray(),
                    name = _name,
                    state = _state
                };
                // Each ICM is wrapped in a TelemetryStateIcm with one payload set. IAlphaScout is
                // tested first, so an object implementing both interfaces is sent as an
                // AlphaScout. Any other type is logged as fatal and contributes null.
                protoBuf.icms.AddRange(Icms.Select(icm =>
                {
                    var alphaScout = icm as Devices.Handhelds.IAlphaScout;
                    if(alphaScout != null)
                        return new TelemetryStateIcm { alpha_scout = alphaScout.ToProtoBuf() };
                    var virtualIcm = icm as Devices.Handhelds.IVirtualIcm;
                    if(virtualIcm != null)
                        return new TelemetryStateIcm { virtual_icm = virtualIcm.ToProtoBuf() };
                    Logger.Fatal("{0}.{1}", GetType(), "ToProtoBuf: unknown icm type for serialization detected");
                    return null;
                }));
                // Only notifications of the concrete BaseStationNotification type are serialized;
                // other INotification implementations in the collection are left out.
                protoBuf.notifications.AddRange(Notifications.OfType<BaseStationNotification>().Select(item => item.ToProtoBuf()));
                return protoBuf;
            }
        }
        public void FromProtoBuf(TelemetryStateBaseStationBase protoBuf)
        {
            // One write lock spans the scalar properties and both reconciliations, so a reader
            // holding the read lock never sees the new Id alongside ICMs from the previous
            // message.
            using(WriteLock.Acquire())
            {
                // The Guid constructor needs exactly 16 bytes and throws ArgumentException
                // otherwise. Setting through the properties raises change notifications only for
                // values that differ.
                Id = new Guid(protoBuf.guid);
                Name = protoBuf.name;
                State = protoBuf.state;
                // ICMS - update the existing with values from the proto buf
                ReadIcmsFromProtoBuf(protoBuf);
                // Notifications - update the existing with values from the proto buf
                ReadNotificationsFromProtoBuf(protoBuf);
            }
            return;
        }
        /// <summary>
        /// Runs three passes in a fixed order. Example: local {A, B} and message {B, C} give A
        /// removed and disposed, B updated, and C created and added. The update pass uses First,
        /// which throws when nothing matches; it only succeeds because the removal pass has already
        /// dropped every local ICM absent from the message.
        /// </summary>
        private void ReadIcmsFromProtoBuf(TelemetryStateBaseStationBase protoBuf)
        {
            // remove old elements from local list, included some defensive Dispose()
            (Icms.Any() ? Icms.Where(localItem => protoBuf.icms.All(remoteItem => localItem.Id != remoteItem.Guid)).ToList()
                                         : Icms.ToList()).ForEach(removedItem =>
                                                           {
                                                               Icms.Remove(removedItem);
                                                               removedItem.Dispose();
                                                           });
            // update existing
            Icms.ForEach(localItem =>
                  {
                      var remoteItem = protoBuf.icms.First(remote => localItem.Id == remote.Guid);
                      // The payload present in the message chooses the cast, so the local object
                      // must implement that interface or an InvalidCastException is thrown.
                      if(remoteItem.alpha_scout != null)
                      {
                          ((Devices.Handhelds.IAlphaScout)localItem).FromProtoBuf(remoteItem.alpha_scout);
                          return;
                      }
                      if(remoteItem.virtual_icm != null)
                      {
                          ((Devices.Handhelds.IVirtualIcm)localItem).FromProtoBuf(remoteItem.virtual_icm);
                          return;
                      }
                      Logger.Fatal("{0}.{1}", GetType(), "FromProtoBuf [Update]: unknown icm type for deserialization detected");
                      return;
                  });
            // add new
            protoBuf.icms.Where(remoteItem => Icms.All (localItem => localItem.Id != remoteItem.Guid)).ForEach(remoteItem =>
                                               {
                                                   if(remoteItem.alpha_scout != null)
                                                   {
                                                       var newEntry = new Devices.Handhelds.AlphaScout();
                                                       newEntry.FromProtoBuf(remoteItem.alpha_scout);
                                                       Icms.Add(newEntry);
                                                       return;
                                                   }
                                                   if(remoteItem.virtual_icm != null)
                                                   {
                                                       var newEntry = new Devices.Handhelds.VirtualIcm();
                                                       newEntry.FromProtoBuf(remoteItem.virtual_icm);
                                                       Icms.Add(newEntry);
                                                       return;
                                                   }
                                                    Logger.Fatal("{0}.{1}", GetType(), "FromProtoBuf [Add]: unknown icm type for deserialization detected");
                                                    return;
                                               });
        }
        /// <summary>
        /// Uses the same remove, update and add passes as ReadIcmsFromProtoBuf, but removed
        /// notifications are not disposed. Every local notification must be a
        /// BaseStationNotification for the update cast to succeed.
        /// </summary>
        private void ReadNotificationsFromProtoBuf(TelemetryStateBaseStationBase protoBuf)
        {
            // remove old elements from local list, included some defensive cleanup
            (Notifications.Any() ? Notifications.Where(localItem => protoBuf.notifications.All(remoteItem => localItem.Id != remoteItem.Guid)).ToList()
                               : Notifications.ToList()).ForEach(removedItem =>
                                                                 {
                                                                    Notifications.Remove(removedItem);
                                                                 });
            // update existing notification(s)
            Notifications.ForEach(localItem =>
            {
                var remoteItem = protoBuf.notifications.First(remote => localItem.Id == remote.Guid);
                ((BaseStationNotification)localItem).FromProtoBuf(remoteItem);
                return;
            });
            // add new notifications
            protoBuf.notifications.Where(remoteItem => Notifications.All (localItem => localItem.Id != remoteItem.Guid)).ForEach(remoteItem =>
            {
                // The new item is filled from the message before it joins the collection.
                var newItem = new BaseStationNotification();
                newItem.FromProtoBuf(remoteItem);
                Notifications.Add(newItem);
            });
        }
        #endregion
        #region Private Fields
        /// <summary>
        /// One logger shared by every BaseStation instance.
        /// </summary>
        private static readonly NLog.Logger Logger = NLogManager.GetLogger(typeof(BaseStation));
        private Guid _id;
        private string _name;
        private TelemetryStateBaseStationState _state;
        #endregion
    }
}
