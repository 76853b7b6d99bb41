using System;
using System.IO;
using System.Text;
using Elronex.Extensions;

namespace SRecordEncrypter
{
    /// <summary>
    /// Writes a new S0 manifest, then every input line, XOR-ing the data bytes of S1–S3 records
    /// with a repeating key.
    /// </summary>
    public class SRecordStream : IDisposable
    {
        /// <summary>
        /// Creates an encrypting SRecord stream.
        /// </summary>
        /// <param name="encryptionKey">key to encrypt with</param>
        /// <param name="reader">the SRecord reader for the file</param>
        public SRecordStream(byte[] encryptionKey, SRecordReader reader)
        {
            this.encryptionKey = encryptionKey;
            this.reader = reader;
        }

        /// <summary>
        /// Reads an SRecord and Writes an SRecord with DataRecords encrypted.
        /// </summary>
        /// <param name="outputStream">The output file stream</param>
        /// <param name="manifest">The file manifest</param>
        public void Write(Stream outputStream, ISP.ManifestRecord manifest)
        {
            try
            {
                //Write manifest first
                var manifestBinary = S0ManifestRecord.Build(manifest);
                var manifestSrecord = Encoding.ASCII.GetBytes(manifestBinary);
                outputStream.Write(manifestSrecord, 0, manifestSrecord.Length);

                //Now do every record after the manifest
                string encryptedLine;
                byte[] securedBinary;
                foreach (var line in reader.AllLines())
                {
                    //encrypt and write secured
                    encryptedLine = Encrypt(line);
                    securedBinary = Encoding.ASCII.GetBytes(encryptedLine);
                    // ASCII gives one byte per character, so the string length is the byte count.
                    outputStream.Write(securedBinary, 0, encryptedLine.Length);
                }

            }
            catch (Exception e)
            {
                // Any failure, including one in a data line, surfaces with this message.
                throw new InvalidDataException("Could not write manifest", e);
            }
        }

        internal string Encrypt(string srecord)
        {
            // The type is the digit after 'S'; a line shorter than two characters, or one with a
            // non-digit there, throws.
            var type = byte.Parse(srecord[1].ToString());

            if (ShouldEncrypt(type))
            {
                var binary = srecord.Substring(2, srecord.Length - 2).ToBinary();

                // The binary starts at the count byte, so data begins after it and the address. An
                // S1 record with count 0x13 is 20 bytes, giving start 3 and count 16.
                var start = 1 + SRecordUtilities.GetAddressLength(type);

                //The last byte is the checksum, and we don't want to encrypt that, the record endl is handled by toBinary()
                var count = binary.Length - start - 1;

                // keyOffset is never reset, so the key continues from record to record and across
                // calls, and the output depends on record order. An empty key divides by zero.
                EncryptData(binary, start, count);

                //always set the checsum to 0 then compute it.
                Buffer.SetByte(binary, binary.Length - 1, 0);
                // The zeroed checksum byte adds nothing, so this covers only count, address and
                // data.
                var newChecksum = SRecordUtilities.CalculateChecksum(binary, 0, binary.Length);

                Buffer.SetByte(binary, binary.Length - 1, newChecksum);

                //return srecord with encrypted bytes:
                var buffer = new StringBuilder();
                buffer.Append(srecord.Substring(0, 2));
                var secure = binary.ToHex();
                buffer.Append(secure);
                buffer.Append(Environment.NewLine);
                return buffer.ToString();
            }
            else
            {
                //it's not an srecord, just get it out the door
                return srecord.EndsWith(Environment.NewLine) ? srecord : srecord + Environment.NewLine;
            }
        }

        internal void EncryptData(byte[] data, int startAt, int count)
        {
            for (var i = startAt; i < count + startAt; i++)
            {
                var key = encryptionKey[keyOffset++ % encryptionKey.Length];
                data[i] = (byte)(data[i] ^ key);
            }
        }

        public static bool ShouldEncrypt(byte srecord)
        {
            return srecord <= 3 && srecord >= 1;
        }



        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    reader.Dispose();
                }
            }
            disposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
        }



        private readonly byte[] encryptionKey;
        private readonly SRecordReader reader;
        private int keyOffset;
        private bool disposed;

    }
}
