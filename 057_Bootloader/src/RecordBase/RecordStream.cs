/*
 * Base class that holds a record reader and a repeating XOR key for derived streams, which
 * implement Write and Encrypt.
 */
using System.IO;
using ISP;

namespace RecordBase
{
    public abstract class RecordStream<TStreamType> : IRecordStream
    {
        private readonly byte[] encryptionKey;

        protected RecordStream(byte[] encryptionKey, IRecordReader reader)
        {
            this.encryptionKey = encryptionKey;
            this.Reader = reader;
        }

        /// <summary>
        /// keyOffset persists across calls, so each record continues the key where the previous one
        /// stopped. With a 3-byte key, encrypting 2 bytes and then 2 more uses key bytes 0, 1 and
        /// then 2, 0.
        /// </summary>
        private int keyOffset = 0;

        public IRecordReader Reader { get; private set; }

        protected void EncryptData(byte[] data, int startAt, int count)
        {
            for (int index = startAt; index < (count + startAt); index++)
            {
                var keyIndex = (keyOffset++) % encryptionKey.Length;
                var key = encryptionKey[keyIndex];
                data[index] = (byte)(data[index] ^ key);
            }
        }

        public abstract void Write(Stream outputStream, ManifestRecord manifest);

        protected abstract TStreamType Encrypt(TStreamType record);

    }
}
