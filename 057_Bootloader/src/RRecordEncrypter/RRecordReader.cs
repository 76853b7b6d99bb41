/*
 * Wraps a BinaryReader, hands back its entire stream as one byte list and closes the reader on
 * dispose.
 */
namespace RRecordEncrypter
{
    using System;
    using System.Collections.Generic;
    using System.IO;

    public class RRecordReader : RecordBase.IRecordReader, IDisposable
    {
        private readonly BinaryReader reader;
        private bool disposed;

        public RRecordReader(BinaryReader reader)
        {
            this.reader = reader;
        }

        public List<byte> AllLines()
        {
            // This reads from the current position and asks for the full stream length. A second
            // call therefore finds the stream at its end and returns an empty list.
            return new List<byte>(this.reader.ReadBytes((int)this.reader.BaseStream.Length));
        }

        private void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    this.reader.Close();
                }
            }

            this.disposed = true;
        }

        public void Dispose()
        {
            this.Dispose(true);
        }
    }
}
