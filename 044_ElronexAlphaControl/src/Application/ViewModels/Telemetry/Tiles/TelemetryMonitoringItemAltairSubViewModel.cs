/*
 * Builds the Altair tile state for the items of one ICM data provider. It gathers every Altair
 * peripheral attached to those items and turns them into device-state flags, device alarms and one
 * sensor row per gas type. The constructor builds a first snapshot and then subscribes to three
 * telemetry service events. Each handler checks that the event concerns this provider's devices
 * and then calls the same full rebuild. Dispose unsubscribes from the service and drops the
 * service and provider references.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel.Composition;
using System.Linq;
using Caliburn.Micro;
using Elronex.A2.Core.Telemetry;
using Elronex.AlphaControl.Foundation.CaliburnMicro;
using Elronex.AlphaControl.Presentation.Views.Telemetry.Tiles;
using Elronex.AlphaService.Telemetry.Devices;
using Elronex.AlphaService.Telemetry.Devices.Peripherals;
using static Elronex.Device.AlphaBase.Messages.IcmStatus;
using Elronex.Library;

namespace Elronex.AlphaControl.Application.ViewModels.Telemetry.Tiles
{
    [View(ViewType = typeof(TileDetailsAltairView))]
    public class TelemetryMonitoringItemAltairSubViewModel: ViewModelBase, ITelemetryMonitoringItemSubViewModelBase<ITelemetryMonitoringIcmDataProvider>
    {
        /// <summary>
        /// Rebuilt from scratch on every update, so rows have no identity across updates; an
        /// observable collection, so the view sees rows as they are cleared and added.
        /// </summary>
        private readonly IList<AltairSensorValues> _sensorValues = new BindableCollection<AltairSensorValues>();
        private readonly IObservableCollection<AltairDeviceAlarm> _deviceAlarms=new BindableCollection<AltairDeviceAlarm>();
        private readonly IObservableCollection<AltairDeviceState> _deviceStates=new BindableCollection<AltairDeviceState>();

        private ITelemetryMonitoringIcmDataProvider _dataProvider;
        private IServiceLocator _serviceLocator;
        private ITelemetryService _telemetryService;

        [ImportingConstructor]
        public TelemetryMonitoringItemAltairSubViewModel(ITelemetryMonitoringItemInitValues initValues, ITelemetryMonitoringIcmDataProvider dataProvider)
        {
            _serviceLocator = initValues.ServiceLocator;
            _telemetryService = initValues.TelemetryService;
            _dataProvider = dataProvider;
            // DeviceAlarms and DeviceStates expose only IEnumerable, so each add or remove in the
            // backing collections is raised as a property change on the wrapping property.
            _deviceAlarms.CollectionChanged += (sender, args) => NotifyOfPropertyChange(() => DeviceAlarms);
            _deviceStates.CollectionChanged += (sender, args) => NotifyOfPropertyChange(() => DeviceStates);
            // The first snapshot is built before subscribing, so the tile is filled even if no
            // event ever arrives. initValues and dataProvider must be non-null because both are
            // dereferenced here.
            UpdateSensorValues();
            AttachToService(_telemetryService);
        }

        public IList<AltairSensorValues> SensorValues
        {
            get { return _sensorValues; }
        }

        public bool AreSixItems
        {
            get { return SensorCount > 4; }
        }

        /// <summary>
        /// Rounds the row count up to a tile layout size: 0 rows give 0, 1 to 4 rows give 4, and
        /// anything above gives 6, so both 5 and 8 rows give 6. AreSixItems is true from 5 rows on.
        /// </summary>
        public int SensorCount
        {
            get
            {
                if (_sensorValues.Count == 0)
                {
                    return 0;
                }

                if (_sensorValues.Count <= 4)
                {
                    return 4;

                }

                return 6;
            }
        }

        public IEnumerable<AltairDeviceAlarm> DeviceAlarms => _deviceAlarms;

        public IEnumerable<AltairDeviceState> DeviceStates => _deviceStates;

        /// <summary>
        /// The event aggregator unsubscribe runs on every call, but the telemetry service is
        /// detached only when not yet disposed. Both references are nulled afterwards, so the event
        /// handlers must not run once this has happened.
        /// </summary>
        public override void Dispose(bool disposing, bool disposed)
        {
            var eaggregator = _serviceLocator.Resolve<IEventAggregator>();
            eaggregator.Unsubscribe(this);

            if (!disposed)
            {
                if (_telemetryService != null)
                {
                    DetachFromService(_telemetryService);
                }
            }
            _telemetryService = null;
            _dataProvider = null;

            base.Dispose(disposing, disposed);
        }


        /// <summary>
        /// Rebuilds the snapshot on demand, outside the event path, and then calls Refresh.
        /// </summary>
        public void Invalidate()
        {
            UpdateSensorValues();
            Refresh();
        }

        /// <summary>
        /// Overridable pair; an override of one must mirror the other so that Dispose removes
        /// exactly the handlers added here.
        /// </summary>
        protected virtual void AttachToService(ITelemetryService telemetryService)
        {
            telemetryService.IcmPeripheralsChanged += TelemetryServiceOnIcmPeripheralsChanged;
            telemetryService.PeripheralChanged += TelemetryServiceOnPeripheralChanged;
            telemetryService.AltairSensorChanged += TelemetryServiceOnAltairSensorChanged;
        }

        protected virtual void DetachFromService(ITelemetryService telemetryService)
        {
            telemetryService.IcmPeripheralsChanged -= TelemetryServiceOnIcmPeripheralsChanged;
            telemetryService.PeripheralChanged -= TelemetryServiceOnPeripheralChanged;
            telemetryService.AltairSensorChanged -= TelemetryServiceOnAltairSensorChanged;
        }

        /// <summary>
        /// Events from ICMs that are not among the provider's items are ignored.
        /// </summary>
        private void TelemetryServiceOnIcmPeripheralsChanged(IIcm sender, NotifyCollectionChangedEventArgs e)
        {
            if (_dataProvider.Items.Contains(sender))
            {
                UpdateSensorValues();
            }
        }

        /// <summary>
        /// Rebuilds only for Altair peripherals attached to one of the provider's items; any other
        /// peripheral change is dropped.
        /// </summary>
        private void TelemetryServiceOnPeripheralChanged(IPeripheral sender, System.ComponentModel.PropertyChangedEventArgs args)
        {
            if (sender is IAltair == false)
            {
                return;
            }

            if (_dataProvider.Items.Any(item => item.Peripherals.Contains(sender)) == false)
            {
                return;
            }

            UpdateSensorValues();
        }
        
        /// <summary>
        /// Flattens all sensors of all Altairs under the provider's items and searches them, so
        /// each sensor event costs a pass over every tracked sensor.
        /// </summary>
        private void TelemetryServiceOnAltairSensorChanged(IAltairSensor sender, System.ComponentModel.PropertyChangedEventArgs propertyChangedEventArgs)
        {
            if (_dataProvider.Items.SelectMany(item => item.Peripherals.OfType<IAltair>().SelectMany(altair => altair.Sensors)).Contains(sender))
            {
                UpdateSensorValues();
            }
        }
        private void UpdateSensorValues()
        {
            // Attached means every Altair under the items; available means the connected subset.
            // Only the available devices feed the states, alarms and rows.
            var attachedDevices = _dataProvider.Items.SelectMany(item => item.Peripherals.OfType<IAltair>()).ToList();
            var availableDevices = attachedDevices.Where(altair => altair.IsConnected).ToList();

            // Rows come only from measuring Altairs and from sensors that have a gas type. There
            // is one group per gas type, ordered by where each type first appears.
            var sensorGroups = availableDevices
                .Where(altair => altair.DeviceStatus == AltairStatus.Measuring)
                .SelectMany(altair => altair.Sensors)
                .Where(sensor=>sensor.GasType.HasValue)
                .GroupBy(sensor => sensor.GasType.Value).ToList();

            // Alarms must be updated before the rows are built, because GroupedAlarmState reads
            // DeviceAlarms.
            UpdateDeviceState(availableDevices, attachedDevices);
            UpdateDeviceAlarms(availableDevices, attachedDevices);
            // Clearing and then re-adding means the view sees a reset followed by one add per row.
            _sensorValues.Clear();
            foreach (var sensorGroup in sensorGroups)
            {
                // The first sensor's ValuePriority picks the rule for the whole group: for raw
                // values 3 and 7, High gives 7 and any other priority gives 3.
                _sensorValues.Add(new AltairSensorValues()
                {
                    SensorState = GroupedAlarmState(sensorGroup),
                    SensorType = sensorGroup.Key,
                    SensorValue = sensorGroup.First().ValuePriority.Equals(AltairSensorValuePriority.High)
                        ? sensorGroup.Max(sensor => sensor.RawValue)
                        : sensorGroup.Min(sensor => sensor.RawValue)
                });
            }
            // SensorCount and AreSixItems are derived from the row count, and SensorValues keeps
            // the same instance, so each change must be announced explicitly.
            NotifyOfPropertyChange(() => SensorCount);
            NotifyOfPropertyChange(() => AreSixItems);
            NotifyOfPropertyChange(() => SensorValues);

        }

        private void UpdateDeviceAlarms(IList<IAltair> availableDevices, IList<IAltair> attachedDevices)
        {
            // Alarms of every connected Altair count here, whether measuring or not. Distinct
            // keeps one entry per alarm value.
            var newDeviceAlarms = availableDevices.Select(altair => altair.AlarmStatus).Distinct().ToList();
           
            // The collection is synced in place: with current {A, B} and new {B, C}, C is appended
            // and A is removed, leaving {B, C}, while B keeps its position.
            _deviceAlarms.AddRange(newDeviceAlarms.Where(state => !_deviceAlarms.Contains(state)));
            // The stale entries are copied to a list first, because the collection is modified by
            // the removal it is being enumerated for.
            _deviceAlarms.RemoveRange(_deviceAlarms.Where(state => !newDeviceAlarms.Contains(state)).ToList());
        }

        private void UpdateDeviceState(IList<IAltair> availableDevices, IList<IAltair> attachedDevices)
        {
            // Each flag is raised independently, so several states can show at once.
            var newDeviceStates = new List<AltairDeviceState>();
            if (availableDevices.Any(altair => altair.DeviceStatus == AltairStatus.Measuring))
            {
                newDeviceStates.Add(AltairDeviceState.Measuring);
            }

            // Lost is raised when fewer Altairs are connected than attached; for example, 3
            // attached and 2 connected.
            if (availableDevices.Count < attachedDevices.Count)
            {
                newDeviceStates.Add(AltairDeviceState.Lost);
            }
            if (availableDevices.Any(altair => altair.DeviceStatus == AltairStatus.ConfigurationMissing))
            {
                newDeviceStates.Add(AltairDeviceState.ConfigurationMissing);
            }

            if (availableDevices.Any(altair => altair.DeviceStatus == AltairStatus.Calibrating))
            {
                newDeviceStates.Add(AltairDeviceState.Calibrating);
            }

            if (availableDevices.Any(altair => altair.DeviceStatus == AltairStatus.WarmUpMode))
            {
                newDeviceStates.Add(AltairDeviceState.WarmUpMode);
            }
            // Same in-place sync as for the alarms: existing states keep their position and new
            // ones are appended in the order they were checked above.
            _deviceStates.AddRange(newDeviceStates.Where(state => !_deviceStates.Contains(state)));
            _deviceStates.RemoveRange(_deviceStates.Where(state => !newDeviceStates.Contains(state)).ToList());
        }

        /// <summary>
        /// Checks run from most to least severe: any High sensor gives Alarm; otherwise any Low or
        /// None sensor gives Warning. Only if no sensor has one of those three statuses do the
        /// PumpFailure or Service alarms, from any connected Altair, give Undefined; otherwise the
        /// result is None.
        /// </summary>
        private SensorAlarmState GroupedAlarmState(IEnumerable<IAltairSensor> sensors)
        {
            if (sensors.Any(sensor => sensor.AlarmStatus == AltairSensorAlarm.High))
            {
                return SensorAlarmState.Alarm;
            }

            if (sensors.Any(sensor => sensor.AlarmStatus == AltairSensorAlarm.Low))
            {
                return SensorAlarmState.Warning;
            }

            if (sensors.Any(sensor => sensor.AlarmStatus == AltairSensorAlarm.None))
            {
                return SensorAlarmState.Warning;
            }

            if (DeviceAlarms.Contains(AltairDeviceAlarm.PumpFailure) || DeviceAlarms.Contains(AltairDeviceAlarm.Service))
            {
                return SensorAlarmState.Undefined;
            }
            return SensorAlarmState.None;
        }
    }
}
