/*
 * Drives a status tile for a group of ICM devices taken from a data provider, computing per-stage
 * incident times, cylinder pressures and evacuation state across all items. Each getter recomputes
 * from the provider's Items on every read, so nothing is cached. The constructor takes the service
 * locator and telemetry service from the init values and subscribes to IcmChanged. The handler
 * skips devices outside the provider's Items and raises change notifications so the view reads the
 * getters again. Dispose detaches and clears the service and provider; after that the time and
 * pressure getters return null.
 */
using Caliburn.Micro;
using Elronex.A2.Core.Telemetry;
using Elronex.AlphaControl.Application.Services;
using Elronex.AlphaControl.Application.ViewModels.Items;
using Elronex.AlphaControl.Domain.Mapper;
using Elronex.AlphaControl.Foundation.CaliburnMicro;
using Elronex.AlphaControl.Presentation.Views.Telemetry.Tiles;
using Elronex.AlphaService.Telemetry.Devices;
using Elronex.AlphaService.Telemetry.Devices.Handhelds;
using Elronex.AlphaService.Telemetry.Devices.Peripherals;
using Elronex.AlphaService.Telemetry.Messages;
using Elronex.Device.AlphaBase.Messages;
using Elronex.Library;
using Elronex.Library.Measures;
using Elronex.Library.Units.Conversion;
using System;
using System.ComponentModel.Composition;
using System.Linq;
using System.Linq.Expressions;

namespace Elronex.AlphaControl.Application.ViewModels.Telemetry.Tiles
{
  [View(ViewType = typeof (TileDetailsStatusView))]
  public class TelemetryMonitoringItemStatusSubViewModel :
    ViewModelBase,
    ITelemetryMonitoringItemSubViewModelBase<ITelemetryMonitoringIcmDataProvider>
  {
    /// <summary>
    /// Resolves the settings mapper and event aggregator on each use instead of holding them.
    /// </summary>
    private IServiceLocator _serviceLocator;
    /// <summary>
    /// Kept so Dispose can detach the same handler that the constructor attached; set to null once
    /// disposed.
    /// </summary>
    private ITelemetryService _telemetryService;
    /// <summary>
    /// Source of Items for every aggregate below; null after Dispose, which the time and pressure
    /// helpers check for.
    /// </summary>
    private ITelemetryMonitoringIcmDataProvider _dataProvider;

    /// <summary>
    /// initValues must supply ServiceLocator and TelemetryService; the IcmChanged subscription made
    /// here stays active until Dispose detaches it.
    /// </summary>
    [ImportingConstructor]
    public TelemetryMonitoringItemStatusSubViewModel(
      ITelemetryMonitoringItemInitValues initValues,
      ITelemetryMonitoringIcmDataProvider dataProvider)
    {
      _serviceLocator = initValues.ServiceLocator;
      _telemetryService = initValues.TelemetryService;
      _dataProvider = dataProvider;
      AttachToService(_telemetryService);
    }

    public DateTime? DeviceAddedEscape
    {
      get
      {
        return DeviceAdded("Escape");
      }
    }

    public DateTime? DeviceAddedSecondMan
    {
      get
      {
        return DeviceAdded("SecondMan");
      }
    }

    public DateTime? DeviceAddedPortable
    {
      get
      {
        return DeviceAdded("Portable");
      }
    }

    public DateTime? DeviceAddedTic
    {
      get
      {
        return DeviceAdded("Tic");
      }
    }

    /// <summary>
    /// Converts the name to an IcmAddableDevices value with Icm.IcmAddableDevice and returns null
    /// if there is no match. Otherwise it returns the earliest non-null time that
    /// HasIcmAddableDevice reports across all items. For example, items reporting 08:15, null and
    /// 08:02 give 08:02. If no item reports a time, Min over the empty sequence of nullable values
    /// gives null.
    /// </summary>
    protected DateTime? DeviceAdded(string addedDevice)
    {
      IcmAddableDevices? addableDevice = AlphaService.Telemetry.Devices.Handhelds.Icm.IcmAddableDevice(addedDevice);

      if (addableDevice == null)
      {
        return null;
      }

      return _dataProvider.Items.Where(item => item.HasIcmAddableDevice(addableDevice) != null).Min(item => item.HasIcmAddableDevice(addableDevice));
    }

    /// <summary>
    /// The four stage times map onto IcmIncidentState. On the way uses StartedBreathing, and return
    /// uses OnWayBack.
    /// </summary>
    public DateTime? ActivatedTime
    {
      get
      {
        return GetIncidentStateTime(IcmIncidentState.Activated);
      }
    }

    public DateTime? OnWayTime
    {
      get
      {
        return GetIncidentStateTime(IcmIncidentState.StartedBreathing);
      }
    }

    public DateTime? AtLocationTime
    {
      get
      {
        return GetIncidentStateTime(IcmIncidentState.OnLocation);
      }
    }

    public DateTime? ReturnTime
    {
      get
      {
        return GetIncidentStateTime(IcmIncidentState.OnWayBack);
      }
    }

    /// <summary>
    /// Each stage pressure comes from the cylinders of items that reached that stage. It is null
    /// when none has a positive reading.
    /// </summary>
    public IPressure ActivatedPressure
    {
      get
      {
        return GetIncidentStatePressure(IcmIncidentState.Activated);
      }
    }

    public IPressure OnWayPressure
    {
      get
      {
        return GetIncidentStatePressure(IcmIncidentState.StartedBreathing);
      }
    }

    public IPressure AtLocationPressure
    {
      get
      {
        return GetIncidentStatePressure(IcmIncidentState.OnLocation);
      }
    }

    public IPressure ReturnPressure
    {
      get
      {
        return GetIncidentStatePressure(IcmIncidentState.OnWayBack);
      }
    }

    /// <summary>
    /// True only when the stage has a time and a positive pressure. A null pressure makes the
    /// lifted comparison false, so a stage with a time but no cylinder readings gives false.
    /// </summary>
    public bool HasActivatedPressure
    {
      get
      {
        return (ActivatedTime != null) && (ActivatedPressure?.Psi > 0.0);
      }
    }

    public bool HasOnWayPressure
    {
      get
      {
        return (OnWayTime != null) && (OnWayPressure?.Psi > 0.0);
      }
    }

    public bool HasAtLocationPressure
    {
      get
      {
        return (AtLocationTime != null) && (AtLocationPressure?.Psi > 0.0);
      }
    }

    public bool HasReturnPressure
    {
      get
      {
        return (ReturnTime != null) && (ReturnPressure?.Psi > 0.0);
      }
    }

    /// <summary>
    /// Read from the global settings mapper on each access. It is notified together with the time
    /// group, so a new scale shows at the next time-related change.
    /// </summary>
    public PressureScale PressureScale
    {
      get
      {
        return _serviceLocator.Resolve<IGlobalSettingMapper>().PressureScale;
      }
    }

    /// <summary>
    /// An empty item list returns NONE, because Min over an empty sequence of a non-nullable enum
    /// throws InvalidOperationException. Otherwise it returns the item whose Evacuation has the
    /// lowest underlying value.
    /// </summary>
    public TelemetryStateIcmEvacuation EvacuationState
    {
      get
      {
        if (!_dataProvider.Items.Any())
        {
          return TelemetryStateIcmEvacuation.NONE;
        }

        return _dataProvider.Items.Min(item => item.Evacuation);
      }
    }

    /// <summary>
    /// The event aggregator is unsubscribed on every call. The IcmChanged handler is detached only
    /// when the object is not yet disposed and the service is still set. Clearing both references
    /// makes the provider-based helpers return null, and the base dispose runs last.
    /// </summary>
    public override void Dispose(bool disposing, bool disposed)
    {
      _serviceLocator.Resolve<IEventAggregator>().Unsubscribe(this);

      if ((!disposed) && (_telemetryService != null))
      {
        DetachFromService(_telemetryService);
      }

      _telemetryService = null;
      _dataProvider = null;

      base.Dispose(disposing, disposed);
    }

    /// <summary>
    /// Refresh raises a change for every property. This is the way DeviceAdded* values reach the
    /// view, because the IcmChanged handler never names them.
    /// </summary>
    public void Invalidate()
    {
      Refresh();
    }

    /// <summary>
    /// Overrides of this method and DetachFromService must stay paired, so that Dispose removes
    /// exactly the handler added here.
    /// </summary>
    protected virtual void AttachToService(ITelemetryService telemetryService)
    {
      telemetryService.IcmChanged += TelemetryServiceOnIcmChanged;
    }

    protected virtual void DetachFromService(ITelemetryService telemetryService)
    {
      telemetryService.IcmChanged -= TelemetryServiceOnIcmChanged;
    }

    /// <summary>
    /// Notifications for ICMs outside this provider's Items are ignored, matched by Contains. A
    /// status or timestamp change raises every time, pressure, scale and Has* property, because
    /// each pressure is filtered by the same timestamps. An Evacuation change raises only
    /// EvacuationState, and all other property names are ignored.
    /// </summary>
    protected virtual void TelemetryServiceOnIcmChanged(IIcm sender, System.ComponentModel.PropertyChangedEventArgs args)
    {
      if (!_dataProvider.Items.Contains(sender))
      {
        return;
      }

      switch (args.PropertyName)
      {
        case nameof(IIcm.DeviceStatus):
        case nameof(IIcm.StartedAt):
        case nameof(IIcm.StartBreathingRecognizedAt):
        case nameof(IIcm.IncidentStartedAt):
        case nameof(IIcm.OnWayHomeStartedAt):
        case nameof(IIcm.FinishedAt):
          {
            NotifyOfPropertyChange(() => ActivatedTime);
            NotifyOfPropertyChange(() => OnWayTime);
            NotifyOfPropertyChange(() => AtLocationTime);
            NotifyOfPropertyChange(() => ReturnTime);
            NotifyOfPropertyChange(() => ActivatedPressure);
            NotifyOfPropertyChange(() => OnWayPressure);
            NotifyOfPropertyChange(() => AtLocationPressure);
            NotifyOfPropertyChange(() => ReturnPressure);
            NotifyOfPropertyChange(() => PressureScale);
            NotifyOfPropertyChange(() => HasActivatedPressure);
            NotifyOfPropertyChange(() => HasOnWayPressure);
            NotifyOfPropertyChange(() => HasAtLocationPressure);
            NotifyOfPropertyChange(() => HasReturnPressure);
            break;
          }
        case nameof(IIcm.Evacuation):
          {
            NotifyOfPropertyChange(() => EvacuationState);
            break;
          }
      }
    }

    /// <summary>
    /// The first three stages return the earliest timestamp across items, while OnWayBack and
    /// Finished return the latest. So two items starting home at 09:10 and 09:20 give 09:20. Null
    /// results from a disposed or empty provider, from no item having that timestamp, or from an
    /// unhandled state.
    /// </summary>
    private DateTime? GetIncidentStateTime(IcmIncidentState incidentState)
    {
      if ((_dataProvider == null) || (!_dataProvider.Items.Any()))
      {
        return null;
      }

      switch (incidentState)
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

    /// <summary>
    /// For items that reached the stage, the matching ICylinder peripherals are flattened and
    /// cylinders whose recorded psi for that stage is not positive are dropped. Min is then taken
    /// over the remaining recorded pressures. Any other state falls through with pressure still
    /// null.
    /// </summary>
    private IPressure GetIncidentStatePressure(IcmIncidentState incidentState)
    {
      if ((_dataProvider == null) || (!_dataProvider.Items.Any()))
      {
        return null;
      }

      IPressure pressure = null;

      switch (incidentState)
      {
        case IcmIncidentState.Activated:
          {
            // The psi filter stops zero readings from ever becoming the minimum. A cylinder
            // reading 0 psi is left out even when it is the only cylinder.
            var cylinders = _dataProvider.Items.Where(item => item.StartedAt != null).SelectMany(item => item.Peripherals.OfType<ICylinder>()).Where(item => item.History.StartedPressure.Psi > 0.0);
            pressure = (cylinders.Any()) ? cylinders.Min(item => item.History.StartedPressure) : null;
            break;
          }

        case IcmIncidentState.StartedBreathing:
          {
            var cylinders = _dataProvider.Items.Where(item => item.StartBreathingRecognizedAt != null).SelectMany(item => item.Peripherals.OfType<ICylinder>()).Where(item => item.History.StartBreathingRecognizedPressure.Psi > 0.0);
            pressure = (cylinders.Any()) ? cylinders.Min(item => item.History.StartBreathingRecognizedPressure) : null;
            break;
          }

        case IcmIncidentState.OnLocation:
          {
            var cylinders = _dataProvider.Items.Where(item => item.IncidentStartedAt != null).SelectMany(item => item.Peripherals.OfType<ICylinder>()).Where(item => item.History.IncidentStartedPressure.Psi > 0.0);
            pressure = (cylinders.Any()) ? cylinders.Min(item => item.History.IncidentStartedPressure) : null;
            break;
          }

        case IcmIncidentState.OnWayBack:
          {
            var cylinders = _dataProvider.Items.Where(item => item.OnWayHomeStartedAt != null).SelectMany(item => item.Peripherals.OfType<ICylinder>()).Where(item => item.History.OnWayHomeStartedPressure.Psi > 0.0);
            pressure = (cylinders.Any()) ? cylinders.Min(item => item.History.OnWayHomeStartedPressure) : null;
            break;
          }

        case IcmIncidentState.Finished:
          {
            var cylinders = _dataProvider.Items.Where(item => item.FinishedAt != null).SelectMany(item => item.Peripherals.OfType<ICylinder>()).Where(item => item.History.FinishedPressure.Psi > 0.0);
            pressure = (cylinders.Any()) ? cylinders.Min(item => item.History.FinishedPressure) : null;
            break;
          }
      }

      // The chosen Bar and Psi are copied into a new PressureValuesWithUnits tagged with the
      // current global PressureScale, instead of returning the cylinder's history object.
      if (pressure != null)
      {
        return new PressureValuesWithUnits
               {
                 Bar = pressure.Bar,
                 Psi = pressure.Psi,
                 PressureUnits = PressureScale
               };
      }

      return null;
    }
  }
}
