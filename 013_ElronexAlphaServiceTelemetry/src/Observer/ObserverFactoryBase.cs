/*
 * Turns one change-notifying item into the observers that should watch it, by casting the item to
 * each of sixteen telemetry and device interfaces and concatenating what the matching overloads
 * return. Every overload here returns an empty sequence, so a subclass overrides only the
 * interfaces it handles and gets nothing for the rest. All sixteen overloads are called on every
 * dispatch, with null for each interface the item does not implement. An item implementing several
 * interfaces gets observers from each of them, in the order listed.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Elronex.AlphaService.Telemetry.Observer
{
    public abstract class ObserverFactoryBase : IObserverFactory
    {
        /// <summary>
        /// Subclasses decide what to release; the base keeps no state of its own.
        /// </summary>
        public abstract void Dispose();

        /// <summary>
        /// Each 'as' cast yields null on mismatch, and overload resolution picks the typed overload
        /// by the cast's static type, so the argument may be null. For example, an item that is
        /// both an IIcm and an ICylinder contributes the IIcm observers first, then the ICylinder
        /// ones. Being virtual, this dispatch can itself be replaced.
        /// </summary>
        public virtual IEnumerable<IObserver> Attach(INotifyPropertyChanged item)
        {
            return Attach(item as ITelemetry)
                    .Concat(Attach(item as ITelemetryNode))
                    .Concat(Attach(item as ITeam))
                    .Concat(Attach(item as ISector))
                    .Concat(Attach(item as Devices.IBaseStation))
                    .Concat(Attach(item as Devices.BaseStations.IAlphaBase))
                    .Concat(Attach(item as Devices.BaseStations.IVirtualBaseStation))
                    .Concat(Attach(item as Devices.BaseStations.ILunar))
                    .Concat(Attach(item as Devices.IIcm))
                    .Concat(Attach(item as Devices.Handhelds.IAlphaScout))
                    .Concat(Attach(item as Devices.Handhelds.IVirtualIcm))
                    .Concat(Attach(item as Devices.Peripherals.IAltair))
                    .Concat(Attach(item as Devices.Peripherals.IAlphaMitter))
                    .Concat(Attach(item as Devices.Peripherals.ICylinder))
                    .Concat(Attach(item as Devices.Peripherals.IVirtualCylinder))
                    .Concat(Attach(item as Devices.INotification));
        }

        /// <summary>
        /// Default for every typed overload is no observers. An override receives null whenever the
        /// dispatched item is not of its type, so it must check for null before using the item.
        /// </summary>
        protected virtual IEnumerable<IObserver> Attach(ITelemetry item)
        {
            return Enumerable.Empty<IObserver>();
        }

        protected virtual IEnumerable<IObserver> Attach(ITelemetryNode item)
        {
            return Enumerable.Empty<IObserver>();
        }

        protected virtual IEnumerable<IObserver> Attach(ITeam item)
        {
            return Enumerable.Empty<IObserver>();
        }

        protected virtual IEnumerable<IObserver> Attach(ISector item)
        {
            return Enumerable.Empty<IObserver>();
        }

        protected virtual IEnumerable<IObserver> Attach(Devices.IBaseStation item)
        {
            return Enumerable.Empty<IObserver>();
        }

        protected virtual IEnumerable<IObserver> Attach(Devices.BaseStations.IAlphaBase item)
        {
            return Enumerable.Empty<IObserver>();
        }

        protected virtual IEnumerable<IObserver> Attach(Devices.BaseStations.IVirtualBaseStation item)
        {
            return Enumerable.Empty<IObserver>();
        }

        protected virtual IEnumerable<IObserver> Attach(Devices.BaseStations.ILunar item)
        {
            return Enumerable.Empty<IObserver>();
        }

        protected virtual IEnumerable<IObserver> Attach(Devices.IIcm item)
        {
            return Enumerable.Empty<IObserver>();
        }

        protected virtual IEnumerable<IObserver> Attach(Devices.Handhelds.IAlphaScout item)
        {
            return Enumerable.Empty<IObserver>();
        }

        protected virtual IEnumerable<IObserver> Attach(Devices.Handhelds.IVirtualIcm item)
        {
            return Enumerable.Empty<IObserver>();
        }

        protected virtual IEnumerable<IObserver> Attach(Devices.Peripherals.IAltair item)
        {
            return Enumerable.Empty<IObserver>();
        }

        protected virtual IEnumerable<IObserver> Attach(Devices.Peripherals.IAlphaMitter item)
        {
            return Enumerable.Empty<IObserver>();
        }

        protected virtual IEnumerable<IObserver> Attach(Devices.Peripherals.ICylinder item)
        {
            return Enumerable.Empty<IObserver>();
        }

        protected virtual IEnumerable<IObserver> Attach(Devices.Peripherals.IVirtualCylinder item)
        {
            return Enumerable.Empty<IObserver>();
        }

        protected virtual IEnumerable<IObserver> Attach(Devices.INotification item)
        {
            return Enumerable.Empty<IObserver>();
        }

    }
}
