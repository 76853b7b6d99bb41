/*
 * Keeps a map from gas number to sensor gas data, loaded from the AltairGasSetting table, and uses
 * it to turn raw Altair sensor readings into values and display text. A single shared instance is
 * exported; its constructor loads the map at once, and Update reloads it by building a new
 * dictionary and swapping the field.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Elronex.AlphaService.Database;
using Elronex.AlphaService.Telemetry.Devices.Peripherals;
using Elronex.Library;

namespace Elronex.AlphaControl.Domain.AlphaService
{
    [PartCreationPolicy(CreationPolicy.Shared)]
    [Export(typeof(ITelemetryAltairGasData))]
    public class TelemetryAltairGasData : ITelemetryAltairGasData
    {
        private IDictionary<int, IAltairSensorGasData> _calculators;
        private readonly IServiceLocator _serviceLocator;

        [ImportingConstructor]
        public TelemetryAltairGasData(IServiceLocator serviceLocator)
        {
            _serviceLocator = serviceLocator;
            // Because the map is loaded here, the lookup methods never see a null map on a
            // constructed instance; a database or duplicate-key failure propagates out of the
            // constructor.
            Update();
        }


        public IAltairSensorGasData GasDataByType(int gasType)
        {
            return _calculators.TryGetValue(gasType, out var result) ? result : null;
        }

        public double CalculateValue(int gasType, int rawSensorValue)
        {
            if (!_calculators.TryGetValue(gasType, out var calculator))
            {
                // Unknown gas numbers pass the raw value through unconverted; for example, raw 250
                // with no entry returns 250.0.
                return rawSensorValue;
            }
            return calculator.CalculateValue(rawSensorValue);
        }

        public string GetValueForDisplay(int gasType, int rawSensorValue, IFormatProvider formatProvider = null)
        {
            // These display methods return null when the gas number has no entry.
            return GasDataByType(gasType)?.GetValueForDisplay(rawSensorValue, formatProvider);
        }

        public string LongFormat(int gasType, int rawSensorValue, IFormatProvider formatProvider = null)
        {
            return GasDataByType(gasType)?.LongFormat(rawSensorValue, formatProvider);
        }

        public string ShortFormat(int gasType, int rawSensorValue, IFormatProvider formatProvider = null)
        {
            return GasDataByType(gasType)?.ShortFormat(rawSensorValue, formatProvider);
        }

        public void Update()
        {
            using (var db = _serviceLocator.Resolve<IDatabaseRepositoryFactory>().CreateDatabaseRepository<AltairGasSetting>(true, true, true))
            {
                // Only rows passing the IsActive condition are mapped; ToDictionary throws on a
                // repeated GasNumber, and in that case the field keeps its previous map.
                _calculators = new ConcurrentDictionary<int, IAltairSensorGasData>(db.Select(item => item.IsActive).
                    ToDictionary(item => item.GasNumber, item =>
                        (IAltairSensorGasData) new AltairSensorGasData()
                        {
                            Name = item.SensorName,
                            ShortName = item.ShortName,
                            GasType = item.GasType,
                            Dimension = item.GasDimension,
                            Range = item.RangeMax,
                            Decimals = item.Decimals,
                            Multiplier = item.Multiplier
                        }));
            }
        }
    }
}
