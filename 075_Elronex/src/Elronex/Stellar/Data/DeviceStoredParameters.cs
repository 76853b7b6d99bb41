/*
 * Two fixed-layout parameter blocks, each serialized by listing its bytes in order and read back
 * by Deserialize at startIndex. PidFavoritesList is 12 bytes: ten PFAV bytes, then a 16-bit
 * checksum high byte first. ResponseFactorOptions is 9 bytes: PH, PL, PBLB and CRF at one byte
 * each, then five PFAV bytes. Both constructors keep the array they are given and return that same
 * array from PFAV, so changes made to it show up in later ToByte calls.
 */
using System;

using JetBrains.Annotations;

using Elronex.Serialization;
using Elronex.Stellar.Primitives;

namespace Elronex.Stellar.Data
{
    public class PidFavoritesList : IStellarSerializable
    {
        private readonly byte[] pfav;
        private readonly ushort chksum;

        /// <summary>
        /// pfav must hold at least 10 bytes for ToByte to work; a shorter array makes ToByte throw
        /// IndexOutOfRangeException, and any extra bytes are ignored.
        /// </summary>
        public PidFavoritesList([NotNull] byte[] pfav, ushort chksum)
        {
            this.pfav = pfav;
            this.chksum = chksum;
        }

        public ushort Chksum
        {
            get
            {
                return this.chksum;
            }
        }

        public byte[] PFAV
        {
            get
            {
                return this.pfav;
            }
        }

        #region IStellarSerializable Members

        /// <summary>
        /// The checksum is carried as given, not computed here; for example, 0x1234 is written as
        /// 0x12 then 0x34.
        /// </summary>
        public byte[] ToByte()
        {
            return new[]
                          {
                              this.pfav[0],
                              this.pfav[1],
                              this.pfav[2],
                              this.pfav[3],
                              this.pfav[4],
                              this.pfav[5],
                              this.pfav[6],
                              this.pfav[7],
                              this.pfav[8],
                              this.pfav[9],
                              
                              (byte)(this.chksum >> 8),
                              (byte)(this.chksum & 0xff)
                          };
        }
        #endregion
        #region Static methods

        public static PidFavoritesList Deserialize(byte[] data, int startIndex)
        {
            var pfav = new byte[10];
            // Copies the ten bytes into a new array, so the result does not share storage with
            // data; data needs at least startIndex + 12 bytes.
            Array.Copy(data, startIndex, pfav, 0, 10);
            var chksum = BinaryConverter.ToUInt16(data, startIndex + 10, ByteOrder.BigEndian);

            return new PidFavoritesList(pfav, chksum);
        }
        #endregion
    }

    public class ResponseFactorOptions : IStellarSerializable
    {
        private readonly byte ph;
        private readonly byte pl;
        private readonly byte pblb;
        private readonly byte crf;
        private readonly byte[] pfav;

        /// <summary>
        /// pfav needs at least five bytes, and ToByte sends only the first five.
        /// </summary>
        public ResponseFactorOptions(byte ph, byte pl, byte pblb, byte crf, [NotNull] byte[] pfav)
        {
            this.ph = ph;
            this.pl = pl;
            this.pblb = pblb;
            this.crf = crf;
            this.pfav = pfav;
        }

        public byte PH
        {
            get
            {
                return this.ph;
            }
        }

        public byte PL
        {
            get
            {
                return this.pl;
            }
        }

        public byte PBLB
        {
            get
            {
                return this.pblb;
            }
        }

        public byte CRF
        {
            get
            {
                return this.crf;
            }
        }

        public byte[] PFAV
        {
            get
            {
                return this.pfav;
            }
        }

        #region IStellarSerializable Members

        public byte[] ToByte()
        {
            return new[]
                          {
                              this.ph,
                              this.pl,
                              this.pblb,
                              this.crf,
                              this.pfav[0],
                              this.pfav[1],
                              this.pfav[2],
                              this.pfav[3],
                              this.pfav[4]
                          };
        }
        #endregion
        #region Static methods

        public static ResponseFactorOptions Deserialize(byte[] data, int startIndex)
        {
            var ph = data[startIndex];
            var pl = data[startIndex + 1];
            var pblb = data[startIndex + 2];
            var crf = data[startIndex + 3];
            var pfav = new byte[5];
            // PFAV starts at offset 4, right after the four single-byte fields, and is copied into
            // its own five-byte array; data needs at least startIndex + 9 bytes.
            Array.Copy(data, startIndex + 4, pfav, 0, 5);

            return new ResponseFactorOptions(ph, pl, pblb, crf, pfav);
        }
        #endregion
    }
}
