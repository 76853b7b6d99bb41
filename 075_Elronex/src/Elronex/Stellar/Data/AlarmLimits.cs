/*
 * Turns a six-byte block into a site number plus low and high alarm limits, scaling the raw counts
 * by a multiplier taken from the block's unit code.
 */
using System;
using System.Collections.Generic;
using Elronex.Stellar.Primitives;
using Elronex.Stellar.MeasureUnit;

namespace Elronex.Stellar.Data
{
    public class AlarmLimits : IStellarSerializable
    {
        private int _site;
        private double _lowLimit;
        private double _highLimit;

        /// <summary>
        /// Layout from startIndex: site, low limit as two big-endian bytes, high limit the same
        /// way, then the unit code, so six bytes must exist from startIndex; for example bytes
        /// 0x01, 0x2C give 300 counts, which a multiplier of 0.1 turns into 30.
        /// </summary>
        public static AlarmLimits Deserialize(byte[] data, int startIndex)
        {
            AlarmLimits alarmLimits = new AlarmLimits();
            alarmLimits.Site = data[startIndex];
            double multiplier = DisplayUnits.Decode(data[startIndex + 5]);
            alarmLimits.LowLimit = ((data[startIndex + 1] << 8) + data[startIndex + 2]) * multiplier;
            // Rounding to four decimals strips the floating-point noise that the multiplication
            // can leave in the product.
            alarmLimits.LowLimit = Math.Round(alarmLimits.LowLimit, 4);
            alarmLimits.HighLimit = ((data[startIndex + 3] << 8) + data[startIndex + 4]) * multiplier;
            alarmLimits.HighLimit = Math.Round(alarmLimits.HighLimit, 4);
            return alarmLimits;
        }
        
        public int Site
        {
            get { return _site; }
            set { _site = value; }
        }

        public double LowLimit
        {
            get { return _lowLimit; }
            set { _lowLimit = value; }
        }

        public double HighLimit
        {
            get { return _highLimit; }
            set { _highLimit = value; }
        }

        public byte[] ToByte()
        {
            byte[] dataArray = new List<byte>(90)
                                            {
                                                (byte) Site,
                                            }.ToArray();

            return dataArray;
        }

    }
}
