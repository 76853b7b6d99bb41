/*
 * Carries a one-byte NumberOfAttempts, which Deserialize reads straight from data[startIndex];
 * this type has no ToByte and sits in the Elronex.Link.Elronex.Stellar.Data namespace rather than
 * Elronex.Stellar.Data.
 */
using Elronex.Stellar.Data;

namespace Elronex.Link.Elronex.Stellar.Data
{
    public class ConsecutiveFailedCalBumpAttemptsParameter
    {
        public byte NumberOfAttempts { get; private set; }

        public ConsecutiveFailedCalBumpAttemptsParameter(byte numberOfAttempts)
        {
            this.NumberOfAttempts = numberOfAttempts;
        }

        #region Static methods

        public static ConsecutiveFailedCalBumpAttemptsParameter Deserialize(byte[] data, int startIndex)
        {
            return new ConsecutiveFailedCalBumpAttemptsParameter(data[startIndex]);
        }
        #endregion
    }
}
