/*
 * Runs a supplied action in a background process, once or repeatedly. Execute invokes the action
 * while the process is not terminated, and a non-infinite action calls Terminate after its first
 * run.
 */
namespace Elronex.Library.Threading
{
	using System;

	/// <summary>
	/// A background process which executes an action
	/// </summary>
	public class BackgroundAction : BackgroundProcess
	{
		private readonly Action _processAction;
		private readonly bool _isInfinite;

		/// <summary>
		/// Defaults to a single run with asynchronous termination allowed.
		/// </summary>
		public BackgroundAction(Action processAction) : this(processAction, false, true)
		{

		}

		public BackgroundAction(Action processAction, bool isInifinite, bool allowAsyncTermination = true) : base(allowAsyncTermination)
		{
			this._processAction = processAction;
			this._isInfinite = isInifinite;
		}

		protected override void Execute()
		{
			while (!this.IsTerminated)
			{
				this._processAction.Invoke();
				if (!this._isInfinite)
				{
					this.Terminate();
				}
			}
		}
	}
}
