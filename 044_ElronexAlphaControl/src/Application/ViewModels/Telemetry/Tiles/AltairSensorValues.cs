namespace Elronex.AlphaControl.Application.ViewModels.Telemetry.Tiles
{
    using Caliburn.Micro;

    /// <summary>
    ///     Sensor model for Altair tile views
    /// </summary>
    public class AltairSensorValues : PropertyChangedBase
    {
        /// <summary>
        /// Holds the gas type key of the group. It stays nullable even though only sensors with a
        /// value are grouped.
        /// </summary>
        private int? _sensorType;
        private int? _sensorValue;
        private SensorAlarmState _sensorState;

        /// <summary>
        ///     Sensor type based on GasType
        /// </summary>
        public int? SensorType
        {
            get { return _sensorType; }
            set
            {
                // Raises a change notification only when the value really changes, so the view is
                // not refreshed for repeated identical values.
                if (value != _sensorType)
                {
                    _sensorType = value;
                    NotifyOfPropertyChange("SensorType");
                }
            }
        }

        /// <summary>
        ///     Value for the sensor
        /// </summary>
        public int? SensorValue
        {
            get { return _sensorValue; }
            set
            {
                if (value != _sensorValue)
                {
                    _sensorValue = value;
                    NotifyOfPropertyChange("SensorValue");
                }
            }
        }

        /// <summary>
        ///     State of the sensor for all devices.
        /// </summary>
        public SensorAlarmState SensorState
        {
            get { return _sensorState; }
            set
            {
                if (value != _sensorState)
                {
                    _sensorState = value;
                    NotifyOfPropertyChange("SensorState");
                }
            }
        }
    }
}
