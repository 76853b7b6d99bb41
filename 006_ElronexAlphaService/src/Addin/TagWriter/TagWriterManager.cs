/*
 * Keeps the list of tag writers that are present and answers bus requests about them. On Arrived,
 * a discovery message adds a wrapper built by the factory; on Removed, it removes that wrapper and
 * disposes it. List requests report each writer and whether an endpoint holds it, and connect
 * requests bind a free writer to the sender. The handlers guard the list with lock(this), while
 * Dispose locks the list itself.
 */
using System;
using System.Linq;
using Elronex.AlphaService.Contracts;
using Elronex.AlphaService.Messages;
using Elronex.Device.TagWriter.Messages;
using Elronex.Library;
using Elronex.ServiceBus;
using NLog;

namespace Elronex.AlphaService.Addin.TagWriter
{
	// TagWriterManager - TagWriter routing manager
	internal class TagWriterManager : IDisposable
	{
		private static readonly Logger Logger = NLogManager.GetLogger(typeof(TagWriterManager));

		private readonly IDisposableList<ITagWriter> _TagWriters = new DisposableList<ITagWriter>();
		private IServiceBus _serviceBus = ServiceLocator.Instance.Resolve<IServiceBusFactory>().Create(ServiceBusEndPointNames.TagWriter);

		public TagWriterManager()
		{
			Logger.Debug("Starting");
			// Registers protobuf types from the assembly that holds TagWriterRawData with the
			// shared serializer, before any subscription is set up.
			Elronex.AlphaService.Messages.Serializer.Instance.AppendProtoBufsFromAssembly(typeof(TagWriterRawData).Assembly);
			SetupServiceBus();
		}

		public void Dispose()
		{
			Logger.Debug("Disposing");

			if (_serviceBus != null)
			{
				_serviceBus.Dispose();
				_serviceBus = null;
			}

			lock (_TagWriters)
			{
				_TagWriters.Dispose();
			}
		}

		private void SetupServiceBus()
		{
			_serviceBus.Subscribe((IMessageArgs sender, TagWriterDiscoveryStateChanged message) =>
				{
					switch (message.DeviceState)
					{
						case Device.TagWriter.DiscoveryState.Arrived:
							DeviceAdded(message);
							break;
						case Device.TagWriter.DiscoveryState.Removed:
							DeviceRemoved(message);
							break;
						default:
							// Any state other than Arrived or Removed throws from inside the bus
							// handler.
							throw new ArgumentOutOfRangeException("DeviceState");
					}
				})
				.Subscribe((IMessageArgs args, AvailableTagWriterRequest message) => { _serviceBus.Reply(AvailableTagWriters(message)); })
				.Subscribe((IMessageArgs args, ConnectToTagWriterRequest message) => { _serviceBus.Reply(ConnectToTagWriter(args, message)); });
		}

		private void DeviceAdded(TagWriterDiscoveryStateChanged message)
		{
			var debugMessage = message as DebugTagWriterDiscoveryStateChanged;
			// A debug message carries its own device, so the overload that takes the device is
			// used.
			var device = debugMessage == null
				  ? ServiceLocator.Instance.Resolve<ITagWriterFactory>().Create(message.SerialId, message.Index, message.Description, (IntPtr)message.Handle)
				  : ServiceLocator.Instance.Resolve<ITagWriterFactory>().Create(message.SerialId, message.Index, message.Description, (IntPtr)message.Handle, debugMessage.Device);

			lock (this)
			{
				_TagWriters.Add(device);
			}

			Logger.Info("New TagWriter added: {0}", device.SerialNumber);
		}

		private void DeviceRemoved(TagWriterDiscoveryStateChanged message)
		{
			ITagWriter device;

			lock (this)
			{
				// Takes the first writer whose serial number is equal; the comparison is ordinal
				// and case-sensitive.
				device = _TagWriters.FirstOrDefault(item => item.SerialNumber.Equals(message.SerialId));
				if (device == null)
				{
					Logger.Warn("Cannot remove unknown TagWriter: {0}", message.SerialId);
					return;
				}
				Logger.Info("Removing TagWriter: {0}", device.SerialNumber);
				_TagWriters.Remove(device);
			}

			// Disposal happens outside the lock, so other handlers do not wait while the writer
			// sends its disconnect and closes its buses.
			device.Dispose();
		}

		private AvailableTagWriterResponse AvailableTagWriters(AvailableTagWriterRequest request)
		{
			var response = new AvailableTagWriterResponse();
			lock (this)
			{
				response.devices.AddRange(_TagWriters.Select(device => new AvailableTagWriterResponse.TagWriterDevice
				{
					serial_id = device.SerialNumber,
					blocked = !string.IsNullOrEmpty(device.ConnectedEndPoint),
					blocked_by = device.ConnectedEndPoint,
					description = device.Description
				}));
			}
			return response;
		}

		private ConnectToTagWriterResponse ConnectToTagWriter(IMessageArgs args, ConnectToTagWriterRequest request)
		{
			var response = new ConnectToTagWriterResponse
							   {
								   serial_id = request.serial_id,
								   state = ConnectToDeviceState.Ok
							   };
			try
			{
				lock (this)
				{
					// Find TagWriter by serial number
					ITagWriter device = _TagWriters.FirstOrDefault(d => d.SerialNumber == request.serial_id);
					if (device == null)
					{
						response.state = ConnectToDeviceState.DeviceNotConnected; // Device has not been connected
						// For an unknown serial number, the reply goes out only if the request was
						// addressed to this node; for any other request, null is returned.
						return (args.IsFor == Receiver.Me) ? response : null;
					}

					// Is device used by another peer?
					if (!string.IsNullOrEmpty(device.ConnectedEndPoint))
					{
						response.state = ConnectToDeviceState.DeviceAlreadyConnected; // "Device has already been connected to another endpoint"
						response.details = device.ConnectedEndPoint;
						return response;
					}

					// Connecting while the lock is held means two requests for the same free
					// writer cannot both pass the blocked check.
					device.ConnectToEndpoint(args.Sender);
				}
			}
			catch (Exception exception)
			{
				Logger.FatalException(string.Format("Error connecting to TagWriter {0}", request.serial_id), exception);
				response.state = ConnectToDeviceState.ConnectError;
				response.details = exception.Message;
				return response;
			}

			// Null means success, because ConnectToEndpoint has already sent the Connected
			// response.
			return null;
		}
	}
}
