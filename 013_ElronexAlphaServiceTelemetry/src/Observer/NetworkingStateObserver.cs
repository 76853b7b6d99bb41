namespace Elronex.AlphaService.Telemetry.Observer
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Linq;

    using global::Elronex.AlphaService.Telemetry.Telemetry;
    using global::Elronex.Library;
    using global::Elronex.Library.Extensions;
    using global::Elronex.Library.Threading;

    /// <summary>
    /// Network state observer of local node. By timer it will periodically 
    /// sends network state.
    /// </summary>
    public class NetworkingStateObserver : ObserverBase<INotifyPropertyChanged>
    {
        /// <summary>
        /// DateTime.MinValue makes the broadcast interval count as elapsed on the first tick, so
        /// the first state goes out as soon as settings are present.
        /// </summary>
        private DateTime _lastTimeSent = DateTime.MinValue;
        private object _syncObj = new object();
        private DateTime _lastTimeSetIsChanged;
        /// <summary>
        /// Guarded by _syncObj together with _lastTimeSetIsChanged so the flag and its timestamp
        /// are always read and written as a pair.
        /// </summary>
        private bool _isChanged;

        private IBackgroundTimer _backgroundTimer;
        /// <summary>
        /// In milliseconds: used when the configured interval is out of range.
        /// </summary>
        private const int DefaultBroadcastInterval = 20000;
        /// <summary>
        /// In milliseconds: a change must be at least this old before an immediate send, so bursts
        /// of changes are sent no more than once a second.
        /// </summary>
        private const int DefaultImmediateInterval = 1000;

        /// <summary>
        /// Initializes a new instance of the <see cref="NetworkingStateObserver"/> class.
        /// </summary>
        public NetworkingStateObserver(IBackgroundTimer backgroundTimer)
        {
            _backgroundTimer = backgroundTimer;
            _backgroundTimer.Tick += OnSendStates;
        }

        public bool IsChanged
        {
            get
            {
                lock (_syncObj)
                {
                    return _isChanged;
                }
            }
            set
            {
                lock (_syncObj)
                {
                    // The timestamp is taken only on the false-to-true transition, so repeated
                    // changes do not keep pushing the immediate send back; it measures the age of
                    // the oldest unsent change.
                    if (value && !_isChanged)
                    {
                        _lastTimeSetIsChanged = DateTime.Now;
                    }

                    _isChanged = value;
                }
            }
        }

        /// <summary>
        /// Overrides disposing to release timer event handler
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                // Unhooks the timer before the base clears Telemetry, so later ticks cannot reach
                // this observer; the _disposed check keeps a second Dispose from unhooking twice.
                _backgroundTimer.Tick -= OnSendStates;
            }

            base.Dispose(disposing);
        }

        #region Overrides of ObserverBase

        public override void Attach(INotifyPropertyChanged objectToObserve)
        {
            if (objectToObserve is ITelemetry)
            {
                // The telemetry root is captured on attach, so the local-node filter below only
                // works once the root has been attached first.
                Telemetry = objectToObserve as ITelemetry;
            }

            // attach only to local node state
            if (Telemetry != null && objectToObserve is ITelemetryNode && objectToObserve != Telemetry.LocalNode)
            {
                return;
            }

            base.Attach(objectToObserve);

            GetObservableCollections(objectToObserve).ForEach(collection =>
                {
                    // Raising a synthetic Add for the current contents attaches to the items
                    // already present before subscribing to later changes.
                    OnCollectionChanged(null, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, (IList)collection));
                    collection.CollectionChanged += OnCollectionChanged;
                });
        }

        public override void Detach(INotifyPropertyChanged objectToUnregisterFrom)
        {
            // attach only to local node state
            if (Telemetry != null && objectToUnregisterFrom is ITelemetryNode && objectToUnregisterFrom != Telemetry.LocalNode)
            {
                return;
            }

            base.Detach(objectToUnregisterFrom);

            GetObservableCollections(objectToUnregisterFrom).ForEach(collection =>
                {
                    collection.CollectionChanged -= OnCollectionChanged;
                    // Unsubscribing first and then raising a synthetic Remove detaches the items
                    // that were present, without this handler seeing further events from the
                    // collection.
                    OnCollectionChanged(null, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, (IList)collection));
                });
        }

        /// <summary>
        /// Called when object which is observed notifies that property is changed.
        /// Overriden from base to process a property change
        /// </summary>
        /// <param name="sender"><see cref="ITelemetryNode"/> object which is observed and raised property changed event</param>
        /// <param name="e">Arguments containing property name very changed</param>
        protected override void OnPropertyChanged(INotifyPropertyChanged sender, PropertyChangedEventArgs e)
        {
            IsChanged = true;
        }

        /// <summary>
        /// Collection changed overruled
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Reset carries no item lists, so it can only mark a change; items that were attached
            // before the reset stay attached.
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                IsChanged = true;
            }

            // attach changed events of new nodes/telemetry element
            if (e.OldItems != null)
            {
                // Each removed or added item recurses through Detach or Attach, so nested
                // observable collections are followed to any depth.
                e.OldItems.OfType<INotifyPropertyChanged>().ForEach(Detach);
                
                // even if element removed, we need to notify server         
                IsChanged |= e.OldItems.Count > 0;
            }

            if (e.NewItems != null)
            {
                e.NewItems.OfType<INotifyPropertyChanged>().ForEach(Attach);

                // event if item was added we need notify server         
                IsChanged |= e.NewItems.Count > 0;
            }
        }  

        private void OnSendStates(object sender, EventArgs e)
        {
            try
            {
                if (Telemetry == null)
                {
                    return;
                }

                // Either the periodic interval has run out or a pending change is at least a
                // second old.
                if (IsBroadcastIntervalElapsed() || IsPropertyChanged())
                {
                    try
                    {
                        // The flag is cleared before broadcasting, so a change raised during the
                        // broadcast stays set for the next tick instead of being lost.
                        IsChanged = false;
                        Telemetry.BroadcastLocalState();
                    }
                    finally
                    {
                        // Set in finally so a failing broadcast still waits a full interval and
                        // does not retry on every tick.
                        _lastTimeSent = DateTime.Now;
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are caught so they do not escape the timer's Tick event handler.
                Logger.FatalException(string.Format("Unable to broadcast local state: {0}-{1}", ex.GetType(), ex.Message), ex);
            }
        }
       
        #endregion


        #region ObservableCollecion/ThreadSafeObservableCollection handling

        private IEnumerable<INotifyCollectionChanged> GetObservableCollections(object obj)
        {
            // Only public properties declared as these two generic collection types are found; an
            // interface-typed property is not. A null property value ends up in the result and
            // would fail at the caller.
            return from prop in obj.GetType().GetProperties()
                   where prop.PropertyType.IsGenericType
                   && (prop.PropertyType.GetGenericTypeDefinition() == typeof(System.Collections.ObjectModel.ObservableCollection<>)
                       || prop.PropertyType.GetGenericTypeDefinition() == typeof(ThreadSafeObservableCollection<>)) 
                   select (INotifyCollectionChanged)prop.GetValue(obj, null);            
        }      

		#region Broadcast private members
		/// <summary>
		/// Ensure correct interval defined
		/// </summary>
		/// <param name="interval"></param>
        private int EnsureInterval(int interval)
		{
			// The setting is in seconds; values of 0 or less, or 60 or more, fall back to 20 s.
			// For example, 5 gives 5000 ms, and 60 gives 20000 ms.
			if (interval <= 0 || interval >= 60)
				return DefaultBroadcastInterval;
			else
				return interval * 1000; // in seconds
		}

		/// <summary>
		/// Test if broadcast interval is over
		/// </summary>
		/// <returns></returns>
        private bool IsBroadcastIntervalElapsed()
		{
            // Without Settings the periodic send never fires; only changes trigger sends.
            return Settings != null && _lastTimeSent.IsOlderThan(EnsureInterval(Settings.BroadcastStateInterval));
		}

		/// <summary>
		/// Ensure that property changes aren't sent to network too frequently (yet) according to the property
		/// It is to avoid flooding network by huge amount of messages
		/// </summary>
		/// <returns></returns>
        private bool IsPropertyChanged()
		{
			lock (_syncObj)
			{
				return IsChanged && _lastTimeSetIsChanged.IsOlderThan(DefaultImmediateInterval);
			}			
		}
		#endregion

        #endregion
    }
}
