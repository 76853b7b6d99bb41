/*
 * Telemetry handler for tests that skips settings loading and builds a BackgroundTimerForUnitTests
 * for its observer, keeping a reference so tests can drive its ticks.
 */
namespace Elronex.AlphaService.Telemetry.IntegrationTests.Helper
{
  using Library.Threading;
  using ServiceBus;
  using Telemetry;
  using Telemetry.Helper;

  public class TelemetryHandlerForUnitTests : TelemetryHandler
  {
    /// <summary>
    /// Passes null as the fourth argument of the base constructor.
    /// </summary>
    public TelemetryHandlerForUnitTests(string name, IServiceBusFactory serviceBusFactory, ITelemetryDatabaseShim databaseShim) :
      base(name, serviceBusFactory, databaseShim, null)
    {}

    public IBackgroundTimer BackgroundTimerForObserver { get; private set; }

    protected override IBackgroundTimer CreateBackgroundTimerForObserver()
    {
      var timer = new BackgroundTimerForUnitTests();
      BackgroundTimerForObserver = timer;
      return timer;
    }

    protected override void LoadSettings(dynamic settings)
    {
    }
  }
}
