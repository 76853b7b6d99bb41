/*
 * A chart point that pairs a time (X) with a float value (Y). It also carries average, peak and
 * temperature values, which are set separately.
 */
using System;
using Elronex.Utilities;

namespace Elronex.Stellar.Data
{
    public class TimeChartPoint
    {
        public TimeChartPoint()
        {
        }

        public TimeChartPoint(DateTime x, float y)
        {
            XCoord = x;
            YCoord = y;
        }

        public float AverageRecord { get; set; }

        public float PeakRecord { get; set; }

        public Utilities.Temperature TemperaturerRecord { get; set; }

        public DateTime XCoord { get; set; }

        public float YCoord { get; set; }
    }
}
