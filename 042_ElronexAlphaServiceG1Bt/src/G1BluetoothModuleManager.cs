/*
 * Answers two request types arriving on the G1 Bluetooth bus endpoint, both served by one
 * G1BluetoothModule built from the same bus factory. The constructor opens the bus, registers the
 * protobuf message types, creates the module and only then subscribes, so no handler runs before
 * the module exists. A discovery request refreshes the module and lists it when available, marked
 * blocked while another endpoint holds it. A connect request ties the module to the sender,
 * replying with a state only when the module is already in use or the attempt throws.
 */
using System;
using NLog;
using Elronex.AlphaService.Contracts;
using Elronex.Library.Extensions;
using Elronex.Library;
using Elronex.AlphaService.Messages;
using Elronex.ServiceBus;
using Elronex.Device.G1.Bt.Messages;

namespace Elronex.AlphaService.G1.Bt
{
	public sealed class G1BluetoothModuleManager : IDisposable
	{
		private static readonly Logger Logger = NLogManager.GetLogger(typeof(G1BluetoothModuleManager));
		private IServiceBus _serviceBus;
		private readonly IG1BluetoothModule _configBluetoothModule;
		private bool _diposed;

		public G1BluetoothModuleManager(IServiceBusFactory serviceBusFactory)
		{
			Logger.Debug("Starting");

			_serviceBus = serviceBusFactory.Create(ServiceBusEndPointNames.G1Bluetooth);

			Serializer.Instance.AppendProtoBufsFromAssembly(typeof(G1BluetoothStateChanged).Assembly);

			_configBluetoothModule = new G1BluetoothModule(serviceBusFactory);

			SetupServiceBus();
		}


		public void Dispose()
		{
			Logger.Debug("Disposing");
			Dispose(true);
		}

		private void Dispose(bool dispose)
		{
			// Runs the cleanup at most once; the flag is set even on the false path, so any later
			// call does nothing.
			if (!_diposed)
			{
				if (dispose)
				{
					TypeExtensions.SafeDispose(ref _serviceBus);
					_configBluetoothModule.Dispose();
				}
			}

			_diposed = true;
		}

		private void SetupServiceBus()
		{
			_serviceBus
				.Subscribe<AvailableG1BluetoothModuleRequest>((args, message) =>
				{
					_serviceBus.Reply(AvailableDevices());
				})
				.Subscribe<ConnectToG1BluetoothModuleRequest>((args, message) =>
				{
					_serviceBus.Reply(ConnectToDevice(args, message));
				});
		}

		private AvailableG1BluetoothModuleResponse AvailableDevices()
		{
			var response = new AvailableG1BluetoothModuleResponse();

			_configBluetoothModule.ForceRefresh();	// this initial call quick creates a bluetooth connection. Need to refresh

			// When the module is unavailable no device is added; blocked is true exactly when
			// ConnectedEndPoint is non-empty, and blocked_by then names that endpoint.
			if (_configBluetoothModule.IsAvailable)
				response.devices.Add(new BluetoothDiscoveredDevice
				{
					guid = _configBluetoothModule.Id.ToByteArray(),
					blocked = !string.IsNullOrEmpty(_configBluetoothModule.ConnectedEndPoint),
					blocked_by = _configBluetoothModule.ConnectedEndPoint
				});

			return response;
		}

		private ConnectToG1BluetoothModuleResponse ConnectToDevice(IMessageArgs args, ConnectToG1BluetoothModuleRequest request)
		{
			if (!_configBluetoothModule.IsAvailable)
				return null;

			var response = new ConnectToG1BluetoothModuleResponse
			{
				guid = request.guid,
				state = ConnectToDeviceState.Undefined
			};

			try
			{
				// An endpoint already holding the module keeps it: the requester gets
				// DeviceAlreadyInUse with that endpoint in details, and no connect is attempted.
				if (!string.IsNullOrEmpty(_configBluetoothModule.ConnectedEndPoint))
				{
					response.state = ConnectToDeviceState.DeviceAlreadyInUse;
					response.details = _configBluetoothModule.ConnectedEndPoint;
					return response;
				}

				_configBluetoothModule.ConnectToEndpoint(args.Sender);
			}
			catch (Exception e)
			{
				Logger.FatalException(string.Format("Error connecting to Bluetooth device {0}", new Guid(request.guid)), e);
				response.state = ConnectToDeviceState.Error;
				response.details = e.Message;
				return response;
			}

			// After a successful connect the handler replies null, the same as for an unavailable
			// module.
			return null;
		}
	}
}
