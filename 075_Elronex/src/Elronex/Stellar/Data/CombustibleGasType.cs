/*
 * Wraps a CombustibleSensorGasType and sends it as one byte: ToByte casts the enum value to a
 * byte, and Deserialize casts the byte at startIndex back.
 */
using Elronex.Stellar.Primitives;

namespace Elronex.Stellar.Data
{
    public class CombustibleGasType : IStellarSerializable
    {
        private readonly CombustibleSensorGasType gasType;

        public CombustibleGasType(CombustibleSensorGasType gasType)
        {
            this.gasType = gasType;
        }

        public CombustibleSensorGasType GasType
        {
            get
            {
                return this.gasType;
            }
        }

        #region IStellarSerializable Members

        public byte[] ToByte()
        {
            return new[] { (byte)this.gasType };
        }
        #endregion
        #region Static methods

        public static CombustibleGasType Deserialize(byte[] data, int startIndex)
        {
            var gasType = data[startIndex];

            // The cast accepts any byte, including ones that match no defined enum member.
            return new CombustibleGasType((CombustibleSensorGasType)gasType);
        }
        #endregion
    }
}
