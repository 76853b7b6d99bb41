namespace Elronex.Stellar.Data
{
    /// <summary>
    /// Another name for the Sensor Info Site Number class
    /// </summary>
    public class SensorSite : IStellarSerializable
    {
        readonly byte site;

        /// <summary>
        /// The constructor for Sensor info Site Number class
        /// </summary>
        public SensorSite(byte site)
        {
            this.site = site;
        }

        /// <summary>
        /// Convert Sensor info Site Number object to byte[] data
        /// </summary>
        public byte[] ToByte()
        {
            // Always a single byte holding the site value unchanged.
            return new byte[] { site };
        }
    }
}
