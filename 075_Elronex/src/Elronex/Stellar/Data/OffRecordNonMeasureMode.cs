/*
 * Decodes a 6-byte off-record, non-measure-mode status record. Its fields match measure mode A but
 * start at offset 0.
 */
using Elronex.Internationalization;
using System;

namespace Elronex.Stellar.Data
{
    public class OffRecordNonMeasureMode : IRecordable
    {
        public OffRecordNonMeasureMode() { }

        public OffRecordNonMeasureMode( byte[] record )
        {
            if ( record == null )
            {
                throw new ArgumentNullException( ResourceStrings.GetString( "resArgNullException" ) );
            }

            if ( record.Length != 6 )
            {
                throw new ArgumentException( ResourceStrings.GetString( "resArgException" ) );
            }

            Mode = record[0];
            BatteryType = record[1];
            // Volts and hours are stored in tenths, so 125 becomes 12.5.
            BatteryVolts = record[2] / 10.0f;
            BatteryHours = record[3] / 10.0f;
            // Byte 5 is not read, though the length check still requires it.
            ErrorCode = record[4];
        }

        public int Mode { get; set; }

        public int BatteryType { get; set; }

        public float BatteryHours { get; set; }

        public float BatteryVolts { get; set; }

        public int ErrorCode { get; set; }

        public DateTime TimeStamp { get; set; }
    }
}
