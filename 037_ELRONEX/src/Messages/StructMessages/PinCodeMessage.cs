/*
 * Stores a four-digit PIN both as a number and as its four ASCII digit bytes. The bytes
 * constructor parses the text into the number, and the string and uint constructors go the other
 * way. Leading zeros live only in the bytes and the formatted output, so 7 is stored as "0007".
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.Linq;
using Messages.Exceptions;




namespace Messages.StructMessages
{
	public class PinCodeMessage : IStructMessage
	{
		public byte[] Bytes{get; private set;}
		public uint PinCode{ get; private set;}
		public PinCodeMessage (List<Byte> bytes)
		{
			if (bytes.Count != 4) {
				throw new CouldNotParseStructException("Pin code message must be 4 bytes long");
			}
			Bytes = bytes.ToArray ();
			try {
				// The four bytes are read as ASCII text, so the digits "0042" give 42. Any parse
				// failure is rethrown as CouldNotParseStructException.
				PinCode = Convert.ToUInt32( Encoding.ASCII.GetString(Bytes) );
			} catch {
				throw new CouldNotParseStructException("Pin code not correct format");
			}
		}

		public PinCodeMessage (string pinCode)
		{
			if (!Regex.IsMatch (pinCode, "^[0-9]{4}$")) {
				throw new CouldNotParseStructException("Pin code must be a 4 digit number");
			}

			PinCode = uint.Parse (pinCode);
			// The "0000" format zero-pads, so "0042" parses to 42 and becomes the bytes "0042"
			// again.
			Bytes = Encoding.ASCII.GetBytes (String.Format ("{0:0000}",PinCode));
		}

		/// <summary>
		/// The uint is formatted first and then checked by the string constructor. For example, 7
		/// becomes "0007" and is accepted, while 12345 becomes five digits and is rejected.
		/// </summary>
		public PinCodeMessage (uint pinCode) : this(String.Format ("{0:0000}",pinCode)){}

		public override string ToString ()
		{
			return String.Format("{0:0000}", PinCode);
		}
	}
}
