/*
 * Tracks attached tag writers and serves connection requests over the SLSTagWriter service bus
 * endpoint. Discovery messages add a writer, built by the resolved factory, or remove one by port
 * name. Availability requests list every writer with its id, port, version and whether an endpoint
 * holds it. Connect requests find a writer by serial id, refuse one already held, and otherwise
 * attach the sender with an SLS or M1 handler chosen by request type. The shared writer list is
 * read and changed under _syncObj.
 */
using System;
using System.Linq;
using Elronex.AlphaService.Contracts;
using Elronex.AlphaService.Messages;
using Elronex.Device;
using Elronex.Device.Contracts;
using Elronex.Device.SLS.TagWriter;
using Elronex.Library;
using Elronex.ServiceBus;
using NLog;

namespace Elronex.AlphaService.Addin.SLS
{
	internal class TagWriterManager : IDisposable
	{
		private readonly object _syncObj = new object();
		private readonly IDisposableList<ITagWriter> _TagWriters = new DisposableList<ITagWriter>();
		/// <summary>
		/// Field initializers run before the constructor body, so the bus exists before the
		/// serializer setup, but nothing is subscribed until SetupServiceBus.
		/// </summary>
		private IServiceBus _serviceBus = ServiceLocator.Instance.Resolve<IServiceBusFactory>().Create(ServiceBusEndPointNames.SLSTagWriter);
		private static readonly Logger Logger = NLogManager.GetLogger(typeof(TagWriterManager));

		#region .ctor

		public TagWriterManager()
		{
			Logger.Debug("Starting");

			// Protobuf types from the assembly holding SLSInfoRequest are added before any
			// subscription, so they are registered by the time handlers are attached.
			Elronex.AlphaService.Messages.Serializer.Instance.AppendProtoBufsFromAssembly(typeof(Elronex.Device.SLS.TagWriter.Messages.SLSInfoRequest).Assembly);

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
		#endregion

		#region Service Bus

		private void SetupServiceBus()
		{
			_serviceBus.Subscribe<TagWriterDiscoveryStateChanged>((sender, message) =>
				{
					switch (message.DeviceState)
					{
						case DiscoveryState.Added:
							DeviceAdded(message);
							break;
						case DiscoveryState.Removed:
							DeviceRemoved(message);
							break;
						default:
							// Any state other than Added or Removed throws inside the bus handler,
							// and no writer is added or removed.
							throw new ArgumentOutOfRangeException("DeviceState");
					}
				});

			// Subscribe returns the bus, so the calls chain; each reply is whatever the handler
			// returns, including null on a successful connect.
			_serviceBus
				.Subscribe<AvailableSLSTagWriterRequest>(
				(args, message) => _serviceBus.Reply(AvailableTagWriters(message)))
					.Subscribe<ConnectToSLSTagWriterRequest>(
					(args, message) => _serviceBus.Reply(ConnectToTagWriter(args, message)))
							.Subscribe<ConnectToM1TagWriterRequest>(
							(args, message) => _serviceBus.Reply(ConnectToTagWriter(args, message)));
		}

		#endregion

		private void DeviceAdded(TagWriterDiscoveryStateChanged message)
		{
			var factory = ServiceLocator.Instance.Resolve<ITagWriterFactory>();
			var device = factory.Create(message.PortName, message.VersionString, message.Device);
			lock (_syncObj)
			{
				// Ports are not checked for duplicates, so a repeated Added message for one port
				// adds a second entry.
				_TagWriters.Add(device);
			}

			Logger.Info("New TagWriter added: {0}", device.PortName);
		}

		private void DeviceRemoved(TagWriterDiscoveryStateChanged message)
		{
			ITagWriter tagWriter;

			lock (_syncObj)
			{
				// string.Equals here is ordinal and case-sensitive, and only the first match is
				// removed.
				tagWriter = _TagWriters.FirstOrDefault(item => item.PortName.Equals(message.PortName));

				if (tagWriter == null)
				{
					Logger.Warn("Cannot remove unknown TagWriter: {0}", message.PortName);
					return;
				}

				Logger.Info("Removing TagWriter: {0}", tagWriter.PortName);
				_TagWriters.Remove(tagWriter);
			}

			// The writer leaves the list under the lock but is disposed after the lock is
			// released, so disposal does not hold up other requests.
			tagWriter.Dispose();
		}

		private AvailableSLSTagWriterResponse AvailableTagWriters(AvailableSLSTagWriterRequest request)
		{
			var response = new AvailableSLSTagWriterResponse();

			lock (_syncObj)
			{
				// Blocked follows ConnectedEndPoint: an endpoint "A" gives blocked true and
				// blocked_by "A", while null or empty gives blocked false.
				response.devices.AddRange(_TagWriters.Select(device => new AvailableSLSTagWriterResponse.SLSTagWriterDevice
					{
						serial_id = device.Id.ToString(),
						port_name = device.PortName,
						blocked = !string.IsNullOrEmpty(device.ConnectedEndPoint),
						blocked_by = device.ConnectedEndPoint,
						description = device.VersionString,
					}));
			}

			return response;
		}

		#region ConnectToSLSTagWriter

		/// <summary>
		/// Returns NoFreeTagWriter, TagWriterInUse or FatalError as a reply, and null once the
		/// sender is connected.
		/// </summary>
		private ConnectToSLSTagWriterResponse ConnectToTagWriter(IMessageArgs args, ConnectToSLSTagWriterRequest request)
		{
			var response = new ConnectToSLSTagWriterResponse { serial_id = request.serial_id, state = ConnectToDeviceState.Successful };

			try
			{
				lock (_syncObj)
				{
					// Both ids are lowercased, so matching ignores case; a null serial_id throws
					// here and is answered as FatalError.
					var tagWriter = _TagWriters.FirstOrDefault(device => device.Id.ToString().ToLower() == request.serial_id.ToLower());

					if (tagWriter == null)
					{
						response.state = ConnectToDeviceState.NoFreeTagWriter;
						// An unknown id gets a reply only when the message is addressed to this
						// receiver; otherwise null is returned.
						return (args.IsFor == Receiver.Me) ? response : null;
					}

					if (!string.IsNullOrEmpty(tagWriter.ConnectedEndPoint))
					{
						response.state = ConnectToDeviceState.TagWriterInUse;
						response.details = tagWriter.ConnectedEndPoint;
						return response;
					}

					// Connecting inside the lock means two requests for the same free writer
					// cannot both pass the in-use check.
					tagWriter.ConnectToEndpoint(args.Sender, ServiceLocator.Instance.Resolve<ITagWriterHandlerFactory>().CreateSLS());
				}
			}
			catch (Exception ex)
			{
				Logger.FatalException(string.Format("Error connecting to TagWriter {0}", request.serial_id), ex);
				response.state = ConnectToDeviceState.FatalError;
				response.details = ex.Message;
				return response;
			}

			// The Successful state set at the start is never sent, because a successful connect
			// returns null.
			return null;
		}

		#endregion
		#region ConnectToM1TagWriter

		/// <summary>
		/// Matches the SLS overload except for its response type and the M1 handler passed to
		/// ConnectToEndpoint.
		/// </summary>
		private ConnectToM1TagWriterResponse ConnectToTagWriter(IMessageArgs args, ConnectToM1TagWriterRequest request)
		{
			var response = new ConnectToM1TagWriterResponse { serial_id = request.serial_id, state = ConnectToDeviceState.Successful };

			try
			{
				lock (_syncObj)
				{
					var tagWriter = _TagWriters.FirstOrDefault(device => device.Id.ToString().ToLower() == request.serial_id.ToLower());

					if (tagWriter == null)
					{
						response.state = ConnectToDeviceState.NoFreeTagWriter;
						return (args.IsFor == Receiver.Me) ? response : null;
					}

					if (!string.IsNullOrEmpty(tagWriter.ConnectedEndPoint))
					{
						response.state = ConnectToDeviceState.TagWriterInUse;
						response.details = tagWriter.ConnectedEndPoint;
						return response;
					}

					tagWriter.ConnectToEndpoint(args.Sender, ServiceLocator.Instance.Resolve<ITagWriterHandlerFactory>().CreateM1());
				}
			}
			catch (Exception ex)
			{
				Logger.FatalException(string.Format("Error connecting to TagWriter {0}", request.serial_id), ex);
				response.state = ConnectToDeviceState.FatalError;
				response.details = ex.Message;
				return response;
			}

			return null;
		}

		#endregion
	}
}
