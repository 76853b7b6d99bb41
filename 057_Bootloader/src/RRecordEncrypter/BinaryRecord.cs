/*
 * Splits a whole binary file into a fixed 256-byte header and the payload after it. The R0
 * manifest record sits at the start of the header, which matches the layout RRecordStream.Write
 * produces.
 */
namespace RRecordEncrypter
{
    using System;
    using System.Collections.Generic;
    using ISP;

    public class BinaryRecord
    {
        private const int HeaderCount = 256;

        public BinaryRecord(RRecordReader recordReader)
        {
            this.Parse(recordReader.AllLines());
        }

        public ManifestRecord TheManifest { get; private set; }

        public List<byte> TheRawFile { get; private set; }

        private void Parse(List<byte> sourceRecord)
        {
            var headerBytes = new byte[HeaderCount];
            // Input shorter than 256 bytes makes BlockCopy throw ArgumentException.
            System.Buffer.BlockCopy(sourceRecord.ToArray(), 0, headerBytes, 0, HeaderCount);
            TheManifest = BinaryManifestRecord.GetManifestFromR0(new List<byte>(headerBytes));

            // Everything after the header becomes TheRawFile, and it may be empty.
            var dataBytes = new byte[sourceRecord.Count - HeaderCount];
            System.Buffer.BlockCopy(sourceRecord.ToArray(), HeaderCount, dataBytes, 0, sourceRecord.Count - HeaderCount);
            TheRawFile = new List<byte>(dataBytes);
        }
    }
}
