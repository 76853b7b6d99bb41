/*
 * Represents one row of the flattened chart data: a timestamp, a gas label, the reading text, a
 * measure label, and a MeasurementType category. Rows are normally built through New, since every
 * setter except TimeStamp and Tag is private. Tag satisfies ITaggable and is not interpreted here.
 */
using System;
using Elronex.Stellar.Data;
using Elronex.Stellar.Datalog;

namespace Elronex.Link.Reports.ReportObjects
{
    public class RpChartMatrixData : IRecordable, ITaggable
    {
        MeasurementType type;
        string gas;
        string reading;
        string measureType;
        DateTime stamp;
        int tag;
        /// <summary>
        /// Leaves every string null, the timestamp at its default, and ReadingType at the enum's
        /// zero value.
        /// </summary>
        public RpChartMatrixData()
        {
        }

        /// <summary>
        /// Site 0 keeps the abbreviation as it is. Any other site is appended in parentheses, for
        /// example "CO" with site 2 gives "CO(2)".
        /// </summary>
        public static RpChartMatrixData New(DateTime timeStamp, string reading, string chemicalAbbreviation,
            int site, string measureType, MeasurementType measurementType)
        {
            return new RpChartMatrixData()
            {
                TimeStamp = timeStamp,
                Gas = (site == 0 ? chemicalAbbreviation : string.Format("{0}({1})", chemicalAbbreviation, site)),
                MeasureType = measureType,
                Reading = reading,
                ReadingType = measurementType
            };
        }

        /// <summary>
        /// Declared internal, so code outside this assembly cannot read the category.
        /// </summary>
        internal MeasurementType ReadingType
        {
            get { return type; }
            private set { type = value; }
        }

        public string Gas
        {
            get { return gas; }
            private set { gas = value; }
        }

        public string Reading
        {
            get { return reading; }
            private set { reading = value; }
        }

        public string MeasureType
        {
            get { return measureType; }
            private set { measureType = value; }
        }

        public DateTime TimeStamp
        {
            get { return stamp; }
            set { stamp = value; }
        }

        public int Tag
        {
            get { return tag; }
            set { this.tag = value; }
        }
    }
}
