using System.IO;
using ISP;

namespace RecordBase {
    /// <summary>
    /// Base class for all Image stream types.
    /// To create a new stream type, derive from this class.
    /// </summary>
    /// <typeparam name="TStreamType">
    /// The actual Stream RecordType this stream type deals with: These are things like <see cref="VerifyRecord" /> or <see cref="EraseWriteProgramRecord" />.
    /// </typeparam>
    public abstract class RecordStream<TStreamType> : IRecordStream {
        readonly byte[] encryptionKey;
        int keyOffset;

        protected RecordStream(byte[] encryptionKey, IRecordReader reader) {
            this.encryptionKey = encryptionKey;
            Reader = reader;
        }

        public IRecordReader Reader { get; private set; }

        /// <summary>
        /// Writes a manifest to the output stream
        /// </summary>
        /// <param name="outputStream">the File to write to</param>
        /// <param name="manifest">the manifest to write out</param>
        public abstract void Write(Stream outputStream, ManifestRecord manifest);

        /// <summary>
        /// XORs count bytes in place, starting at startAt. The key position carries over from the
        /// previous call, so records must be encrypted in stream order. For example, with a 4-byte
        /// key and keyOffset 6, the first byte uses key[2].
        /// </summary>
        protected void EncryptData(byte[] data, int startAt, int count) {
            for (int i = startAt; i < count + startAt; i++) {
                // The key must not be empty, because a zero length makes this modulo throw
                // DivideByZeroException.
                int key = keyOffset++ % encryptionKey.Length;
                byte toEncryptWith = encryptionKey[key];
                data[i] = (byte)(data[i] ^ toEncryptWith);
            }
        }

        protected abstract TStreamType Encrypt(TStreamType record);
    }
}
