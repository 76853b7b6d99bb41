/*
 * Abstract base view-model for a telemetry tile that combines the devices from a data provider
 * into one display: incident state and its time, evacuation state, radio-link badges, a timer and
 * cylinder/Altair child view-models. The constructor takes the provider and services from the init
 * values, creates the child view-models, subscribes to the event aggregator, hooks the telemetry
 * service's events plus a 150 ms timer, and builds the first timer. Device and peripheral events
 * raise change notifications for the affected aggregates, and the periodic Invalidate rebuilds
 * everything. Dispose unhooks all of this and clears the service and provider, which Invalidate
 * checks before doing any work.
 */
namespace Elronex.AlphaControl.Application.ViewModels.Telemetry.Tiles
{
  using System;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.ComponentModel.Composition;
  using System.Linq;

  using Caliburn.Micro;

  using Elronex.AlphaControl.Domain.Mapper;
  using Elronex.AlphaControl.Domain.Messages;
  using Elronex.AlphaService.Database;
  using Elronex.AlphaService.Telemetry.Devices;
  using Elronex.AlphaService.Telemetry.Devices.Handhelds;
  using Elronex.AlphaService.Telemetry.Devices.Peripherals;
  using Elronex.AlphaService.Telemetry.Messages;
  using Elronex.A2.Core.Telemetry;
  using Elronex.Device.AlphaBase.Messages;
  using Elronex.Library;
  using Elronex.Library.Extensions;

  /// <summary>
  ///   This is the base view-model for the subclasses
  /// </summary>
  public abstract class TelemetryMonitoringMainSubViewModel<T> : ViewModelBase, ITelemetryMonitoringItemSubViewModelBase<T>,
    IHandle<SettingsChangedMessage> where T : ITelemetryMonitoringIcmDataProvider
  {
    private IServiceLocator _serviceLocator;

    /// <summary>
    ///   The property name for the <see cref="SystemTime" /> property.
    /// </summary>
    private const string PropertyNameSystemTime = "SystemTime";

    private ITelemetryCylinderViewModel _cylinderViewModel;

    private ITelemetryAltairViewModel _altairViewModel;

    private ITelemetryTimerViewModel _timerViewModel;

    /// <summary>
    /// Source of the devices (Items) that every aggregate property reads; reset to default in
    /// Dispose.
    /// </summary>
    protected T _dataProvider;

    protected ITelemetryService _telemetryService;

    /// <summary>
    /// Selects which timer view-model UpdateTimer builds; taken from the init values at
    /// construction and re-read from the global settings mapper on each SettingsChangedMessage.
    /// </summary>
    protected DisplayTimerType _displayTimerType;

    public abstract Guid Id { get; }

    public abstract string Name { get; }

    /// <summary>
    ///   Returns the system time of the <see cref="ITelemetryService" />.
    /// </summary>
    public DateTime SystemTime => _telemetryService.SystemTime;

    public ITelemetryCylinderViewModel Cylinder => _cylinderViewModel;

    public ITelemetryAltairViewModel Altair => _altairViewModel;

    /// <summary>
    ///   Gibt <see langword="true" /> zurück wenn es sich um Repeater-Geräte handelt, ansonsten <see langword="false" />.
    /// </summary>
    public virtual bool IsRepeater => AreAllDevicesHaveFunction(TelemetryStateIcmFunction.REPEATER);

    public virtual bool IsBeeper => AreAllDevicesHaveFunction(TelemetryStateIcmFunction.BEEPER);

    public virtual bool IsCompanion => AreAllDevicesHaveFunction(TelemetryStateIcmFunction.COMPANION);

    public DateTime? DeviceAddedEscape => DeviceAdded("Escape");

    public DateTime? DeviceAddedSecondMan => DeviceAdded("SecondMan");

    public DateTime? DeviceAddedPortable => DeviceAdded("Portable");

    public DateTime? DeviceAddedTic => DeviceAdded("Tic");

    /// <summary>
    /// Earliest time at which the named addable device was added across all devices, or null when
    /// the name has no IcmAddableDevices value or no device reports one.
    /// </summary>
    protected DateTime? DeviceAdded(string addedDevice)
    {
      IcmAddableDevices? addableDevice = Icm.IcmAddableDevice(addedDevice);
      if (!addableDevice.HasValue)
        return null;
      // The nullable Min overload yields null on an empty sequence, so a provider with no matching
      // devices gives null rather than throwing.
      return _dataProvider.Items.Where(item => item.HasIcmAddableDevice(addableDevice) != null).Min(item => item.HasIcmAddableDevice(addableDevice));
    }

    public DateTime? IncidentStateTime
    {
      get
      {
        // With no devices there is no incident time, whatever IncidentState reports.
        if (!_dataProvider.Items.Any())
          return null;
        // Activated, StartedBreathing and OnLocation report the earliest time across devices, while OnWayBack and
        // Finished report the latest. Each is null when no device has the matching timestamp.
        switch (IncidentState)
        {
          case IcmIncidentState.Activated:
            return _dataProvider.Items.Where(item => item.StartedAt != null).Min(item => item.StartedAt);
          case IcmIncidentState.StartedBreathing:
            return _dataProvider.Items.Where(item => item.StartBreathingRecognizedAt != null).Min(item => item.StartBreathingRecognizedAt);
          case IcmIncidentState.OnLocation:
            return _dataProvider.Items.Where(item => item.IncidentStartedAt != null).Min(item => item.IncidentStartedAt);
          case IcmIncidentState.OnWayBack:
            return _dataProvider.Items.Where(item => item.OnWayHomeStartedAt != null).Max(item => item.OnWayHomeStartedAt);
          case IcmIncidentState.Finished:
            return _dataProvider.Items.Where(item => item.FinishedAt != null).Max(item => item.FinishedAt);
          default:
            return null;
        }
      }
    }

    public DateTime? LostLinkRecognizedAt
    {
      get
      {
        // Only devices with a lost-link timestamp are kept, so the list is empty when no device
        // has lost its link.
        var itemsList = _dataProvider.Items.Where(item => item.LostLinkRecognizedAt != null && item.LostLinkRecognizedAt != null).ToList();
        // Each device's remote timestamp is first converted to local time, then the earliest
        // converted time across devices is returned.
        if (itemsList.Any())
          return itemsList.Where(item => item.LostLinkRecognizedAt != null).Min(item => _telemetryService.RemoteTimeToLocalTime(item, (DateTime) item.LostLinkRecognizedAt));
        return null;
      }
    }

    public virtual TelemetryStateIcmEvacuation EvacuationState
    {
      get
      {
        // With zero or one device that device is used as is; with several, only virtual ICMs and
        // AlphaScouts whose function is neither repeater nor beeper count, so a relay device does
        // not hold back the group's evacuation state.
        List<IIcm> list = _dataProvider.Items.Count() <= 1 ? _dataProvider.Items.ToList() : _dataProvider.Items.Where(item => item is IVirtualIcm || item is IAlphaScout icm && !icm.Function.IsIn(TelemetryStateIcmFunction.REPEATER, TelemetryStateIcmFunction.BEEPER)).ToList();
        if (!list.Any())
          return TelemetryStateIcmEvacuation.NONE;
        // The lowest enum value among the kept devices wins; the empty guard above is needed
        // because Min on a non-nullable selector throws on an empty list.
        return list.Min(item => item.Evacuation);
      }
    }

    public virtual IcmIncidentState IncidentState
    {
      get
      {
        // Same device filter as EvacuationState: with several devices, repeaters and beepers are
        // ignored.
        List<IIcm> list = _dataProvider.Items.Count() <= 1 ? _dataProvider.Items.ToList() : _dataProvider.Items.Where(item => item is IVirtualIcm || item is IAlphaScout icm && !icm.Function.IsIn(TelemetryStateIcmFunction.REPEATER, TelemetryStateIcmFunction.BEEPER)).ToList();
        if (!list.Any())
          return IcmIncidentState.None;
        // Precedence: all Finished, then all OnWayBack, then any OnLocation, any OnWayBack, any
        // Finished, StartedBreathing, Activated. For example, one Finished device plus one Activated device gives
        // Finished.
        if (list.All(item => item.IncidentState == IcmIncidentState.Finished))
          return IcmIncidentState.Finished;
        if (list.All(item => item.IncidentState == IcmIncidentState.OnWayBack))
          return IcmIncidentState.OnWayBack;
        if (list.Any(item => item.IncidentState == IcmIncidentState.OnLocation))
        {
          list.Any(item => item is PhysicalIcm physicalIcm && physicalIcm.IsManualSet());
          return IcmIncidentState.OnLocation;
        }
        if (list.Any(item => item.IncidentState == IcmIncidentState.OnWayBack))
        {
          list.Any(item => item is PhysicalIcm physicalIcm && physicalIcm.IsManualSet());
          return IcmIncidentState.OnWayBack;
        }
        if (list.Any(item => item.IncidentState == IcmIncidentState.Finished))
          return IcmIncidentState.Finished;
        if (list.Any(item => item.IncidentState == IcmIncidentState.StartedBreathing))
          return IcmIncidentState.StartedBreathing;
        if (list.Any(item => item.IncidentState == IcmIncidentState.Activated))
          return IcmIncidentState.Activated;
        return IcmIncidentState.None;
      }
    }

    public IObservableCollection<RadioLinkState> RadioLinkStates { get; private set; }

    public bool IsAlphaMitterAttached
    {
      get
      {
        // Repeater and beeper groups never report an attached mitter; otherwise a virtual ICM, a
        // connected AlphaMitter, a companion AlphaScout with a manually attached cylinder or any
        // virtual cylinder is enough.
        if (!IsBeeper && !IsRepeater)
          return _dataProvider.Items.Any(item => item is VirtualIcm || item.Peripherals.OfType<IAlphaMitter>().Any(alphaMitter => alphaMitter.IsConnected) ||
            (item is IAlphaScout scout && scout.IsCompanionWithManuallyAttachedCylinder) || item.Peripherals.OfType<IVirtualCylinder>().Any());
        return false;
      }
    }

    public virtual string Mission => null;

    public virtual string Order => null;

    public virtual string Location => null;

    public virtual string Sector => null;

    public virtual string Description => null;

    public virtual ITelemetryTimerViewModel TimerViewModel
    {
      get => _timerViewModel;
      // Raises a change notification only when the instance actually changes, and disposes the
      // previous timer view-model once the field points to the new one.
      protected set
      {
        ITelemetryTimerViewModel previous = _timerViewModel;
        _timerViewModel = value;
        if (!ReferenceEquals(previous, _timerViewModel))
          NotifyOfPropertyChange(() => TimerViewModel);
        previous.SafeDispose();
      }
    }

    protected ITelemetryService TelemetryService => _telemetryService;

    [ImportingConstructor]
    public TelemetryMonitoringMainSubViewModel(ITelemetryMonitoringItemInitValues initValues, T dataProvider)
    {
      _serviceLocator = initValues.ServiceLocator;
      _telemetryService = initValues.TelemetryService;
      _displayTimerType = initValues.DisplayTimerType;
      _dataProvider = dataProvider;
      // Created before the child view-models and the service hookup, because events and the timer
      // callback can read it from then on.
      RadioLinkStates = new BindableCollection<RadioLinkState>();
      _cylinderViewModel = new TelemetryCylinderViewModel(initValues, dataProvider);
      _altairViewModel = new TelemetryAltairViewModel(initValues, dataProvider);
      _serviceLocator.Resolve<IEventAggregator>().Subscribe(this);
      // Attaching starts the periodic Invalidate, so _telemetryService and _dataProvider must
      // already be assigned here.
      AttachToService(_telemetryService);
      // Builds the initial timer view-model, which needs TelemetryService for the current system
      // time.
      UpdateTimer();
    }

    public override void Dispose(bool disposing, bool disposed)
    {
      // Unsubscribes first so no SettingsChangedMessage reaches a view-model whose timer and
      // children are being disposed.
      _serviceLocator.Resolve<IEventAggregator>().Unsubscribe(this);

      _timerViewModel.SafeDispose();
      _cylinderViewModel.SafeDispose();
      _altairViewModel.SafeDispose();

      // Detaching also removes the periodic timer; it is skipped when the object was already
      // disposed.
      if (!disposed && _telemetryService != null)
        DetachFromService(_telemetryService);
      _telemetryService = null;
      _dataProvider = default(T);
      base.Dispose(disposing, disposed);
    }

    public void Invalidate()
    {
      // Timer ticks can still arrive after Dispose has cleared the provider, so they are ignored
      // then.
      if (_dataProvider == null)
        return;
      UpdateRadioLinkStates();
      UpdatePeripherals();
      UpdateTimer();
      // Caliburn's Refresh raises a change notification for every property, so all bound
      // aggregates are re-read once per tick.
      Refresh();
    }

    public virtual void Handle(SettingsChangedMessage message)
    {
      // The new timer type is read from the global settings; UpdateTimer then replaces the timer
      // view-model if its type no longer matches.
      _displayTimerType = _serviceLocator.Resolve<IGlobalSettingMapper>().DisplayTimerType;
      NotifyOfPropertyChange(() => Cylinder);
      UpdateTimer();
    }

    protected virtual void UpdateRadioLinkStates()
    {
      if (_dataProvider == null || _dataProvider.Items == null)
        return;
      // A fresh collection replaces the old one rather than being edited, and the property change
      // is raised afterwards. Flags are added per device, so two devices with low battery give
      // BatteryLow twice.
      BindableCollection<RadioLinkState> collection = new BindableCollection<RadioLinkState>();
      List<IIcm> items = _dataProvider.Items.ToList();
      for (int index = 0; index < items.Count(); ++index)
      {
        if (items[index].DeviceStatus.Contains(IcmStatusFlag.BatteryLow))
          collection.Add(RadioLinkState.BatteryLow);
        if (items[index].DeviceStatus.Contains(IcmStatusFlag.TemperatureHigh))
          collection.Add(RadioLinkState.TemperatureHigh);
        if (items[index].DeviceStatus.Contains(IcmStatusFlag.PassAlarmByLackOfMotion) || items[index].DeviceStatus.Contains(IcmStatusFlag.PassAlarmByManual))
          collection.Add(RadioLinkState.PassAlarm);
        if (items[index] is IAlphaScout alphaScout)
        {
          // Link state priority for an AlphaScout: lost, then relayed, then active.
          if (alphaScout.HasLostLink)
            collection.Add(RadioLinkState.RadioLinkLost);
          else if (alphaScout.IsRelayed)
            collection.Add(RadioLinkState.RadioLinkRepeated);
          else
            collection.Add(RadioLinkState.RadioLinkActive);
          IAltair altair = items[index].Peripherals.FirstOfTypeOrNull<IAltair>();
          // An Altair alarm adds PassAlarm only if no earlier flag in this collection, from any
          // device, already added it.
          if (altair != null && altair.AlarmStatus != IcmStatus.AltairDeviceAlarm.None && !collection.Contains(RadioLinkState.PassAlarm))
            collection.Add(RadioLinkState.PassAlarm);
        }
        else if (items[index] is IVirtualIcm virtualIcm)
        {
          // A virtual ICM shows a running manual pressure calculation once it has a start time and
          // a stopped one otherwise.
          if (virtualIcm.StartedAt != null)
            collection.Add(RadioLinkState.ManualPressureCalculationRunning);
          else if (!virtualIcm.StartedAt.HasValue)
            collection.Add(RadioLinkState.ManualPressureCalculationStopped);
        }
      }
      RadioLinkStates = collection;
      NotifyOfPropertyChange(() => RadioLinkStates);
    }

    protected virtual void UpdatePeripherals()
    {
      _cylinderViewModel.Invalidate();
      _altairViewModel.Invalidate();
    }

    /// <summary>
    /// The smallest corrected remaining time among devices where breathing has been recognised.
    /// </summary>
    private TimeSpan? GetRemainingTime() => _dataProvider.Items.Where(icm => icm.StartBreathingRecognizedAt.HasValue).Min(item => item.GetCorrectedRemainingTime());

    /// <summary>
    ///   Update the property <see cref="TimerViewModel" />.
    /// </summary>
    protected virtual void UpdateTimer()
    {
      // With no devices the timer view-model is cleared, and the old one is disposed by the
      // setter.
      if (!_dataProvider.Items.Any())
      {
        TimerViewModel = null;
        return;
      }
      DateTime now = TelemetryService.SystemTime;
      switch (_displayTimerType)
      {
        case DisplayTimerType.RemainingTime:
          // The existing remaining-time view-model is reused when the current timer already has
          // that type; otherwise a new one is created and assigned through the setter, which
          // disposes the old timer.
          if (!      (_timerViewModel is TelemetryTimerRemainingTimeViewModel viewModel))
            viewModel = (TimerViewModel = new TelemetryTimerRemainingTimeViewModel { Time = GetRemainingTime() }) as TelemetryTimerRemainingTimeViewModel;
          else
            viewModel.Time = GetRemainingTime();
          // Values are kept between zero and 254 minutes: 300 minutes and minus 3 minutes both
          // show as zero, while 30 minutes stays 30.
          if (viewModel.Time != null && viewModel.Time.Value.TotalMinutes > 254.0)
            viewModel.Time = TimeSpan.Zero;
          if (!viewModel.Time.HasValue || !(viewModel.Time < TimeSpan.Zero))
            break;
          viewModel.Time = TimeSpan.Zero;
          break;
        case DisplayTimerType.SinceStartedBreathing:
          // Null when no device has recognised breathing; otherwise the earliest time, where
          // devices without a timestamp count as now. For example, devices at 10:02 and without a
          // time, at now 10:10, give 10:02.
          DateTime? startedBreathingAt = !_dataProvider.Items.Where(item => item.StartBreathingRecognizedAt.HasValue).ToList().Any() ? new DateTime?() : _dataProvider.Items.Min(item => item.StartBreathingRecognizedAt ?? now);
          // As with remaining time, a matching existing view-model is reused and only its start
          // time is updated.
          if (!(_timerViewModel is TelemetryTimerSinceStartedBreathingViewModel breathingViewModel))
            TimerViewModel = breathingViewModel = new TelemetryTimerSinceStartedBreathingViewModel(TelemetryService);
          breathingViewModel.StartedBreathingAt = startedBreathingAt;
          break;
      }
    }

    #region Service

    protected virtual void AttachToService(ITelemetryService telemetryService)
    {
      telemetryService.PropertyChanged += TelemetryServiceOnPropertyChanged;
      telemetryService.IcmChanged += TelemetryServiceOnIcmChanged;
      telemetryService.PeripheralChanged += TelemetryServiceOnPeripheralChanged;
      telemetryService.IcmPeripheralsChanged += TelemetryServiceOnIcmPeripheralsChanged;
      // Every 150 ms the service calls Invalidate, which rebuilds radio-link states, peripherals
      // and the timer even when no event arrived.
      _telemetryService.AddTimer(this, TimeSpan.FromMilliseconds(150.0), Invalidate);
    }

    protected virtual void DetachFromService(ITelemetryService telemetryService)
    {
      telemetryService.PropertyChanged -= TelemetryServiceOnPropertyChanged;
      telemetryService.IcmChanged -= TelemetryServiceOnIcmChanged;
      telemetryService.PeripheralChanged -= TelemetryServiceOnPeripheralChanged;
      telemetryService.IcmPeripheralsChanged -= TelemetryServiceOnIcmPeripheralsChanged;
      // The timer is registered with this instance as its key, so removing it by the same
      // reference stops the periodic Invalidate.
      _telemetryService.RemoveTimer(this);
    }

    private void TelemetryServiceOnPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      // Of the service's own properties only SystemTime is forwarded to the view.
      if (e.PropertyName == PropertyNameSystemTime)
        NotifyOfPropertyChange(() => SystemTime);
    }

    protected virtual void TelemetryServiceOnIcmChanged(IIcm sender, PropertyChangedEventArgs args)
    {
      // The service reports changes for all devices; events for devices outside this tile's
      // provider are ignored.
      if (!_dataProvider.Items.Contains(sender))
        return;
      switch (args.PropertyName)
      {
        // Each case refreshes only the aggregates that read the changed device property; timestamp
        // changes affect both IncidentState and IncidentStateTime.
        case "State":
          UpdateRadioLinkStates();
          break;
        case "DeviceStatus":
          NotifyOfPropertyChange(() => IncidentState);
          NotifyOfPropertyChange(() => IncidentStateTime);
          UpdateRadioLinkStates();
          break;
        case "LostLinkRecognizedAt":
          NotifyOfPropertyChange(() => LostLinkRecognizedAt);
          break;
        case "StartedAt":
          NotifyOfPropertyChange(() => IncidentState);
          NotifyOfPropertyChange(() => IncidentStateTime);
          UpdateRadioLinkStates();
          break;
        case "StartBreathingRecognizedAt":
          NotifyOfPropertyChange(() => IncidentState);
          NotifyOfPropertyChange(() => IncidentStateTime);
          UpdateTimer();
          break;
        case "IncidentStartedAt":
          NotifyOfPropertyChange(() => IncidentState);
          NotifyOfPropertyChange(() => IncidentStateTime);
          break;
        case "OnWayHomeStartedAt":
          NotifyOfPropertyChange(() => IncidentState);
          NotifyOfPropertyChange(() => IncidentStateTime);
          break;
        case "FinishedAt":
          NotifyOfPropertyChange(() => IncidentState);
          NotifyOfPropertyChange(() => IncidentStateTime);
          break;
        case "Evacuation":
          NotifyOfPropertyChange(() => EvacuationState);
          break;
        case "RemainingTime":
          UpdateTimer();
          break;
      }
    }

    private void TelemetryServiceOnIcmPeripheralsChanged(IIcm sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs args)
    {
      // A device's peripheral list changing can change the mitter flag, the device functions and
      // the cylinder, so all are re-notified and the cylinder view-model is recomputed.
      if (!_dataProvider.Items.Contains(sender))
        return;
      NotifyOfPropertyChange(() => IsAlphaMitterAttached);
      NotifyOfPropertyChange(() => IsBeeper);
      NotifyOfPropertyChange(() => IsRepeater);
      NotifyOfPropertyChange(() => IsCompanion);
      NotifyOfPropertyChange(() => Cylinder);
      Cylinder.Invalidate();
    }

    private void TelemetryServiceOnPeripheralChanged(IPeripheral sender, PropertyChangedEventArgs args)
    {
      // Ignores peripherals that belong to none of this tile's devices.
      if (!_dataProvider.Items.Any(item => item.Peripherals.Contains(sender)))
        return;
      if (sender is IAlphaMitter)
      {
        NotifyOfPropertyChange(() => IsAlphaMitterAttached);
        NotifyOfPropertyChange(() => IsBeeper);
        NotifyOfPropertyChange(() => IsRepeater);
        NotifyOfPropertyChange(() => IsCompanion);
      }
      string propertyName = args.PropertyName;
      // Only pressure changes refresh the cylinder; other property changes of an AlphaMitter still
      // update the flags above.
      if (!(propertyName == "CurrentPressure") && !(propertyName == "MaxPressure"))
        return;
      NotifyOfPropertyChange(() => Cylinder);
      Cylinder.Invalidate();
    }

    #endregion Service

    #region Helper

    private bool AreAllDevicesHaveFunction(TelemetryStateIcmFunction function)
    {
      if (_dataProvider == null || _dataProvider.Items == null)
        return false;
      List<IIcm> items = _dataProvider.Items.ToList();
      // An empty device list gives false rather than the true that All would return, and a virtual
      // ICM anywhere in the list makes the result false.
      return items.Any() && items.All(item => item is IAlphaScout && ((IAlphaScout) item).Function == function);
    }

    #endregion Helper
  }
}
