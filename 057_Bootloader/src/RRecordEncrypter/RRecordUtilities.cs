/*
 * Extracts the manifest bytes from a binary R0 record.
 */
namespace RRecordEncrypter
{
    using System;
    using System.Collections.Generic;
    using ISP;
    using Elronex.Extensions;
    using RecordBase;

    public class RRecordUtilities : RecordUtilities<RRecordUtilities>, IRecordUtilities
    {
        public static List<byte> GetComment(List<byte> r0Record)
        {
            var bytes =  r0Record.ToArray();
            var address = new byte[2];
            byte length = 0;

            address[0] = bytes[0];
            address[1] = bytes[1];
            length = bytes[2];

            // Byte 2 holds the length, and that many bytes are copied from offset 3. A record
            // shorter than 3 plus that length makes BlockCopy throw.
            var final = new byte[length];

            System.Buffer.BlockCopy(r0Record.ToArray(), 3, final, 0, length);
            return new List<byte>(final);
        }
    }
}
