/*
 * Tracks which change-notifying objects are watched, asks an IObserverFactory for each object's
 * observers, and follows the object graph through collection properties. Each watched object has
 * one entry holding its observers and the owners that attached it. A null owner stands for a
 * direct Attach call, and a collection owner means the object is one of that collection's items.
 * Attaching fills defaults on the observers, initializes them, attaches the items of observable
 * collections and subscribes to their changes. Detaching removes one owner and tears everything
 * down only when no owner is left, with bookkeeping under one re-entered lock.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using Elronex.AlphaService.Telemetry.Helper;
using Elronex.ServiceBus;
using Elronex.Library;
using Elronex.Library.Extensions;
using NLog;

namespace Elronex.AlphaService.Telemetry.Observer
{
    public class ObserverFactoryObserver : IObserver<INotifyPropertyChanged> 
    {
        #region Class Fields

        private static readonly Logger Logger = NLogManager.GetLogger(typeof(ObserverFactoryObserver));

        /// <summary>
        /// Per-object record of the observers the factory produced and every owner currently
        /// holding the object attached; the entry lives until that owner list is empty.
        /// </summary>
        private class AttachInfo
        {
            public AttachInfo()
            {
                AttachedBy = new List<object>();
            }
            internal IEnumerable<IObserver> Observers { get; set; }
            internal IList<object> AttachedBy { get; private set; }
        }
        
        /// <summary>
        /// Keyed by the watched object itself; reads and writes on the attach, detach and dispose
        /// paths all happen under _syncObj.
        /// </summary>
        private readonly IDictionary<INotifyPropertyChanged, AttachInfo> _objectsToObserve = new ConcurrentDictionary<INotifyPropertyChanged, AttachInfo>();
        private readonly IObserverFactory _factory;
        private readonly IServiceBusFactory _serviceBusFactory;
        private readonly object _syncObj = new object();
        private readonly INotifyHandler _notifyHandler;

        #endregion

        #region  Constructors

        public ObserverFactoryObserver(ITelemetry telemetry, 
                                        IServiceBusFactory serviceBusFactory,
                                        ITelemetrySettings settings, 
                                        IObserverFactory factory,
                                        INotifyHandler notifyHandler)
        {
            Logger.Trace("Observer {0} created", this);
            Settings = settings;
            Telemetry = telemetry;
            _factory = factory;
            _serviceBusFactory = serviceBusFactory;
            _notifyHandler = notifyHandler;
        }

        /// <summary>
        /// Finalization passes false, which makes Dispose(bool) return at once, so no detaching
        /// happens on the finalizer thread.
        /// </summary>
        ~ObserverFactoryObserver()
        {
            Logger.Trace("Observer {0} finalized", this);
            Dispose(false);
        }

        #endregion

        #region IObserver<INotifyPropertyChanged> Properties

        public ITelemetrySettings Settings { get; set; }

        public ITelemetry Telemetry { get; set; }

        public IServiceBus ServiceBus { get; set; }

        #endregion

        #region Properties

        public bool IsObservingAny
        { 
            // Returns true when at least one item is observed.
            get { return _objectsToObserve.Any(); }  
        }

        #endregion

        #region IObserverFactory Methods

        public bool IsObserving(INotifyPropertyChanged observedObject)
        {
            lock (_syncObj)
            {
                return _objectsToObserve.ContainsKey(observedObject);
            }
        }

        /// <summary>
        /// The lock is re-entered by IsObserving, which a Monitor lock allows on the same thread.
        /// The result is the stored observer list, or an empty sequence for an unknown object.
        /// </summary>
        public IEnumerable<IObserver> GetObserver(INotifyPropertyChanged observedObject)
        {
            lock (_syncObj)
            {
                return IsObserving(observedObject) ? _objectsToObserve[observedObject].Observers : Enumerable.Empty<IObserver>();
            }
        }

        #endregion

        #region  IDisposable

        public void Dispose()
        {
            Logger.Trace("Observer {0} disposing", this);
            Dispose(true);
        }

        #endregion

        #region Methods

        public void Start()
        {
        }

        public void Stop()
        {
           
        }

        public void Initialize()
        {
        }

        /// <summary>
        /// A direct attach is recorded with a null owner, so it is undone only by Detach, which
        /// removes that same null owner.
        /// </summary>
        public void Attach(INotifyPropertyChanged objectToObserve)
        {
            AttachBy(objectToObserve, null);
        }

        public void Detach(INotifyPropertyChanged objectToUnregisterFrom)
        {
            DetachBy(objectToUnregisterFrom, null);
        }

        public void DetachFrom(INotifyPropertyChanged objectToDetach)
        {
            Detach(objectToDetach);
        }

        protected void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        // Dispose(bool disposing) executes in two distinct scenarios.
        // If disposing equals true, the method has been called directly
        // or indirectly by a user's code. Managed and unmanaged resources
        // can be disposed.
        // If disposing equals false, the method has been called by the 
        // runtime from inside the finalizer and you should not reference 
        // other objects. Only unmanaged resources can be disposed.
        protected virtual void Dispose(bool disposing)
        {
            if (!disposing)
                return;

            lock (_syncObj)
            {
                // The array snapshot is needed because each Detach removes its entry from the
                // dictionary being walked. Clearing the owner list first means the null-owner
                // DetachBy finds no remaining owners, so every object is fully torn down even if
                // collections still held it.
                _objectsToObserve.ToArray().ForEach(pair =>
                {
                       pair.Value.AttachedBy.Clear();
                       Detach(pair.Key);
                });
                _objectsToObserve.Clear();
            }
        }

  
        private void AttachBy(INotifyPropertyChanged objectToObserve, object objectWhichAttaches)
        {
            lock (_syncObj)
            {
                // A repeat attach only records the extra owner, at most once per owner; observers
                // are not created again.
                if (_objectsToObserve.ContainsKey(objectToObserve))
                {
                    if(!_objectsToObserve[objectToObserve].AttachedBy.Contains(objectWhichAttaches))
                    {
                        _objectsToObserve[objectToObserve].AttachedBy.Add(objectWhichAttaches);
                    }
                    return;
                }

                // The entry is registered before observers and children are created, so a
                // collection that leads back to this object re-enters AttachBy, finds the entry
                // and only adds an owner instead of recursing without end.
                var pair = new AttachInfo();
                pair.AttachedBy.Add(objectWhichAttaches);
                _objectsToObserve.Add(objectToObserve, pair);

                objectToObserve.PropertyChanged += OnPropertyChanged;
                // ToList runs the factory once and keeps the result, so the later passes and
                // GetObserver see the same observer instances.
                pair.Observers = _factory.Attach(objectToObserve).ToList();
                pair.Observers.ForEach(observer =>
                                        {
                                            // Only unset values are filled, so an observer shared
                                            // by several objects keeps whatever it was given
                                            // first.
                                            observer.Settings = observer.Settings ?? Settings;
                                            observer.Telemetry = observer.Telemetry ?? Telemetry;
                                            var observerWithHandler = observer as IObserverWithNotifyHandler;
                                            if (observerWithHandler != null)
                                            {
                                                observerWithHandler.NotifyHandler = observerWithHandler.NotifyHandler ?? _notifyHandler;
                                            }
                                            observer.Initialize();
                                        });

                GetObservableCollections(objectToObserve).ForEach(collection =>
                {
                    // Items already in the collection are passed in as a synthetic Add, with the
                    // collection itself as the new-items list. They are attached with the
                    // collection as owner, before later changes are subscribed.
                    OnCollectionChanged(collection, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, (IList)collection));
                    collection.CollectionChanged += OnCollectionChanged;
                });

                // Service buses are assigned after the children are attached; each missing one is
                // created by the factory under a fresh Guid, and an observer that already has a
                // bus keeps it.
                pair.Observers.ForEach(observer => observer.ServiceBus = observer.ServiceBus ?? _serviceBusFactory.Create(Guid.NewGuid()));
            }
        }

        /// <summary>
        /// Public so a caller can drop a specific owner. For example, an item held by collections A
        /// and B has owners [A, B]; removing it from A leaves [B] and returns early, and only
        /// removing it from B as well detaches its observers.
        /// </summary>
        public void DetachBy(INotifyPropertyChanged objectToUnregisterFrom, object objectWhichDetaches)
        {
            lock(_syncObj)
            {
                if (!_objectsToObserve.ContainsKey(objectToUnregisterFrom))
                {
                    return;
                }

                var pair = _objectsToObserve[objectToUnregisterFrom];
                if(pair.AttachedBy.Contains(objectWhichDetaches))
                {
                    pair.AttachedBy.Remove(objectWhichDetaches);
                }
                if(pair.AttachedBy.Any())
                {
                    return;
                }


                _objectsToObserve.Remove(objectToUnregisterFrom);
                pair.Observers.ForEach(item => item.DetachFrom(objectToUnregisterFrom));
            }

            // Unsubscribing and walking the children happen outside the lock; each child DetachBy
            // takes the lock again on its own.
            objectToUnregisterFrom.PropertyChanged -= OnPropertyChanged;

            GetObservableCollections(objectToUnregisterFrom).ForEach(collection =>
            {
                // The synthetic Remove uses the collection as owner, matching the owner recorded
                // when the children were first attached.
                OnCollectionChanged(collection, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, (IList)collection));
                collection.CollectionChanged -= OnCollectionChanged;
            });
        }

        /// <summary>
        /// Handles both real collection events and the synthetic ones built in AttachBy and
        /// DetachBy, with the collection as sender and therefore as owner. A Reset carries no old
        /// items, so every object whose owner list contains the sender has that owner removed
        /// instead. A Replace carries both lists and runs as a detach of the old items followed by
        /// an attach of the new ones.
        /// </summary>
        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                lock (_syncObj)
                {
                    _objectsToObserve
                            .ToArray()
                            .Where(item => item.Value.AttachedBy.Contains(sender))
                            .ForEach(item => DetachBy(item.Key, sender));
                }
            }
            if (e.OldItems != null)
            {
                // Null entries are skipped; any other item must implement INotifyPropertyChanged,
                // since Cast throws otherwise.
                e.OldItems.Cast<INotifyPropertyChanged>().Where(item => item != null).ForEach(item => DetachBy(item, sender));
            }
            if (e.NewItems != null)
            {
                e.NewItems.Cast<INotifyPropertyChanged>().Where(item => item != null).ForEach(item => AttachBy(item, sender));
            }
        }

        /// <summary>
        /// Looks only at public properties whose declared type is constructed directly from
        /// ObservableCollection&lt;&gt; or ThreadSafeObservableCollection&lt;&gt;; a property typed
        /// as a subclass or an interface is not followed. The values are read on every call, so
        /// detaching reads the properties again rather than reusing what attaching saw.
        /// </summary>
        private IEnumerable<INotifyCollectionChanged> GetObservableCollections(object obj)
        {
            Type t = obj.GetType();
            return t.GetProperties()
                .Where(prop => prop.PropertyType.IsGenericType && (prop.PropertyType.GetGenericTypeDefinition() == typeof(ObservableCollection<>) ||
                    prop.PropertyType.GetGenericTypeDefinition() == typeof(ThreadSafeObservableCollection<>)))
                .Select(prop => (INotifyCollectionChanged)prop.GetValue(obj, null));
        }

        #endregion
    }
}
