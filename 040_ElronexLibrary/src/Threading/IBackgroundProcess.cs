/*
 * Declares the contract BackgroundProcess implements: state, termination flag, start, stop and a
 * current-thread check.
 */
namespace Elronex.Library.Threading
{
	using System;

	public interface IBackgroundProcess : IDisposable
	{
		BackgroundProcessState State { get; }
		bool IsTerminated { get; }
		void Start(string threadName);
		void Stop();
		bool IsCurrentContext();
	}
}
