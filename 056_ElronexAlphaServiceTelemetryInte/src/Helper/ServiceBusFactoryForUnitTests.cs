/*
 * Service bus factory for tests that keeps the base naming logic and only changes how the
 * telemetry bus is built, passing a MessageQueueSyncFactory to each new ServiceBus.
 */
namespace Elronex.AlphaService.Telemetry.IntegrationTests.Helper
{
  using ServiceBus;
  using Telemetry.Helper;

  public class ServiceBusFactoryForUnitTests : AlphaService.Telemetry.Helper.ServiceBusFactory
  {
    public ServiceBusFactoryForUnitTests(string messageQueueName)
      : base(messageQueueName)
    {}

    public ServiceBusFactoryForUnitTests(string namingSuffix, string messageQueueName)
      : base(namingSuffix, messageQueueName)
    {}

    protected override IServiceBus CreateServiceBusForTelemetry(string namingPrefix, string messageQueueName)
    {
      return new ServiceBus(namingPrefix, messageQueueName, new MessageQueueSyncFactory());
    }
  }
}
