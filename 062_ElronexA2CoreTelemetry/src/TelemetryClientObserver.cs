using Elronex.Library;
using Elronex.Library.Extensions;
using NLog;
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Dynamic;
using System.Linq;
using System.Reflection;
using Elronex.AlphaService.Telemetry.Helper;
using Elronex.AlphaService.Telemetry.Observer;
using Elronex.ServiceBus;
using Elronex.AlphaService.Telemetry;

namespace Elronex.A2.Core.Telemetry
{
    /// <summary>
    /// Observes objects which notify property changes and raises events for their changes.
    /// 
    /// Sub objects and collections of objects are observed as well.
    /// </summary>
    public class TelemetryClientObserver : Elronex.AlphaService.Telemetry.Observer.IObserver<INotifyPropertyChanged>
    {
        private readonly IServiceBusFactory _serviceBusFactory;
        private static readonly Logger Logger = NLogManager.GetLogger(typeof(TelemetryClientObserver));
        private readonly Object _syncObj = new object();

        // <object, AttachInfo>
        private readonly IDictionary<INotifyPropertyChanged, AttachInfo> _objectsToObserve =
            new Dictionary<INotifyPropertyChanged, AttachInfo>();

        private readonly IDictionary<INotifyCollectionChanged, INotifyPropertyChanged> _observedCollections =
            new ConcurrentDictionary<INotifyCollectionChanged, INotifyPropertyChanged>();

        public TelemetryClientObserver(IServiceBusFactory serviceBusFactory)
        {
            Logger.Trace("Observer {0} created", this);
            _serviceBusFactory = serviceBusFactory;
        }

        /// <summary>
        /// Finalizer is for debugging like releasing of local variables.
        /// (Because the gc should dispose this object implicite)
        /// </summary>
        ~TelemetryClientObserver()
        {
            Logger.Trace("Observer {0} finalized", this);

            Dispose(false);
        }

        /// <summary>
        /// Is called when a observed collection was modified.
        /// </summary>
        public event EventHandler<NotifyCollectionChangedEventArgsExt> CollectionChanged;

        /// <summary>
        /// Is called when a observed property was modified.
        /// </summary>
        public event EventHandler<PropertyChangedEventArgs> PropertyChanged;

        /// <summary>
        /// The service bus to sent trace results to.
        /// Can be the actual used service bus, or a copied one.
        /// (Or even null if sending to service bus is disabled.)
        /// </summary>
        public IServiceBus ServiceBus
        {
            get;
            set;
        }
        /// <summary>
        /// Copy of the current settings
        /// </summary>
        public ITelemetrySettings Settings
        {
            get;
            set;
        }

        public ITelemetry Telemetry
        {
            get; 
            set;
        }

        /// <summary>
        /// True when the observer is observing any object.
        /// </summary>
        public bool IsObservingAny
        {
            get
            {
                lock (_syncObj)
                {
                    // Any() on the dictionary enumerates its pairs, which needs the lock because
                    // the map is changed from event handlers on other threads.
                    return _objectsToObserve.Any();
                }
            }
        }

        public bool IsObserving(INotifyPropertyChanged observedObject)
        {
            lock (_syncObj)
            {
                return _objectsToObserve.ContainsKey(observedObject);
            }
        }

        /// <summary>
        /// Stops observing and disposes all references to stop messof changed objects.
        /// </summary>
        public void Dispose()
        {
            Logger.Trace("Observer {0} disposing", this);
            Dispose(true);
        }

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
        /// Tells the observer that an object shell be observed.
        /// </summary>
        public void Attach(INotifyPropertyChanged objectToObserve)
        {
            AttachBy(objectToObserve, null);
        }

        /// <summary>
        /// Tells the observer that an object shell be not observed anymore.
        /// </summary>
        public void Detach(INotifyPropertyChanged objectToUnregisterFrom)
        {
            DetachBy(objectToUnregisterFrom, null);
        }

        /// <summary>
        /// Tells the observer that an object shell be not observed anymore.
        /// </summary>
        public void DetachFrom(INotifyPropertyChanged objectToDetach)
        {
            Detach(objectToDetach);
        }

        /// <summary>
        /// Releases all references to monitored objects and stops observing them.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            lock (_syncObj)
            {
                //Make a copy of observed objects and remove them from monitored list
                _objectsToObserve.ToArray().ForEach(pair =>
                {
                    // Clearing AttachedBy first makes the Detach below unsubscribe even when other
                    // objects still hold the entry; without it DetachBy would remove only the null
                    // owner and keep the subscription.
                    pair.Value.AttachedBy.Clear();
                    Detach(pair.Key);
                });
                _objectsToObserve.Clear();
            }
        }

        /// <summary>
        /// Called when the monitored object has changed a property value.
        /// </summary>
        /// <param name="sender">A monitored object.</param>
        /// <param name="e">A monitored value.</param>
        protected void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only the extended event args carry the old and new values, so sub-objects can be
            // swapped only for those; plain PropertyChanged events are still forwarded.
            var eProp = e as IPropertyChangedExtEventArgsBase;
            if (eProp != null)
            {
                AttachToSubObject(sender, eProp);
            }

            if (PropertyChanged != null)
            {
                PropertyChanged(sender, e);
            }
        }

        /// <summary>
        /// Attaches the observer to a observed object.
        /// </summary>
        /// <param name="objectToObserve">Object to attach an observer to notify property changes.</param>
        /// <param name="objectWhichAttaches">Object which wants to observe objectToObserve.</param>
        private void AttachBy(INotifyPropertyChanged objectToObserve, object objectWhichAttaches)
        {
            lock (_syncObj)
            {
                // An object already observed gets only one more owner and is never subscribed
                // twice, so each change raises one event no matter how many objects refer to it.
                if (_objectsToObserve.ContainsKey(objectToObserve))
                {
                    // The same owner is recorded only once, so a single DetachBy from that owner
                    // is enough to release it.
                    if (!_objectsToObserve[objectToObserve].AttachedBy.Contains(objectWhichAttaches))
                    {
                        _objectsToObserve[objectToObserve].AttachedBy.Add(objectWhichAttaches);
                    }
                    return;
                }

                var attachInfo = new AttachInfo();
                // A null owner marks an object attached directly through Attach; Detach removes
                // that same null entry.
                attachInfo.AttachedBy.Add(objectWhichAttaches);
                // The lock is reentrant on the same thread, so taking it again here cannot
                // deadlock.
                lock (_syncObj)
                {
                    _objectsToObserve.Add(objectToObserve, attachInfo);
                }

                objectToObserve.PropertyChanged += OnPropertyChanged;

                // The existing contents are replayed as an Add event with the collection as
                // sender, which attaches each contained item with the collection as owner.
                GetObservableCollections(objectToObserve).ForEach(collection =>
                {
                    OnCollectionChanged(collection, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add,
                        (IList)collection));

                    // A collection instance shared by two observed objects is subscribed and
                    // registered only once.
                    if (!_observedCollections.ContainsKey(collection))
                    {
                        collection.CollectionChanged += OnCollectionChanged;
                        _observedCollections.Add(collection, objectToObserve);
                    }
                });

                // Recursion goes through property values only; an object graph with cycles stops
                // because an already observed object returns early.
                GetObservablePropertyValues(objectToObserve).ForEach(value =>
                    AttachBy(value, objectToObserve)
                );
            }
        }

        /// <summary>
        /// Detaches the observer from a observed object.
        /// </summary>
        /// <param name="objectToUnregisterFrom">Object to detach an observer from notify property changes.</param>
        /// <param name="objectWhichDetaches">Object which wants to stop observe objectToUnregisterFrom.</param>
        private void DetachBy(INotifyPropertyChanged objectToUnregisterFrom, object objectWhichDetaches)
        {
            // IsObserving takes the lock on its own, so the object can be detached by another
            // thread before the lock below is taken; the indexer then throws.
            if (!IsObserving(objectToUnregisterFrom))
            {
                // Do nothing if we are not monitoring this object
                return;
            }

            lock (_syncObj)
            {
                var attachInfo = _objectsToObserve[objectToUnregisterFrom];
                if (attachInfo.AttachedBy.Contains(objectWhichDetaches))
                {
                    attachInfo.AttachedBy.Remove(objectWhichDetaches);
                }

                // The object stays observed while any owner still refers to it; only the last
                // detach unsubscribes.
                if (attachInfo.AttachedBy.Any())
                {
                    return;
                }
                _objectsToObserve.Remove(objectToUnregisterFrom);
            }

            //Modify the objects subscription
            objectToUnregisterFrom.PropertyChanged -= OnPropertyChanged;

            GetObservableCollections(objectToUnregisterFrom).ForEach(collection =>
            {
                // A Remove event with the whole collection as OldItems detaches every item from
                // the collection as owner, matching the Add made in AttachBy.
                OnCollectionChanged(collection,
                    new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, (IList)collection));
                collection.CollectionChanged -= OnCollectionChanged;
                _observedCollections.Remove(collection);
            });

            GetObservablePropertyValues(objectToUnregisterFrom).ForEach(value =>
                DetachBy(value, objectToUnregisterFrom)
            );
        }

        /// <summary>
        /// Is called when a observed object collection was modified.
        /// </summary>
        /// <param name="sender">A monitored object collection.</param>
        /// <param name="e">A monitored object collection event.</param>
        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            INotifyPropertyChanged owner;
            // A change is forwarded only for collections registered here whose owner is still
            // observed; the replayed events are never forwarded, as the Add runs before the
            // collection is registered and the Remove after its owner is no longer observed.
            if (sender is INotifyCollectionChanged && CollectionChanged != null &&
                _observedCollections.TryGetValue(sender as INotifyCollectionChanged, out owner) && IsObserving(owner))
            {
                CollectionChanged(sender, new NotifyCollectionChangedEventArgsExt(owner, e));
            }

            // Reset carries no OldItems, so every object that this collection attached is detached
            // by looking up the collection in the AttachedBy lists.
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                lock (_syncObj)
                {
                    _objectsToObserve.ToArray()
                    .Where(item => item.Value.AttachedBy.Contains(sender))
                    .ForEach(item => DetachBy(item.Key, sender));
                }

            }

            if (e.OldItems != null)
            {
                e.OldItems.OfType<INotifyPropertyChanged>()
                    .ForEach(item => DetachBy(item, sender));
            }

            if (e.NewItems != null)
            {
                // New items get the collection itself as their owner, so they are released when
                // they leave it or when the collection is reset.
                e.NewItems.OfType<INotifyPropertyChanged>()
                    .ForEach(item => AttachBy(item, sender));
            }
        }

        private IEnumerable<INotifyCollectionChanged> GetObservableCollections(object obj)
        {
            // Only properties declared exactly as ObservableCollection or
            // ThreadSafeObservableCollection count; subclasses or interface-typed properties are
            // not followed.
            return (from PropertyInfo prop in obj.GetType().GetProperties()
                   where prop.PropertyType.IsGenericType && (prop.PropertyType.GetGenericTypeDefinition() == typeof(System.Collections.ObjectModel.ObservableCollection<>)
                                                      || prop.PropertyType.GetGenericTypeDefinition() == typeof(ThreadSafeObservableCollection<>))
                   select (INotifyCollectionChanged)prop.GetValue(obj, null)).Where(collection => collection != null);
        }

        private IEnumerable<INotifyPropertyChanged> GetObservablePropertyValues(object obj)
        {
            // Lists are skipped because their items are followed through collection events, and
            // reading indexer properties by reflection would need arguments.
            return obj is IList
                ? Enumerable.Empty<INotifyPropertyChanged>()
                : (from PropertyInfo prop in obj.GetType().GetProperties()
                   where typeof(INotifyPropertyChanged).IsAssignableFrom(prop.PropertyType) && !typeof(IList).IsAssignableFrom(prop.PropertyType)
                   select prop.GetValue(obj, null) as INotifyPropertyChanged).Where(value => value != null);
        }

        private void AttachToSubObject(object sender, IPropertyChangedExtEventArgsBase e)
        {
            // The new value is attached before the old one is detached, so an object that is set
            // again under the same owner keeps its subscription.
            if (e.NewValue != null)
            {
                var newValueCopy = e.NewValue as INotifyPropertyChanged;
                if (newValueCopy != null)
                {
                    AttachBy(newValueCopy, sender);
                }
            }
            if (e.OldValue != null)
            {
                var oldValueCopy = e.OldValue as INotifyPropertyChanged;
                if (oldValueCopy != null)
                {
                    DetachBy(oldValueCopy, sender);
                }
            }
        }

        /// <summary>
        ///  Hold information about all registered objects.
        /// </summary>
        private class AttachInfo
        {
            public AttachInfo()
            {
                AttachedBy = new List<object>();
            }

            /// <summary>
            /// Contains a list of object where this observer is attached to.
            /// </summary>
            internal IList<object> AttachedBy
            {
                get;
                private set;
            }
        }
    }

    /// <summary>
    /// Extends NotifyCollectionChangedEventArgs with information about the object which collection has changed.
    /// </summary>
    public class NotifyCollectionChangedEventArgsExt : EventArgs
    {
        public NotifyCollectionChangedEventArgsExt(object ownerOfCollection, NotifyCollectionChangedEventArgs collectionChangedEventArgs)
        {
            OwnerOfCollection = ownerOfCollection;
            CollectionChangedEventArgs = collectionChangedEventArgs;
        }

        /// <summary>
        /// Provides data for the System.Collections.Specialized.INotifyCollectionChanged.CollectionChanged event.
        /// </summary>
        public NotifyCollectionChangedEventArgs CollectionChangedEventArgs
        {
            get;
            private set;
        }

        /// <summary>
        /// The owner of the collection which has changed.
        /// </summary>
        public object OwnerOfCollection
        {
            get;
            private set;
        }
    }
}
