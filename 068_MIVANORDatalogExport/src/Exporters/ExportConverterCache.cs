using System.Collections.Generic;
using ELRONEX.Datalog;

namespace MIVANOR.Datalog.Export.Exporters
{
    /// <summary>
    /// Maps each datalog event purpose to the exporter object that formats it, so callers choose a
    /// formatter by looking up an event's purpose. The constructor fills the whole table once and
    /// GetExporter only reads it afterwards. Each purpose therefore always yields the same exporter
    /// instance, shared by every event of that purpose.
    /// </summary>
    public class ExportConverterCache
    {
        /// <summary>
        /// Keyed by event purpose, holding one exporter per key; it is filled only in InitPrinters.
        /// </summary>
        private readonly Dictionary<DatalogEvent.Purpose, IEventExporter> _printers =
            new Dictionary<DatalogEvent.Purpose, IEventExporter>();

        public ExportConverterCache()
        {
            InitPrinters();
        }

        /// <summary>
        /// Dictionary.Add throws ArgumentException on a repeated key, so registering a purpose
        /// twice fails during construction rather than silently replacing the earlier exporter.
        /// </summary>
        private void InitPrinters()
        {
            _printers.Add(DatalogEvent.Purpose.PURPOSE_POWER_UP, new PowerUpEventExporter());
            _printers.Add(DatalogEvent.Purpose.PURPOSE_POWER_DOWN, new PowerDownEventExporter());
            _printers.Add(DatalogEvent.Purpose.PURPOSE_DEBUG, new DebugEventExporter());

            // Each sensor-alarm and external-alarm state has its own exporter. The three external
            // ones produce the same fields and differ only in their label.
            _printers.Add(DatalogEvent.Purpose.PURPOSE_ALARM_RESET, new AlarmResetEventExporter());
            _printers.Add(DatalogEvent.Purpose.PURPOSE_SENSOR_ALARM_ON, new SensorAlarmOnEventExporter());
            _printers.Add(DatalogEvent.Purpose.PURPOSE_SENSOR_ALARM_ACKNOWLEDGED, new SensorAlarmAcknowledgedEventExporter());
            _printers.Add(DatalogEvent.Purpose.PURPOSE_SENSOR_ALARM_OFF, new SensorAlarmOffEventExporter());
            _printers.Add(DatalogEvent.Purpose.PURPOSE_EXTERNAL_ALARM_ON, new ExternalAlarmOnEventExporter());
            _printers.Add(DatalogEvent.Purpose.PURPOSE_EXTERNAL_ALARM_ACKNOWLEDGED, new ExternalAlarmAcknowledgedEventExporter());
            _printers.Add(DatalogEvent.Purpose.PURPOSE_EXTERNAL_ALARM_OFF, new ExternalAlarmOffEventExporter());

            _printers.Add(DatalogEvent.Purpose.PURPOSE_BATTERY_LOW, new BatteryLowEventExporter());
            _printers.Add(DatalogEvent.Purpose.PURPOSE_BATTERY_SHUTDOWN, new BatteryShutdownEventExporter());

            _printers.Add(DatalogEvent.Purpose.PURPOSE_TIME_CHANGE, new TimeChangeEventExporter());
            _printers.Add(DatalogEvent.Purpose.PURPOSE_SENSOR_CALIBRATION_START, new SensorCalibrationStartEventExporter());
            _printers.Add(DatalogEvent.Purpose.PURPOSE_SENSOR_CALIBRATION_END, new SensorCalibrationEndEventExporter());

            _printers.Add(DatalogEvent.Purpose.PURPOSE_EQUIP_CHANGE, new EquipmentChangeEventExporter());
            _printers.Add(DatalogEvent.Purpose.PURPOSE_TAG_READ, new TagReadEventExporter());

            _printers.Add(DatalogEvent.Purpose.PURPOSE_BUMP_TEST, new BumpTestEventExporter());
            _printers.Add(DatalogEvent.Purpose.PURPOSE_CONNECTION_MADE, new ConnectionMadeEventExporter());
            _printers.Add(DatalogEvent.Purpose.PURPOSE_CONNECTION_LOST, new ConnectionLostEventExporter());

            _printers.Add(DatalogEvent.Purpose.PURPOSE_SENSOR_ERROR, new SensorErrorEventExporter());
            _printers.Add(DatalogEvent.Purpose.PURPOSE_OPERATIONAL_LIMIT, new OperationalLimitEventExporter());
            _printers.Add(DatalogEvent.Purpose.PURPOSE_OPERATIONAL_CHECK, new OperationalCheckEventExporter());

            // EQUIP_RESET is served by the fault-reset exporter, which pairs it with the fault
            // exporter registered just above.
            _printers.Add(DatalogEvent.Purpose.PURPOSE_EQUIP_FAULT, new EquipmentFaultEventExporter());
            _printers.Add(DatalogEvent.Purpose.PURPOSE_EQUIP_RESET, new EquipmentFaultResetEventExporter());
            _printers.Add(DatalogEvent.Purpose.PURPOSE_EQUIP_DATA, new EquipmentDataEventExporter());
            _printers.Add(DatalogEvent.Purpose.PURPOSE_SETTINGS_CHANGE, new SettingsChangedEventExporter());

            _printers.Add(DatalogEvent.Purpose.PURPOSE_EQUIP_ON, new EquipmentOnEventExporter());
            _printers.Add(DatalogEvent.Purpose.PURPOSE_EQUIP_OFF, new EquipmentOffEventExporter());
            _printers.Add(DatalogEvent.Purpose.PURPOSE_EQUIP_SOFTWARE_UPDATE, new EquipmentSoftwareUpdateEventExporter());
        }

        /// <summary>
        /// Looks up the exporter for a purpose. A purpose not registered in InitPrinters throws
        /// KeyNotFoundException, so every new purpose needs an entry there before events of that
        /// kind can be printed.
        /// </summary>
        public IEventExporter GetExporter(DatalogEvent.Purpose purpose)
        {
            return _printers[purpose];
        }
    }
}
