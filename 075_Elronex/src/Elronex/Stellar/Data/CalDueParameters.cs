/*
 * Turns a calibration-due setting (an on/off flag and a day count) into a two-byte record and
 * back. ToByte writes the flag byte then the day byte, and Deserialize reads them in that same
 * order from an offset.
 */
using System;
using System.Text;

namespace Elronex.Stellar.Data
{
    public class CalDueParameters : IStellarSerializable
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public CalDueParameters(bool enable, byte daysTill)
        {
            this.Active = enable;
            this.DaysTill = daysTill; 
        }

        public byte[] ToByte()
        {
            byte[] data = new byte[2];
            // BitConverter.GetBytes(bool) yields a single byte, 1 for true and 0 for false.
            data[0] = BitConverter.GetBytes(Active)[0];
            data[1] = DaysTill;
            return data;
        }

        bool _active;
        public bool Active
        {
            get { return _active; }
            set { _active = value; }
        }

        byte _daysTill;
        public byte DaysTill
        {
            get { return _daysTill; }
            set { _daysTill = value; }
        }

        public static CalDueParameters Deserialize(byte[] data, int startIndex)
        {
            // Only a byte equal to 1 counts as active, so any other value reads as false; data
            // must hold at least startIndex + 2 bytes.
            var active = data[startIndex] == 1;
            byte daystill = data[startIndex + 1];

            return new CalDueParameters(active, daystill);
        }
    }
}
