/*
 * Holds a four-digit PIN both as a number and as four ASCII digit bytes, built from the bytes, a
 * string or a number.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Messages.Exceptions;
using System.Text.RegularExpressions;

namespace Messages.StructMessages
{
    public class PinCodeMessage : IStructMessage
    {
        public byte[] Bytes { get; private set; }
        public uint PinCode { get; private set; }

        public PinCodeMessage(List<byte> bytes)
        {
            if (bytes.Count != 4) throw new CouldNotParseStructException("Pin code message must be 4 bytes long");

            // The bytes are kept exactly as received, while PinCode is their ASCII text read as a
            // number, so "0042" gives 42.
            this.Bytes = bytes.ToArray();
            try
            {
                this.PinCode = Convert.ToUInt32(Encoding.ASCII.GetString(Bytes));
            }
            catch
            {
                throw new CouldNotParseStructException("Pin code not correct format");
            }
        }
        public PinCodeMessage(string pinCode)
        {
            if (!Regex.IsMatch(pinCode, "^[0-9]{4}$")) throw new CouldNotParseStructException("Pin code must be a 4 digit number");
            this.PinCode = UInt32.Parse(pinCode);
            // The bytes are rebuilt from the parsed number with zero padding, so they always hold
            // exactly four ASCII digits.
            this.Bytes = Encoding.ASCII.GetBytes(String.Format("{0:0000}", PinCode));

        }
        /// <summary>
        /// A number is zero-padded to four digits first, so 42 becomes "0042", while 12345 stays
        /// five digits, fails the pattern and throws.
        /// </summary>
        public PinCodeMessage(uint pinCode)
            : this(String.Format("{0:0000}",pinCode))
        {

        }
        public override string ToString()
        {
            return String.Format("{0:0000}",PinCode);
        }
    }
}
