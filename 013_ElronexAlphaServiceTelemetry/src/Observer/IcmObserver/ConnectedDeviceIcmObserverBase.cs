/*
 * Provides a generic observer for ICM devices that, on top of the property handling of
 * ObserverBase, also tracks each ICM's Peripherals collection. Derived classes override
 * OnPeripheralsCollectionChanged and OnPropertyChanged. The class also supplies helpers for log
 * text and for building a wildcard service bus endpoint pattern.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using Elronex.AlphaService.Messages.Helper;
using Elronex.AlphaService.Telemetry.Devices;
using Elronex.AlphaService.Telemetry.Devices.BaseStations;
using Elronex.AlphaService.Telemetry.Devices.Handhelds;
using Elronex.AlphaService.Telemetry.Helper;
using Elronex.AlphaService.Telemetry.Messages;
using Elronex.ServiceBus;
using NLog;

namespace Elronex.AlphaService.Telemetry.Observer.IcmObserver
{
    public class ConnectedDeviceIcmObserverBase<T> : ObserverBase<T> where T : IIcm
    {
        public override void Attach(T objectToObserve)
        {
            base.Attach(objectToObserve);
            // The subscription is registered before the synthetic Add event is raised. A derived
            // handler therefore sees the existing peripherals first and any later changes through
            // the event.
            objectToObserve.Peripherals.CollectionChanged += OnPeripheralsCollectionChanged;
            // Replays the whole current Peripherals list as one Add event, so overrides handle
            // peripherals that existed before Attach. The cast to IList requires Peripherals to
            // implement IList.
            OnPeripheralsCollectionChanged(objectToObserve, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, (IList)objectToObserve.Peripherals));
        }

        public override void Detach(T objectToUnregisterFrom)
        {
            base.Detach(objectToUnregisterFrom);
            objectToUnregisterFrom.Peripherals.CollectionChanged -= OnPeripheralsCollectionChanged;
        }

        protected override void OnPropertyChanged(T sender, PropertyChangedEventArgs e)
        {
        }

        protected virtual void OnPeripheralsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
        }

        protected string FormatLogText(IIcm icm, string format, params object[] args)
        {
            return FormatLogText(icm, string.Format(format, args));
        }

        protected string FormatLogText(IIcm icm, string text)
        {
            return $"Icm [{icm}]: {text}";
        }

        protected string GetListeningEndpointName()
        {
            // Splits the bus's own endpoint name, skips the first two segments, keeps the next two
            // and joins them again. For segments [a, b, c, d, e], only c and d go into the
            // pattern.
            string endpointParts = ServiceBusEndPointNameHelper.Concat(ServiceBusEndPointNameHelper.Split(ServiceBus.Endpoint).Skip(2).Take(2));
            // The surrounding asterisks turn the two segments into a pattern that matches any
            // endpoint name containing them.
            return $"*{endpointParts}*";
        }

        protected void EnsureProperty(object targetObject, string propertyName)
        {
        }
    }
}
