/*
 * Presents the identity data of one base station for a telemetry tile. Every display property
 * casts the provider's BaseStation to IAlphaBase and reads the serial number, USB serial number or
 * firmware version from it, yielding null when the station is missing or not an IAlphaBase. The
 * service locator, telemetry service and data provider come from the constructor's arguments and
 * are held until Dispose. Invalidate asks the view to re-read all properties. Dispose unsubscribes
 * from the event aggregator, removes any timer registered for this instance and drops the
 * references.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Elronex.A2.Core.Telemetry;
using Elronex.AlphaControl.Domain;
using Elronex.AlphaControl.Foundation.CaliburnMicro;
using Elronex.AlphaControl.Presentation.Views.Telemetry.Tiles;
using Elronex.AlphaService.Telemetry.Devices.BaseStations;
using Elronex.Library;

namespace Elronex.AlphaControl.Application.ViewModels.Telemetry.Tiles
{
	[View(ViewType = typeof(TileDetailsBaseStationDeviceView))]
	public class TelemetryMonitoringBaseStationDeviceSubViewModel : ViewModelBase,
		ITelemetryMonitoringItemSubViewModelBase<ITelemetryMonitoringBaseStationDataProvider>
	{
		[ImportingConstructor]
		[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "<Ausstehend>")]
		public TelemetryMonitoringBaseStationDeviceSubViewModel(ITelemetryMonitoringItemInitValues initValues, ITelemetryMonitoringBaseStationDataProvider dataProvider)
		{
			_serviceLocator = initValues.ServiceLocator;
			_telemetryService = initValues.TelemetryService;
			_dataProvider = dataProvider;
		}

		#region Display-Properties
		public string SerialNumberHex
		{
			get { return (_dataProvider.BaseStation as IAlphaBase)?.SerialNumber; }
		}
		public string SerialNumber
		{
			get { return (_dataProvider.BaseStation as IAlphaBase)?.SerialNumber; }
		}
		public string UsbSerialNumberHex
		{
			get { return (_dataProvider.BaseStation as IAlphaBase)?.UsbSerialNumber; }
		}
		public string UsbSerialNumber
		{
			get { return (_dataProvider.BaseStation as IAlphaBase)?.UsbSerialNumber; }
		}
		public Version Firmware
		{
			get { return (_dataProvider.BaseStation as IAlphaBase)?.FirmwareVersion; }
		}
		#endregion

		#region IDisposable Implementation
		/// <summary>
		/// Runs the cleanup on every call, whatever disposing and disposed say; the telemetry
		/// service is null-checked because it is cleared below, while the locator is kept.
		/// </summary>
		public override void Dispose(bool disposing, bool disposed)
		{
			_serviceLocator.Resolve<Caliburn.Micro.IEventAggregator>().Unsubscribe(this);
			if (_telemetryService != null) _telemetryService.RemoveTimer(this);

			_telemetryService = null;
			_dataProvider = null;
			base.Dispose(disposing, disposed);
		}
		#endregion

		#region ITelemetryMonitoringItemSubViewModelBase Implementation
		public void Invalidate()
		{
			base.Refresh();
		}
		#endregion

		#region Fields
		private IServiceLocator _serviceLocator;
		private ITelemetryService _telemetryService;
		private ITelemetryMonitoringBaseStationDataProvider _dataProvider;
		#endregion
	}
}
