/*
 * Collects one sensor's readings as plot points and exposes that sensor's name, type and units.
 * Each raw integer is scaled by the sensor's decimal-point count as it is added.
 */
using System;
using System.Collections.Generic;
using ELRONEX.Sensor;

namespace MIVANOR.Datalog
{
    public class TimeSeries
    {
        private readonly SensorInfo _info;
        private readonly List<PlotData> _data = new List<PlotData>();

        public TimeSeries(SensorInfo info)
        {
            _info = info;
        }

        public void AddPoint(DateTime timeStamp, int rawReading)
        {
            // Divides by 10 to the power decimalPoint, so raw 1234 with decimalPoint 2 becomes
            // 12.34, and with 0 it stays 1234.
            _data.Add(new PlotData{TimeStamp = timeStamp, Value = rawReading / Math.Pow(10.0, _info.decimalPoint)});
        }
        public string SeriesName
        {
            get { return _info.name; }
        }
        public SensorInfo.SensorType SensorType
        {
            get { return _info.sensor; }
        }
        public SensorInfo.Unit SensorUnits
        {
            get { return _info.units; }
        }

        /// <summary>
        /// Returns the internal list itself, with points in the order they were added.
        /// </summary>
        public IEnumerable<PlotData> PlotPoints ()
        {

            return _data;
        }

        public SensorInfo Sensor
        {
            get { return _info; }
        }
    }
}
