/*
 * Computes an 8-bit checksum as the ones' complement of the low byte of the sum of every byte in
 * record. For example, 0x13 and 0x7A sum to 0x8D, giving 0x72.
 */
using System.Collections.Generic;
using System.Linq;
using System;

namespace RecordBase
{
    public abstract class RecordUtilities<T> where T : IRecordUtilities
    {
        public static byte CalculateChecksum(IEnumerable<byte> record, int startAt, int count)
        {
            return (byte)~(BitConverter.GetBytes(record.Aggregate(0, (current, b) => current + b)))[0];
        }
    }
}
