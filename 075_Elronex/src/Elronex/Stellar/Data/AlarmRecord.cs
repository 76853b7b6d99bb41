using System;
using Elronex.Serialization;

namespace Elronex.Stellar.Data
{
	/// <summary>
	/// A class to represent an AQ-2000 Alarm Record.
	/// </summary>
	public class AlarmRecord : IRecordable
	{
        private int _site;
        private int _alarmType;
        private double _alarmValue;
        private DateTime _timeStamp;

        private AlarmRecord() { }

        /// <summary>
        /// Returns null instead of throwing when the record is null, is not exactly 4 bytes, or
        /// names a site with no sensor in the collection. Layout: site, alarm type, then a signed
        /// big-endian 16-bit raw value. TimeStamp is left for the caller to set.
        /// </summary>
        public static AlarmRecord New(byte[] record, SensorCollection collection)
        {
            if (record == null)
                return null;
            if (record.Length != 4)
                return null;
            int tempSite = (int)record[0];
            if (collection.GetSensor(tempSite) == null)
                return null;

            int tempType = (int)record[1];
            GasSensor sensor = collection.GetSensor(tempSite);
            float resolution = sensor.SensorInfo.ResolutionFactor;
            // The raw count is scaled by the sensor's resolution factor in float precision.
            // Example: 0xFF, 0x38 is -200, and with a factor of 0.5 that gives -100.
            float tempValue = BinaryConverter.ToInt16(record, 2, ByteOrder.BigEndian) * resolution;

            return new AlarmRecord() { AlarmType = tempType, AlarmValue = tempValue, Site = tempSite };
        }

		/// <summary>
		/// The Sensor Port which generated the Alarm.
		/// </summary>
		public int Site
		{
            get { return _site; }
            private set { _site = value; }
		}

        /// <summary>
        /// The Alarm identifier indicated alarm was generated.
        /// </summary>
		public int AlarmType
		{
            get { return _alarmType; }
            private set { _alarmType = value; }
		}

		/// <summary>
		/// The Alarm value that generated the alarm.
		/// </summary>
		public double AlarmValue
		{
            get { return _alarmValue; }
            private set { _alarmValue = value; }
		}

		/// <summary>
		/// The time the alarm was generated.
		/// </summary>
		public DateTime TimeStamp
		{
            get { return _timeStamp; }
            set { _timeStamp = value; }
		}
	}
    /// <summary>
    /// A class to represent an AQ-2000 alarm status snapshot.
    /// </summary>
    public sealed class AlarmStatusSnapshot
    {
        private byte[] statuses;
        /// <summary>
        /// Constructs the alarm snapshot
        /// </summary>
        /// <param name="raw">The binary data</param>
        public AlarmStatusSnapshot(byte[] raw)
        {
            // Drops five leading bytes and two trailing bytes, so a 20-byte frame yields 13
            // statuses. Fewer than 7 bytes gives a negative array size, which throws
            // OverflowException.
            statuses = new byte[raw.Length - 7];
            for (int i = 0; i < raw.Length - 7; i++)
            {
                statuses[i] = raw[5 + i];
            }
        }
        /// <summary>
        /// Index of alarm type
        /// </summary>
        /// <remarks>
        /// This is indexed in major/minor alarms, then for each channel high,low, and rel alarm
        /// E.g. [0] = MinorAlarm, [1] = MajorAlarm, [2] = Ch1_High,
        ///		[3] = Ch1_Low, [4] = Ch1_Rel, [5] = Ch2_High, ...
        /// </remarks>
        public byte this[int index]
        {
            get
            {
                // An out-of-range index throws instead of returning a default.
                if (index < statuses.Length && index >= 0)
                {
                    return statuses[index];
                }
                else
                {
                    throw new IndexOutOfRangeException();
                }
            }
            private set
            {
                return;
            }
        }
    }
}
