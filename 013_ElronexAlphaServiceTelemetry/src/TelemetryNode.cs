using Elronex.AlphaService.Messages.Helper;
using Elronex.AlphaService.Telemetry.Devices;
using Elronex.AlphaService.Telemetry.Devices.BaseStations;
using Elronex.AlphaService.Telemetry.Helper;
using Elronex.AlphaService.Telemetry.Messages;
using Elronex.AlphaService.Telemetry.Observer;
using Elronex.Library;
using Elronex.Library.Extensions;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Elronex.AlphaService.Telemetry
{
    /// <summary>
    ///  Represents local and remote instances of Telemetry Nodes
    /// </summary>
    public class TelemetryNode : DeviceBase, ITelemetryNode 
    {
        #region ctors
        /// <summary>
        /// Creates a new observable <seealso cref="TelemetryNode"/>.
        /// </summary>
        /// <param name="id">The unique id of this node.</param>
        public TelemetryNode(Guid id)
        {
            Logger.Trace("Node {0}: Creating {1}", id, GetType().Name);

            Id = id;
            ViewState = new ViewState();
            User = new TelemetryUser();
            Info = new TelemetryNodeInfo();

            // initialize observable collections.
            BaseStations = ThreadSafeObservableCollection<IBaseStation>.WithoutDispatcher(Lock);
            // Observers are disposed together with the node in Dispose.
            Observers = new DisposableList<IObserver>();
        }

        /// <summary>
        /// trace the finalizer.
        /// </summary>
        ~TelemetryNode()
        {
            Logger.Trace("Node {0}: Finalizing {1}", Id, GetType().Name);
            // Runs cleanup with disposing set to false when Dispose was never called explicitly.
            Dispose(false);
        }
        #endregion

        private static readonly NLog.Logger Logger = NLogManager.GetLogger(typeof (TelemetryNode));

        /// <summary>
        /// Increments on every ToProtoBuf call and is overwritten by each accepted incoming state;
        /// FromProtoBuf uses it to drop outdated states.
        /// </summary>
        private ulong _sequentialStateNumber;
        /// <summary>
        /// Start time of the remote instance taken from the last accepted state; null until the
        /// first state arrives.
        /// </summary>
        private DateTime? _startedAt;

        #region Properties

        /// <summary>
        /// Gets the number of the last state created.
        /// </summary>
        /// <value>
        /// The sequential state number.
        /// </value>
        public ulong SequentialStateNumber
        {
            get { return _sequentialStateNumber; }
        }
        #region Id

        private Guid _id;
        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        /// <value>
        /// The identifier.
        /// </value>
        public Guid Id
        {
            get { using (ReadLock.Acquire()) return _id; }
            set
            {
                SetPropertyIfChanged(() => Id, ref _id, value);
            }
        }
        #endregion

        #region Name

        private string _name;
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public string Name
        {
            get { using (ReadLock.Acquire()) return _name; }
            set
            {
                SetPropertyIfChanged(() => Name, ref _name, value);
            }
        }
        #endregion

        #region Incident ID

        private Guid? _incidentId;
        /// <summary>
        /// Active Incident-Guid
        /// </summary>
        public Guid? IncidentId
        {
            get { using (ReadLock.Acquire()) return _incidentId; }
            set { SetPropertyIfChanged(() => IncidentId, ref _incidentId, value); }
        }
        #endregion

		#region State

        private TelemetryNodeState _state;
        /// <summary>
        /// Gets or sets a value representing the state of the external device
        /// whether the device is online or offline.
        /// </summary>
        /// <value>
        /// The state.
        /// </value>
        public TelemetryNodeState State
        {
            get { using (ReadLock.Acquire()) return _state; }
            set
            {
                SetPropertyIfChanged(() => State, ref _state, value);
            }
        }
        #endregion

        #region BaseStation

        /// <summary>
        /// Gets the base stations.
        /// </summary>
        /// <value>
        /// The base stations.
        /// </value>
        public ThreadSafeObservableCollection<IBaseStation> BaseStations { get; private set; }
        #endregion

        #region User

        private ITelemetryUser _user;
        public ITelemetryUser User
        {
            get { using (ReadLock.Acquire()) return _user; }
            private set
            {
                SetPropertyIfChanged(() => User, ref _user, value);
            }
        }
        #endregion

        #region Unit Meta Information

        private ITelemetryNodeInfo _info;
        public ITelemetryNodeInfo Info
        {
            get { using (ReadLock.Acquire()) return _info; }
            internal set
            {
                SetPropertyIfChanged(() => Info, ref _info, value);
            }
        }
        #endregion

        #region Observers

        /// <summary>
        /// Gets or sets the observers.
        /// </summary>
        /// <value>
        /// The observers.
        /// </value>
        public IList<IObserver> Observers { get; private set; }

        #endregion

        #region ViewState
        private IViewState _viewState;
        /// <summary>
        /// Gets or sets the state of the view.
        /// </summary>
        /// <value>
        /// The state of the view.
        /// </value>
        public IViewState ViewState
        {
            get { using (ReadLock.Acquire()) return _viewState; }
            private set { SetPropertyIfChanged(() => ViewState, ref _viewState, value); }
        }

        #endregion

        /// <summary>
        /// Gets or sets the last state sent date indicating when the last one
        /// was sent. If this is not set, no state was sent before.
        /// </summary>
        /// <value>
        /// The last state sent.
        /// </value>
        public DateTime? LastStateSentAt
        {
            get { using (ReadLock.Acquire()) return _lastStateSentAt; }
            set { SetPropertyIfChanged(() => LastStateSentAt, ref _lastStateSentAt, value); }
        }
        private DateTime? _lastStateSentAt;

        /// <summary>
        /// Gets or sets the last state received date indicating when the last one
        /// was received.
        /// </summary>
        /// <value>
        /// The last state received date.
        /// </value>
        public DateTime? LastStateReceivedAt
        {
            get { using (ReadLock.Acquire()) return _lastStateReceivedAt; }
            set { SetPropertyIfChanged(() => LastStateReceivedAt, ref _lastStateReceivedAt, value); }
        }

        private DateTime? _lastStateReceivedAt;

        /// <summary>
        /// Gets or sets the last state received by Identification or SessionUpdate.
        /// </summary>
        /// <value>
        /// The received by.
        /// </value>
        public TelemetryNodeDataReceivedBy DataReceivedBy
        {
            get { using (ReadLock.Acquire()) return _dataReceivedBy; }
            set { SetPropertyIfChanged(() => DataReceivedBy, ref _dataReceivedBy, value); }
        }

        private TelemetryNodeDataReceivedBy _dataReceivedBy;
        #endregion

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            if (!_disposed)
                Logger.Trace("Node {0}: Disposing {1}", Id, GetType().Name);
            // Set unconditionally, so the trace is written only once, but the cleanup below runs
            // again on every disposing call.
            _disposed = true;

            if (disposing)
            {
                ((DisposableList<IObserver>)Observers).Dispose();

                // Copied with ToList first so the collection is not changed while it is being
                // enumerated.
                BaseStations.ToList().ForEach(baseStation => baseStation.Dispose());
                BaseStations.Clear();

                ViewState.MonitoredAlphaBases.Clear();
                ViewState.MonitoredSectors.Clear();
            }

            base.Dispose(disposing);
        }


        /// <summary>
        /// Creates the next telemetry state that can be sent to the client.
        /// </summary>
        /// <returns></returns>
        public TelemetryStateNode ToProtoBuf()
        {
            using (ReadLock.Acquire())
            {
                // Each state carries the current number and then increments it, so the first state
                // is 0 and each later call returns the next number.
                var protoBufNode = new TelemetryStateNode
                {
                    guid = _id.ToByteArray(),
                    sequential_number = _sequentialStateNumber++,
                };

                protoBufNode.bases.AddRange(
                    BaseStations.Select(baseStation =>
                    {
                        // Checks run in this order and the first matching interface wins. A
                        // station matching none of the three is logged and produces a null entry.
                        var alphaBase = baseStation as IAlphaBase;
                        if (alphaBase != null)
                        {
                            return new TelemetryStateBaseStation { alpha_base = alphaBase.ToProtoBuf() };
                        }

                        var virtualBase = baseStation as IVirtualBaseStation;
                        if (virtualBase != null)
                        {
                            return new TelemetryStateBaseStation { virtual_base_station = virtualBase.ToProtoBuf() };
                        }

                        var lunar = baseStation as ILunar;
                        if (lunar != null)
                        {
                            return new TelemetryStateBaseStation { lunar = lunar.ToProtoBuf() };
                        }

                        Logger.Fatal("{0}.{1}", GetType(), "ToProtoBuf: unknown basestation type for serialization detected");
                        return null;
                    })
                );

                protoBufNode.info = Info.ToProtoBuf();
                protoBufNode.view_state = ViewState.ToProtoBuf();
                // The user is left out when it has no id; the receiving FromProtoBuf then keeps
                // its existing user.
                if (User != null && User.Id != Guid.Empty)
                {
                    protoBufNode.user = User.ToProtoBuf();
                }

                return protoBufNode;
            }
        }

        /// <summary>
        /// Populates the telemetry node with values stored in the protocol buffer
        /// telemetry state.
        /// </summary>
        /// <param name="protoBuf">The protocol buffer telemetry state.</param>
        /// <param name="existingIcms">The nodes that are already registered</param>
        /// <param name="isReplay">[true] wenn der node gerade abgespielt wird, ansonsten [false]</param>
        public void FromProtoBuf(TelemetryStateNode protoBuf, IEnumerable<IIcm> existingIcms, bool isReplay)
        {
            using (WriteLock.Acquire())
            {
                // A later started_at means the remote instance restarted and its numbering began
                // again, so the state is accepted whatever its number. Example: local 57,
                // restarted remote sends 3, and it is accepted. Equal numbers are also accepted.
                if (_startedAt == null || protoBuf.started_at.ToDateTime() > _startedAt.Value)
                {
                    Logger.Info("Node {0}: Initial state received", Id);
                    _startedAt = protoBuf.started_at.ToDateTime();
                }
                else if (_sequentialStateNumber > protoBuf.sequential_number)
                {
                    Logger.Warn("Node {0}: Outdated sequential state ignored (Received value:{1} / Local value: {2})",
                                Id, protoBuf.sequential_number, _sequentialStateNumber);
                    return;
                }

                // Observers are stopped while the id and base stations change. They are restarted
                // in finally even if deserialization throws.
                Observers.ForEach((observer) => observer.Stop());

                try
                {
                    Id = new Guid(protoBuf.guid);
                    _sequentialStateNumber = protoBuf.sequential_number;

                    DeserializeBaseStationsFromProtoBuf(protoBuf);
                }
                finally
                {
                    Observers.ForEach((observer) => observer.Start());
                }

                // Info and user are applied only when present in the message.
                if (protoBuf.info != null)
                {
                    Info.FromProtoBuf(protoBuf.info, isReplay);
                }


                // On replay the view state is not overwritten.
                if (!isReplay)
                    ViewState.FromProtoBuf(protoBuf);

                if (protoBuf.user != null)
                {
                    User.FromProtoBuf(protoBuf.user);
                }
            }
        }

        /// <summary>
        /// Matches stations by Guid. Local stations missing from the message are removed and
        /// disposed, or all of them when the message has no bases. The remaining ones are updated,
        /// then remote stations not yet present are added.
        /// </summary>
        private void DeserializeBaseStationsFromProtoBuf(TelemetryStateNode protoBuf)
        {
            // A) update the existing base stations
            // remove obsolete base stations
            (protoBuf.bases.Any()
                 ? BaseStations.Where(localItem => protoBuf.bases.All(remoteItem => localItem.Id != remoteItem.Guid))
                       .ToList()
                 : BaseStations.ToList()).ForEach(removedItem =>
                 {
                     BaseStations.Remove(removedItem);
                     removedItem.Dispose();
                 });
            // update the existing base stations
            BaseStations.ForEach(localItem =>
            {
                // After the removal step every local id exists in the message, so First finds a
                // match. The cast below assumes a Guid keeps the same station type.
                var remoteItem = protoBuf.bases.First(item => localItem.Id == item.Guid);

                if (remoteItem.alpha_base != null)
                {
                    ((IAlphaBase)localItem).FromProtoBuf(remoteItem.alpha_base);
                }
                else if (remoteItem.virtual_base_station != null)
                {
                    ((IVirtualBaseStation)localItem).FromProtoBuf(remoteItem.virtual_base_station);
                }
                else  if (remoteItem.lunar != null)
                {
                    LunarFromProtoBuf(localItem as ILunar, remoteItem.lunar);
                }
                else
                {
                    Logger.Fatal("{0}.{1}", GetType(), "FromProtoBuf [Update]: unknown basestation type for deserialization detected");
                    return;
                }
            });
            // B) add new base stations in the deserialized state
            protoBuf.bases.Where(remoteItem => BaseStations.All(localItem => localItem.Id != remoteItem.Guid))
                .ForEach(remoteItem =>
                {
                    // create new base with the given data.
                    if (remoteItem.alpha_base != null)
                    {
                        var alphaBase = new AlphaBase();
                        alphaBase.FromProtoBuf(remoteItem.alpha_base);
                        BaseStations.Add(alphaBase);
                    }
                    else if (remoteItem.virtual_base_station != null)
                    {
                        var virtualBase = new VirtualBaseStation();
                        virtualBase.FromProtoBuf(remoteItem.virtual_base_station);
                        BaseStations.Add(virtualBase);
                    }
                    else if (remoteItem.lunar != null)
                    {
                        // CreateLunar and LunarFromProtoBuf are virtual so a subclass can supply
                        // its own Lunar type and copying logic.
                        var lunar = CreateLunar();

                        LunarFromProtoBuf(lunar, remoteItem.lunar);

                        BaseStations.Add(lunar);
                    }
                    else
                    {
                        Logger.Fatal("{0}.{1}", GetType(), "FromProtoBuf [Add]: unknown basestation type for deserialization detected");
                        return;
                    }
                });
        }

        protected virtual Lunar CreateLunar()
        {
            return new Lunar();
        }

        protected virtual void LunarFromProtoBuf(ILunar lunar, TelemetryStateBaseStationLunar lunarProtobuf)
        {
            // copy deserialized parameters to local base
            lunar.FromProtoBuf(lunarProtobuf);
        }

    }
}
