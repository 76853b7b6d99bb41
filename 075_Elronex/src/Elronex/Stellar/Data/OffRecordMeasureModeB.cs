/*
 * Decodes an off-record, measure-mode B record into one SiteReading for each set bit of its second
 * byte. Each SiteReading carries a 16-bit reading, the site from the bit mask and the record's
 * first byte as kind. The raw bytes are also kept as a hex string.
 */
using System;
using System.Collections.Generic;
using Elronex.Internationalization;
using Elronex.Utilities;
using ResourceStrings = Elronex.Internationalization.ResourceStrings;

namespace Elronex.Stellar.Data
{
    public class OffRecordMeasureModeB : IRecordable
    {
        public OffRecordMeasureModeB()
        {
            SiteReadings = new List<SiteReading>();
        }

        public OffRecordMeasureModeB( byte[] record )
        {
            SiteReadings = new List<SiteReading>();

            if ( record == null )
            {
                throw new ArgumentNullException( ResourceStrings.GetString( "resArgNullException" ) );
            }

            // A 13-byte record has room for five readings (bytes 3 to 12) and a 15-byte record for
            // six. If the mask has more set bits than that, the read runs past the end and throws.
            if ( record.Length != 13 && record.Length != 15 )
            {
                throw new ArgumentException( ResourceStrings.GetString( "resArgException" ) );
            }

            // Taken before the loop, which calls ByteSwap on record ahead of each read.
            RawRecord = HexEncoding.ToString( record );

            int kind = record[0];

            var sites = BitTools.WhichOnes( record[1] );

            int count = sites.Count;
            for ( int i = 0; i < count; i++ )
            {
                SiteReading site = new SiteReading();

                // Reading i starts at byte (i+1)*2+1, so i=0 uses bytes 3 and 4 and i=1 uses bytes
                // 5 and 6. Byte 2 is skipped.
                BitTools.ByteSwap( record, ( i + 1 ) * 2 + 1 );
                site.Reading = BitConverter.ToInt16( record, ( i + 1 ) * 2 + 1 );

                // Dequeuing in order pairs reading i with the i-th site returned by WhichOnes.
                site.Site = ( int ) sites.Dequeue();
                site.Kind = kind;

                SiteReadings.Add( site );
            }
        }

        public string RawRecord
        {
            get;
            private set;
        }

        public List<SiteReading> SiteReadings
        {
            get;
            private set;
        }

        public DateTime TimeStamp { get; set; }
    }
}
