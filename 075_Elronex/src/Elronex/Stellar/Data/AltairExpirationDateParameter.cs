/*
 * Two Altair parameter types that can be built but not serialized: both ToByte methods throw
 * DataFormatException, and AltairDateTimeParameter also derives a DateTime from a response.
 */
using System;

using Elronex.Trace;
using Elronex.Serialization;
using Elronex.Stellar.Primitives;

namespace Elronex.Stellar.Data
{
    public class AltairExpirationDateParameter : IStellarSerializable
    {
        #region CTOR
        public AltairExpirationDateParameter(uint monthsLeft)
        {
        }


        #endregion

        #region IStellarSerializable Members

        public byte[] ToByte()
        {
            throw new DataFormatException("Setting date and time on the Altair is not supported.");
        }


        #endregion
    }

    public class AltairDateTimeParameter : IStellarSerializable
    {
        #region CTOR
        public AltairDateTimeParameter(DateTime dateTime)
        {
            DateTime = dateTime;
        }

        #endregion

        #region Properties
        private DateTime dt;
        public DateTime DateTime { get { return dt; } private set { dt = value; } }

        #endregion

        #region IStellarSerializable Members

        public byte[] ToByte()
        {
            throw new DataFormatException("Setting date and time on the Altair is not supported.");
        }

        /// <summary>
        /// The result is the local clock at the moment of the call minus the elapsed span read from
        /// the response, so decoding the same bytes later gives a later time.
        /// </summary>
        public AltairDateTimeParameter Deserialize(byte[] data, int startIndex)
        {
            int timeInSeconds = BinaryConverter.ToInt32(data, 5, ByteOrder.BigEndian);
            TimeSpan timeSpan = new TimeSpan(0, timeInSeconds, 0);
            DateTime dateTime = DateTime.Now.Subtract(timeSpan);
            return new AltairDateTimeParameter(dateTime);
        }

        #endregion
    }
}
