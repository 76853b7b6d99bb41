/*
 * Supplies observers for replay by sharing one client observer among all nodes. Attach hands each
 * node to it and returns it as the sole observer.
 */
namespace Elronex.A2.Core.Telemetry
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using Elronex.AlphaService.Telemetry.Observer;

    public class ObserverFactoryReplay : IObserverFactory
    {
        #region Fields

        #region Member Variables

        private readonly Elronex.AlphaService.Telemetry.Observer.IObserver<INotifyPropertyChanged> _clientObserver;

        #endregion

        #endregion

        #region Construction

        public ObserverFactoryReplay(Elronex.AlphaService.Telemetry.Observer.IObserver<INotifyPropertyChanged> clientObserver)
        {
            _clientObserver = clientObserver;
        }
               
        #endregion

        /// <summary>
        /// Holds nothing of its own to release. The shared observer is passed in and is not
        /// disposed here.
        /// </summary>
        public void Dispose()
        {            
        }

        /// <summary>
        /// Each call returns a new one-element array that holds the same shared observer.
        /// </summary>
        public IEnumerable<Elronex.AlphaService.Telemetry.Observer.IObserver> Attach(INotifyPropertyChanged node)
        {
            _clientObserver.Attach(node);

            return new[]
                       {
                           _clientObserver
                       };
        }
    }
}
