/*
 * Exposes one ICM device from a data provider as bindable properties for a telemetry tile's
 * details view. Device details are read only when the provider's Icm is an IAlphaScout; otherwise
 * they fall back to null or NORMAL. A timer registered with the telemetry service raises a change
 * notification for Duration every 500 ms, so the elapsed time keeps moving. Other values are
 * re-read when Invalidate refreshes all bindings. Dispose unsubscribes from the event aggregator,
 * removes the timer and drops the service and provider references.
 */
using System;
using System.ComponentModel.Composition;
using Elronex.AlphaControl.Application.ApplicationServices;
using Elronex.AlphaControl.Foundation.CaliburnMicro;
using Elronex.AlphaControl.Presentation.Views.Telemetry.Tiles;
using Elronex.AlphaService.Telemetry.Devices.Handhelds;
using Elronex.AlphaService.Telemetry.Messages;
using Elronex.A2.Core.Telemetry;
using Elronex.Library;
using Elronex.Library.Extensions;

namespace Elronex.AlphaControl.Application.ViewModels.Telemetry.Tiles
{
  [View(ViewType = typeof(TileDetailsIcmDeviceView))]
  public class TelemetryMonitoringIcmDeviceSubViewModel : ViewModelBase, ITelemetryMonitoringItemSubViewModelBase<ITelemetryMonitoringSingleIcmDataProvider>, IDisposable
  {
    private IServiceLocator _serviceLocator;
    private ITelemetryService _telemetryService;
    private ITelemetryMonitoringSingleIcmDataProvider _dataProvider;


    [ImportingConstructor]
    public TelemetryMonitoringIcmDeviceSubViewModel(ITelemetryMonitoringItemInitValues initValues, ITelemetryMonitoringSingleIcmDataProvider dataProvider)
    {
      _serviceLocator = initValues.ServiceLocator;
      _telemetryService = initValues.TelemetryService;

      _dataProvider = dataProvider;

      // The timer is registered under this instance, which is the key Dispose passes to
      // RemoveTimer. The callback only raises the notification, and Duration is recomputed when
      // the binding reads it.
      _telemetryService
        .AddTimer(this, TimeSpan.FromMilliseconds(500), () => NotifyOfPropertyChange("Duration"));
    }

    public DateTime? Enrolled
    {
      get { return _dataProvider.Icm.StartedAt; }
    }

    public TimeSpan? Duration
    {
      // Measured against the telemetry service's clock: SystemTime 10:05:30 and StartedAt 10:05:00
      // give 00:00:30. The result is null when no start time is set or after Dispose has cleared
      // the provider.
      get { return _dataProvider != null && _dataProvider.Icm.StartedAt.HasValue ? _telemetryService.SystemTime - _dataProvider.Icm.StartedAt.GetValueOrDefault() : (TimeSpan?) null; }
    }

    public string AlphaScoutSerial
    {
      get
      {
        IAlphaScout alphaScout = _dataProvider.Icm as IAlphaScout;
        if (alphaScout != null)
        {
          // Shows the serial twice: the ToHex form after a "0x" prefix, then the decimal value in
          // parentheses.
          return String.Format("0x{0} ({1})", alphaScout.SerialNumber.ToHex(), alphaScout.SerialNumber);
        }
        else
        {
          return null;
        }
      }
    }

    public Version AlphaScoutFirmware
    {
      get
      {
        IAlphaScout alphaScout = _dataProvider.Icm as IAlphaScout;
        if (alphaScout != null)
        {
          return alphaScout.SoftwareVersion;
        }
        else
        {
          return null;
        }
      }
    }

    public Version RadiomoduleFirmware
    {
      get
      {
        IAlphaScout alphaScout = _dataProvider.Icm as IAlphaScout;
        if (alphaScout != null)
        {
          return alphaScout.FirmwareVersion;
        }
        else
        {
          return null;
        }
      }
    }

    public int? AlphaMitter
    {
      get
      {
        IAlphaScout alphaScout = _dataProvider.Icm as IAlphaScout;
        // An id of 0 counts as no paired AlphaMitter and is shown as null.
        if (alphaScout != null && alphaScout.PairedAlphaMitterId != 0)
        {
          return alphaScout.PairedAlphaMitterId;
        }
        else
        {
          return null;
        }
      }
    }

    public int? PreferredBase
    {
      get
      {
        IAlphaScout alphaScout = _dataProvider.Icm as IAlphaScout;
        // As with AlphaMitter, a base station id of 0 is shown as null.
        if (alphaScout != null && alphaScout.PreferredBaseStationId != 0)
        {
          return alphaScout.PreferredBaseStationId;
        }
        else
        {
          return null;
        }
      }
    }

    public TelemetryStateIcmFunction Function
    {
      get
      {
        IAlphaScout alphaScout = _dataProvider.Icm as IAlphaScout;
        if (alphaScout != null)
        {
          return alphaScout.Function;
        }
        else
        {
          // The enum is not nullable, so devices that are not AlphaScouts report NORMAL.
          return TelemetryStateIcmFunction.NORMAL;
        }
      }
    }
    #region IDisposable implementation

    public override void Dispose(Boolean disposing, Boolean disposed)
    {
      // The event aggregator is resolved through the locator, which is why _serviceLocator is kept
      // and not cleared below.
      _serviceLocator.Resolve<Caliburn.Micro.IEventAggregator>().Unsubscribe(this);

      // After the first Dispose sets the service to null, a repeated call skips timer removal.
      if (_telemetryService != null)
      {
        _telemetryService.RemoveTimer(this);
      }

      _telemetryService = null;
      _dataProvider = null;

      // ReSharper disable once RedundantBaseQualifier
      base.Dispose(disposing, disposed);
    }
    #endregion

    /// <summary>
    /// Invalidate all bindings.
    /// </summary>
    public void Invalidate()
    {
      // Raises change notification for every property, so bindings re-read their values from the
      // provider.
      base.Refresh();
    }

  }
}
