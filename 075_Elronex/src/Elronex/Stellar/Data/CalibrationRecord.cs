/*
 * Turns a raw calibration record into a list of per-site readings and keeps a hex string of the
 * record in RawRecord. Byte 1 is a site bitmap, and each set bit takes the next 16-bit value from
 * offset 2 onward, paired with the site number BitTools.WhichOnes gives for that bit.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

using Elronex.Internationalization;
using Elronex.Utilities;

namespace Elronex.Stellar.Data
{
    public class CalibrationRecord : IRecordable
    {
        public CalibrationRecord()
        {
        }

        public CalibrationRecord(byte[] record)
        {
            if (record == null)
            {
                throw new ArgumentNullException(ResourceStrings.GetString("resArgNullException"));
            }
            // Needs at least four bytes: the bitmap byte plus one reading at offset 2.
            if (record.Length <= 3)
            {
                throw new ArgumentException(ResourceStrings.GetString("resArgException"));
            }

            // Captured before the loop calls ByteSwap, so it holds the bytes as they were passed
            // in.
            this.RawRecord = HexEncoding.ToString(record);

            byte bitmap = record[1];
            Queue ones = BitTools.WhichOnes(bitmap);
            int qCount = ones.Count;
            for (int i = 0; i < qCount; i++)
            {
                var reading = new SiteReading();

                // Reading i sits at offset (i + 1) * 2, so the third set bit reads bytes 6 and 7;
                // ByteSwap runs on the record at that offset before BitConverter reads it.
                BitTools.ByteSwap(record, ((i + 1) * 2));
                reading.Reading = BitConverter.ToInt16(record, ((i + 1) * 2));
                reading.Site = (int)ones.Dequeue();
                this.reading.Add(reading);
            }
        }

        public string RawRecord { get; private set; }

        public List<SiteReading> CalibrationValues
        {
            get { return this.reading; }
        }

        public DateTime TimeStamp { get; set; }

        private readonly List<SiteReading> reading = new List<SiteReading>();
    }

}
