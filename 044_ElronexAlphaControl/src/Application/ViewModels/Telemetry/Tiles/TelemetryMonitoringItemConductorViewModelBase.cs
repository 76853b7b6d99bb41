namespace Elronex.AlphaControl.Application.ViewModels.Telemetry.Tiles
{
    using System;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Linq;
    using Caliburn.Micro;
    using Elronex.A2.Core.Telemetry;
    using Elronex.AlphaService.Telemetry.Devices;
    using Elronex.AlphaService.Telemetry.Devices.Handhelds;
    using Elronex.AlphaService.Telemetry.Devices.Peripherals;
    using Elronex.AlphaService.Telemetry.Messages;
    using Elronex.Library;
    using Elronex.Library.Extensions;
    using Elronex.Theme.Extensions;

    /// <summary>
    /// Serves as base class deriving <see cref="Conductor{T}"/> for holding simple <see cref="ITelemetryMonitoringItemSubViewModelBase{T}"/> derived items.
    /// </summary>
    /// <typeparam name="T">The exact type of the underlying <see cref="ITelemetryMonitoringItemSubViewModelBase{T}"/> derived item in use.</typeparam>
    public abstract class TelemetryMonitoringItemConductorViewModelBase<T> : Conductor<ITelemetryMonitoringItemSubViewModelBase<T>>.Collection.OneActive, ITelemetryMonitoringItemViewModel
        where T : ITelemetryMonitoringIcmDataProvider
    {
        /// <summary>
        /// The maximum member info items to fit into the circle like arrangement instead of linear.
        /// </summary>
        private const int MaxMemberInfoStyleItemsForEllipse = 5;

        /// <summary>
        /// Used to uniquely identify this instance.
        /// </summary>
        public abstract Guid Id { get; }

        /// <summary>
        /// Holds a flag whether this instance is already disposed.
        /// </summary>
        private bool _disposed;

        /// <summary>
        /// Holds the current init values instance.
        /// </summary>
        private ITelemetryMonitoringItemInitValues _initValues;

        /// <summary>
        /// Gets the init values.
        /// </summary>
        protected ITelemetryMonitoringItemInitValues InitValues
        {
            get { return _initValues; } private set { _initValues = value; }
        }

        /// <summary>
        /// Gets the messenger.
        /// </summary>
        protected IEventAggregator Messenger => InitValues.ServiceLocator.Resolve<IEventAggregator>();

        /// <summary>
        /// Gets the telemetry service.
        /// </summary>
        protected ITelemetryService TelemetryService => InitValues.TelemetryService;

        /// <summary>
        /// Gets the display name for this view model.
        /// </summary>
        public abstract string Name { get; }

        /// <summary>
        /// Gets the name to order this model. This name is equal to the display name.
        /// </summary>
        public virtual string OrderByField => Name;

        /// <summary>
        /// Initializes a new instance of the <see cref="TelemetryMonitoringItemConductorViewModelBase{T}"/> class.
        /// </summary>
        public TelemetryMonitoringItemConductorViewModelBase(ITelemetryMonitoringItemInitValues initValues, T dataProvider)
        {
            // Create the logger.
            Logger = NLogManager.GetLogger(GetType());

            // Logger is assigned before any other step, because the finalizer and Dispose both log
            // through it.
            Logger.Trace("Creating ViewModel \"{0}\"", GetType().FullName);

            // InitValues must be set before UpdateMemberInfoStates and AttachToService, which read
            // TelemetryService through it.
            InitValues = initValues;
            DataProvider = dataProvider;

            // Initialize the MemberInfoStates collection first to avoid UI exceptions.
            MemberInfoStates = new BindableCollection<MemberInfoState>();

            // The first fill adds one state per provider item, so the tile shows states before any
            // service event arrives.
            UpdateMemberInfoStates();

            // Attach to the service.
            AttachToService(TelemetryService);
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="TelemetryMonitoringItemConductorViewModelBase{T}"/> class.
        /// </summary>
        ~TelemetryMonitoringItemConductorViewModelBase()
        {
            // The finalizer passes disposing as false, so it releases no managed objects.
            Logger.Trace("Finishing ViewModel \"{0}\"", GetType().FullName);

            Dispose(false, _disposed);
        }

        /// <summary>
        /// Gets the data provider.
        /// </summary>
        public T DataProvider { get; private set; }

        /// <summary>
        /// Gets the style used to arrange the member info items.
        /// </summary>
        public MemberInfoStateStyle MemberInfoStateStyle => MemberInfoStates.Count <= MaxMemberInfoStyleItemsForEllipse ? MemberInfoStateStyle.Default : MemberInfoStateStyle.Numeric;

        /// <summary>
        /// Gets the member info items representing simple icons refreshing multiple indicators.
        /// </summary>
        public IObservableCollection<MemberInfoState> MemberInfoStates { get; private set; }

        /// <summary>
        /// Gets a flag whether this view model is in design mode (true) or not (false).
        /// </summary>
        public bool IsInDesignMode => DependencyObjectExtensions.IsInDesignMode(null);

        /// <summary>
        /// Invalidates the state of this instance.
        /// </summary>
        public virtual void Invalidate()
        {
            // Invalidate our data provider.
            DataProvider.Invalidate();

            // Invalidate the sub items.
            Items.ForEach(item => item.Invalidate());

            // Check if we have to do anything.
            UpdateMemberInfoStates();

            // Trigger a complete refresh.
            Refresh();
        }

        /// <summary>
        /// Logger property encapsulating the local NLog.Logger.
        /// </summary>
        protected NLog.Logger Logger { get; private set; }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        public void Dispose()
        {
            // Logger stays set after disposal, so calling Dispose twice still logs and then skips
            // the detach step.
            Logger.Trace("Disposing ViewModel \"{0}\"", GetType().FullName);
            Dispose(true, _disposed);
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing">A parameter that tells the caller that we are disposing for this instance.</param>
        /// <param name="disposed">A flag that should indicate whether the Dispose(bool) was already called.</param>
        protected virtual void Dispose(bool disposing, bool disposed)
        {
            // The disposed flag guards detaching and provider disposal, which would fail on a
            // second run once DataProvider is null.
            if (disposing && !disposed)
            {
                // Handlers are removed first so no service event reaches an item or a provider
                // that is being torn down.
                DetachFromService(TelemetryService);

                // Dispose all device view models.
                Items.ForEach(item => item.Dispose());

                // Clean the list - just for safety.
                Items.Clear();

                // The provider is disposed and its reference dropped; handlers that still ran
                // would then throw on DataProvider.
                DataProvider.Dispose();
                DataProvider = default(T);
            }

            // Init values are released on every explicit call, even when already disposed.
            if (disposing)
                TypeExtensions.SafeDispose(ref _initValues);

            // Set last so a second call, including the finalizer, skips the steps above.
            _disposed = true;
        }

        /// <summary>
        /// Ensures that the specified <paramref name="newItem"/>, if not <see langword="null"/>, is valid for use.
        /// Context-sensitive <see cref="ActiveItem"/> is used on the stage of closing to determine the next item in a row.
        /// </summary>
        /// <param name="newItem">The item. Can be <see langword="null"/>.</param>
        /// <returns>The valid item.</returns>
        protected override ITelemetryMonitoringItemSubViewModelBase<T> EnsureItem(ITelemetryMonitoringItemSubViewModelBase<T> newItem)
        {
            // On closing a null is handed in; returning ActiveItem keeps the current item rather
            // than activating none.
            return newItem != null ? base.EnsureItem(newItem) : ActiveItem;
        }

        /// <summary>
        /// Updates the member info states.
        /// </summary>
        protected virtual void UpdateMemberInfoStates()
        {
            // The count before the update decides whether MemberInfoStateStyle has to be raised at
            // the end.
            var memberInfoStatesCount = MemberInfoStates.Count;

            // States are written by position, replacing an existing slot or appending, so the
            // bound collection keeps its entries instead of being rebuilt.
            Action<int, MemberInfoState> assignToMemberInfoStates = (index, state) =>
                                                                    {
                                                                        if (MemberInfoStates.Count > index)
                                                                        {
                                                                            MemberInfoStates[index] = state;
                                                                        }
                                                                        else
                                                                        {
                                                                            MemberInfoStates.Add(state);
                                                                        }
                                                                    };

            // A copy taken once, so indexes stay stable even if the provider is invalidated during
            // the loop.
            var userGroup = DataProvider.Items.ToList();

            // Iterate over all items.
            for (var userIndex = 0; userIndex < userGroup.Count(); ++userIndex)
            {
                // Is this a AlpahScout?
                var alphaScout = userGroup[userIndex] as IAlphaScout;
                // Function checks win over cylinder pressure; a companion with a cylinder falls
                // through to the pressure checks.
                if (alphaScout != null)
                {
                    // Is the AlphaScout a repeater?
                    if (alphaScout.Function == TelemetryStateIcmFunction.REPEATER)
                    {
                        assignToMemberInfoStates(userIndex, MemberInfoState.Repeater);
                        continue;
                    }

                    // Is the AlphaScout a beeper?
                    if (alphaScout.Function == TelemetryStateIcmFunction.BEEPER)
                    {
                        assignToMemberInfoStates(userIndex, MemberInfoState.Beeper);
                        continue;
                    }

                    // Is the AlphaScout a companion?
                    if (alphaScout.Function == TelemetryStateIcmFunction.COMPANION && !alphaScout.Peripherals.Any<ICylinder>())
                    {
                        assignToMemberInfoStates(userIndex, MemberInfoState.Companion);
                        continue;
                    }
                }

                // Only the first cylinder of a device is shown.
                var cylinder = userGroup[userIndex].Peripherals.OfType<ICylinder>().FirstOrDefault();
                if (cylinder != null)
                {
                    // Is it possibly offline?
                    if (!(userGroup[userIndex] is VirtualIcm || cylinder is VirtualCylinder || userGroup[userIndex].Peripherals.OfType<IAlphaMitter>().Any(mitter => mitter.IsConnected)))
                    {
                        // A real device whose real cylinder has no connected transmitter is shown
                        // as unknown, not with stale pressure.
                        assignToMemberInfoStates(userIndex, MemberInfoState.Unknown);
                        continue;
                    }

                    // Only handle the connected case here.
                    var pressureAlarm = TelemetryCylinderViewModel.GetPressureAlarm(cylinder);
                    // Any value other than Warning or Alarm is shown as None.
                    switch (pressureAlarm)
                    {
                        case PressureAlarm.Warning:
                            assignToMemberInfoStates(userIndex, MemberInfoState.Warning);
                            break;
                        case PressureAlarm.Alarm:
                            assignToMemberInfoStates(userIndex, MemberInfoState.Alarm);
                            break;
                        case PressureAlarm.None:
                        default:
                            assignToMemberInfoStates(userIndex, MemberInfoState.None);
                            break;
                    }
                }
                else
                {
                    // A device with no cylinder and no matching function is unknown.
                    assignToMemberInfoStates(userIndex, MemberInfoState.Unknown);
                }
            }

            // Check if we need to remove any members that are not currently being used.
            while (MemberInfoStates.Count > userGroup.Count)
            {
                // Slots are removed from the end, so that for example 7 states and 5 devices
                // leaves slots 0 to 4.
                MemberInfoStates.RemoveAt(MemberInfoStates.Count - 1);
            }

            // Check if we need to update the style.
            if (memberInfoStatesCount != MemberInfoStates.Count)
                NotifyOfPropertyChange(() => MemberInfoStateStyle);

            // Check if we need to notify other properties too.
            if (MemberInfoStateStyle == MemberInfoStateStyle.Numeric)
                NotifyOfPropertyChange(() => MemberInfoStates);
        }

        /// <summary>
        /// Attach to the service events.
        /// </summary>
        protected virtual void AttachToService(ITelemetryService telemetryService)
        {
            // Handlers hold this instance, so DetachFromService must run with the same service
            // before disposal.
            telemetryService.IcmChanged += TelemetryServiceOnIcmChanged;
            telemetryService.PeripheralChanged += TelemetryServiceOnPeripheralChanged;
            telemetryService.IcmPeripheralsChanged += TelemetryServiceOnIcmPeripheralsChanged;
        }

        /// <summary>
        /// Handles ICMs peripherals changes of a managed ICM.
        /// </summary>
        /// <param name="sender">The ICM causing this change.</param>
        /// <param name="args">The change.</param>
        protected virtual void TelemetryServiceOnIcmPeripheralsChanged(IIcm sender, NotifyCollectionChangedEventArgs args)
        {
            // Only transmitter or virtual cylinder changes trigger an update; a change that both
            // adds and removes them updates twice.
            if (args.NewItems != null)
            {
                if (args.NewItems.OfType<IAlphaMitter>().Any() || args.NewItems.OfType<IVirtualCylinder>().Any())
                {
                    UpdateMemberInfoStates();
                }
            }

            if (args.OldItems != null)
            {
                if (args.OldItems.OfType<IAlphaMitter>().Any() || args.OldItems.OfType<IVirtualCylinder>().Any())
                {
                    UpdateMemberInfoStates();
                }
            }
        }

        /// <summary>
        /// Detach from the service events.
        /// </summary>
        protected virtual void DetachFromService(ITelemetryService telemetryService)
        {
            telemetryService.IcmChanged -= TelemetryServiceOnIcmChanged;
            telemetryService.PeripheralChanged -= TelemetryServiceOnPeripheralChanged;
            telemetryService.IcmPeripheralsChanged -= TelemetryServiceOnIcmPeripheralsChanged;
        }

        /// <summary>
        /// Handles ICM status changes of a managed ICM.
        /// </summary>
        /// <param name="sender">The ICM causing this change.</param>
        /// <param name="e">The change.</param>
        protected virtual void TelemetryServiceOnIcmChanged(IIcm sender, PropertyChangedEventArgs e)
        {
            // Only logon changes alter which devices the filter lets through, so the buffer is
            // dropped before testing membership.
            if (e.PropertyName == nameof(IAlphaScout.LogonState))
            {
                // Reading Items after this rebuilds the list, so the sender is checked against both
                // the previous and the fresh filter result.
                var wasMember = DataProvider.Items.Contains(sender);
                DataProvider.Invalidate();
                if (wasMember || DataProvider.Items.Contains(sender))
                {
                    // A sender that has just left the list was found before, so its removal
                    // refreshes this tile.
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Handles peripheral status changes of a managed peripheral.
        /// </summary>
        /// <param name="sender">The peripheral causing this change.</param>
        /// <param name="args">The change.</param>
        protected virtual void TelemetryServiceOnPeripheralChanged(IPeripheral sender, PropertyChangedEventArgs args)
        {
            // Check if this peripheral is relevant for this service.
            if (!DataProvider.Items.Any(item => item.Peripherals.Contains(sender)))
            {
                // Items from other tiles are ignored, which keeps every tile from updating on
                // every change.
                return;
            }

            // Any transmitter change counts, since connection state decides between unknown and
            // pressure states.
            if (sender is IAlphaMitter)
            {
                UpdateMemberInfoStates();
            }
            else if (args.PropertyName == nameof(ICylinder.CurrentPressure) ||
                     args.PropertyName == nameof(ICylinder.MaxPressure))
            {
                UpdateMemberInfoStates();
            }
        }
    }
}
