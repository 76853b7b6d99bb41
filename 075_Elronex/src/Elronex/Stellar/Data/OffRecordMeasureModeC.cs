/*
 * Decodes a 7-byte off-record, measure-mode C record into minimum and maximum pressure in Torr and
 * minimum and maximum temperature in Celsius. Byte 0 is not read.
 */
using System;
using Elronex.Internationalization;
using Elronex.Utilities;
using ResourceStrings = Elronex.Internationalization.ResourceStrings;

namespace Elronex.Stellar.Data
{
    public class OffRecordMeasureModeC : IRecordable
    {
        public OffRecordMeasureModeC() { }

        public OffRecordMeasureModeC( byte[] record )
        {
            if ( record == null )
            {
                throw new ArgumentNullException( ResourceStrings.GetString( "resArgNullException" ) );
            }

            if ( record.Length != 7 )
            {
                throw new ArgumentException( ResourceStrings.GetString( "resArgException" ) );
            }

            // The pressures come from bytes 1-2 and 3-4 in BitConverter's host byte order. Unlike
            // the other records here, no bytes are swapped first.
            MinPressure = new Pressure( BitConverter.ToInt16( record, 1 ), Pressure.PUnit.Torr );
            MaxPressure = new Pressure( BitConverter.ToInt16( record, 3 ), Pressure.PUnit.Torr );
            // Each temperature is one unsigned byte, so values run from 0 to 255 and can't be
            // negative.
            MinTemperature = new Temperature( record[5], Temperature.TUnit.Celsius );
            MaxTemperature = new Temperature( record[6], Temperature.TUnit.Celsius );
        }

        public Pressure MinPressure { get; set; }

        public Pressure MaxPressure { get; set; }

        public Temperature MinTemperature { get; set; }

        public Temperature MaxTemperature { get; set; }

        public DateTime TimeStamp { get; set; }
    }
}
