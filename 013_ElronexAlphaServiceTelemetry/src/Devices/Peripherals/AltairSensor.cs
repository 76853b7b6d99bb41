using Elronex.AlphaService.Telemetry.Messages;

namespace Elronex.AlphaService.Telemetry.Devices.Peripherals
{
    using System;
    using ProtoBuf;
    using Elronex.AlphaService.Telemetry.Helper;
    using static Elronex.Device.AlphaBase.Messages.IcmStatus;
    using Elronex.Library.Extensions;
    using Elronex.AlphaService.Messages.Helper;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;

    /// <summary>
    /// Generic interface for an altair sensor
    /// </summary>
    public class AltairSensor : DeviceBase, IAltairSensor
    {
        /// <summary>
        /// This is the gas type code whose sensor value gets the lower display priority.
        /// </summary>
        private const int LOWER_VALUE_PRIORITY = 13;

        /// <summary>
        /// The gas type
        /// </summary>
        /// <value>
        /// The gas type
        /// </value>
        private int? _gasType;

        /// <summary>
        /// Gets or sets the type of the gas.
        /// </summary>
        /// <value>
        /// The type of the gas.
        /// </value>
        public int? GasType
        {
            get { using (ReadLock.Acquire()) return _gasType; }
            set { this.SetPropertyIfChanged(() => GasType, ref _gasType, value); }
        }

        public AltairSensorValuePriority ValuePriority
        {
            get
            {
                using (ReadLock.Acquire())
                {
                    if (this._gasType.HasValue)
                    {
                        // Gas type 13 maps to priority value 1 and every other known type maps to
                        // 0. A sensor with no gas type is reported as High.
                        return (AltairSensorValuePriority)
                            ((this._gasType.Value == LOWER_VALUE_PRIORITY) ? 1 : 0);
                    }

                    return AltairSensorValuePriority.High;
                }
            }
        }

        #region Raw value

        private int _rawValue;
        public int RawValue
        {
            get { using (ReadLock.Acquire()) return _rawValue; }
            set { SetPropertyIfChanged(() => RawValue, ref _rawValue, value); }
        }

        #endregion

        #region Alarm status

        private AltairSensorAlarm _alarmStatus;

        public AltairSensorAlarm AlarmStatus
        {
            get { using (ReadLock.Acquire()) return _alarmStatus; }
            set
            {
                using (WriteLock.Acquire())
                {
                    if (_alarmStatus != value)
                    {
                        OnPropertyChanging(() => AlarmStatus, _alarmStatus, value);
                    _alarmStatus = value;
                        OnPropertyChanged(() => AlarmStatus, value);
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Creates a message with the data contained in this instance.
        /// </summary>
        /// <returns>
        /// Message containing the instance's data
        /// </returns>
        IExtensible IAltairSensor.ToProtoBuf()
        {
            return ToProtoBuf();
        }

        /// <summary>
        /// Fills this instance with message data.
        /// </summary>
        /// <param name="protoBuf">Message data</param>
        public void FromProtoBuf(IExtensible protoBuf)
        {
            FromProtoBuf((TelemetryStateAltair.TelemetryStateAltairSensor)protoBuf);
        }

        /// <summary>
        /// Creates a message with the data contained in this instance.
        /// </summary>
        /// <returns>Message containing the instance's data</returns>
        public TelemetryStateAltair.TelemetryStateAltairSensor ToProtoBuf()
        {
            return new TelemetryStateAltair.TelemetryStateAltairSensor
            {
                gas_type = GasType.ToProtoBuf(),
                raw_value = RawValue,
                alarm_status = (TelemetryStateAltairSensorAlarm)AlarmStatus
            };
        }

        /// <summary>
        /// Fills the instance: from message
        /// </summary>
        /// <param name="protoBuf">The proto buffering message.</param>
        public void FromProtoBuf(TelemetryStateAltair.TelemetryStateAltairSensor protoBuf)
        {
            // The alarm status is cast to the enum without checking, so codes that are not defined
            // in the enum are stored as they come.
            GasType = protoBuf.gas_type;
            RawValue = protoBuf.raw_value;
            AlarmStatus = (AltairSensorAlarm)protoBuf.alarm_status;
        }
    }

    public class AltairSensorGasData : IAltairSensorGasData
    {
        #region Constructors and Properties

        /// <summary>
        /// Gets or sets the type of this sensor
        /// </summary>
        public string GasType { get; set; }

        /// <summary>
        /// Gets or sets the name of this sensor
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the short name, e.g. NO3
        /// </summary>
        public string ShortName { get; set; }

        /// <summary>
        /// Gets or sets the physical dimension of this sensor, like "ppm", "Volume %", etc.
        /// </summary>
        public string Dimension { get; set; }

        /// <summary>
        /// Gets or sets the range of this sensor
        /// </summary>
        public int Range { get; set; }

        /// <summary>
        /// Gets or sets the count of decimals for the representation of the sensor value
        /// </summary>
        public int Decimals { get; set; }

        /// <summary>
        /// Gets or sets the multiplicator for the representation of the sensor value
        /// </summary>
        /// <remarks>
        /// Some Altairsensors (H2 and HCN) have values below the decimal mark. In the raw
        /// sensor value those are transformed. Thus, a multiplicator needs to be applied to get the 
        /// float value.
        /// </remarks>
        public double Multiplier { get; set; }

        #endregion

        #region Private Fields

        /// <summary>
        /// Each table maps a raw byte in [0, 255] to a value in three bands: fine steps at the low
        /// end and coarser steps higher up. For range 1000, byte 255 decodes to (255 - 180) * 10 +
        /// 500 = 1250.
        /// </summary>
        private static readonly IEnumerable<AltairMeasureValueDecode> AltairMeasureDecode1000 = new ReadOnlyCollection<AltairMeasureValueDecode>(new[]
        { // Range 1000
            new AltairMeasureValueDecode { ByteValueRangeMin = 0, ByteValueRangeMax = 100, MeasuringRangeOffset = 0, StepSize = 1 },
            new AltairMeasureValueDecode { ByteValueRangeMin = 101, ByteValueRangeMax = 180, MeasuringRangeOffset = 100, StepSize = 5},
            new AltairMeasureValueDecode { ByteValueRangeMin = 181, ByteValueRangeMax = 255, MeasuringRangeOffset = 500, StepSize = 10}
        });

        /// <summary>
        /// This table matches the range 1000 table except the top band uses a step of 20. For
        /// example, byte 200 decodes to (200 - 180) * 20 + 500 = 900.
        /// </summary>
        private static readonly IEnumerable<AltairMeasureValueDecode> AltairMeasureDecode2000 = new ReadOnlyCollection<AltairMeasureValueDecode>(new[]
        { // Range 2000
            new AltairMeasureValueDecode { ByteValueRangeMin = 0, ByteValueRangeMax = 100, MeasuringRangeOffset = 0, StepSize = 1 },
            new AltairMeasureValueDecode { ByteValueRangeMin = 101, ByteValueRangeMax = 180, MeasuringRangeOffset = 100, StepSize = 5},
            new AltairMeasureValueDecode { ByteValueRangeMin = 181, ByteValueRangeMax = 255, MeasuringRangeOffset = 500, StepSize = 20}
        });

        /// <summary>
        /// For range 10000, every band is five times coarser or more. For example, byte 100 decodes
        /// to 100 * 5 = 500, and byte 181 decodes to 1 * 100 + 4500 = 4600.
        /// </summary>
        private static readonly IEnumerable<AltairMeasureValueDecode> AltairMeasureDecode10000 = new ReadOnlyCollection<AltairMeasureValueDecode>(new[]
        { // Range 10000
            new AltairMeasureValueDecode { ByteValueRangeMin = 0, ByteValueRangeMax = 100, MeasuringRangeOffset = 0, StepSize = 5 },
            new AltairMeasureValueDecode { ByteValueRangeMin = 101, ByteValueRangeMax = 180, MeasuringRangeOffset = 500, StepSize = 50},
            new AltairMeasureValueDecode { ByteValueRangeMin = 181, ByteValueRangeMax = 255, MeasuringRangeOffset = 4500, StepSize = 100}
        });

        #endregion

        #region Public Methods

        /// <summary>
        /// Calculates the real value to the raw sensor value
        /// </summary>
        /// <param name="rawSensorValue">The raw sensor value. Range: [0, 255]</param>
        /// <returns>the real value depending on <paramref name="rawSensorValue"/></returns>
        public double CalculateValue(int rawSensorValue)
        {
            // Only the ranges 1000, 2000 and 10000 have a band table; any other range uses the
            // linear scaling below.
            IEnumerable<AltairMeasureValueDecode> decodingObject = null;
            switch (this.Range)
            {
                case 1000:
                    decodingObject = AltairMeasureDecode1000;
                    break;
                case 2000:
                    decodingObject = AltairMeasureDecode2000;
                    break;
                case 10000:
                    decodingObject = AltairMeasureDecode10000;
                    break;
            }

            if (decodingObject == null)
            {
                // Linear fallback scales 255 to the full range. For example, with range 500 and
                // multiplier 1, raw 51 gives 51 * 500 / 255.0 = 100.
                return rawSensorValue * this.Range / 255.0 * this.Multiplier;
            }

            var matchingDecodingRange = decodingObject.FirstOrDefault(item => item.IsInRange(rawSensorValue));
            // A raw value outside every band (below 0 or above 255) is returned as is, without the
            // multiplier applied.
            return matchingDecodingRange != null ? matchingDecodingRange.Decode(rawSensorValue) * this.Multiplier : rawSensorValue;
        }

        /// <summary>
        /// Gets a string representation to display the value of this sensor incl. rounding.
        /// </summary>
        /// <param name="rawSensorValue">The raw sensor value we want to get the display string representation for</param>
        /// <param name="formatProvider">The format provider.</param>
        /// <returns>
        /// A string representing the formatted value
        /// </returns>
        public string GetValueForDisplay(int rawSensorValue, IFormatProvider formatProvider = null)
        {
            var value = this.CalculateValue(rawSensorValue);
            // With decimals the value is rounded down to that many places; with none it is rounded
            // to the nearest integer. Raw values near a step boundary can therefore display
            // differently depending on Decimals.
            return this.Decimals != 0
                ? value.RoundDown(this.Decimals).ToString(formatProvider)
                : ((int)Math.Round(value)).ToString(formatProvider);
        }

        /// <summary>
        /// Returns a string object containing the formatted value of this sensor
        /// </summary>
        /// <param name="rawSensorValue">The raw sensor value we want to get the display string representation for</param>
        /// <param name="formatProvider">The format provider.</param>
        /// <returns>A formatted string as value of this sensor</returns>
        public string LongFormat(int rawSensorValue, IFormatProvider formatProvider = null)
        {
            return string.Format("{0} {1} {2}", this.GetValueForDisplay(rawSensorValue, formatProvider), this.Dimension, this.ShortName);
        }

        /// <summary>
        /// Returns a string object in a short notation containing the formatted value of this sensor
        /// </summary>
        /// <param name="rawSensorValue">The raw sensor value we want to get the display string representation for</param>
        /// <param name="formatProvider">The format provider.</param>
        /// <returns>A formatted string as value of this sensor</returns>
        public string ShortFormat(int rawSensorValue, IFormatProvider formatProvider = null)
        {
            return string.Format("{0} {1}", this.GetValueForDisplay(rawSensorValue, formatProvider), this.Dimension);
        }

        #endregion

        #region Helper Class

        private class AltairMeasureValueDecode
        {
            internal int ByteValueRangeMin { get; set; }

            internal int ByteValueRangeMax { get; set; }

            internal int MeasuringRangeOffset { get; set; }

            internal int StepSize { get; set; }

            internal bool IsInRange(int valueToCheck)
            {
                return this.ByteValueRangeMin <= valueToCheck && valueToCheck <= this.ByteValueRangeMax;
            }

            internal double Decode(int valueToDecode)
            {
                // The band's first byte counts as one step above its offset; for the first band
                // the subtraction is clamped to 0. For example, in range 1000, byte 101 gives (101
                // - 100) * 5 + 100 = 105.
                return (valueToDecode - Math.Max(0, this.ByteValueRangeMin - 1)) * this.StepSize + this.MeasuringRangeOffset;
            }
        }

        #endregion
    }
}
