/*
 * Turns a fixed 23-byte record into a response factor and an ASCII name, and packs those two
 * values back into a 10-byte payload. The constructor reads only bytes 5 to 15 of the record.
 * ToByte reverses the parse but returns just the 10-byte payload, not the whole record.
 */
using System;

namespace Elronex.Link.Elronex.Stellar.Data
{
    public class ResponseFactorRecord : global::Elronex.Stellar.Data.IRecordable
    {
        public double Rf { get; private set; }
        public string VOC { get; private set; }

        readonly System.Text.Encoding vocEncoding = System.Text.Encoding.ASCII;

        public ResponseFactorRecord(byte[] record)
        {
            if (record == null) throw new ArgumentNullException(global::Elronex.Internationalization.ResourceStrings.GetString("resArgNullException"));
            if (record.Length != 23) throw new ArgumentException(global::Elronex.Internationalization.ResourceStrings.GetString("resArgException"));
            // Byte 5 must be 10, which matches the 10 payload bytes copied at offset 6.
            if (record[5] != 10) throw new ArgumentException(global::Elronex.Internationalization.ResourceStrings.GetString("resArgException"));
            byte[] rawRespFactorData = new byte[10];
            Array.Copy(record, 6, rawRespFactorData, 0, 10);

            // The factor is stored in hundredths, in the machine's byte order. For example, a raw
            // value of 250 gives Rf 2.5.
            Rf = BitConverter.ToUInt16(rawRespFactorData, 0) / 100.0;
            // The eight name bytes are not trimmed, so any pad bytes stay in VOC.
            VOC = vocEncoding.GetString(rawRespFactorData, 2, 8);
        }

        public byte[] ToByte()
        {
            if (Rf.Equals(0.0) || String.IsNullOrEmpty(VOC))
            {
                throw new ArgumentException(global::Elronex.Internationalization.ResourceStrings.GetString("resArgException"));
            }

            byte[] buffer = new byte[10];
            // Rounding turns the value back into hundredths. For example, Rf 2.5 is written as
            // 250.
            var rfBuffer = BitConverter.GetBytes((ushort)Math.Round(Rf * 100.0));
            var nameBuffer = vocEncoding.GetBytes(VOC);
            rfBuffer.CopyTo(buffer, 0);
            // A name shorter than eight characters leaves trailing zero bytes. A longer name does
            // not fit in the buffer and CopyTo throws.
            nameBuffer.CopyTo(buffer, 2);
            return buffer;
        }

        //Local field use only, will not be serialized
        public DateTime TimeStamp { get; set; }
    }
}
