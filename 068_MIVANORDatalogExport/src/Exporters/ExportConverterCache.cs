using System.Collections.Generic;
using ELRONEX.Datalog;

namespace MIVANOR.Datalog.Export.Exporters
{
    /// <summary>
    /// Maps each event purpose to exactly one formatter, built once when the cache is constructed.
    /// </summary>
    public class ExportConverterCache
    {
        /// <summary>
        /// Each formatter instance is kept and reused for every event with that purpose, so
        /// formatters must not hold per-event state.
        /// </summary>
        private readonly Dictionary<DatalogEvent.Purpose, IEventExporter> _printers =
            new Dictionary<DatalogEvent.Purpose, IEventExporter>();

        public ExportConverterCache()
        {
            InitPrinters();
        }

        /// <summary>
        /// Dictionary.Add throws on a duplicate purpose, so registering the same purpose twice
        /// stops the constructor.
        /// </summary>
        private void InitPrinters()
        {
            _printers.Add(DatalogEvent.Purpose.POWER_UP, new PowerUpEventExporter());
            _printers.Add(DatalogEvent.Purpose.POWER_DOWN, new PowerDownEventExporter());
            _printers.Add(DatalogEvent.Purpose.DEBUG_INFO, new DebugEventExporter());

            _printers.Add(DatalogEvent.Purpose.ALARM_RESET, new AlarmResetEventExporter());
            _printers.Add(DatalogEvent.Purpose.SENSOR_ALARM_ON, new SensorAlarmOnEventExporter());
            _printers.Add(DatalogEvent.Purpose.SENSOR_ALARM_ACKNOWLEDGED, new SensorAlarmAcknowledgedEventExporter());
            _printers.Add(DatalogEvent.Purpose.SENSOR_ALARM_OFF, new SensorAlarmOffEventExporter());
            _printers.Add(DatalogEvent.Purpose.EXTERNAL_ALARM_ON, new ExternalAlarmOnEventExporter());
            _printers.Add(DatalogEvent.Purpose.EXTERNAL_ALARM_ACKNOWLEDGED, new ExternalAlarmAcknowledgedEventExporter());
            _printers.Add(DatalogEvent.Purpose.EXTERNAL_ALARM_OFF, new ExternalAlarmOffEventExporter());

            _printers.Add(DatalogEvent.Purpose.BATTERY_LOW, new BatteryLowEventExporter());
            _printers.Add(DatalogEvent.Purpose.BATTERY_SHUTDOWN, new BatteryShutdownEventExporter());

            _printers.Add(DatalogEvent.Purpose.TIME_CHANGE, new TimeChangeEventExporter());
            _printers.Add(DatalogEvent.Purpose.SENSOR_CALIBRATION_START, new SensorCalibrationStartEventExporter());
            _printers.Add(DatalogEvent.Purpose.SENSOR_CALIBRATION_END, new SensorCalibrationEndEventExporter());

            _printers.Add(DatalogEvent.Purpose.EQUIPMENT_CHANGE, new EquipmentChangeEventExporter());
            _printers.Add(DatalogEvent.Purpose.TAG_READ, new TagReadEventExporter());

            _printers.Add(DatalogEvent.Purpose.BUMP_TEST, new BumpTestEventExporter());
            _printers.Add(DatalogEvent.Purpose.CONNECTION_MADE, new ConnectionMadeEventExporter());
            _printers.Add(DatalogEvent.Purpose.CONNECTION_LOST, new ConnectionLostEventExporter());

            _printers.Add(DatalogEvent.Purpose.SENSOR_ERROR, new SensorErrorEventExporter());
            _printers.Add(DatalogEvent.Purpose.OPERATIONAL_LIMIT, new OperationalLimitEventExporter());
            _printers.Add(DatalogEvent.Purpose.OPERATIONAL_CHECK, new OperationalCheckEventExporter());

            _printers.Add(DatalogEvent.Purpose.EQUIPMENT_FAULT, new EquipmentFaultEventExporter());
            _printers.Add(DatalogEvent.Purpose.EQUIPMENT_FAULT_RESET, new EquipmentFaultResetEventExporter());
            _printers.Add(DatalogEvent.Purpose.EQUIPMENT_DATA, new EquipmentDataEventExporter());
            _printers.Add(DatalogEvent.Purpose.SETTINGS_CHANGED, new SettingsChangedEventExporter());

            _printers.Add(DatalogEvent.Purpose.EQUIPMENT_ON, new EquipmentOnEventExporter());
            _printers.Add(DatalogEvent.Purpose.EQUIPMENT_OFF, new EquipmentOffEventExporter());
            _printers.Add(DatalogEvent.Purpose.EQUIPMENT_SOFTWARE_UPDATE, new EquipmentSoftwareUpdateEventExporter());
        }

        /// <summary>
        /// Direct indexing: a purpose that is not registered here throws KeyNotFoundException
        /// rather than returning null.
        /// </summary>
        public IEventExporter GetExporer(DatalogEvent.Purpose purpose)
        {
            return _printers[purpose];
        }
    }
}
