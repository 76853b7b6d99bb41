/*
 * Watches a telemetry node and the items of its observable collection properties. On each
 * background timer tick it sends the node's state over the service bus if that state is Lost.
 * Attach walks the object graph: it subscribes to each collection and replays the existing items
 * as an Add, so they are attached too. Every property or collection change marks the observer as
 * changed. A tick acts when the configured broadcast interval has passed since the last send, or
 * when a change has been pending for at least DefaultImmediateInterval. A State change on an
 * ITelemetryNode resets the send time, so the next tick treats the interval as passed.
 */
using Elronex.Library;
using Elronex.Library.Extensions;
using Elronex.Library.Threading;

using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;

namespace Elronex.AlphaService.Telemetry.Observer
{
  public class LostConnectionStateObserver : ObserverBase<INotifyPropertyChanged>
  {
    private const int DefaultBroadcastInterval = 20 * 1000;
    /// <summary>
    /// Used twice: as the multiplier in EnsureInterval and as the minimum age of a pending change
    /// in IsPropertyChanged.
    /// </summary>
    private const int DefaultImmediateInterval = 1000;

    /// <summary>
    /// Holds the moment the pending flag first became true. Setting it true again while it is
    /// already true leaves this alone, so the wait in IsPropertyChanged counts from the first
    /// change of a burst.
    /// </summary>
    private DateTime _lastTimeSetIsChanged;
    private bool _isChanged;
    private DateTime _lastTimeSent = DateTime.MinValue;
    private IBackgroundTimer _backgroundTimer;

    /// <summary>
    /// Guards _isChanged, _lastTimeSetIsChanged and _lastTimeSent. Event handlers write these
    /// fields, and the Tick handler reads and writes them.
    /// </summary>
    private object _syncObj = new object();

    public LostConnectionStateObserver(IBackgroundTimer backgroundTimer)
    {
      _backgroundTimer = backgroundTimer;
      // Subscribed here and removed only in Dispose, so ticks keep reaching this instance until it
      // is disposed.
      _backgroundTimer.Tick += OnSendStates;
    }

    /// <summary>
    /// Gets or sets an indicator whether there was a change of relevant properties
    /// </summary>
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
          if (value && !_isChanged)
            _lastTimeSetIsChanged = DateTime.Now;

          _isChanged = value;
        }
      }
    }

    protected override void Dispose(bool disposing)
    {
      if (!_disposed)
      {
        // Unsubscribing stops OnSendStates from running on a disposed observer.
        _backgroundTimer.Tick -= OnSendStates;
      }
      base.Dispose(disposing);
    }

    public override void Attach(INotifyPropertyChanged objectToObserve)
    {
      base.Attach(objectToObserve);

      GetObservableCollections(objectToObserve)
        .ForEach(collection =>
                   {
                     // Replaying the current contents as an Add attaches each existing item and
                     // flags a change. Subscribing alone would only report later edits.
                     OnCollectionChanged(null, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, collection as System.Collections.IList));
                     collection.CollectionChanged += OnCollectionChanged;
                   });
    }

    public override void Detach(INotifyPropertyChanged objectToUnregisterFrom)
    {
      base.Detach(objectToUnregisterFrom);

      GetObservableCollections(objectToUnregisterFrom)
        .ForEach(collection =>
                   {
                     // The handler is removed first, then the contents are replayed as a Remove,
                     // so every item is detached and a change is flagged.
                     collection.CollectionChanged -= OnCollectionChanged;
                     OnCollectionChanged(null, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, collection as System.Collections.IList));
                   });
    }

    protected override void OnPropertyChanged(INotifyPropertyChanged sender, PropertyChangedEventArgs e)
    {
      // Resetting the last send time to MinValue makes the broadcast-interval check pass on the
      // next tick, so a node state change is evaluated without waiting for the full interval.
      if (sender is ITelemetryNode && e.PropertyName == "State")
      {
        lock (_syncObj)
          _lastTimeSent = DateTime.MinValue;
      }
      IsChanged = true;
    }

    private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
      // A Reset carries no old or new items, so only the flag can be set for it.
      if (e.Action == NotifyCollectionChangedAction.Reset)
        IsChanged = true;

      // Attach and Detach recurse into each removed or added item and its own collections. An
      // empty item list leaves IsChanged as it was, because the OR adds nothing.
      if (e.OldItems != null)
      {
        (e.OldItems.OfType<INotifyPropertyChanged>()).ForEach(Detach);
        IsChanged |= e.OldItems.Count > 0;
      }

      if (e.NewItems != null)
      {
        (e.NewItems.OfType<INotifyPropertyChanged>()).ForEach(Attach);
        IsChanged |= e.NewItems.Count > 0;
      }
    }

    private void OnSendStates(object sender, EventArgs e)
    {
      try
      {
        if (Telemetry == null)
        {
          return; // wait till we are connected to telemetry
        }
        if (IsBroadcastIntervalElapsed() || IsPropertyChanged())
        {
          try
          {
            // The flag is cleared before sending. _lastTimeSent is stamped in finally even if
            // sending throws, so after a failure the next send waits for a new change or the next
            // interval.
            IsChanged = false;
            // New: we only change the state to lost, but not communicate the proper state otherwise.
            if (IsLost())
            {
              SendStateOfNode();
            }
          }
          finally
          {
            lock (_syncObj)
              _lastTimeSent = DateTime.Now;
          }
        }
      }
      catch (Exception ex)
      {
        // Any failure is logged here, so the exception does not leave the Tick handler.
        Logger.FatalException(string.Format("Unable to broadcast local state: {0}-{1}", ex.GetType(), ex.Message), ex);
      }
    }

    /// <summary>
    /// Reflects over the public properties and yields the values of those whose declared type is
    /// ObservableCollection&lt;T&gt; or ThreadSafeObservableCollection&lt;T&gt;. Properties typed
    /// as a subclass or an interface are not matched.
    /// </summary>
    private System.Collections.Generic.IEnumerable<INotifyCollectionChanged> GetObservableCollections(object obj)
    {
      return from prop in obj.GetType().GetProperties()
             where prop.PropertyType.IsGenericType &&
                   (
                     prop.PropertyType.GetGenericTypeDefinition() == typeof(ObservableCollection<>)
                     ||
                     prop.PropertyType.GetGenericTypeDefinition() == typeof(ThreadSafeObservableCollection<>)
                   )
             select prop.GetValue(obj, null) as INotifyCollectionChanged;
    }

    /// <summary>
    /// Values from 1 to 59 are multiplied by DefaultImmediateInterval, so 5 gives 5000. Zero,
    /// negative values and 60 or more fall back to DefaultBroadcastInterval (20000).
    /// </summary>
    private int EnsureInterval(int interval)
    {
      if (interval <= 0 || interval >= 60)
      {
        return DefaultBroadcastInterval;
      }
      return interval * DefaultImmediateInterval;
    }

    private bool IsBroadcastIntervalElapsed()
    {
      // While Settings is null this is false, so only pending changes can trigger a send.
      lock (_syncObj)
        return (Settings != null && _lastTimeSent.IsOlderThan(EnsureInterval(Settings.BroadcastStateInterval)));
    }

    private bool IsPropertyChanged()
    {
      // The IsChanged getter takes _syncObj again while it is already held; C# locks are
      // re-entrant on the same thread.
      lock (_syncObj)
        return IsChanged && _lastTimeSetIsChanged.IsOlderThan(DefaultImmediateInterval);
    }

    private bool IsLost()
    {
      // Only the first observed ITelemetryNode is checked. With none observed, the result is
      // false.
      var telemetryNode = ObservedObjects.FirstOfTypeOrNull<ITelemetryNode>();
      return (telemetryNode != null) ? telemetryNode.State == TelemetryNodeState.Lost : false;
    }

    private void SendStateOfNode()
    {
      if (Telemetry == null)
      {
        return; // wait till we are connected to telemetry
      }
      var telemetryNode = ObservedObjects.FirstOfTypeOrNull<ITelemetryNode>();
      if (telemetryNode == null)
        return;

      // The state is built for this single node only, not for every observed object.
      var telemetryState = Telemetry.GetTelemetryState(new[] { telemetryNode });
      Telemetry.ServiceBus.Send(new Messages.Internal.TelemetryNodeState { TelemetryState = telemetryState });
    }
  }
}
