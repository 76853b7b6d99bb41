/*
 * Holds a minute count, read from a frame as a big-endian 32-bit value, and works out the
 * activation date from it.
 */
using System;
using Elronex.Serialization;

namespace Elronex.Stellar.Data
{
    public class MinutesSinceActivation
    {
        public uint Minutes { get; set; }

        public DateTime ActivationDate
        {
            // Recomputed from DateTime.Now on each read. For example, Minutes = 90 read at 12:00
            // gives 10:30.
            get { return DateTime.Now.Subtract( new TimeSpan( 0, ( int ) Minutes, 0 ) ); }
        }

        public MinutesSinceActivation( uint minutes )
        {
            Minutes = minutes;
        }

        public static MinutesSinceActivation Deserialize( byte[] frame, int startIndex )
        {
            uint minutes = BinaryConverter.ToUInt32( frame, startIndex, ByteOrder.BigEndian );
            return new MinutesSinceActivation( minutes );
        }
    }
}
