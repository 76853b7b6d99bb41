/*
 * Attach takes a change-notifying node and returns any number of observers for it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Elronex.AlphaService.Telemetry.Observer
{
    public interface IObserverFactory : IDisposable
    {
        IEnumerable<IObserver> Attach(INotifyPropertyChanged node);
    }
}
