namespace Elronex.Library.Threading
{
	/// <summary>
	/// Overloads without a flag use the BackgroundAction defaults: run once and allow asynchronous
	/// termination.
	/// </summary>
	public class BackgroundFactory : IBackgroundFactory
	{
		/// <summary>
		/// Creates an instance of <see cref="BackgroundAction"/>
		/// </summary>
		/// <param name="processAction">The action to execute</param>
		/// <returns>A background process which executes the action</returns>
		public IBackgroundProcess CreateBackgroundAction(System.Action processAction)
		{
			return new BackgroundAction(processAction);
		}

		/// <summary>
		/// Creates an instance of <see cref="BackgroundAction"/>
		/// </summary>
		/// <param name="processAction">The action to execute</param>
		/// <param name="isInfinite">Repeats the action until termination of the process</param>
		/// <returns>A background process which executes the action</returns>
		public IBackgroundProcess CreateBackgroundAction(System.Action processAction, bool isInfinite)
		{
			return new BackgroundAction(processAction, isInfinite);
		}

		/// <summary>
		/// Creates an instance of <see cref="BackgroundAction"/>
		/// </summary>
		/// <param name="processAction">The action to execute</param>
		/// <param name="isInfinite">Repeats the action until termination of the process</param>
		/// <param name="allowAsyncTermination">
		/// Terminates the process in background context. Otherwise turns back to foreground context
		/// </param>
		/// <returns>A background process which executes the action</returns>
		public IBackgroundProcess CreateBackgroundAction(System.Action processAction, bool isInfinite, bool allowAsyncTermination)
		{
			return new BackgroundAction(processAction, isInfinite, allowAsyncTermination);
		}

		/// <summary>
		/// Creates an instance of <see cref="BackgroundTimer"/>
		/// </summary>
		/// <returns></returns>
		public IBackgroundTimer CreateBackgroundTimer()
		{
			// Interval stays 0 and the timer is inactive until started. A timer started with
			// interval 0 ticks only once.
			return new BackgroundTimer();
		}

		/// <summary>
		/// Creates an instance of <see cref="BackgroundTimer"/>
		/// </summary>
		/// <param name="intervalInMilliseconds">The calling interval in milliseconds</param>
		/// <param name="isActive">Activates the timer</param>
		/// <returns></returns>
		public IBackgroundTimer CreateBackgroundTimer(int intervalInMilliseconds, bool isActive)
		{
			// When isActive is true the timer starts at once, and its first tick follows
			// immediately.
			return new BackgroundTimer(intervalInMilliseconds, isActive);
		}
	}
}
