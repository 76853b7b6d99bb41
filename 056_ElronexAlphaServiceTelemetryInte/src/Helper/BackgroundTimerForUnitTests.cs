/*
 * Stands in for a background timer in tests: Start, Stop and Dispose only record a Status and
 * never schedule anything, so Tick fires only when a test calls DoTick.
 */
namespace Elronex.AlphaService.Telemetry.IntegrationTests.Helper
{
  using System;
  using Library.Threading;

  public class BackgroundTimerForUnitTests : IBackgroundTimer, IDisposable
  {
    public enum BackgroundTimerStatus
    {
      Stopped,
      Running,
      Disposed
    }

    public int Interval { get; set; }
    public bool IsActive { get; set; }
    public event EventHandler Tick;
    public BackgroundTimerStatus Status { get; private set; }

    public void Dispose()
    {
      Status = BackgroundTimerStatus.Disposed;
    }

    public void Start()
    {
      Status = BackgroundTimerStatus.Running;
    }

    public void Stop()
    {
      Status = BackgroundTimerStatus.Stopped;
    }

    /// <summary>
    /// Does nothing when no handler is subscribed.
    /// </summary>
    public void DoTick()
    {
      if (Tick != null)
      {
        Tick(this, EventArgs.Empty);
      }
    }

    /// <summary>
    /// Runs the action at once on the calling thread.
    /// </summary>
    public void CallSynchronizedAction(Action action)
    {
      action();
    }

  }
}
