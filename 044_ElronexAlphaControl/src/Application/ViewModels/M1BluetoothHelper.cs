/*
 * Connects to an M1 Bluetooth module and searches it for nearby devices, adding matching ones to
 * the owner's device list. A flag lets only one connection attempt run at a time, and a successful
 * connection becomes BluetoothModule, which a search requires. The search sends a find-devices
 * request and handles the reply in a callback. That callback hides the overlay, then either
 * reports an error or rebuilds the device list and tells the owner the search is done.
 */
using Caliburn.Micro;
using Elronex.AlphaControl.Domain.AlphaService;
using Elronex.AlphaControl.Domain.AlphaService.RemoteDeviceServices;
using Elronex.AlphaControl.Domain.Models;
using Elronex.AlphaControl.Domain.Scba;
using Elronex.AlphaControl.Infrastructure.AlphaService;
using Elronex.AlphaControl.Properties;
using Elronex.AlphaService.Messages;
using Elronex.Device.M1.Bt.Messages;
using OperationStatus = Elronex.Device.M1.Bt.Messages.OperationStatus;
using Elronex.Library;
using Elronex.Library.Extensions;
using NLog;
using System;
using System.Linq;

namespace Elronex.AlphaControl.Application.ViewModels
{
	public class M1BluetoothHelper : BluetoothHelperBase
	{
		private readonly string M1DeviceName = "M1";
		private readonly string M1DeviceNameUpdater = "Updater";

		public M1BluetoothHelper(IBluetoothOwner owner, IBlockableDeviceLocatorFactory deviceLocatorFactory, Logger logger, IEventAggregator messenger)
			: base(owner, ServiceLocator.Instance.Resolve<IM1ServiceBusFactory>(), deviceLocatorFactory, logger, messenger)
		{
		}

		protected override void TryConnectingToDevice(BluetoothModuleModel module, bool promptOnFail)
		{
			// The flag is cleared in the callback for both success and failure, so a failed
			// attempt allows a new one.
			if (module == null || _isConnectingToBluetoothModule)
				return;

			_isConnectingToBluetoothModule = true;

			var deviceService = new M1BluetoothModuleService(_serviceBusFactory);
			deviceService.Connect(module, (result, exception) =>
			{
				if (result == TagWriterConnectResult.Success)
				{
					BluetoothModule = deviceService;
				}
				else
				{
					Invoke.Async(deviceService.Dispose);
					if (promptOnFail)
					{
						Coroutine.BeginExecute(new Coroutines.MessengerErrorRoutine(result.ToString()).GetEnumerator());
					}
				}
				_isConnectingToBluetoothModule = false;

			});
		}

		public override void FindBluetoothDevices(string ServiceName)
		{
			if (BluetoothModule == null)
				return;

			// The visibility check and ShowOverlay share one lock, so a second call while a search
			// is shown returns without sending another request.
			lock (_lockObj)
			{
				if (_isOverlayVisible)
				{
					return;
				}
				ShowOverlay();
			}

			BluetoothModule.Send<M1BluetoothFindDevicesCompleteResponse>(new M1BluetoothFindDevicesRequest(), (result, exception) => {
				HideOverlay();

				if (exception != null)
				{
					ShowErrorMessage(Resources.MessageUnknownResponseHeader, exception.Message);
					return;
				}
				else if (result == null)
				{
					ShowErrorMessage(Resources.MessageTimeout);
				}
				else
				{
					if (result.status == OperationStatus.Success)
					{
						// Previous results and the selection are dropped only when the search
						// succeeds; on a failure status they stay as they were.
						Devices.Clear();
						SelectedDevice = null;

						// Filter-out all devices that don't have name that begins with M1 or Updater.
						var filteredDevices = from x in result.devices where x.name.StartsWith(M1DeviceName, StringComparison.Ordinal) || x.name.StartsWith(M1DeviceNameUpdater, StringComparison.Ordinal) select x;
						foreach (var foundDevice in filteredDevices)
						{
							// Replace swaps every occurrence, so a device named UpdaterA is listed
							// as M1A.
							foundDevice.name = foundDevice.name.Replace(M1DeviceNameUpdater, M1DeviceName); //Always show M1-names here
							// Each device found gets a new random GUID, so the same device found
							// in two searches has different GUIDs.
							var btDevice = new BluetoothDiscoveredDevice
							{
								address = foundDevice.address,
								address_as_long = (long)foundDevice.addressAsLong,
								name = foundDevice.name,
								guid = Guid.NewGuid().ToByteArray(),
							};

							var discoveredDevice = new ScbaBluetoothFirmwareDevice(BluetoothModule.RemoteNode, BluetoothModule.Device.Node, btDevice);
							var model = new BluetoothDeviceModel(discoveredDevice);
							Devices.Add(model);
						}

						_owner.NotifyOfPropertyChange(() => _owner.Devices);
					}
					else
					{
						ShowErrorMessage(result.status.ToString());
					}
				}

				_owner.SearchCompleted();
			});
		}
	}
}
