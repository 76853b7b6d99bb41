/*
 * Telemetry replay service exported to MEF as ITelemetryReplay, with one instance per import. Both
 * constructors turn off monitoring filtering. For each node, team, ICM, sector, view state, base
 * station, peripheral, notification and sensor change callback it overrides, it queues the base
 * handler onto the UI thread with AsyncOnUIThread instead of running it on the raising thread.
 * Disposal also disposes the settings object held by the base.
 */
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Collections.Specialized;
using Caliburn.Micro;
using Elronex.AlphaControl.Foundation.Extensions;
using Elronex.A2.Core.Telemetry;
using Elronex.AlphaService.Telemetry;
using Elronex.AlphaService.Telemetry.Devices;
using Elronex.AlphaService.Telemetry.Devices.Peripherals;
using Elronex.AlphaService.Telemetry.Helper;
using Elronex.Library.Extensions;

namespace Elronex.AlphaControl.Domain.AlphaService
{
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(ITelemetryReplay))]
    public class TelemetryServiceReplay : Elronex.A2.Core.Telemetry.TelemetryServiceReplay
    {
        public TelemetryServiceReplay(ITelemetryServiceSettings settings, ITelemetryDatabaseShim telemetryDatabaseShim, ITelemetryNodeInfo telemetryNodeInfo)
            : base(settings, telemetryDatabaseShim, telemetryNodeInfo)
        {
            // This runs after the base constructor, so it replaces whatever filter the base chose;
            // the second constructor does the same.
            MonitoringFilter.FilterType = ViewStateType.NoFiltering;
        }

        /// <summary>
        /// Differs from the first only in also passing a service bus factory to the base.
        /// </summary>
        public TelemetryServiceReplay(ITelemetryServiceSettings settings, ITelemetryDatabaseShim telemetryDatabaseShim,
            IServiceBusFactory serviceBusFactory, ITelemetryNodeInfo telemetryNodeInfo)
            : base(settings, telemetryDatabaseShim, serviceBusFactory, telemetryNodeInfo)
        {
            MonitoringFilter.FilterType = ViewStateType.NoFiltering;
        }

        protected override void Dispose(bool disposing)
        {
            // Base disposal runs first, so it can still use the settings before they are disposed
            // here; this happens for both values of disposing.
            base.Dispose(disposing);
            _settings.SafeDispose();
        }

        protected override void OnNodeChanged(ITelemetryNode sender, PropertyChangedEventArgs args)
        {
            // The handler is queued and this method returns without waiting, so the base sees
            // sender and args later, when the node may already have changed again.
            ExecuteExtensions.AsyncOnUIThread(() => base.OnNodeChanged(sender, args));
        }

        protected override void OnTeamChanged(ITeam sender, PropertyChangedEventArgs args)
        {
            ExecuteExtensions.AsyncOnUIThread(() => base.OnTeamChanged(sender, args));
        }

        protected override void OnIcmChanged(IIcm sender, PropertyChangedEventArgs args)
        {
            ExecuteExtensions.AsyncOnUIThread(() => base.OnIcmChanged(sender, args));
        }

        protected override void OnMonitoredItemsChanged(IViewState sender, NotifyCollectionChangedEventArgs args)
        {
            // Collection handlers receive the same args object captured in the closure, whose item
            // lists reflect the change as raised even if the collection has since moved on.
            ExecuteExtensions.AsyncOnUIThread(() => base.OnMonitoredItemsChanged(sender, args));
        }

        protected override void OnSectorChanged(ISector sender, PropertyChangedEventArgs args)
        {
            ExecuteExtensions.AsyncOnUIThread(() => base.OnSectorChanged(sender, args));
        }

        protected override void OnViewStateChanged(IViewState sender, PropertyChangedEventArgs args)
        {
            ExecuteExtensions.AsyncOnUIThread(() => base.OnViewStateChanged(sender, args));
        }

        protected override void OnBaseStationChanged(IBaseStation sender, PropertyChangedEventArgs args)
        {
            ExecuteExtensions.AsyncOnUIThread(() => base.OnBaseStationChanged(sender, args));
        }

        protected override void OnPeripheralChanged(IPeripheral sender, PropertyChangedEventArgs args)
        {
            ExecuteExtensions.AsyncOnUIThread(() => base.OnPeripheralChanged(sender, args));
        }

        protected override void OnNotificationChanged(INotification sender, PropertyChangedEventArgs args)
        {
            // Notification property changes are queued the same way; collection changes of
            // notifications arrive through OnNotificationsChanged with an untyped sender.
            ExecuteExtensions.AsyncOnUIThread(() => base.OnNotificationChanged(sender, args));
        }

        protected override void OnAltairSensorChanged(IAltairSensor sender, PropertyChangedEventArgs args)
        {
            // Nothing here merges or drops repeated sensor changes; each raise queues its own
            // call.
            ExecuteExtensions.AsyncOnUIThread(() => base.OnAltairSensorChanged(sender, args));
        }

        protected override void OnTeamsChanged(ITelemetry sender, NotifyCollectionChangedEventArgs args)
        {
            ExecuteExtensions.AsyncOnUIThread(() => base.OnTeamsChanged(sender, args));
        }

        protected override void OnSectorsChanged(ITelemetry sender, NotifyCollectionChangedEventArgs args)
        {
            ExecuteExtensions.AsyncOnUIThread(() => base.OnSectorsChanged(sender, args));
        }

        protected override void OnNodeBaseStationsChanged(ITelemetryNode sender, NotifyCollectionChangedEventArgs args)
        {
            ExecuteExtensions.AsyncOnUIThread(() => base.OnNodeBaseStationsChanged(sender, args));
        }

        protected override void OnBaseStationIcmsChanged(IBaseStation sender, NotifyCollectionChangedEventArgs args)
        {
            ExecuteExtensions.AsyncOnUIThread(() => base.OnBaseStationIcmsChanged(sender, args));
        }

        protected override void OnTeamIcmsChanged(ITeam sender, NotifyCollectionChangedEventArgs args)
        {
            ExecuteExtensions.AsyncOnUIThread(() => base.OnTeamIcmsChanged(sender, args));
        }

        protected override void OnSectorTeamsChanged(ISector sender, NotifyCollectionChangedEventArgs args)
        {
            ExecuteExtensions.AsyncOnUIThread(() => base.OnSectorTeamsChanged(sender, args));
        }

        protected override void OnSectorIcmsChanged(ISector sender, NotifyCollectionChangedEventArgs args)
        {
            ExecuteExtensions.AsyncOnUIThread(() => base.OnSectorIcmsChanged(sender, args));
        }

        protected override void OnNotificationsChanged(object sender, NotifyCollectionChangedEventArgs args)
        {
            ExecuteExtensions.AsyncOnUIThread(() => base.OnNotificationsChanged(sender, args));
        }

        protected override void OnIcmPeripheralsChanged(IIcm sender, NotifyCollectionChangedEventArgs args)
        {
            // ICM peripheral collection changes are queued the same way, with the ICM as sender.
            ExecuteExtensions.AsyncOnUIThread(() => base.OnIcmPeripheralsChanged(sender, args));
        }
    }
}
