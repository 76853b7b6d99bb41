using MIVANOR.Datalog.Export.Exporters;
using ELRONEX.Datalog;
using System.Collections.Generic;

namespace Elronex.AlphaControl.Domain.Exporter
{
    /// <summary>
    /// Maps each datalog event purpose to the exporter that formats it, so export code can pick a
    /// formatter by purpose alone.
    /// </summary>
    public class ExportConverterCacheNew
    {
        /// <summary>
        /// Holds one exporter instance per purpose; the same instance is returned on every lookup,
        /// so exporters are shared across all events of that purpose.
        /// </summary>
        private readonly Dictionary<DatalogEvent.Purpose, IEventExporter> _printers =
            new Dictionary<DatalogEvent.Purpose, IEventExporter>();

        public ExportConverterCacheNew()
        {
            // The table is filled once here and never changed afterwards, so lookups need no
            // further setup.
            this.InitPrinters();
        }

        /// <summary>
        /// Dictionary.Add throws on a duplicate key, so registering a purpose twice fails at
        /// construction rather than silently replacing an exporter.
        /// </summary>
        private void InitPrinters()
        {
            // Power-up events use the local PowerUpEventExporterNew, which adds battery type and
            // voltage to the line.
            this._printers.Add(DatalogEvent.Purpose.PowerUp, (IEventExporter)new PowerUpEventExporterNew());
            this._printers.Add(DatalogEvent.Purpose.PowerDown, (IEventExporter)new PowerDownEventExporter());
            this._printers.Add(DatalogEvent.Purpose.Debug, (IEventExporter)new DebugEventExporter());
            this._printers.Add(DatalogEvent.Purpose.AlarmReset, (IEventExporter)new AlarmResetEventExporter());
            this._printers.Add(DatalogEvent.Purpose.SensorAlarmOn, (IEventExporter)new SensorAlarmOnEventExporter());
            this._printers.Add(DatalogEvent.Purpose.SensorAlarmAcknowledged, (IEventExporter)new SensorAlarmAcknowledgedEventExporter());
            this._printers.Add(DatalogEvent.Purpose.SensorAlarmOff, (IEventExporter)new SensorAlarmOffEventExporter());
            this._printers.Add(DatalogEvent.Purpose.ExternalAlarmOn, (IEventExporter)new ExternalAlarmOnEventExporter());
            this._printers.Add(DatalogEvent.Purpose.ExternalAlarmAcknowledged, (IEventExporter)new ExternalAlarmAcknowledgedEventExporter());
            this._printers.Add(DatalogEvent.Purpose.ExternalAlarmOff, (IEventExporter)new ExternalAlarmOffEventExporter());
            this._printers.Add(DatalogEvent.Purpose.BatteryLow, (IEventExporter)new BatteryLowEventExporter());
            this._printers.Add(DatalogEvent.Purpose.BatteryShutdown, (IEventExporter)new BatteryShutdownEventExporter());
            this._printers.Add(DatalogEvent.Purpose.TimeChange, (IEventExporter)new TimeChangeEventExporter());
            this._printers.Add(DatalogEvent.Purpose.SensorCalibrationStart, (IEventExporter)new SensorCalibrationStartEventExporter());
            this._printers.Add(DatalogEvent.Purpose.SensorCalibrationEnd, (IEventExporter)new SensorCalibrationEndEventExporter());
            this._printers.Add(DatalogEvent.Purpose.EquipmentChange, (IEventExporter)new EquipmentChangeEventExporter());
            this._printers.Add(DatalogEvent.Purpose.TagRead, (IEventExporter)new TagReadEventExporter());
            this._printers.Add(DatalogEvent.Purpose.BumpTest, (IEventExporter)new BumpTestEventExporter());
            this._printers.Add(DatalogEvent.Purpose.ConnectionMade, (IEventExporter)new ConnectionMadeEventExporter());
            this._printers.Add(DatalogEvent.Purpose.ConnectionLost, (IEventExporter)new ConnectionLostEventExporter());
            this._printers.Add(DatalogEvent.Purpose.SensorError, (IEventExporter)new SensorErrorEventExporter());
            this._printers.Add(DatalogEvent.Purpose.OperationalLimit, (IEventExporter)new OperationalLimitEventExporter());
            this._printers.Add(DatalogEvent.Purpose.OperationalCheck, (IEventExporter)new OperationalCheckEventExporter());
            this._printers.Add(DatalogEvent.Purpose.EquipmentFault, (IEventExporter)new EquipmentFaultEventExporter());
            this._printers.Add(DatalogEvent.Purpose.EquipmentFaultReset, (IEventExporter)new EquipmentFaultResetEventExporter());
            this._printers.Add(DatalogEvent.Purpose.EquipmentData, (IEventExporter)new EquipmentDataEventExporter());
            this._printers.Add(DatalogEvent.Purpose.SettingsChanged, (IEventExporter)new SettingsChangedEventExporter());
            this._printers.Add(DatalogEvent.Purpose.EquipmentOn, (IEventExporter)new EquipmentOnEventExporter());
            this._printers.Add(DatalogEvent.Purpose.EquipmentOff, (IEventExporter)new EquipmentOffEventExporter());
            this._printers.Add(DatalogEvent.Purpose.EquipmentSoftwareUpdate, (IEventExporter)new EquipmentSoftwareUpdateEventExporter());
        }

        /// <summary>
        /// Throws KeyNotFoundException for any purpose not registered in InitPrinters; callers must
        /// only pass purposes listed there.
        /// </summary>
        public IEventExporter GetExporter(DatalogEvent.Purpose purpose)
        {
            return this._printers[purpose];
        }
    }
}
