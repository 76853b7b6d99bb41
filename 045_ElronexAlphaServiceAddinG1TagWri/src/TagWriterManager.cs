/*
 * Exposes a single tag writer on the service bus by answering availability and connection
 * requests. The constructor registers the protobuf message types, creates the one TagWriter, and
 * then subscribes two handlers. Each handler replies with the result of AvailableTagWriters or
 * ConnectToTagWriter. Both handlers call ForceRefresh under a lock on this instance before they
 * read the writer's state. A writer with a non-empty connected endpoint is reported as blocked,
 * and a connect request for it is refused. Dispose releases the bus first and then the writer.
 */
using Elronex.AlphaService.Contracts;
using Elronex.AlphaService.Messages;
using Elronex.ServiceBus;
using System;

using NLog;
using Elronex.Library;
using Elronex.Library.Extensions;
using Elronex.Device.G1.TagWriter.Messages;

namespace Elronex.AlphaService.Addin.G1.TagWriter
{
    internal sealed class TagWriterManager : IDisposable
    {
        private static readonly Logger Logger = NLogManager.GetLogger(typeof(TagWriterManager));

        /// <summary>
        /// The field initializer runs before the constructor body, so the bus already exists when
        /// SetupServiceBus subscribes to it.
        /// </summary>
        private IServiceBus _serviceBus = ServiceLocator.Instance.Resolve<IServiceBusFactory>().Create(ServiceBusEndPointNames.G1TagWriter);
        private ITagWriter _tagWriter;

        private bool _disposed = false;

        public TagWriterManager()
        {
            Logger.Debug("Starting");

            // Registers the protobuf types from the assembly that holds G1TagDataResponse with the
            // shared serializer, before any handler is subscribed.
            Messages.Serializer.Instance.AppendProtoBufsFromAssembly(typeof(G1TagDataResponse).Assembly);

            _tagWriter = new TagWriter();

            SetupServiceBus();
        }

        public void Dispose()
        {
            Logger.Debug("Disposing");
            Dispose(true);
        }

        /// <summary>
        /// Once _disposed is set, later calls release nothing again.
        /// </summary>
        private void Dispose(bool dispose)
        {
            if (!_disposed)
            {
                if (dispose)
                {
                    TypeExtensions.SafeDispose(ref _serviceBus);
                    TypeExtensions.SafeDispose(ref _tagWriter);
                }
            }

            _disposed = true;
        }

        private void SetupServiceBus()
        {
            // The value each handler returns is sent back as the reply to the incoming request.
            _serviceBus
                .Subscribe<AvailableG1TagWriterRequest>((args, message) => _serviceBus.Reply(AvailableTagWriters(message)))
                .Subscribe<ConnectToG1TagWriterRequest>((args, message) => _serviceBus.Reply(ConnectToTagWriter(args, message)));
        }

        AvailableG1TagWriterResponse AvailableTagWriters(AvailableG1TagWriterRequest request)
        {
            var response = new AvailableG1TagWriterResponse();
            lock (this)
            {
                _tagWriter.ForceRefresh();
            }

            // SecureMRZ, TrustedMRZ and SecureMRZTrustedData all map to G1, and any other tag type
            // maps to UNKNOWN.
            var tagType = _tagWriter.AvailableTagType switch
            {
                Lib.TagManager.G1TagType.SecureMRZ => AvailableG1TagWriterResponse.G1TagWriterDevice.TagType.G1,
                Lib.TagManager.G1TagType.TrustedMRZ => AvailableG1TagWriterResponse.G1TagWriterDevice.TagType.G1,
                Lib.TagManager.G1TagType.SecureMRZTrustedData => AvailableG1TagWriterResponse.G1TagWriterDevice.TagType.G1,
                _ => AvailableG1TagWriterResponse.G1TagWriterDevice.TagType.UNKNOWN,
            };

            // If the writer is unavailable, the response carries an empty device list.
            if (_tagWriter.IsAvailable)
            {
                // blocked is true whenever ConnectedEndPoint is non-empty. For example, an empty
                // endpoint gives blocked false and an empty blocked_by.
                response.devices.Add(new AvailableG1TagWriterResponse.G1TagWriterDevice
                {
                    guid = _tagWriter.Id.ToByteArray(),
                    blocked = !(string.IsNullOrEmpty(_tagWriter.ConnectedEndPoint)),
                    blocked_by = _tagWriter.ConnectedEndPoint,
                    tagType = tagType
                });
            }

            return response;
        }

        ConnectToG1TagWriterResponse ConnectToTagWriter(IMessageArgs args, ConnectToG1TagWriterRequest request)
        {
            ConnectToG1TagWriterResponse response = new ConnectToG1TagWriterResponse
            {
                guid = request.guid,
                state = ConnectToDeviceState.Unknown
            };

            try
            {
                lock (this)
                {
                    _tagWriter.ForceRefresh();
                    // A missing or unavailable writer, or one with a different Id, is reported as
                    // DoesNotExist. That response goes only to a request addressed to this
                    // receiver, and any other request gets null.
                    if (_tagWriter == null
                        || !_tagWriter.IsAvailable
                        || _tagWriter.Id != new Guid(request.guid))
                    {
                        response.state = ConnectToDeviceState.DoesNotExist;
                        return args.IsFor == Receiver.Me ? response : null;
                    }

                    // An existing connection is kept, and details tells the caller which endpoint
                    // holds it.
                    if (!string.IsNullOrEmpty(_tagWriter.ConnectedEndPoint))
                    {
                        response.state = ConnectToDeviceState.AlreadyConnected;
                        response.details = _tagWriter.ConnectedEndPoint;
                        return response;
                    }

                    // Connects the writer to the requesting sender's endpoint. After this the
                    // method returns null rather than a response.
                    _tagWriter.ConnectToEndpoint(args.Sender);
                }
            }
            catch (Exception ex)
            {
                // Any exception raised inside the try becomes a Failed response that carries the
                // exception message.
                Logger.FatalException(string.Format("Error connecting to TagWriter {0}", new Guid(request.guid)), ex);
                response.state = ConnectToDeviceState.Failed;
                response.details = ex.Message;
                return response;
            }
            return null;
        }
    }
}
