using Elronex.Stellar.Data;
using Elronex.Stellar.Primitives;

namespace Elronex.Stellar
{
    /// <summary>
    /// One sensor of an instrument: what it measures (SensorInfo), its alarm setpoints, its
    /// calibration times and, when read, the setpoint limits the unit allows.
    /// </summary>
    public class GasSensor
    {
        public GasSensor(SensorInfo sensorInfo, AlarmData alarms, CalibrationInfo calibrationInfo)
            : this(sensorInfo, alarms, calibrationInfo, null)
        {
        }

        public GasSensor(SensorInfo sensorInfo, AlarmData alarms, CalibrationInfo calibrationInfo, AlarmLimits limits)
        {
            SensorInfo = sensorInfo;
            Alarms = alarms;
            CalibrationInfo = calibrationInfo;
            Limits = limits;
        }

        public int Site
        {
            get { return SensorInfo.Site; }
        }

        public SensorInfo SensorInfo { get; private set; }

        public AlarmData Alarms { get; private set; }

        public CalibrationInfo CalibrationInfo { get; private set; }

        public AlarmLimits Limits { get; private set; }

        public bool IsOxygenSensor()
        {
            return SensorInfo.SensorType == SensorType.Oxygen;
        }

        /// <summary>
        /// The first logged reading: oxygen is watched for its lowest value, other gases for their
        /// average.
        /// </summary>
        public ReadingType MeasureTypeA
        {
            get { return IsOxygenSensor() ? ReadingType.Min : ReadingType.Avg; }
        }

        /// <summary>
        /// The second logged reading: oxygen's highest value, other gases' peak.
        /// </summary>
        public ReadingType MeasureTypeB
        {
            get { return IsOxygenSensor() ? ReadingType.Max : ReadingType.Peak; }
        }
    }
}
