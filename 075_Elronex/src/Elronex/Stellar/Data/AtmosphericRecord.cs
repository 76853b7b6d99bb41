/*
 * Holds one pressure and temperature reading with a settable timestamp, built either from ready
 * objects or from a three-byte record: a signed 16-bit pressure in Torr, high byte first, then a
 * signed Celsius byte.
 */
using System;
using System.Text;

using Elronex.Serialization;
using Elronex.Stellar.Primitives;
using Elronex.Utilities;
using Elronex.Internationalization;

namespace Elronex.Stellar.Data
{
    /// <summary>
    /// A class to represent an AQ-2000 AtmosphericRecord.
    /// </summary>
    public class AtmosphericRecord : IRecordable
    {
        private Pressure _p;
        private Temperature _t;
        private DateTime _timeStamp;

        /// <summary>
        /// A null pressure leaves Pressure null, while the temperature is stored as given, null
        /// included.
        /// </summary>
        public AtmosphericRecord(Pressure p, Temperature t)
        {
            if (p != null)
                Pressure = p;
            Temperature = t;
        }

        public AtmosphericRecord(byte[] record)
        {
            if (record == null)
                throw new ArgumentNullException(ResourceStrings.GetString("resArgNullException"));
            if (record.Length != 3)
                throw new ArgumentException(ResourceStrings.GetString("resArgException"));

            // fix format in LE data array
            byte tempSwap = record[0];
            // The swap is done in place, so the caller's array keeps its first two bytes reversed;
            // on a little-endian host it lets BitConverter read the high-byte-first value, e.g.
            // {0x02, 0xEE, 0x19} gives 750 Torr and 25 °C.
            record[0] = record[1];
            record[1] = tempSwap;

            Pressure = new Pressure(BitConverter.ToInt16(record, 0), Pressure.PUnit.Torr);
            // Casting to sbyte keeps readings below zero: a byte of 0xF6 becomes -10.
            Temperature = new Temperature((sbyte)record[2], Temperature.TUnit.Celsius);
        }

        /// <summary>
        /// The AtmosphericRecord Pressure.
        /// </summary>
        public Pressure Pressure
        {
            get { return _p; }
            set { _p = value; }
        }

        /// <summary>
        /// The AtmosphericRecord Temperature.
        /// </summary>
        public Temperature Temperature
        {
            get { return _t; }
            set { _t = value; }
        }

        /// <summary>
        /// The timestamp this event ocurred at.
        /// </summary>
        public DateTime TimeStamp
        {
            get { return _timeStamp; }
            set { _timeStamp = value; }
        }
    }
}
