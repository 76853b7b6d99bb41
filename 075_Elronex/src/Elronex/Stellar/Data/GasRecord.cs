/*
 * Parses one binary gas record into SiteReading entries. Byte 0 is the increment type, stamped on
 * every reading. Byte 1 goes to WhichOnes to get the sites, and one 16-bit value per site is read
 * from byte 2 onward. A hex copy of the input is kept in RawRecord, and ToString formats the
 * parsed readings.
 */
using System.Collections.Generic;
using System.Text;
using Elronex.Utilities;
using Elronex.Serialization;
using Elronex.Utilities.Extensions;
using Elronex.Stellar.MeasureUnit;
using System;
namespace Elronex.Stellar.Data
{
    public class GasRecord : Elronex.Stellar.Data.IRecordable
    {
        private byte incrementType;
        public byte IncrementType
        {
            get { return incrementType; }
            private set { incrementType = value; }
        }

        private string record;
        public string RawRecord
        {
            get { return record; }
            private set { record = value; }
        }

        private List<SiteReading> gasRecords;
        public List<SiteReading> GasRecords
        {
            get { return gasRecords; }
            private set { gasRecords = value; }
        }

        public GasRecord()
        {
            GasRecords = new List<SiteReading>();
        }

        /// <summary>
        /// Rejects null and arrays of three bytes or fewer, so at least the two-byte value at
        /// offset 2 is present.
        /// </summary>
        public GasRecord(byte[] record)
        {
            GasRecords = new List<SiteReading>();
            if (record == null) throw new ArgumentNullException(Internationalization.ResourceStrings.GetString("resArgNullException"));
            if (record.Length <= 3) throw new ArgumentException(Internationalization.ResourceStrings.GetString("resArgException"));

            // Captured before any ByteSwap call in the loop, so it holds the bytes as passed in.
            RawRecord = HexEncoding.ToString(record);
            IncrementType = record[0];

            byte sitemap = record[1];
            var readings = sitemap.WhichOnes();
            var numberOfReadings = readings.Count;

            // Reading n (counting from 0) occupies bytes 2n+2 and 2n+3, e.g. the third site's
            // value is at offsets 6–7. If the bitmap yields more sites than the array holds, the
            // read throws.
            for (var counter = 0; counter < numberOfReadings; counter++)
            {
                var reading = new SiteReading();
                record.ByteSwap((counter + 1) * 2);


                // BitConverter reads in the machine's byte order, which is why ByteSwap is applied
                // to the same offset first.
                reading.Reading = BitConverter.ToInt16(record, (counter + 1) * 2);
                // Sites are dequeued in the order WhichOnes returned them, so the nth site pairs
                // with the nth value.
                reading.Site = (int)readings.Dequeue();
                reading.Kind = IncrementType;
                GasRecords.Add(reading);
            }
        }

        /// <summary>
        /// Writes the increment type as two hex digits in parentheses. Then, for each reading, it
        /// writes "(site)" and the reading's own ToString, followed by six spaces.
        /// </summary>
        public override string ToString()
        {
            StringBuilder resultString = new StringBuilder();
            resultString.Append("(" + IncrementType.ToString("X2") + ")");
            foreach (var record in GasRecords)
            {
                resultString.Append("(" + record.Site + ")" + record + "      ");
            }
            return resultString.ToString();
        }

        #region IRecordable Members


        /// <summary>
        /// Neither constructor sets it, so it stays default(DateTime) until assigned.
        /// </summary>
        public DateTime TimeStamp
        {
            get;
            set;
        }

        #endregion
    }
}
