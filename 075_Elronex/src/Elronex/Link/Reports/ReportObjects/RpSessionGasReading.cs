/*
 * Pairs a GasRecord with a timestamp and a display value. The constructor sets only the record, so
 * TimeStamp stays at its default and GasValue stays null until a caller assigns them.
 */
using System;
using Elronex.Stellar.Data;

namespace Elronex.Link.Reports.ReportObjects
{
    public class RpSessionGasReading
    {
        DateTime stamp;
        GasRecord record;
        string value;

        public RpSessionGasReading(GasRecord record)
		{
            GasRecord = record;
        }

        public DateTime TimeStamp
        {
            get { return stamp; }
            set { stamp = value; }
        }

        public GasRecord GasRecord
        {
            get { return record; }
            set { record = value; }
        }

        public string GasValue
        {
            get { return value; }
            set { this.value = value; }
        }
    }
}
