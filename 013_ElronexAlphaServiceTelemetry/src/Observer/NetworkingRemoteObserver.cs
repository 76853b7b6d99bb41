namespace Elronex.AlphaService.Telemetry.Observer
{
    using System.ComponentModel;

    using global::Elronex.AlphaService.Telemetry.Telemetry;
    using global::Elronex.Library.Extensions;
    using global::Elronex.Library.Threading;

    /// <summary>
    /// Attaches like any observer, but property changes on remote objects are deliberately ignored.
    /// </summary>
    public class NetworkingRemoteObserver : ObserverBase<INotifyPropertyChanged>
    {
        /// <summary>
        /// Called when object which is observed notifies that property is changed.
        /// </summary>
        /// <param name="sender"><see cref="ITelemetryNode"/> object which is observed and raised property changed event</param>
        /// <param name="e">Arguments containing property name very changed</param>
        protected override void OnPropertyChanged(INotifyPropertyChanged sender, PropertyChangedEventArgs e)
        {
        }
    }
}
