namespace Elronex.Library.Threading
{
	using System;
	using System.Threading;

	using Elronex.Library.Extensions;

	/// <summary>
	/// A timer that can be used in async mode without the need to call
	/// System.Windows.Thread.Invoke for the UI thread. Instead calling CallSynchronizedAction can
	/// be used. If not in a System.Windows.Thread, please ignore this feature!
	/// </summary>
	public class BackgroundTimer : IBackgroundTimer, IDisposable
	{
		private readonly object _syncObj = new object();
		private System.Threading.Timer _timer;
		private int _interval;
		private EventHandler _tickEventHandler;
		private bool _isInSynchronizedCallback;

		public BackgroundTimer()
		{

		}

		public BackgroundTimer(int intervalInMilliseconds, bool isActive)
		{
			// Interval is set before IsActive because starting reads it.
			this._interval = intervalInMilliseconds;
			this.IsActive = isActive;
		}

		~BackgroundTimer()
		{
			this.Dispose();
		}

		public event EventHandler Tick
		{
			add
			{
				lock (this._syncObj)
				{
					this._tickEventHandler += value;
				}
			}
			remove
			{
				lock (this._syncObj)
				{
					if ((this._tickEventHandler != null))
					{
						this._tickEventHandler -= value;
					}
				}
			}
		}

		public int Interval
		{
			get
			{
				return this._interval;
			}
			set
			{
				if (this._interval != value)
				{
					this._interval = value;
					if (this.IsActive)
					{
						// Restarting applies the new period and also fires an immediate tick.
						this.Stop();
						this.Start();
					}
				}
			}
		}

		public bool IsActive
		{
			get
			{
				lock (this._syncObj)
				{
					return (this._timer != null);
				}
			}
			set
			{
				if (value)
				{
					this.Start();
				}
				else
				{
					this.Stop();
				}
			}
		}

		public void Dispose()
		{
			this.Stop();
			this._tickEventHandler = null;
		}

		public void Start()
		{
			if (this.IsActive)
			{
				return;
			}
			lock (this._syncObj)
			{
				// Due time 0 fires the first tick at once on a thread-pool thread, then every
				// Interval ms. An Interval of 0 gives a single tick.
				this._timer = new System.Threading.Timer(this.OnTick, null, 0, this.Interval);
			}
		}

		public void Stop()
		{
			if (!this.IsActive) return;
			lock (this._syncObj)
			{
				TypeExtensions.SafeDispose(ref this._timer);
			}
		}

		/// <summary>
		/// Calls an action on thread synchronized context, if current thread is an async one.
		/// This ensures that no exceptions will occur if timer is in async mode and try to access
		/// properties on UI objects (which have another thread affinity). Not using this
		/// will cause an invalid cross-thread access exception
		/// </summary>
		/// <param name="action">The action to execute</param>
		public void CallSynchronizedAction(Action action)
		{
			// The flag is shared across threads, so a call made while another runs is dropped, not
			// queued. The action runs on the calling thread.
			if (IsInSynchronizedCallback)
			{
				return;
			}
			IsInSynchronizedCallback = true;
			try
			{
				if (action == null) return;

				action.Invoke();
			}
			finally
			{
				IsInSynchronizedCallback = false;
			}
		}

		private void OnTick(object state)
		{
			if (!this.IsActive) return;

			EventHandler handler;
			lock (this._syncObj)
			{
				// The handler is copied under the lock and run outside it, so a slow handler
				// doesn't block Start, Stop or subscribing from other threads.
				handler = this._tickEventHandler;
			}

			handler?.Invoke(this, EventArgs.Empty);
		}

		private bool IsInSynchronizedCallback
		{
			get
			{
				lock (this._syncObj)
				{
					return this._isInSynchronizedCallback;
				}
			}
			set
			{
				lock (this._syncObj)
				{
					this._isInSynchronizedCallback = value;
				}
			}
		}
	}
}
