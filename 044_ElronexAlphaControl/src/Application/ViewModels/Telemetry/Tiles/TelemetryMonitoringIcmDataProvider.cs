namespace Elronex.AlphaControl.Application.ViewModels.Telemetry.Tiles
{
    using System.Collections.Generic;
    using System.Linq;
    using Elronex.A2.Core.Telemetry;
    using Elronex.AlphaService.Telemetry.Devices;

    /// <summary>
    /// Provides a list of ICMs based on the <see cref="ITelemetryMonitoringFilter"/> being specified in the <see cref="ITelemetryService.MonitoringFilter"/>.
    /// </summary>
    public abstract class TelemetryMonitoringIcmDataProvider : ITelemetryMonitoringIcmDataProvider
    {
        /// <summary>
        /// Holds the current ICMs buffered to avoid possible collection errors.
        /// </summary>
        private IEnumerable<IIcm> _bufferedItems;

        /// <summary>
        /// Gets the items to provide.
        /// </summary>
        /// <returns>The list of items based on the current <see cref="ITelemetryMonitoringFilter"/>.</returns>
        protected abstract IEnumerable<IIcm> GetItems();

        /// <summary>
        /// Gets the telemetry service.
        /// </summary>
        protected ITelemetryService TelemetryService { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="TelemetryMonitoringIcmDataProvider"/> class.
        /// </summary>
        /// <param name="telemetryService">The telemetry service.</param>
        public TelemetryMonitoringIcmDataProvider(ITelemetryService telemetryService)
        {
            // The service is held for later reads of MonitoringFilter, so a filter change only
            // shows after Invalidate clears the buffer.
            TelemetryService = telemetryService;
        }

        /// <summary>
        /// Gets the items.
        /// </summary>
        /// <value>The items.</value>
        public IEnumerable<IIcm> Items => _bufferedItems ?? (_bufferedItems = FilterItems(TelemetryService.MonitoringFilter, GetItems()).ToList());

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        public virtual void Dispose()
        {
            // Clearing the service first means a later read of Items on a disposed provider fails
            // instead of returning stale data.
            TelemetryService = null;
            _bufferedItems = null;
        }

        /// <summary>
        /// Invalidates the state of this data provider.
        /// </summary>
        public void Invalidate()
        {
            // The next read of Items rebuilds the list from GetItems and the current filter; until
            // then callers see the old snapshot.
            _bufferedItems = null;
        }

        /// <summary>
        /// Filters the items.
        /// </summary>
        /// <param name="filter">The filter.</param>
        /// <param name="items">The items.</param>
        /// <returns>Enumeration of items.</returns>
        protected virtual IEnumerable<IIcm> FilterItems(ITelemetryMonitoringFilter filter, IEnumerable<IIcm> items)
        {
            // A null filter passes every item through unchanged; the true argument is handed to
            // Apply as is.
            return filter != null
                       ? filter.Apply(items, true)
                       : items;
        }
    }
}
