/*
 * Declares a disposable timer with a Tick event, interval, active flag, start, stop and
 * synchronized action calls.
 */
namespace Elronex.Library.Threading
{
	using System;

	public interface IBackgroundTimer : IDisposable
	{
		event EventHandler Tick;
		int Interval { get; set; }
		bool IsActive { get; set; }
		void Start();
		void Stop();
		void CallSynchronizedAction(Action action);
	}
}
