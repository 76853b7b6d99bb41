/*
 * Writes the binary image: the R0 manifest record, zero padding up to 256 bytes, then the reader's
 * whole input passed through EncryptData in one call. BinaryRecord splits at the same 256-byte
 * mark to read this layout back.
 */
namespace RRecordEncrypter
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using ISP;
    using RecordBase;

    public class RRecordStream : RecordStream<List<byte>>
    {
        private bool disposed;

        public RRecordStream(byte[] encryptionKey, RRecordReader reader) : base(encryptionKey, reader)
        {
        }

        public override void Write(Stream outputStream, ManifestRecord manifest)
        {
            var manifestRecord = BinaryManifestRecord.Build(manifest).ToArray();
            outputStream.Write(manifestRecord, 0, manifestRecord.Length);

            // Pads from the end of the R0 record up to offset 256, the fixed header size.
            for (var i = manifestRecord.Length; i != 256; i++)
            {
                outputStream.WriteByte(0);
            }

            var readLines = this.Reader.AllLines();
            var enc = this.Encrypt(readLines);
            var outputLine = enc.ToArray();
            outputStream.Write(outputLine, 0, enc.Count);
        }

        protected override List<byte> Encrypt(List<byte> rrecord)
        {
            var rRecordArray = rrecord.ToArray();
            // Encrypts an array copy of the input and returns a new list built from that copy.
            this.EncryptData(rRecordArray, 0, rrecord.Count);
            return new List<byte>(rRecordArray);
        }

        protected virtual void Dispose(bool disposing)
        {
            this.disposed = true;
        }

        public void Dispose()
        {
            this.Dispose(true);
        }
    }
}
