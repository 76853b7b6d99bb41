namespace Elronex.AlphaService.Telemetry.Observer
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System;
    
    using global::Elronex.AlphaService.Telemetry.Devices;
    using global::Elronex.AlphaService.Telemetry.Telemetry;
    using global::Elronex.Library;
    using global::Elronex.Library.Extensions;
    using global::Elronex.ServiceBus;
    using global::Elronex.ServiceBus.Messages;

    /// <summary>
    /// Keeps the set of observed objects and routes their change events to subclasses; all list
    /// access goes under _syncObj.
    /// </summary>
    public abstract class ObserverBase<T> : IObserver<T>, IObserver, IDisposable
        where T : INotifyPropertyChanged
    {
        private NLog.Logger _logger;
        private int _stopCount;
        private IServiceBus _serviceBus;
        protected bool _disposed;

        protected IEnumerable<T> ObservedObjects 
        { 
            get 
            { 
                lock (_syncObj) 
                { 
                    // A copy is returned so callers can enumerate it without holding the lock.
                    return _objectsToObserve.ToArray(); 
                } 
            } 
        }

        /// <summary>
        /// Reports if object is active at this moment
        /// </summary>
        protected bool IsActive { get { return _stopCount <= 0; } }

        /// <summary>
        /// Shortcut to logger
        /// </summary>
        protected NLog.Logger Logger
        { 
            get
            {
                // The logger is created lazily because the constructor and finalizer log before
                // any other setup is done.
                return _logger ?? (_logger = NLogManager.GetLogger(GetType()));
            }
        }

        private object _syncObj = new object();

        /// <summary>
        /// Collection of object which is observed.
        /// </summary>
        private IList<T> _objectsToObserve = new List<T>();

        protected ObserverBase()
        {
            Logger.Trace("Observer {0} created", this);
        }

        ~ObserverBase()
        {
            Logger.Trace("Observer {0} finalized", this);
            // The finalizer passes false, so Dispose(bool) skips detaching and disposing the
            // managed objects, which may already be finalized.
            Dispose(false);
        }

        public void Dispose()
        {
            Logger.Trace("Observer {0} disposing", this);
            Dispose(true);
        }

        public ITelemetrySettings Settings { get; set; }

        public ITelemetry Telemetry { get; set; }

        /// <summary>
        /// If object should handle certain external events, it should subscribe to service bus
        /// </summary>
        public virtual IServiceBus ServiceBus
        {
            get
            {
                return _serviceBus;
            }

            set
            {
                if (value != _serviceBus)
                {
                    if (_serviceBus != null)
                    {
                        // The old bus is only unsubscribed, not disposed; the caller still owns
                        // it. Only Dispose disposes the current bus.
                        _serviceBus.UnSubscribe();
                    }
                    _serviceBus = value;

                    if (_serviceBus != null)
                    {
                        SubscribeServiceBus();
                    }
                }
            }
        }

        /// <summary>
        /// True when at least one object is observed.
        /// </summary>
        public bool IsObservingAny { get { lock (_syncObj) { return _objectsToObserve.Any(); } } }

        /// <summary>
        /// Attaches observer to  <see cref="ISyncModel"/>
        /// </summary>
        /// <param name="objectToObserve"><see cref="ISyncModel"/> object to observe</param>
        public virtual void Attach(T objectToObserve)
        {
            lock (_syncObj)
            {
                // can be already added if attach was called from constructor and manually      
                if (!_objectsToObserve.Contains(objectToObserve))
                {
                    Logger.Trace("Observer {0} attached to item {1}", this, objectToObserve);

                    var iNotifyPropertyChanging = objectToObserve as INotifyPropertyChanging;
                    if (iNotifyPropertyChanging != null)
                        iNotifyPropertyChanging.PropertyChanging += PrivateOnPropertyChanging;

                    objectToObserve.PropertyChanged += PrivateOnPropertyChanged;

                    _objectsToObserve.Add(objectToObserve);
                }
            }
        }

        /// <summary>
        /// Detaches object from observer.
        /// </summary>
        /// <param name="objectToUnregisterFrom"><see cref="ISyncModel"/> object to detach from</param>
        public virtual void Detach(T objectToUnregisterFrom)
        {
            lock (_syncObj)
            {
                // Detaching an object that is not observed does nothing.
                if (_objectsToObserve.Contains(objectToUnregisterFrom))
                {
                    Logger.Trace("Observer {0} detached from item {1}", this, objectToUnregisterFrom);

                    var iNotifyPropertyChanging = objectToUnregisterFrom as INotifyPropertyChanging;
                    if (iNotifyPropertyChanging != null)
                        iNotifyPropertyChanging.PropertyChanging -= PrivateOnPropertyChanging;

                    objectToUnregisterFrom.PropertyChanged -= PrivateOnPropertyChanged;

                    _objectsToObserve.Remove(objectToUnregisterFrom);
                }
            }
        }

        public void DetachFrom(INotifyPropertyChanged objectToDetach)
        {
            // Throws InvalidCastException if the object is not a T.
            Detach((T)objectToDetach);
        }

        /// <summary>
        /// Some operation might make things inconsistent and we need to stop observing.
        /// UI can be in inconsistent state when adding is in progress.  This is an issue for 
        /// adding existing slugs etc
        /// </summary>
        public void Start()
        {
            // The count never goes below zero; nested Stop calls need the same number of Start
            // calls before events flow again.
            if (_stopCount > 0)
                _stopCount--;
        }

        public void Stop()
        {
            _stopCount++;
        }

        /// <summary>
        /// Default behavior is to noting, just returns
        /// </summary>
        public virtual void Initialize() { }   
        
        /// <summary>
        /// Disposes an object
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            try
            {
                if (!disposing)
                    return;

                lock (_syncObj)
                {
                    // Detach runs on a copy while the lock is held; the lock can be taken again on
                    // the same thread, and overrides of Detach run here too.
                    _objectsToObserve.ToArray().ForEach(Detach);
                    _objectsToObserve.Clear();
                }

                if (ServiceBus != null)
                {
                    ServiceBus.Dispose();
                    ServiceBus = null;
                }

                Settings = null;
                Telemetry = null;
            }
            finally
            {
                _disposed = true;
            }
        }

        protected virtual void SubscribeServiceBus() { }
      
        #region Property changed logic

        protected abstract void OnPropertyChanged(T sender, PropertyChangedEventArgs e);

        protected virtual void OnPropertyChanging(T sender, PropertyChangingEventArgs e)
        { }

        /// <summary>
        /// The model raised a notification that its property values are about to change.
        /// </summary>
        /// <param name="sender"><see cref="ISyncModel"/> object</param>
        /// <param name="e">Arguments containing property name</param>
        private void PrivateOnPropertyChanging(object sender, PropertyChangingEventArgs e)
        {
            // dont process any message if object is stopped
            if (_stopCount == 0)
                OnPropertyChanging((T)sender, e);
        }

        /// <summary>
        /// Called when object which is observed notifies that property is changed.
        /// </summary>
        /// <param name="sender"><see cref="ISyncModel"/> object which is observed and raised property changed event</param>
        /// <param name="e">Arguments containing property name</param>
        private void PrivateOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // dont process any message if object is stopped
            if (_stopCount == 0)
                OnPropertyChanged((T)sender, e);           
        }

        #endregion      
    }
}
