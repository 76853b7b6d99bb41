using System;
using System.IO;
using System.Text;
using Elronex.Extensions;

namespace SRecordEncrypter
{
    /// <summary>
    /// Builds and reads the S0 record that carries the manifest ahead of the data records.
    /// </summary>
    public static class S0ManifestRecord
    {
        public const byte S0AddressLength = 2;
        public const byte ChecksumLength = 1;
        public const string ManifestRecordType = "S0";
        public const ushort ManifestAddress = 0x0000;
        private const byte defaultChecksum = 0x00;


        /// <summary>
        /// Converts a manifest to an SRecord
        /// </summary>
        /// <param name="manifest">The manifest</param>
        /// <returns>The S0 record</returns>
        public static string Build(ISP.ManifestRecord manifest)
        {
            var manifestBinary = manifest.GetBytes();
            // The count byte covers address, manifest and checksum, so a 10-byte manifest gives 13
            // (0x0D); the manifest must stay within 252 bytes for this to fit in a byte.
            var manifestLength = (byte)(manifestBinary.Length + S0AddressLength + ChecksumLength);

            //Build binary version of the Record
            var writer = new MemoryStream();
            using (var binaryWriter = new BinaryWriter(writer))
            {
                binaryWriter.Write(manifestLength);        //Num bytes after this, 2 for address, 1 for checksum
                // BinaryWriter writes the ushort little-endian; with the address zero the byte
                // order makes no difference.
                binaryWriter.Write(ManifestAddress);        //Address
                binaryWriter.Write(manifestBinary);           //Comment
                // The zero placeholder reserves the final byte so the checksum can be computed
                // over the bytes before it and then written in place.
                binaryWriter.Write(defaultChecksum);                //CheckSum
            }

            //Compute Checksum
            var srecBin = writer.ToArray();
            var checkSum = SRecordUtilities.CalculateChecksum(srecBin, 0, srecBin.Length - 1);
            Buffer.SetByte(srecBin, srecBin.Length - 1, checkSum);


            var buffer = new StringBuilder();
            buffer.Append(ManifestRecordType);
            var manifestS0 = srecBin.ToHex();
            buffer.Append(manifestS0);
            buffer.Append(Environment.NewLine);
            return buffer.ToString();
        }

        /// <summary>
        /// Gets the manifest from a S0 Record.
        /// </summary>
        /// <param name="s0record">the s0 record</param>
        /// <returns>The manifest or null if no manifest in record</returns>
        public static ISP.ManifestRecord GetManifestFromS0(string s0record)
        {
            // The manifest is the hex between the 8-character prefix and the 2-character checksum.
            var manifestStr = SRecordUtilities.GetComment(s0record);
            var manifestBytes = manifestStr.ToBinary();
            var manifest = ISP.ManifestRecord.ParseManifestRecord(manifestBytes);

            return manifest;
        }
    }
}
