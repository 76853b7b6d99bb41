/*
 * Holds the last calibration and last zero times as two CalibrationTime values. Deserialize and
 * New(byte[]) pass the array to CalibrationDateConverter, taking LastCalibration from ConvertSpan
 * and LastZero from ConvertZero, while New(span, zero) and the two-argument constructor take both
 * values ready-made.
 */
using Elronex.Stellar.Converters;

namespace Elronex.Stellar.Data
{
    public class CalibrationInfo
    {
        public CalibrationTime LastZero { get; private set; }

        public CalibrationTime LastCalibration { get; private set; }

        public CalibrationInfo()
        {
        }

        /// <summary>
        /// The calibration time comes first and the zero time second, the reverse of the order the
        /// properties are declared in.
        /// </summary>
        public CalibrationInfo(CalibrationTime lastCalDate, CalibrationTime lastZeroDate)
        {
            LastCalibration = lastCalDate;
            LastZero = lastZeroDate;
        }

        #region Static methods

        public static CalibrationInfo Deserialize(byte[] data, int startIndex)
        {
            var calTime = CalibrationDateConverter.ConvertSpan(data);
            var zeroTime = CalibrationDateConverter.ConvertZero(data);

            var result = new CalibrationInfo { LastCalibration = calTime, LastZero = zeroTime };
            return result;
        }

        public static CalibrationInfo New(byte[] frame)
        {
            var calTime = CalibrationDateConverter.ConvertSpan(frame);
            var zeroTime = CalibrationDateConverter.ConvertZero(frame);

            var result = new CalibrationInfo { LastCalibration = calTime, LastZero = zeroTime };
            return result;
        }

        public static CalibrationInfo New(CalibrationTime span, CalibrationTime zero)
        {
            var result = new CalibrationInfo { LastCalibration = span, LastZero = zero };
            return result;
        }
        #endregion
    }
}
