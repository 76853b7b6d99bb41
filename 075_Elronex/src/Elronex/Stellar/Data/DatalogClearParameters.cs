/*
 * Carries which log to clear as a LogToClear value exchanged as one byte: ToByte casts the enum to
 * a byte, and Deserialize casts data[startIndex] back, accepting any byte whether or not it names
 * a defined member.
 */
using Elronex.Stellar.Primitives;


namespace Elronex.Stellar.Data
{
    public class DatalogClearParameters : IStellarSerializable
    {
        private readonly LogToClear logToClear;

        public DatalogClearParameters(LogToClear logToClear)
        {
            this.logToClear = logToClear;
        }

        #region IStellarSerializable Members

        public byte[] ToByte()
        {
            return new byte[] { (byte)this.logToClear };
        }

        #endregion

        #region Static methods

        public static DatalogClearParameters Deserialize(byte[] data, int startIndex)
        {
            var clear = data[startIndex];

            return new DatalogClearParameters((LogToClear)clear);
        }

        #endregion
    }
}
