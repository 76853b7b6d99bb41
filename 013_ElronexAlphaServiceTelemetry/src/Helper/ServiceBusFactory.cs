/*
 * Creates service bus instances that share one message queue name and one naming prefix, both
 * fixed in the constructor. The Create overloads pass these to the virtual CreateServiceBus,
 * optionally appending a further name to the prefix, while CreateForTelemetry builds a
 * TelemetryServiceBus instead. Subclasses can override the creation methods to return other bus
 * types.
 */
using System;
using Elronex.ServiceBus;

namespace Elronex.AlphaService.Telemetry.Helper
{

    public class ServiceBusFactory : IServiceBusFactory
    {
        private const string MessageQueueName = "telemetry.MessageBus.{0}";

        private readonly string _messageQueueName;
        private readonly string _namingPrefix;

        public ServiceBusFactory(string messageQueueName)
            : this(null, messageQueueName)
        {
        }

        public ServiceBusFactory(string namingSuffix, string messageQueueName)
        {
            // A null, empty or whitespace name becomes "telemetry.MessageBus." followed by a new
            // GUID, so each such factory gets its own queue, while every bus it creates shares
            // that queue.
            _messageQueueName = string.IsNullOrWhiteSpace(messageQueueName) ? string.Format(MessageQueueName, Guid.NewGuid().ToString()) : messageQueueName;
            // Despite its name, namingSuffix is appended after the Telemetry endpoint name, and a
            // blank value leaves the prefix as Telemetry alone.
            _namingPrefix = string.IsNullOrWhiteSpace(namingSuffix) ? ServiceBusEndPointNames.Telemetry : ServiceBusEndPointNameHelper.Concat(ServiceBusEndPointNames.Telemetry, namingSuffix);
        }

        public IServiceBus Create()
        {
            return CreateServiceBus(_namingPrefix, _messageQueueName);
        }

        public IServiceBus Create(Guid id)
        {
            // The Guid's default string form, 36 hyphenated characters, becomes the name appended
            // to the prefix.
            return Create(id.ToString());
        }

        public IServiceBus CreateForTelemetry()
        {
            return CreateServiceBusForTelemetry(_namingPrefix, _messageQueueName);
        }

        public IServiceBus Create(string name)
        {
            return CreateServiceBus(ServiceBusEndPointNameHelper.Concat(_namingPrefix, name), _messageQueueName);
        }

        protected virtual string GetMessageQueueName()
        {
            return string.Format(MessageQueueName, Guid.NewGuid().ToString());
        }

        protected virtual IServiceBus CreateServiceBus(string namingPrefix, string messageQueueName)
        {
            return new Elronex.ServiceBus.ServiceBus(namingPrefix, messageQueueName);
        }

        protected virtual IServiceBus CreateServiceBusForTelemetry(string namingPrefix, string messageQueueName)
        {
            return new TelemetryServiceBus(namingPrefix, messageQueueName);
        }
    }
}
