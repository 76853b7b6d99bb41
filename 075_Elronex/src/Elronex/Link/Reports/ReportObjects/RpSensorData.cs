/*
 * Holds one sensor row for a report: site, label, unit, full scale, last zero and last
 * calibration. Values are exposed as strings. Dates earlier than the boundary show the localized
 * not-available text, and full scale is shown with one decimal. Unlike RpCalibration, these
 * setters parse numbers and dates with the current culture.
 */
using System;
using Elronex.Internationalization;

namespace Elronex.Link.Reports.ReportObjects
{
    public class RpSensorData
    {
        /// <summary>
        /// The default dates left by the parameterless constructor fall below this boundary, so
        /// they show as not available.
        /// </summary>
        readonly DateTime boundary = new DateTime(1995, 1, 1);

        float fullScale;
        DateTime lastZero;
        DateTime lastCalib;
        DateTime lastBump;
        string site;
        string label;
        string unit;

        public RpSensorData() { }

        public RpSensorData(int site, string mylabel, string myunits, float scale, DateTime zero, DateTime calib)
        {
            // The integer site is stored in its text form, for example 4 becomes "4".
            Site = site.ToString();
            SensorLabel = mylabel;
            SensorUnit = myunits;
            this.fullScale = scale;
            this.lastZero = zero;
            this.lastCalib = calib;
        }

        public string Site
        {
            get { return site; }
            set { site = value; }
        }

        public string SensorLabel
        {
            get { return label; }
            set { label = value; }
        }

        public string SensorUnit
        {
            get { return unit; }
            set { unit = value; }
        }

        public string FullScale
        {
            // Formats with one decimal in the current culture, for example 50 becomes "50.0".
            get { return fullScale.ToString("f1"); }
            // Non-numeric text makes Single.Parse throw FormatException.
            set { fullScale = Single.Parse(value); }
        }

        public string LastZero
        {
            get
            {
                if (lastZero < boundary)
                    return ResourceStrings.GetString("resNA");
                else
                    return lastZero.ToString("d");
            }
            // Parses with the current culture. Text that cannot be parsed throws FormatException.
            set { lastZero = DateTime.Parse(value); }
        }

        public string LastCalibration
        {
            get
            {
                if (lastCalib < boundary)
                    return ResourceStrings.GetString("resNA");
                else
                    return lastCalib.ToString("d");
            }
            set { lastCalib = DateTime.Parse(value); }
        }
    }
}
