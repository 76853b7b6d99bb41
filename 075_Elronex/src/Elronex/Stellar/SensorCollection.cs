using System.Collections;
using System.Collections.Generic;
using Elronex.Stellar.Data;

namespace Elronex.Stellar
{
    /// <summary>
    /// Can just use an easier List construct since indexing is now done by hardware module location
    /// and not by an array's zero-based index. Do not get confused, sensors are not in 
    /// sequential order because they are based on unit location. So sensors are added to
    /// the list in the order they are detected, and that upon detection gets reordered in 
    /// this list.
    /// </summary>
    public class SensorCollection : IEnumerable<GasSensor>
    {
        private readonly List<GasSensor> sensorList = new List<GasSensor>();

        public int Count => sensorList.Count;

        /// <summary>
        /// Yields from the live list in insertion order, not site order. Adding a sensor while this
        /// is being walked throws from the List enumerator.
        /// </summary>
        public IEnumerable<GasSensor> ToList()
        {
            foreach(var sensor in sensorList)
            {
                yield return sensor;
            }
        }

        #region IEnumerable<GasSensor> Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return sensorList.GetEnumerator();
        }

        public IEnumerator<GasSensor> GetEnumerator()
        {
            return sensorList.GetEnumerator();
        }

        #endregion

        /// <summary>
        /// When a held sensor already has this site, the call is silently ignored. The first sensor
        /// for a site stays and is never replaced.
        /// </summary>
        public void AddSensor(SensorInfo sensorBasic, AlarmData sensorSetpoints, CalibrationInfo calibrationInfo)
        {
            if (GetSensor(sensorBasic.Site) == null)
            {
                sensorList.Add(new GasSensor(sensorBasic, sensorSetpoints, calibrationInfo));
            }
        }

        /// <summary>
        /// Returns null when no sensor has this site.
        /// </summary>
        public GasSensor GetSensor(int site)
        {
            var sensor = sensorList.Find(item => item.Site == site);
            return sensor;
        }

        /// <summary>
        /// Exact, case-sensitive match on CellTypeName. Only sites are kept unique, so the first
        /// match in insertion order wins, and null comes back when none match.
        /// </summary>
        public GasSensor GetSensor(string label)
        {
            return sensorList.Find(item => item.SensorInfo.CellTypeName == label);
        }
    }
}
