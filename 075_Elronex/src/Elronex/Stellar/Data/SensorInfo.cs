namespace Elronex.Stellar.Data
{
    /// <summary>
    /// Sensor information describe the readings from a given sensor type
    /// </summary>
    public class SensorInfo
    {
        /// <summary>
        /// The constructor of SensorInfo
        /// </summary>
        /// <param name="sensType">The type of sensor</param>
        /// <param name="cellName">The name provided by cell manufacturer</param>
        /// <param name="unitLabel">Unit_Label</param>
        /// <param name="sensorLimit">Sensor Limit</param>
        /// <param name="displayUnits">Display_Units</param>
        /// <param name="siteLocation">The installation site</param>
        public SensorInfo(Primitives.SensorType sensType, string cellName, string unitLabel, short sensorLimit, float displayUnits, int siteLocation)
        {
            // Both names are trimmed here, so a null cellName or unitLabel throws
            // NullReferenceException.
            SensorType = sensType;
            CellTypeName = cellName.Trim();
            UnitLabel = unitLabel.Trim();
            SensorLimit = sensorLimit;
            // The multiplier is stored as given. ScaledSensorLimit multiplies it by SensorLimit,
            // e.g. a limit of 500 with 0.1 gives 50.
            ResolutionFactor = displayUnits;       
            Site = siteLocation;
        }

        /// <summary>
        /// Converts from byte data
        /// </summary>
        public static Elronex.Stellar.Data.SensorInfo Deserialize(byte[] data, int startIndex)
        {
            // The whole array goes to the converter, so it must start at the sensor info data.
            return Converters.SensorInfoConverter.ConvertSensorInfo(data);
        }

        /// <summary>
        /// Display name of the transmitter, this is checked against the resource list for internationalization.
        /// </summary>
        public string DisplayName
        {
            get
            {
                // CellTypeName doubles as the resource key, so renaming it changes which localized
                // string is found.
                return Elronex.Internationalization.ResourceStrings.GetString(CellTypeName);
            }
        }

        /// <summary>
        /// Returns a name equals to the cell_type_name, this is used to as the variable name
        /// that contains the cell name.
        /// </summary>
        public string CellTypeName { get; set; }

        /// <summary>
        /// Display Units This field is used to indicate a mutligiplier used to adjust the UI Unit readings
        /// in terms of the oromationa that is received from the field unit. This multiplier is encoded.
        /// encodeMultiplier = (0x2000 * multiplier) + (0x8000) and emodeMultiplier = multiplier = 1.0
        /// </summary>
        public float ResolutionFactor { get; set; }

        /// <summary>
        /// This field is to be used to indicate the type of measure of the transmitter. (i.e. ppm)
        /// This string is used by the UI as a label for the transmitter readings.
        /// </summary>
        public string UnitLabel { get; set; }

        /// <summary>
        /// Unconverted maximum limit of the transmitter.
        /// This field is used to specify the full scale limit and the high alarm of the transmitter.
        /// </summary>
        public short SensorLimit { get; set; }

        /// <summary>
        /// Returns the scaled maximum sensor limit
        /// </summary>
        public float ScaledSensorLimit { get { return SensorLimit * ResolutionFactor; } }

        /// <summary>
        /// The mounting site of the sensor
        /// </summary>
        public int Site { get; set; }

        /// <summary>
        /// The type of sensor
        /// </summary>
        public Elronex.Stellar.Primitives.SensorType SensorType { get; set; }
    }
}
