/*
 * Wraps a one-byte device address: ToByte returns it as a one-element array and Deserialize reads
 * it from data[startIndex], so the two round-trip exactly.
 */
using Elronex.Serialization;

namespace Elronex.Stellar.Data
{
    public class DeviceAddressId : IStellarSerializable
    {
        private readonly byte address;


        public DeviceAddressId(byte address)
        {
            this.address = address;
        }

        #region IStellarSerializable Members

        public byte[] ToByte()
        {
            return new[] { this.address };
        }
        #endregion
        #region Static methods

        public static DeviceAddressId Deserialize(byte[] data, int startIndex)
        {
            var addressId = data[startIndex];
            return new DeviceAddressId(addressId);
        }
        #endregion
    }
}
