namespace Elronex.Library.Threading
{
	using System;
	using System.Threading;

	/// <summary>
	/// Runs Execute once on its own named background thread; Execute loops itself while
	/// IsTerminated is false. Stop sets the flag; with allowAsyncTermination it returns at once,
	/// otherwise it waits for the thread and aborts it after a grace period. Start works again
	/// after Stop: a thread of an earlier run still finishing sees IsTerminated as true.
	/// </summary>
	public abstract class BackgroundProcess : IBackgroundProcess
	{
		private const int StopTimeoutInMilliseconds = 5000;

		[ThreadStatic]
		private static BackgroundProcess _processOfThread;

		private readonly object _syncObj = new object();
		private readonly bool _allowAsyncTermination;
		private Thread _thread;
		private volatile bool _isTerminated = true;
		private bool _disposed;

		protected BackgroundProcess(bool allowAsyncTermination)
		{
			this._allowAsyncTermination = allowAsyncTermination;
		}

		~BackgroundProcess()
		{
			this.Dispose(false);
		}

		public bool IsTerminated
		{
			get { return this._isTerminated || (_processOfThread == this && !this.IsCurrentContext()); }
		}

		public BackgroundProcessState State
		{
			get
			{
				var thread = this._thread;
				if (thread == null || !thread.IsAlive)
				{
					return BackgroundProcessState.Stopped;
				}
				return this._isTerminated ? BackgroundProcessState.Terminating : BackgroundProcessState.Running;
			}
		}

		public void Start(string threadName)
		{
			lock (this._syncObj)
			{
				if (this._disposed)
				{
					throw new ObjectDisposedException(this.GetType().Name);
				}

				var thread = this._thread;
				if (thread != null && thread.IsAlive)
				{
					if (!this._isTerminated || this.IsCurrentContext())
					{
						// Running, or restarted from inside Execute: the loop just goes on.
						this._isTerminated = false;
						return;
					}
				}

				this._isTerminated = false;
				this._thread = new Thread(this.Run) { Name = threadName, IsBackground = true };
				this._thread.Start();
			}
		}

		public void Stop()
		{
			this.Terminate();

			var thread = this._thread;
			if (this._allowAsyncTermination || thread == null || thread == Thread.CurrentThread)
			{
				return;
			}
			if (!thread.Join(StopTimeoutInMilliseconds))
			{
				thread.Abort();
			}
		}

		/// <summary>
		/// Ends the Execute loop; may be called from inside Execute.
		/// </summary>
		public void Terminate()
		{
			this._isTerminated = true;
		}

		public bool IsCurrentContext()
		{
			return this._thread == Thread.CurrentThread;
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (this._disposed)
			{
				return;
			}
			this._disposed = true;
			if (disposing)
			{
				this.Stop();
			}
			else
			{
				this.Terminate();
			}
		}

		protected abstract void Execute();

		protected void Sleep(int milliseconds)
		{
			Thread.Sleep(milliseconds);
		}

		private void Run()
		{
			_processOfThread = this;
			try
			{
				this.Execute();
			}
			catch (ThreadAbortException)
			{
				Thread.ResetAbort();
			}
			finally
			{
				if (this._thread == Thread.CurrentThread)
				{
					this._isTerminated = true;
				}
			}
		}
	}
}
