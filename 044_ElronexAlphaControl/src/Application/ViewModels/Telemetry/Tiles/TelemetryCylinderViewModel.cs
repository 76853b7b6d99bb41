using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;
using Elronex.A2.Core.Telemetry;
using Elronex.AlphaControl.Application.Base;
using Elronex.AlphaControl.Domain.Mapper;
using Elronex.AlphaService.Database;
using Elronex.AlphaService.Telemetry.Devices;
using Elronex.AlphaService.Telemetry.Devices.Handhelds;
using Elronex.AlphaService.Telemetry.Devices.Peripherals;
using Elronex.Device.AlphaBase.Messages;
using Elronex.Library;
using Elronex.Library.Extensions;
using Elronex.Library.Measures;

namespace Elronex.AlphaControl.Application.ViewModels.Telemetry.Tiles
{
  /// <summary>
  /// Qelt das View Model des Kachel Cylinder
  /// </summary>
  public class TelemetryCylinderViewModel : ViewModelBase, ITelemetryCylinderViewModel
  {
    /// <summary>
    /// Shared by every instance and built on first use, so the compliance setting and thresholds
    /// read at that moment stay in force until ResetPressureAlarmValues clears it.
    /// </summary>
    private static IPressureAlarmCalculator TelemetryPressureAlarmCalculator;

    private ITelemetryMonitoringItemInitValues _initValues;
    private PressureScale _pressureUnits;
    private ITelemetryMonitoringIcmDataProvider _dataProvider;

    /// <summary>
    /// Konstruktor
    /// </summary>
    /// <param name="initValues"><see cref="ITelemetryMonitoringItemInitValues"/></param>
    /// <param name="dataProvider"><see cref="ITelemetryMonitoringIcmDataProvider"/></param>
    [ImportingConstructor]
    public TelemetryCylinderViewModel(ITelemetryMonitoringItemInitValues initValues, ITelemetryMonitoringIcmDataProvider dataProvider)
    {
      _initValues = initValues;
      _dataProvider = dataProvider;
      // The unit is read once here; later changes to the global setting reach this tile only
      // through the PressureUnits setter.
      _pressureUnits = GlobalSettingMapper.PressureScale;
      AttachToService(_initValues.TelemetryService);
    }

    #region ITelemetryCylinderViewModel

    /// <summary>
    /// derzeit gemessener Flaschendruck
    /// </summary>
    public IPressure CurrentPressure
    {
      get
      {
        // Lowest current pressure among the valid wearers, each taken from the first cylinder of
        // its device. Min over an empty sequence of a reference type yields null, which leads to
        // the zero result below.
        var currentPressure = ValidItems().Min(item => item.Peripherals.OfType<ICylinder>().First().CurrentPressure);
        if (currentPressure != null)
        {
          var currentPressureWithUnits = new PressureValuesWithUnits();
          currentPressureWithUnits.Bar = currentPressure.Bar;
          currentPressureWithUnits.Psi = currentPressure.Psi;
          currentPressureWithUnits.PressureUnits = _pressureUnits;
          return currentPressureWithUnits;
        }

        // With no valid wearer the tile shows 0 bar and 0 psi instead of failing.
        var emptynWithUnits = new PressureValuesWithUnits();
        emptynWithUnits.Bar = 0;
        emptynWithUnits.Psi = 0;
        emptynWithUnits.PressureUnits = _pressureUnits;
        return emptynWithUnits;
      }
    }

    /// <summary>
    /// Nenndruck des eingeschraubten Flaschenventils
    /// </summary>
    public IPressure MaxPressure
    {
      get
      {
        // Highest rated pressure among the valid wearers; with none, Max yields null and the tile
        // shows zero, as for CurrentPressure.
        var maxPressure = ValidItems().Max(item => item.Peripherals.OfType<ICylinder>().First().MaxPressure);
        if (maxPressure != null)
        {
          var maxPressureWithUnits = new PressureValuesWithUnits();
          maxPressureWithUnits.Bar = maxPressure.Bar;
          maxPressureWithUnits.Psi = maxPressure.Psi;
          maxPressureWithUnits.PressureUnits = _pressureUnits;
          return maxPressureWithUnits;
        }

        var emptynWithUnits = new PressureValuesWithUnits();
        emptynWithUnits.Bar = 0;
        emptynWithUnits.Psi = 0;
        emptynWithUnits.PressureUnits = _pressureUnits;
        return emptynWithUnits;
      }
    }

    /// <summary>
    /// Druckeinheit
    /// </summary>
    public PressureScale PressureUnits
    {
      get
      {
        return _pressureUnits;
      }

      set
      {
        _pressureUnits = value;
      }
    }

    #endregion // ITelemetryCylinderViewModel

    #region Services

    /// <summary>
    /// <see cref="ITelemetryService"/>
    /// </summary>
    protected ITelemetryService TelemetryService
    {
      get
      {
        return _initValues.TelemetryService;
      }
    }

    /// <summary>
    /// A2 global Mapper
    /// </summary>
    protected IGlobalSettingMapper GlobalSettingMapper
    {
      get
      {
        // Resolved again on every access, not cached.
        return _initValues.ServiceLocator.Resolve<IGlobalSettingMapper>();
      }
    }

    /// <summary>
    /// Datenquelle für die Telemetriedaten eines einzelnen Icms
    /// </summary>
    protected IEnumerable<IIcm> Items
    {
      get
      {
        return _dataProvider.Items;
      }
    }

    #endregion // Services

    /// <summary>
    /// Setzt die gecachten Warnungswerte zurück
    /// </summary>
    public static void ResetPressureAlarmValues()
    {
      // The next GetPressureAlarm call rebuilds the calculator, so changed compliance or threshold
      // settings only take effect after this reset.
      TelemetryPressureAlarmCalculator = null;
    }

    /// <summary>
    /// Ermittelt den <see cref="PressureAlarm"/> für einen Cylinder.
    /// Es kann ob eine Warnung oder eine Alarmierung.
    /// </summary>
    /// <param name="viewModel"><see cref="ITelemetryCylinderViewModel"/></param>
    /// <returns><see cref="PressureAlarm"/></returns>
    public static PressureAlarm GetPressureAlarm(ITelemetryCylinderViewModel viewModel)
    {
      return GetPressureAlarm(viewModel.CurrentPressure, viewModel.MaxPressure);
    }

    /// <summary>
    /// Ermittelt den <see cref="PressureAlarm"/> für einen Cylinder.
    /// Es kann ob eine Warnung oder eine Alarmierung.
    /// </summary>
    /// <param name="cylinder"><see cref="ICylinder"/></param>
    /// <returns><see cref="PressureAlarm"/></returns>
    public static PressureAlarm GetPressureAlarm(ICylinder cylinder)
    {
      return GetPressureAlarm(cylinder.CurrentPressure, cylinder.MaxPressure);
    }

    /// <summary>
    /// Ermittelt den <see cref="PressureAlarm"/> für einen Cylinder.
    /// Es kann ob eine Warnung oder eine Alarmierung.
    /// </summary>
    /// <param name="currentPressure"><see cref="IPressure"/></param>
    /// <param name="maxPressure"><see cref="IPressure"/></param>
    /// <returns><see cref="PressureAlarm"/></returns>
    public static PressureAlarm GetPressureAlarm(IPressure currentPressure, IPressure maxPressure)
    {
      if (TelemetryPressureAlarmCalculator == null)
      {
        // Every setting other than Nfpa falls back to the EN rules.
        if (ServiceLocator.Instance.Resolve<IGlobalSettingMapper>().PressureThresholdCompliance != PressureThresholdCompliance.Nfpa)
        {
          TelemetryPressureAlarmCalculator = new PressureAlarmComplianceEn();
        }
        else
        {
          TelemetryPressureAlarmCalculator = new PressureAlarmComplianceNfpa();
        }
      }

      return TelemetryPressureAlarmCalculator.GetPressureAlarm(currentPressure, maxPressure);
    }

    #region IViewModelBase

    /// <summary>
    /// <see cref="ViewModelBase.Dispose(bool,bool)"/>
    /// </summary>
    public override void Dispose(bool disposing, bool disposed)
    {
      // Unsubscribing here keeps the telemetry service from holding this view model alive after
      // disposal.
      if (!disposed)
      {
        if (TelemetryService != null)
        {
          DetachFromService(TelemetryService);
        }
      }

      // Cleared after detaching, because detaching reads the service through _initValues.
      _initValues = null;
      _dataProvider = null;

      base.Dispose(disposing, disposed);
    }

    #endregion // IViewModelBase

    #region ITelemetryMonitoringItem

    /// <summary>
    /// Refreh des ViewModels
    /// </summary>
    public void Invalidate()
    {
      base.Refresh();
    }

    #endregion // ITelemetryMonitoringItem

    #region Events

    /// <summary>
    /// Wer das ViewModel als Observer an den Event binden
    /// </summary>
    /// <param name="telemetryService">Telemetrie Service</param>
    protected virtual void AttachToService(ITelemetryService telemetryService)
    {
      telemetryService.PeripheralChanged += TelemetryServiceOnPeripheralChanged;
    }

    /// <summary>
    /// Das ViewModel von Event lösen
    /// </summary>
    /// <param name="telemetryService">Telemetrie Service</param>
    protected virtual void DetachFromService(ITelemetryService telemetryService)
    {
      telemetryService.PeripheralChanged -= TelemetryServiceOnPeripheralChanged;
    }

    private void TelemetryServiceOnPeripheralChanged(IPeripheral sender, PropertyChangedEventArgs args)
    {
      // Only changes to a peripheral of one of this tile's devices raise a notification.
      if (Items.All(item => !item.Peripherals.Contains(sender)))
      {
        return;
      }

      // The property names are matched as strings, so renaming CurrentPressure or MaxPressure on
      // the peripheral silently stops updates.
      switch (args.PropertyName)
      {
        case "CurrentPressure":
          NotifyOfPropertyChange(() => CurrentPressure);
          break;
        case "MaxPressure":
          NotifyOfPropertyChange(() => MaxPressure);
          break;
      }
    }

    #endregion // Events

    private IEnumerable<IIcm> ValidItems()
    {
      // A device counts when it is virtual or has a connected AlphaMitter or a virtual cylinder,
      // is virtual or an AlphaScout not a repeater or beeper, and carries at least one cylinder. The
      // last condition keeps First() in the pressure getters from throwing.
      return Items.Where(item =>
      {
        return item is VirtualIcm || item.Peripherals.OfType<IAlphaMitter>().Any(alphaMitter => alphaMitter.IsConnected) || item.Peripherals.OfType<IVirtualCylinder>().Any();
      }).Where(item => item is VirtualIcm || item is IAlphaScout && !((IAlphaScout)item).Function.IsIn(Elronex.AlphaService.Telemetry.Messages.TelemetryStateIcmFunction.REPEATER, Elronex.AlphaService.Telemetry.Messages.TelemetryStateIcmFunction.BEEPER)).Where(item => item.Peripherals.OfType<ICylinder>().Any());
    }
  }
}
