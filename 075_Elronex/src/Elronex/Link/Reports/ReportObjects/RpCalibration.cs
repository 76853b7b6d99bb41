/*
 * Holds a sensor label with its last calibration and last zero dates for a report. The getters
 * give a short date in the current culture, or the localized not-available text for any date
 * earlier than the boundary. The setters parse text using the resource culture.
 */
using System;
using Elronex.Internationalization;

namespace Elronex.Link.Reports.ReportObjects
{
    public class RpCalibration
    {
        /// <summary>
        /// A default DateTime, which the parameterless constructor leaves in place, falls below
        /// this boundary, so unset dates show as not available.
        /// </summary>
        readonly DateTime boundary = new DateTime(1995, 1, 1);
        DateTime lastCal;
        DateTime lastZero;
        string fs;


        public RpCalibration()
        {
        }

        public RpCalibration(string cellName, DateTime lastC, DateTime lastZ)
        {
            this.SensorLabel = cellName;
            this.lastCal = lastC;
            this.lastZero = lastZ;
        }

        public string LastCal
        {
            get
            {
                if (lastCal < boundary)
                    return ResourceStrings.GetString("resNA");
                else
                    return lastCal.ToString("d");
            }
            // Text that cannot be parsed in the resource culture makes DateTime.Parse throw
            // FormatException.
            set { lastCal = DateTime.Parse(value, ResourceStrings.GetCurrentResourceCulture()); }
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
            set { lastZero = DateTime.Parse(value, ResourceStrings.GetCurrentResourceCulture()); }
        }

        public string SensorLabel
        {
            get { return fs; }
            set { fs = value; }
        }
    }
}
