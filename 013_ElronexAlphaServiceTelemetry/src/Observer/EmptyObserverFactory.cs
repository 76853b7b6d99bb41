/*
 * Null-object factory: Attach returns an empty sequence for any item, so nothing is ever observed,
 * and Dispose has nothing to release.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;


namespace Elronex.AlphaService.Telemetry.Observer
{
    class EmptyObserverFactory : IObserverFactory
    {
        public void Dispose()
        {
            
        }

        public IEnumerable<IObserver> Attach(INotifyPropertyChanged item)
        {
            return Enumerable.Empty<IObserver>();
        }
    }
}
