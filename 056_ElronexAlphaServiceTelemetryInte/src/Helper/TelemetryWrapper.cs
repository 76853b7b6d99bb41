/*
 * Builds a telemetry handler and a second, external service bus on one unique queue name, with a
 * mocked database shim, so a test can send messages into the handler or capture what it
 * broadcasts. The constructor wires everything together, and Dispose releases the handler and then
 * the external bus.
 */
namespace Elronex.AlphaService.Telemetry.IntegrationTests.Helper
{
  using System;
  using Library.Extensions;
  using Messages;
  using Moq;
  using ServiceBus;
  using Telemetry.Helper;

  public class TelemetryWrapper: IDisposable
  {
    /// <summary>
    /// A new Guid per instance keeps the queues of separate tests apart.
    /// </summary>
    private readonly string MESSAGE_QUEUE_NAME = Guid.NewGuid().ToString();
    private TelemetryHandlerForUnitTests _telemetryHandler;
    private IServiceBus _externalServiceBus;

    public TelemetryWrapper()
    {
      Initialize();
    }

    public void Dispose()
    {
      TypeExtensions.SafeDispose(ref _telemetryHandler);
      TypeExtensions.SafeDispose(ref _externalServiceBus);
    }

    public Mock<ITelemetryDatabaseShim> MockDatabaseShim { get; private set; }

    public TelemetryHandler TelemetryHandler
    {
      get { return _telemetryHandler; }
    }

    public IServiceBus ExternalServiceBus
    {
      get { return _externalServiceBus; }
    }

    public BackgroundTimerForUnitTests BackgroundTimerForObserver
    {
      // Yields null if the handler's observer timer is not a BackgroundTimerForUnitTests, for
      // example before that timer has been created.
      get { return _telemetryHandler.BackgroundTimerForObserver as BackgroundTimerForUnitTests; }
    }

    public IServiceBusFactory ServiceBusFactory { get; private set; }

    private void Initialize()
    {
      MockDatabaseShim = new Mock<ITelemetryDatabaseShim>();
      ServiceBusFactory = new ServiceBusFactoryForUnitTests(MESSAGE_QUEUE_NAME);

      _telemetryHandler = new TelemetryHandlerForUnitTests(MESSAGE_QUEUE_NAME, ServiceBusFactory, MockDatabaseShim.Object);
      _externalServiceBus = ServiceBusFactory.Create(MESSAGE_QUEUE_NAME + "_EXTERNAL");
    }

    public static TelemetryState GetBroadcastedState(Action<TelemetryHandler> callbackInitLocalState)
    {
      // Arrange
      TelemetryState receivedState = null;
      using (var h = new TelemetryWrapper())
      {
        // Subscribes before the broadcast so the message is not missed; if none arrives before
        // disposal, null is returned.
        h.ExternalServiceBus.Subscribe<TelemetryState>((args, m) => receivedState = m);
        callbackInitLocalState(h.TelemetryHandler);

        // Act
        h.TelemetryHandler.BroadcastLocalState();
      }
      return receivedState;
    }

  
  }
}
