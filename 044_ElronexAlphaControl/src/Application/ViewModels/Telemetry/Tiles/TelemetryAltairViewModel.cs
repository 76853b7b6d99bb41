/*
 * Keeps a tile's view of the Altair gas detectors attached to the ICMs that the data provider
 * supplies. The view holds a list of per-gas readings, the set of current device states and the
 * set of distinct device alarm states. Telemetry service events for ICM peripherals, peripherals
 * and Altair sensors are filtered to the provider's ICMs, and each one that passes triggers a full
 * recompute; Invalidate runs the same recompute on demand. The recompute first refreshes device
 * states and alarms in place, then clears and rebuilds the sensor list and announces SensorCount,
 * AreSixItems and SensorValues. Subscriptions are made in the constructor and removed in Dispose.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;

using Caliburn.Micro;

using Elronex.A2.Core.Telemetry;
using Elronex.AlphaService.Telemetry;
using Elronex.AlphaService.Telemetry.Devices;
using Elronex.AlphaService.Telemetry.Devices.Peripherals;
using static Elronex.Device.AlphaBase.Messages.IcmStatus;
using Elronex.Library;

namespace Elronex.AlphaControl.Application.ViewModels.Telemetry.Tiles {
    public class TelemetryAltairViewModel : ViewModelBase, ITelemetryAltairViewModel {

        IServiceLocator _serviceLocator;

        ITelemetryMonitoringIcmDataProvider _dataProvider;
        ITelemetryService _telemetryService;

        /// <summary>
        /// This list is rebuilt from scratch on every recompute and has no change handler, so
        /// UpdateSensorValues raises the property notifications itself.
        /// </summary>
        IList<AltairSensorValues>
            _sensorValues = new BindableCollection<AltairSensorValues>();

        /// <summary>
        /// Holds each AltairDeviceState at most once and is updated by difference rather than
        /// cleared.
        /// </summary>
        IObservableCollection<AltairDeviceState>
            _deviceStates = new BindableCollection<AltairDeviceState>();

        IObservableCollection<AltairDeviceAlarm>
            _deviceAlarms = new BindableCollection<AltairDeviceAlarm>();


        [ImportingConstructor]
        public TelemetryAltairViewModel(
            ITelemetryMonitoringItemInitValues initValues,
            ITelemetryMonitoringIcmDataProvider dataProvider)
        {
            _serviceLocator = initValues.ServiceLocator;
            _telemetryService = initValues.TelemetryService;
            _dataProvider = dataProvider;

            this.AttachToService(_telemetryService);

            // States and alarms are exposed only as IEnumerable, so every collection change is
            // turned into a property change notification for the bound view.
            this._deviceStates.CollectionChanged += (Object sender, NotifyCollectionChangedEventArgs args) => {
                this.NotifyOfPropertyChange(() => this.DeviceStates);
            };
            this._deviceAlarms.CollectionChanged += (sender, args) => {
                this.NotifyOfPropertyChange(() => this.DeviceAlarms);
            };
        }

        public IEnumerable<AltairDeviceState> DeviceStates
        {
            get {
                return this._deviceStates;
            }
        }


        public IEnumerable<AltairDeviceAlarm> DeviceAlarms
        {
            get {
                return this._deviceAlarms;
            }
        }


        public IList<AltairSensorValues> SensorValues
        {
            get { return this._sensorValues; }
        }

        /// <summary>
        /// True exactly when six gas groups are shown, that is, when measuring sensors cover six
        /// distinct gas types.
        /// </summary>
        public bool AreSixItems
        {
            get { return SensorCount == 6; }
        }

        public int SensorCount
        {
            get { return this._sensorValues.Count; }
        }

        #region ViewModelBase overrides

        public override void Dispose(
            Boolean disposing,
            Boolean disposed)
        {
            // Detaches only once: the references are nulled below, so a repeated Dispose finds a
            // null service and skips the unsubscription.
            if (!disposed && _telemetryService != null)
            {
                this.DetachFromService(_telemetryService);
            }
            _telemetryService = null;
            _dataProvider = null;

            base.Dispose(disposing, disposed);
        }

        #endregion

        /// <summary>
        /// Forces the same full recompute that the service events trigger.
        /// </summary>
        public void Invalidate()
        {
            this.UpdateSensorValues();
        }

        #region protected Methods

        protected IEnumerable<IIcm> Items { get { return _dataProvider.Items; } }
        protected ITelemetryService TelemetryService { get { return _telemetryService; } }
        protected virtual void AttachToService(ITelemetryService telemetryService)
        {
            telemetryService.IcmPeripheralsChanged += this.TelemetryServiceOnIcmPeripheralsChanged;
            telemetryService.PeripheralChanged += this.TelemetryServiceOnPeripheralChanged;
            telemetryService.AltairSensorChanged += this.TelemetryServiceOnAltairSensorChanged;
        }

        protected virtual void DetachFromService(ITelemetryService telemetryService)
        {
            telemetryService.IcmPeripheralsChanged -= this.TelemetryServiceOnIcmPeripheralsChanged;
            telemetryService.PeripheralChanged -= this.TelemetryServiceOnPeripheralChanged;
            telemetryService.AltairSensorChanged -= this.TelemetryServiceOnAltairSensorChanged;
        }

        #endregion

        #region private Methods

        void TelemetryServiceOnIcmPeripheralsChanged(
            IIcm sender,
            NotifyCollectionChangedEventArgs e)
        {
            // Ignores peripheral changes on ICMs that this provider does not list.
            if (this.Items.Contains(sender) == false)
            {
                return;
            }
            this.UpdateSensorValues();
        }

        void TelemetryServiceOnPeripheralChanged(
            IPeripheral sender,
            PropertyChangedEventArgs args)
        {
            // Only Altair peripherals matter, and only when one of the provider's ICMs holds them.
            if ((sender is IAltair) == false)
            {
                return;
            }
            if (this.Items.Any(item => item.Peripherals.Contains(sender)) == false)
            {
                return;
            }
            this.UpdateSensorValues();
        }

        void TelemetryServiceOnAltairSensorChanged(
            IAltairSensor sender,
            PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Flattens every sensor of every Altair on the provider's ICMs and recomputes only
            // when the changed sensor is among them.
            if (Items.SelectMany(item => item.Peripherals.OfType<IAltair>().SelectMany(altair => altair.Sensors)).Contains(sender))
            {
                UpdateSensorValues();
            }
        }

        void UpdateSensorValues()
        {
            // Attached means every Altair on the provider's ICMs, and available narrows that to
            // the connected ones. Both lists are passed on so that Lost can be detected by
            // comparing their counts.
            var allAvailableAltairDevices = this.Items.SelectMany(item => item.Peripherals.OfType<IAltair>()).ToList();

            var availableAltairDevices = allAvailableAltairDevices.Where(altair => altair.IsConnected).ToList();

            // Only sensors of connected, measuring devices with a known gas type are shown,
            // grouped by gas type; a sensor with a null GasType is dropped before Value is read.
            var sensors = availableAltairDevices.Where(altair => altair.DeviceStatus == AltairStatus.Measuring)
                .SelectMany(altair => altair.Sensors).Where(sensor => sensor.GasType != null).GroupBy(sensor => sensor.GasType.Value).ToList();

            this.UpdateDeviceState(availableAltairDevices, allAvailableAltairDevices);
            this.UpdateDeviceAlarms(availableAltairDevices, allAvailableAltairDevices);

            // update sensor values
            _sensorValues.Clear();
            // Adds one entry per gas type, showing the highest raw value in the group and the
            // worst alarm among its sensors: two CO sensors reading 12 and 30 give one CO entry of
            // 30.
            foreach (var sensorGroup in sensors) {
                _sensorValues.Add(new AltairSensorValues {
                    SensorState = GroupedAlarmState(sensorGroup),
                    SensorType = sensorGroup.Key,
                    SensorValue = sensorGroup.Max(sensor => sensor.RawValue)
                });
            }
            // These calls are needed because _sensorValues has no change handler; the view learns
            // of the rebuilt list only through them.
            NotifyOfPropertyChange(() => SensorCount);
            NotifyOfPropertyChange(() => AreSixItems);
            NotifyOfPropertyChange(() => SensorValues);
        }

        void UpdateDeviceState(IList<IAltair> availableDevices, IList<IAltair> attachedDevices)
        {
            var newDeviceStates = new List<AltairDeviceState>();
            // Several states can hold at once, and each check adds its own flag.
            if (availableDevices.Any(altair => altair.DeviceStatus == AltairStatus.Measuring))
            {
                newDeviceStates.Add(AltairDeviceState.Measuring);
            }
            // Some attached Altair is not connected: 3 attached and 2 connected give Lost.
            if (availableDevices.Count < attachedDevices.Count)
            {
                newDeviceStates.Add(AltairDeviceState.Lost);
            }
            // An Unknown device status is shown as missing configuration.
            if (availableDevices.Any(altair => altair.DeviceStatus == AltairStatus.Unknown))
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

            // New states are added first, then states no longer computed are removed, so states
            // that persist keep their place and fire no change. The removal list is materialized
            // with ToList before RemoveRange so the collection is not enumerated while it is being
            // modified.
            this._deviceStates.AddRange(newDeviceStates.Where(state => _deviceStates.Contains(state) == false));
            this._deviceStates.RemoveRange(this._deviceStates.Where(state => newDeviceStates.Contains(state) == false).ToList());
        }

        void UpdateDeviceAlarms(IList<IAltair> availableDevices, IList<IAltair> attachedDevices)
        {
            // Keeps one entry per distinct alarm status among connected devices; disconnected
            // devices contribute nothing.
            var newDeviceAlarms = availableDevices.Select(altair => altair.AlarmStatus).Distinct().ToList();

            this._deviceAlarms.AddRange(newDeviceAlarms.Where(state => _deviceAlarms.Contains(state) == false));
            this._deviceAlarms.RemoveRange(this._deviceAlarms.Where(state => newDeviceAlarms.Contains(state) == false).ToList());
        }

        /// <summary>
        /// The worst state wins: any High gives Alarm, otherwise any Low or Invalid gives Warning,
        /// otherwise None. Sensors reporting Low and Invalid therefore give Warning.
        /// </summary>
        SensorAlarmState GroupedAlarmState(IEnumerable<IAltairSensor> sensors)
        {
            if (sensors.Any(sensor => sensor.AlarmStatus == AltairSensorAlarm.High))
            {
                return SensorAlarmState.Alarm;
            }
            if (sensors.Any(sensor => sensor.AlarmStatus == AltairSensorAlarm.Low))
            {
                return SensorAlarmState.Warning;
            }
            if (sensors.Any(sensor => sensor.AlarmStatus == AltairSensorAlarm.Invalid))
            {
                return SensorAlarmState.Warning;
            }
            return SensorAlarmState.None;
        }

        #endregion
    }
}
