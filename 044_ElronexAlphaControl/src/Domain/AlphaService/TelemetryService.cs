/*
 * Subclasses the core telemetry service so that every property and collection change notification
 * from the telemetry model is handed to ExecuteExtensions.AsyncOnUIThread instead of running on
 * the thread that raised it. Each override wraps the matching base handler in a lambda that
 * captures sender and args, so the base logic is unchanged and only the thread it runs on differs.
 * Disposal runs the base disposal first and then disposes the settings field. MEF exports it as
 * ITelemetryService with a non-shared policy.
 */
using System.ComponentModel.Composition;
using System.ComponentModel;
using Elronex.Library.Extensions;
using System.Collections.Specialized;
using Caliburn.Micro;
using Elronex.AlphaControl.Foundation.Extensions;
using Elronex.A2.Core.Telemetry;
using Elronex.AlphaService.Telemetry;
using Elronex.AlphaService.Telemetry.Helper;
using Elronex.AlphaService.Telemetry.Devices;
using Elronex.AlphaService.Telemetry.Devices.Peripherals;
using Elronex.AlphaService.Telemetry.Devices.BaseStations;

namespace Elronex.AlphaControl.Domain.AlphaService
{
    [Export(typeof(ITelemetryService))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class TelemetryService : Elronex.A2.Core.Telemetry.TelemetryService
    {        
        /// <summary>
        /// Passes the settings, database shim and node info unchanged to the base constructor. The
        /// next overload takes the same dependencies plus an IServiceBusFactory.
        /// </summary>
        public TelemetryService(ITelemetryServiceSettings settings, ITelemetryDatabaseShim telemetryDatabaseShim, ITelemetryNodeInfo telemetryNodeInfo) : base(settings, telemetryDatabaseShim, telemetryNodeInfo)
        {
        }

        public TelemetryService(ITelemetryServiceSettings settings, ITelemetryDatabaseShim telemetryDatabaseShim, IServiceBusFactory serviceBusFactory, ITelemetryNodeInfo telemetryNodeInfo) : base(settings, telemetryDatabaseShim, serviceBusFactory, telemetryNodeInfo)
        {
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // The field is passed by ref, so the helper works on the base-class field itself
            // rather than on a copy of the reference. Because this step comes after base.Dispose,
            // the settings object is still in the field while the base disposal runs.
            TypeExtensions.SafeDispose(ref this._settings);
        }

        /// <summary>
        /// The property-change overrides, from here through OnLocationChanged, each get the changed
        /// model object and the PropertyChangedEventArgs naming the property. The lambda captures
        /// both, so the base handler receives exactly these objects whenever the helper runs it.
        /// </summary>
        protected override void OnNodeChanged(ITelemetryNode sender, PropertyChangedEventArgs args)
        {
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

        /// <summary>
        /// Base station changes follow the same route as node, team and ICM changes. Any new
        /// On...Changed override added to the base must be wrapped here as well, or it will run on
        /// the raising thread.
        /// </summary>
        protected override void OnBaseStationChanged(IBaseStation sender, PropertyChangedEventArgs args)
        {
            ExecuteExtensions.AsyncOnUIThread(() => base.OnBaseStationChanged(sender, args));
        }

        protected override void OnSectorChanged(ISector sender, PropertyChangedEventArgs args)
        {
            ExecuteExtensions.AsyncOnUIThread(() => base.OnSectorChanged(sender, args));
        }

        protected override void OnPeripheralChanged(IPeripheral sender, PropertyChangedEventArgs args)
        {
            ExecuteExtensions.AsyncOnUIThread(() => base.OnPeripheralChanged(sender, args));
        }

        protected override void OnNotificationChanged(INotification sender, PropertyChangedEventArgs args)
        {
            ExecuteExtensions.AsyncOnUIThread(() => base.OnNotificationChanged(sender, args));
        }

        protected override void OnAltairSensorChanged(IAltairSensor sender, PropertyChangedEventArgs args)
        {
            ExecuteExtensions.AsyncOnUIThread(() => base.OnAltairSensorChanged(sender, args));
        }

        protected override void OnViewStateChanged(IViewState sender, PropertyChangedEventArgs args)
        {
            ExecuteExtensions.AsyncOnUIThread(() => base.OnViewStateChanged(sender, args));
        }

        protected override void OnLunarAlarmStatusChanged(ILunarAlarmStatus sender, PropertyChangedEventArgs args)
        {
            ExecuteExtensions.AsyncOnUIThread(() => base.OnLunarAlarmStatusChanged(sender, args));
        }

        protected override void OnLunarSearchStatusChanged(ILunarSearchStatus sender, PropertyChangedEventArgs args)
        {
            ExecuteExtensions.AsyncOnUIThread(() => base.OnLunarSearchStatusChanged(sender, args));
        }

        protected override void OnLocationChanged(ILocation sender, PropertyChangedEventArgs args)
        {
            ExecuteExtensions.AsyncOnUIThread(() => base.OnLocationChanged(sender, args));
        }

        /// <summary>
        /// The collection-change overrides from here to the end pass the owner of the changed
        /// collection along with NotifyCollectionChangedEventArgs. Those args describe the action
        /// and the items that were added or removed, and they are forwarded unchanged.
        /// </summary>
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

        protected override void OnMonitoredItemsChanged(IViewState sender, NotifyCollectionChangedEventArgs args)
        {
            ExecuteExtensions.AsyncOnUIThread(() => base.OnMonitoredItemsChanged(sender, args));
        }

        protected override void OnLunarAlarmStatusSearchersChanged(ILunarAlarmStatus sender, NotifyCollectionChangedEventArgs args)
        {
            ExecuteExtensions.AsyncOnUIThread(() => base.OnLunarAlarmStatusSearchersChanged(sender, args));
        }

        protected override void OnTeamIcmsChanged(ITeam sender, NotifyCollectionChangedEventArgs args)
        {
            ExecuteExtensions.AsyncOnUIThread(() => base.OnTeamIcmsChanged(sender, args));
        }

        protected override void OnSectorIcmsChanged(ISector sender, NotifyCollectionChangedEventArgs args)
        {
            ExecuteExtensions.AsyncOnUIThread(() => base.OnSectorIcmsChanged(sender, args));
        }

        protected override void OnSectorTeamsChanged(ISector sender, NotifyCollectionChangedEventArgs args)
        {
            ExecuteExtensions.AsyncOnUIThread(() => base.OnSectorTeamsChanged(sender, args));
        }

        /// <summary>
        /// Unlike the other handlers, this sender is typed as object, and it is forwarded as it is.
        /// </summary>
        protected override void OnNotificationsChanged(object sender, NotifyCollectionChangedEventArgs args)
        {
            ExecuteExtensions.AsyncOnUIThread(() => base.OnNotificationsChanged(sender, args));
        }

        /// <summary>
        /// Peripheral list changes on an ICM are routed the same way as every handler above.
        /// </summary>
        protected override void OnIcmPeripheralsChanged(IIcm sender, NotifyCollectionChangedEventArgs args)
        {
            ExecuteExtensions.AsyncOnUIThread(() => base.OnIcmPeripheralsChanged(sender, args));
        }
    }
}
