/*
 * Holds datalog settings, three flags plus an interval counted in 15-second steps, and exchanges
 * them as three bytes: a 16-bit option word, high byte first, then the interval byte. Deserialize
 * reads the average and peak flags from that word with BitTools.TestBit and builds the object
 * through the constructor. ToByte sets the enable, average and peak flags with BitTools.ChangeBit
 * at positions 0, 1 and 2.
 */
#region Using...

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using Elronex.Stellar.Primitives;
using Elronex.Utilities;

#endregion

namespace Elronex.Stellar.Data
{
    public class DatalogOptions : IStellarSerializable
    {
        #region Static methods

        public static DatalogOptions Deserialize(byte[] data, int startIndex)
        {
            // The two option bytes are reversed before BitConverter reads them in host order,
            // which yields the high-byte-first value on a little-endian host.
            var dop = BitConverter.ToUInt16(new[] { data[startIndex + 1], data[startIndex + 0] }, 0);

            var averageIsEnabled = BitTools.TestBit(dop, 0x01);
            var peakIsEnabled = BitTools.TestBit(dop, 0x02);
            var interval = data[startIndex + 2];

            return new DatalogOptions(averageIsEnabled, peakIsEnabled, interval);
        }
        #endregion


        public DatalogOptions(bool averageEnabled, bool peakEnabled, byte inter)
        {
            AverageEnable = averageEnabled;
            PeakEnable = peakEnabled;
            Interval = inter;
            // DatalogEnable is always true after construction, including through Deserialize,
            // which has no parameter for it.
            DatalogEnable = true;
        }

        public bool DatalogEnable { get; set; }

        public bool AverageEnable { get; set; }

        public bool PeakEnable { get; set; }

        public int Interval { get; set; }

        /// <summary>
        /// For example, Interval 4 gives 60 seconds.
        /// </summary>
        public int Seconds
        {
            get
            {
                return Interval * 15;
            }
        }

        public byte[] ToByte()
        {
            ushort options = 0;
            options = BitTools.ChangeBit(options, 0, DatalogEnable);
            options = BitTools.ChangeBit(options, 1, AverageEnable);
            options = BitTools.ChangeBit(options, 2, PeakEnable);
            // Only the low eight bits of Interval are sent; for example, 300 would go out as 44.
            var interval = (byte)Interval;
            var dataToSend = new List<byte>();
            // GetBytes uses host order, so writing element 1 and then element 0 puts the high byte
            // first on a little-endian host, matching what Deserialize expects.
            var data = BitConverter.GetBytes(options);
            dataToSend.Add(data[1]);
            dataToSend.Add(data[0]);
            dataToSend.Add(interval);
            byte[] sendArray = dataToSend.ToArray();
            return sendArray;    
        }

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override String ToString()
        {
            var sb = new StringBuilder();
            // Reports the interval in seconds rather than raw steps; for example, Interval 2
            // prints Interval=30 sec.
            sb.Append(String.Format(CultureInfo.CurrentCulture,
                                    "DatalogEnable={0};AverageEnable={1};PeakEnable={2};Interval={3} sec.",
                                    DatalogEnable.ToString(CultureInfo.CurrentCulture),
                                    AverageEnable.ToString(CultureInfo.CurrentCulture),
                                    PeakEnable.ToString(CultureInfo.CurrentCulture),
                                    (Interval * 15).ToString(CultureInfo.CurrentCulture)));

            return sb.ToString();
        }
    }
}
