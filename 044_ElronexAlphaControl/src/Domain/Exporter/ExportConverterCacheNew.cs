/*
 * Maps each datalog event purpose to an exporter object that formats events of that kind, so
 * export code can find the right formatter from an event's Purpose value. The table is filled once
 * in the constructor with a new exporter for each of 30 purposes and is not changed afterwards.
 * GetExporter is a plain dictionary lookup. Power-up events go to PowerUpEventExporterNew, and
 * each of the other 29 purposes gets its own exporter class.
 */
using MIVANOR.Datalog.Export.Exporters;
using ELRONEX.Datalog;
using System.Collections.Generic;

namespace Elronex.AlphaControl.Domain.Exporter
{
    public class ExportConverterCacheNew
    {
        /// <summary>
        /// Keyed by purpose. Dictionary.Add throws ArgumentException on a duplicate key, so adding
        /// a second exporter for a purpose that is already registered makes construction fail.
        /// </summary>
        private readonly Dictionary<DatalogEvent.Purpose, IEventExporter> _printers =
            new Dictionary<DatalogEvent.Purpose, IEventExporter>();

        public ExportConverterCacheNew()
        {
            this.InitPrinters();
        }

        /// <summary>
        /// Each exporter is created once per cache and then reused for every event of its purpose
        /// that is looked up through this cache.
        /// </summary>
        private void InitPrinters()
        {
            // The power-up entry uses PowerUpEventExporterNew, which writes the battery type and
            // voltage into the power-up line.
            this._printers.Add(DatalogEvent.Purpose.PURPOSE_POWER_UP, (IEventExporter)new PowerUpEventExporterNew());
            this._printers.Add(DatalogEvent.Purpose.PURPOSE_POWER_DOWN, (IEventExporter)new PowerDownEventExporter());
            this._printers.Add(DatalogEvent.Purpose.PURPOSE_DEBUG, (IEventExporter)new DebugEventExporter());
            this._printers.Add(DatalogEvent.Purpose.PURPOSE_ALARM_RESET, (IEventExporter)new AlarmResetEventExporter());
            this._printers.Add(DatalogEvent.Purpose.PURPOSE_SENSOR_ALARM_ON, (IEventExporter)new SensorAlarmOnEventExporter());
            this._printers.Add(DatalogEvent.Purpose.PURPOSE_SENSOR_ALARM_ACKNOWLEDGED, (IEventExporter)new SensorAlarmAcknowledgedEventExporter());
            this._printers.Add(DatalogEvent.Purpose.PURPOSE_SENSOR_ALARM_OFF, (IEventExporter)new SensorAlarmOffEventExporter());
            this._printers.Add(DatalogEvent.Purpose.PURPOSE_EXTERNAL_ALARM_ON, (IEventExporter)new ExternalAlarmOnEventExporter());
            this._printers.Add(DatalogEvent.Purpose.PURPOSE_EXTERNAL_ALARM_ACKNOWLEDGED, (IEventExporter)new ExternalAlarmAcknowledgedEventExporter());
            this._printers.Add(DatalogEvent.Purpose.PURPOSE_EXTERNAL_ALARM_OFF, (IEventExporter)new ExternalAlarmOffEventExporter());
            this._printers.Add(DatalogEvent.Purpose.PURPOSE_BATTERY_LOW, (IEventExporter)new BatteryLowEventExporter());
            this._printers.Add(DatalogEvent.Purpose.PURPOSE_BATTERY_SHUTDOWN, (IEventExporter)new BatteryShutdownEventExporter());
            this._printers.Add(DatalogEvent.Purpose.PURPOSE_TIME_CHANGE, (IEventExporter)new TimeChangeEventExporter());
            this._printers.Add(DatalogEvent.Purpose.PURPOSE_SENSOR_CALIBRATION_START, (IEventExporter)new SensorCalibrationStartEventExporter());
            this._printers.Add(DatalogEvent.Purpose.PURPOSE_SENSOR_CALIBRATION_END, (IEventExporter)new SensorCalibrationEndEventExporter());
            // The equipment purposes below (change, fault, reset, data, on, off, software update)
            // each map to a separate exporter class, so each kind is formatted on its own.
            this._printers.Add(DatalogEvent.Purpose.PURPOSE_EQUIP_CHANGE, (IEventExporter)new EquipmentChangeEventExporter());
            this._printers.Add(DatalogEvent.Purpose.PURPOSE_TAG_READ, (IEventExporter)new TagReadEventExporter());
            this._printers.Add(DatalogEvent.Purpose.PURPOSE_BUMP_TEST, (IEventExporter)new BumpTestEventExporter());
            this._printers.Add(DatalogEvent.Purpose.PURPOSE_CONNECTION_MADE, (IEventExporter)new ConnectionMadeEventExporter());
            this._printers.Add(DatalogEvent.Purpose.PURPOSE_CONNECTION_LOST, (IEventExporter)new ConnectionLostEventExporter());
            this._printers.Add(DatalogEvent.Purpose.PURPOSE_SENSOR_ERROR, (IEventExporter)new SensorErrorEventExporter());
            this._printers.Add(DatalogEvent.Purpose.PURPOSE_OPERATIONAL_LIMIT, (IEventExporter)new OperationalLimitEventExporter());
            this._printers.Add(DatalogEvent.Purpose.PURPOSE_OPERATIONAL_CHECK, (IEventExporter)new OperationalCheckEventExporter());
            this._printers.Add(DatalogEvent.Purpose.PURPOSE_EQUIP_FAULT, (IEventExporter)new EquipmentFaultEventExporter());
            this._printers.Add(DatalogEvent.Purpose.PURPOSE_EQUIP_RESET, (IEventExporter)new EquipmentFaultResetEventExporter());
            this._printers.Add(DatalogEvent.Purpose.PURPOSE_EQUIP_DATA, (IEventExporter)new EquipmentDataEventExporter());
            this._printers.Add(DatalogEvent.Purpose.PURPOSE_SETTINGS_CHANGE, (IEventExporter)new SettingsChangedEventExporter());
            this._printers.Add(DatalogEvent.Purpose.PURPOSE_EQUIP_ON, (IEventExporter)new EquipmentOnEventExporter());
            this._printers.Add(DatalogEvent.Purpose.PURPOSE_EQUIP_OFF, (IEventExporter)new EquipmentOffEventExporter());
            this._printers.Add(DatalogEvent.Purpose.PURPOSE_EQUIP_SOFTWARE_UPDATE, (IEventExporter)new EquipmentSoftwareUpdateEventExporter());
        }

        /// <summary>
        /// The indexer throws KeyNotFoundException for any purpose not registered in InitPrinters,
        /// for example an enum value with no matching Add line. No fallback exporter exists.
        /// </summary>
        public IEventExporter GetExporter(DatalogEvent.Purpose purpose)
        {
            return this._printers[purpose];
        }
    }
}
