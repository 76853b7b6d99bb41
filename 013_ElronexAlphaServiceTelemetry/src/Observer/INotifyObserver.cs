using System;
using System.ComponentModel;
using Elronex.ServiceBus;

namespace Elronex.AlphaService.Telemetry.Observer
{
    /// <summary>
    /// Interface for all different observer objects.
    /// </summary>
    public interface IObserver : IDisposable
    {
        /// <summary>
        /// True while at least one object is attached.
        /// </summary>
        bool IsObservingAny { get; }

        /// <summary>
        /// Settings, Telemetry and ServiceBus should be assigned and Initialize called before
        /// Start.
        /// </summary>
        void Start();

        void Stop();

        /// <summary>
        /// Telemetry settings.
        /// </summary>
        ITelemetrySettings Settings { get; set; }

        /// <summary>
        /// Telemetry object instance.
        /// </summary>
        ITelemetry Telemetry { get; set; }

        /// <summary>
        /// Messagebus instance.
        /// </summary>
        IServiceBus ServiceBus { get; set; }

        /// <summary>
        /// Sets up the observer from the assigned properties; run before Start.
        /// </summary>
        void Initialize();

        /// <summary>
        /// Detaches a specific INotifyPropertyChanged object.
        /// </summary>
        /// <param name="objectToDetach">INotifyPropertyChanged to detach.</param>
        void DetachFrom(INotifyPropertyChanged objectToDetach);
    }

    /// <summary>
    /// Interface for OnChange Observers.
    /// </summary>
    /// <typeparam name="T">INotifyPropertyChanged to observer.</typeparam>
    public interface IObserver<T> : IObserver
        where T : INotifyPropertyChanged
    {
        /// <summary>
        /// Attaches a specific INotifyPropertyChanged object.
        /// </summary>
        /// <param name="objectToObserve">INotifyPropertyChanged to attach.</param>
        void Attach(T objectToObserve);

        /// <summary>
        /// Unregisters a specific INotifyPropertyChanged object.
        /// </summary>
        /// <param name="objectToUnregisterFrom">INotifyPropertyChanged to unregister.</param>
        void Detach(T objectToUnregisterFrom);
    }

    /// <summary>
    /// Marks observers that send through an INotifyHandler; lets the factory assign one without
    /// knowing the concrete observer.
    /// </summary>
    public interface IObserverWithNotifyHandler
    {
        INotifyHandler NotifyHandler { get; set; }
    }
}
