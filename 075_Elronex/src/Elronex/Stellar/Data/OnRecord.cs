/*
 * Decodes an on-record status record from offsets 6 to 10: mode, battery type, battery volts and
 * hours in tenths, and pump status.
 */
using System;

namespace Elronex.Stellar.Data
{
    public class OnRecord : IRecordable
    {
        public OnRecord() { }

        /// <summary>
        /// There is no null or length check, so record needs at least 11 bytes or the indexing
        /// throws. TimeStamp stays at its default unless the caller sets it.
        /// </summary>
        public OnRecord( byte[] record )
        {
            Mode = record[ModeByte];
            BatteryType = record[BatteryTypeByte];
            BatteryVolts = record[BatteryVoltsByte] / 10.0f;
            BatteryHours = record[BatteryHoursByte] / 10.0f;
            PumpStatus = record[PumpStatusByte];
        }

        public int Mode { get; set; }

        public int BatteryType { get; set; }

        public float BatteryVolts { get; set; }

        public float BatteryHours { get; set; }

        public int PumpStatus { get; set; }

        public DateTime TimeStamp { get; set; }

        private const int ModeByte = 6;
        private const int BatteryTypeByte = 7;
        private const int BatteryVoltsByte = 8;
        private const int BatteryHoursByte = 9;
        private const int PumpStatusByte = 10;
    }
}
