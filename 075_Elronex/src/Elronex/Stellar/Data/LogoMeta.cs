/*
 * Decodes a fixed-layout byte block into logo dimensions, page size, a maximum timeout, an initial
 * padding length and a padding byte. The constructor sets every value once, and the values are
 * read-only afterward.
 */
using System.Drawing;
using System;

namespace Elronex.Stellar.Data
{
    public class LogoMeta
    {
        /// <summary>
        /// data must hold at least 16 bytes, or the indexing throws; bytes 0 to 4 are never read.
        /// </summary>
        public LogoMeta(byte[] data)
        {
            // get dimensions of logo
            Size size = new Size();
            // Each 16-bit field is stored high byte first. The two bytes are fed to BitConverter
            // in reversed order, so a little-endian host reads the big-endian value: data[5]=0x01
            // and data[6]=0x2C give Height 300.
            size.Height = ( Int16 ) BitConverter.ToInt16( new byte[] { data[6], data[5] }, 0 );
            size.Width = ( Int16 ) BitConverter.ToInt16( new byte[] { data[8], data[7] }, 0 );
            LogoSize = size;

            PageSize = ( Int16 ) BitConverter.ToInt16( new byte[] { data[10], data[9] }, 0 );
            MaxTimeout = ( Int16 ) BitConverter.ToInt16( new byte[] { data[12], data[11] }, 0 );
            InitialPadLength = ( Int16 ) BitConverter.ToInt16( new byte[] { data[14], data[13] }, 0 );
            PaddingChar = ( byte ) data[15];
        }


        public short PageSize
        {
            get;
            private set;
        }

        public short MaxTimeout
        {
            get;
            private set;
        }

        public Size LogoSize
        {
            get;
            private set;
        }

        public short InitialPadLength
        {
            get;
            private set;
        }

        public byte PaddingChar
        {
            get;
            private set;
        }
    }
}
