/*
 * Turns raw datalog records into rows of per-site peak and average readings that charts can use.
 * PeriodicRecordTable collects atmospheric, response factor and gas records keyed by int through
 * Add, and ProcessRecords then folds them into PeriodicRecordRow objects, each holding one reading
 * per site for peak and average plus temperature, timestamp and RF data. The calls must come in
 * order: InitFromSensors creates the dictionary that Add and ProcessRecords use, and GetColumn
 * casts every value to PeriodicRecordRow, so it only works after ProcessRecords has replaced the
 * raw records.
 */
using System;
using System.Collections.Generic;
using Elronex.Stellar.Data;
using Elronex.Link.Elronex.Stellar.Data;

namespace Elronex.Stellar.Datalog
{
    /// <summary>
    /// Every element in a PeriodicRecordtable is a PeriodicRecordRow
    /// </summary>
    public class PeriodicRecordRow : IRecordable
    {
        /// <summary>
        /// Both reading arrays have this length, and a site number N is stored at index N-1.
        /// </summary>
        private readonly int numberOfSensors;
        private readonly float[] averageData;
        private readonly float[] peakData;

        private ResponseFactorRecord rfData = null;
        private double temperature;
        private DateTime timestamp;

        /// <summary>
        /// The reading arrays are copied element by element, so later changes to this row do not
        /// reach the clone, but the ResponseFactorRecord reference is shared between them.
        /// </summary>
        public PeriodicRecordRow Clone()
        {
            PeriodicRecordRow tempPRR = new PeriodicRecordRow(numberOfSensors);
            for (int i = 0; i < numberOfSensors; i++)
            {
                tempPRR.SetAverageRdg(i, averageData[i]);
                tempPRR.SetPeakRdg(i, peakData[i]);
            }

            tempPRR.Temperature = Temperature;
            tempPRR.TimeStamp = TimeStamp;

            tempPRR.rfData = rfData;

            return tempPRR;
        }

        public PeriodicRecordRow(int sensorCount)
        {
            numberOfSensors = sensorCount;
            peakData = new float[sensorCount];
            averageData = new float[sensorCount];
        }

        /// <summary>
        /// Builds an array of floats, alternating avg/peak values
        /// for use in Charts.
        /// </summary>
        /// <returns></returns>
        public float[] ToPeriodicArray()
        {
            // Output holds two slots per sensor. With 2 sensors, averages {1, 2} and peaks {3, 4},
            // the result is {1, 3, 2, 4}, so site N's average sits at (N-1)*2 and its peak at
            // (N-1)*2+1.
            var output = new float[averageData.Length + peakData.Length];
            for (var i = 0; i < ColumnCount / 2; i++)
            {
                output[i*2] = averageData[i];
                output[i*2+1] = peakData[i];
            }
            return output;
        }

        /// <summary>
        /// An index outside 0 to sensorCount-1 throws IndexOutOfRangeException; callers pass site
        /// minus one.
        /// </summary>
        public void SetPeakRdg(int zeroBasedIndex, float peakReading)
        {
            peakData[zeroBasedIndex] = peakReading;
        }

        public float GetPeakRdg(int zeroBasedIndex)
        {
            return peakData[zeroBasedIndex];
        }

        public void SetAverageRdg(int zeroBasedIndex, float peakReading)
        {
            averageData[zeroBasedIndex] = peakReading;
        }

        public float GetAverageRdg(int zeroBasedIndex)
        {
            return averageData[zeroBasedIndex];
        }

        /// <summary>
        /// Stays true once set, because nothing here clears the RF data.
        /// </summary>
        public bool HasRfData()
        {
            return (rfData != null);
        }

        public void SetRfData(ResponseFactorRecord rfRecord)
        {
            rfData = rfRecord;
        }

        public ResponseFactorRecord GetResponseFactorRecord()
        {
            return this.rfData;
        }

        public double Temperature
        {
            get { return this.temperature; }
            set { this.temperature = value; }
        }

        /// <summary>
        /// This is the count of TOGETHER sensor readings - essentially,
        /// the number of Sites. If you have 6 Sensors, there should be
        /// 12 of these.
        /// </summary>
        public int ColumnCount
        {
            get { return this.peakData.Length + this.averageData.Length; }
        }

        public DateTime TimeStamp
        {
            get { return this.timestamp; }
            set { this.timestamp = value; }
        }
    }

    /// <summary>
    /// This table is a hybrid makeshift table designed to approximate the data that
    /// would be held in a Units datalog. That is: a timestamp, Temperature reading,
    /// and then a pair of Peak and Average readings for N number of sensors - each
    /// of those is PeriodicDataRow.
    /// </summary>
    public class PeriodicRecordTable
    {
        private const int IncrementPeakField = 4;
        private const int PeakField = 5;
        private const int IncrementAverageField = 6;
        private const int AverageField = 7;

        /// <summary>
        /// Must be called before Add or ProcessRecords, because Records is null until this runs.
        /// </summary>
        public void InitFromSensors(SensorCollection sensors)
        {
            this.Sensors = sensors;
            this.Records = new Dictionary<int, IRecordable>();
        }

        public SensorCollection Sensors { get; private set; }
        public Dictionary<int, IRecordable> Records { get; private set; }

        /// <summary>
        /// Reads Records in the order the dictionary enumerates them and uses one working row for
        /// the whole pass. Atmospheric records set its temperature, RF records set its RF data, and
        /// gas records set its timestamp and its peak or average readings. Once the pass has seen
        /// both a peak and an average record, a clone of the row is emitted under the key of the
        /// record that completed the pair. Values that a later record does not overwrite carry over
        /// into the next emitted row.
        /// </summary>
        public void ProcessRecords()
        {
            uint recordsOut = 0;
            uint rts = 0;
            uint gts = 0;

            Dictionary<int, IRecordable> outputRecords = new Dictionary<int, IRecordable>();

            // The row arrays are sized by the highest site number rather than by the sensor count,
            // so that site-1 is always a valid index for every sensor. Sensors at sites 1, 2 and 5
            // give arrays of length 5.
            int totalColumns = 0;
            // find the site with the highest number which regretabbly is not Sensors.Count
            foreach (GasSensor sensor in this.Sensors)
                if (sensor.Site > totalColumns)
                    totalColumns = sensor.Site;

            PeriodicRecordRow tempPRR = new PeriodicRecordRow(totalColumns);
            GasSensor tempSensor;
            bool containsPeak = false;
            bool containsAverage = false;
            ResponseFactorRecord tempRfRecord;

            foreach (KeyValuePair<int, IRecordable> tempRecord in this.Records)
            {
                if (IsAtmosphericRecord(tempRecord.Value)) // if the current record is atmospheric
                {
                    // set the tempPRR with the temperature
                    tempPRR.Temperature = ((AtmosphericRecord)tempRecord.Value).Temperature.Value;
                    rts++; // increment the atmospheric records count variable
                }
                // response factor record
                else if (IsRfRecord(tempRecord.Value))
                {
                    tempRfRecord = (ResponseFactorRecord)tempRecord.Value;
                    tempPRR.SetRfData(tempRfRecord);
                }
                else if (IsGasRecord(tempRecord.Value)) // if the current record is gas
                {
                    GasRecord currentGasRecord = (GasRecord)tempRecord.Value;
                    tempPRR.TimeStamp = currentGasRecord.TimeStamp;
                    if (IsPeak(currentGasRecord.IncrementType)) // if it is a peak record
                    {
                        containsPeak = true;

                        foreach (SiteReading sr in currentGasRecord.GasRecords)
                        {
                            int tempSite = sr.Site;

                            // Readings for sites that have no sensor in the collection are
                            // skipped.
                            tempSensor = this.Sensors.GetSensor(tempSite);
                            if (tempSensor != null)
                            {
                                float normalizedReading = NormalizeReading(sr.Reading, tempSensor.SensorInfo.ResolutionFactor);
                                tempPRR.SetPeakRdg(tempSite-1, normalizedReading);
                            }
                        }
                    }
                    else if (IsAverage(currentGasRecord.IncrementType)) // if it is an average record
                    {
                        containsAverage = true;

                        foreach (SiteReading sr in currentGasRecord.GasRecords)
                        {
                            int tempSite = sr.Site;

                            tempSensor = this.Sensors.GetSensor(tempSite);
                            if (tempSensor != null)
                            {
                                float normalizedReading = NormalizeReading(sr.Reading, tempSensor.SensorInfo.ResolutionFactor);
                                tempPRR.SetAverageRdg(tempSite-1, normalizedReading);
                            }
                        }
                    }
                    // Counts every gas record, including those whose increment type is neither
                    // peak nor average. Those records still update the timestamp.
                    gts++;
                }

                // the current PeriodicRecordRow contained a peak and an average record
                if (containsPeak && containsAverage)
                {
                    // Cloning is needed because the working row keeps being changed. Without it,
                    // every emitted entry would be the same object showing the last values.
                    PeriodicRecordRow outputPRR = tempPRR.Clone();
                    // The input keys are unique, so this Add cannot hit a duplicate key.
                    outputRecords.Add(tempRecord.Key, outputPRR);

                    containsPeak = false;
                    containsAverage = false;
                    recordsOut++;
                }
            }

            // After this, Records holds only PeriodicRecordRow values, and a second call would
            // find no atmospheric, RF or gas records to fold.
            Records.Clear();
            Records = outputRecords;
            Trace.Logger.WriteLine(string.Format("Atmospheric Records In: {0}, Gas Records In: {1}, Records Out: {2}", rts, gts, recordsOut));
        }

        /// <summary>
        /// A reading of 150 with a factor of 0.1 gives 15.
        /// </summary>
        public float NormalizeReading(short reading, float scalingFactor)
        {
            // A short cannot be larger than 32767, so this branch matches only that exact value.
            // It is returned unscaled so the marker stays recognizable after normalization.
            const short UxmReadingIsInvalid = 32767;
            if (reading >= UxmReadingIsInvalid)
            {
                return reading;
            }
            return reading * scalingFactor;
        }

        /// <summary>
        /// Lazy iterator: the dictionary is read only when the result is enumerated, and it must
        /// not be changed during enumeration.
        /// </summary>
        public IEnumerable<GasRecord> PeakRecords(Dictionary<int, IRecordable> inputDictionary)
        {
            foreach (KeyValuePair<int, IRecordable> record in inputDictionary)
            {
                if (IsGasRecord(record.Value))
                {
                    GasRecord gasRecord = (GasRecord)record.Value;
                    if (IsPeak(gasRecord.IncrementType))
                    {
                        yield return gasRecord;
                    }
                }
            }
        }

        public IEnumerable<GasRecord> AverageRecords(Dictionary<int, IRecordable> inputDictionary)
        {
            foreach (KeyValuePair<int, IRecordable> record in inputDictionary)
            {
                if (IsGasRecord(record.Value))
                {
                    GasRecord gasRecord = (GasRecord)record.Value;
                    if (IsAverage(gasRecord.IncrementType))
                    {
                        yield return gasRecord;
                    }
                }
            }
        }

        public IEnumerable<AtmosphericRecord> AtmosphericRecords(Dictionary<int, IRecordable> inputDictionary)
        {
            foreach (KeyValuePair<int, IRecordable> record in inputDictionary)
            {
                if (IsAtmosphericRecord(record.Value))
                {
                    // The type check has already passed, so this as-cast never yields null.
                    yield return record.Value as AtmosphericRecord;
                }
            }
        }

        private static bool IsAtmosphericRecord(IRecordable record)
        {
            // Uses exact type equality, so subclasses of AtmosphericRecord are not matched. A null
            // record throws NullReferenceException.
            return record.GetType() == typeof(AtmosphericRecord);
        }

        private static bool IsGasRecord(IRecordable record)
        {
            return record.GetType() == typeof(GasRecord);
        }

        private static bool IsRfRecord(IRecordable record)
        {
            return record.GetType() == typeof(ResponseFactorRecord);
        }

        /// <summary>
        /// Increment types 4 and 5 both count as peak. Any value other than 4 to 7 is neither peak
        /// nor average.
        /// </summary>
        private static bool IsPeak(byte incrementIdentifier)
        {
            if (incrementIdentifier == IncrementPeakField)
                return true;
            if (incrementIdentifier == PeakField)
                return true;
            return false;
        }

        private static bool IsAverage(byte incrementIdentifier)
        {
            if (incrementIdentifier == IncrementAverageField)
                return true;
            if (incrementIdentifier == AverageField)
                return true;
            return false;
        }

        /// <summary>
        /// siteDesired is one-based. Site 3 reads its average from index 4 and its peak from index
        /// 5 of each row's periodic array. A site above the highest sensor site throws
        /// IndexOutOfRangeException.
        /// </summary>
        public List<TimeChartPoint> GetColumn(int siteDesired)
        {
            int[] sensorCollectionIndex = new int[12];

            int listIndex = 0;

            foreach (GasSensor sensor in this.Sensors)
                sensorCollectionIndex[sensor.SensorInfo.Site] = listIndex++;

            List<TimeChartPoint> chartData = new List<TimeChartPoint>();

            foreach (KeyValuePair<int, IRecordable> hip in this.Records)
            {
                // This cast throws InvalidCastException if ProcessRecords has not yet replaced the
                // raw records.
                PeriodicRecordRow innerRecord = (PeriodicRecordRow)hip.Value;

                float[] readingsArray;

                readingsArray = innerRecord.ToPeriodicArray();

                TimeChartPoint chartPoint = new TimeChartPoint();

                chartPoint.XCoord = innerRecord.TimeStamp;

                chartPoint.AverageRecord = readingsArray[(siteDesired - 1) * 2];
                chartPoint.PeakRecord = readingsArray[((siteDesired - 1) * 2) + 1];

                chartData.Add(chartPoint);

            }

            return chartData;
        }

        /// <summary>
        /// Method to add a Key/Value pair in to a PeriodicDataTable's internal
        /// collection.
        /// </summary>
        /// <param name="key">The dictionary key (timestamp first int32 bytes) value desired.</param>
        /// <param name="data">The IReadable object e.g. GasRecord or AtmosphericRecord.</param>
        public void Add(int key, IRecordable data)
        {
            // Dictionary.Add throws ArgumentException on a duplicate key, so each record needs a
            // distinct key.
            this.Records.Add(key, data);
        }
    }
}
