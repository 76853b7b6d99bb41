/*
 * Records which sectors leave the telemetry's Sectors collection by adding their ids to
 * Telemetry.RemovedSectorIds. Only an ITelemetry can be attached. It becomes the Telemetry
 * reference, and its Sectors collection stays subscribed until Detach removes the handler and
 * clears the reference.
 */
using Elronex.Library.Extensions;
using Elronex.Library.Threading;

using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;

namespace Elronex.AlphaService.Telemetry.Observer
{
  public class TelemetrySectorsObserver : ObserverBase<INotifyPropertyChanged>
  {
    public TelemetrySectorsObserver(IBackgroundTimer backgroundTimer)
    {
    }

    public override void Attach(INotifyPropertyChanged objectToObserve)
    {
      // Other objects are ignored without notice, so this Attach never starts observing individual
      // sectors.
      if (!(objectToObserve is ITelemetry))
        return;

      Telemetry = objectToObserve as ITelemetry;

      base.Attach(Telemetry);

      Telemetry.Sectors.CollectionChanged += OnCollectionChanged;
    }

    public override void Detach(INotifyPropertyChanged objectToUnregisterFrom)
    {
      if (!(objectToUnregisterFrom is ITelemetry))
        return;

      base.Detach(objectToUnregisterFrom as ITelemetry);

      (objectToUnregisterFrom as ITelemetry).Sectors.CollectionChanged -= OnCollectionChanged;

      Telemetry = null;
    }

    protected override void OnPropertyChanged(INotifyPropertyChanged sender, PropertyChangedEventArgs e)
    {
    }

    private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
      // A Reset gives no old items, so every ISector already observed is recorded as removed and
      // detached. The Contains check keeps each id in the list only once.
      if (e.Action == NotifyCollectionChangedAction.Reset)
        ObservedObjects.OfType<ISector>().ForEach(sector => { if (Telemetry != null && !Telemetry.RemovedSectorIds.Contains(sector.Id)) Telemetry.RemovedSectorIds.Add(sector.Id); Detach(sector); });

      // Removed sectors are recorded here but not detached, and nothing is recorded once Telemetry
      // has been cleared.
      if (e.OldItems != null && Telemetry != null)
        e.OldItems.OfType<ISector>().ForEach(sector => { if (!Telemetry.RemovedSectorIds.Contains(sector.Id)) Telemetry.RemovedSectorIds.Add(sector.Id); });
    }
  }
}
