/*
 * Decodes an off-record, measure-mode A status record whose fields sit at offsets 6 to 10: mode,
 * battery type, battery volts and hours in tenths, and error code.
 */
using Elronex.Internationalization;
using System;

namespace Elronex.Stellar.Data
{
    public class OffRecordMeasureModeA : IRecordable
    {
        public OffRecordMeasureModeA() { }

        /// <summary>
        /// There is no null or length check, so record needs at least 11 bytes. Neither constructor
        /// sets TimeStamp.
        /// </summary>
        public OffRecordMeasureModeA( byte[] record )
        {
            Mode = record[ModeByte];
            BatteryType = record[BatteryTypeByte];
            // Each value is a single byte in tenths, so 37 becomes 3.7, and the range is 0 to
            // 25.5.
            BatteryVolts = record[BatteryVoltsByte] / 10.0f;
            BatteryHours = record[BatteryHoursByte] / 10.0f;
            ErrorCode = record[ErrorCodeByte];
        }

        public int Mode { get; set; }

        public int BatteryType { get; set; }

        public float BatteryHours { get; set; }

        public float BatteryVolts { get; set; }

        public int ErrorCode { get; set; }

        public DateTime TimeStamp { get; set; }

        private const int ModeByte = 6;

        private const int BatteryTypeByte = 7;

        private const int BatteryVoltsByte = 8;

        private const int BatteryHoursByte = 9;

        private const int ErrorCodeByte = 10;
    }
}
