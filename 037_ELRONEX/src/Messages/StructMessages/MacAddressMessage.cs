/*
 * Holds a six-byte hardware address as a struct message. It accepts either six raw bytes or the
 * text form, with or without colons, and prints it back as colon-separated uppercase hex.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using Messages.Exceptions;

namespace Messages.StructMessages
{
	public class MacAddressMessage : IStructMessage
	{
		public byte[] Bytes { get; private set; }
		public MacAddressMessage (List<Byte> bytes)
		{
			if (bytes.Count != 6) {
				throw new CouldNotParseStructException("Mac address message must be 6 bytes long");
			}

			Bytes = bytes.ToArray();
		}

		public MacAddressMessage (string stringMac)
		{
			// Accepts either exactly six colon-separated hex pairs or exactly twelve hex digits;
			// mixed or partial forms are rejected.
			if (!Regex.IsMatch(stringMac, "^([0-9a-fA-F]{2}:){5}[0-9a-fA-F]{2}$") && !Regex.IsMatch(stringMac, "^[0-9a-fA-F]{12}$")) {
				throw new CouldNotParseStructException("Must be valid Mac Address in the form XX:XX:XX:XX:XX:XX or XXXXXXXXXXXX");
			}

			// After the colons are removed, both accepted forms are twelve hex digits, which the
			// loop reads as six two-character pairs.
			string noDashes = stringMac.Replace (":", "");
			List<Byte> byteList = new List<Byte>();

			for (int i = 0; i<6; i++) {
				byteList.Add(Convert.ToByte(noDashes.Substring(i*2, 2), 16));
			}

			Bytes = byteList.ToArray();
		}

		public override string ToString ()
		{
			StringBuilder sb = new System.Text.StringBuilder ();
			foreach (Byte b in Bytes) {
				// "X2" gives two uppercase digits per byte, so an input of "0a1b2c3d4e5f" prints
				// as "0A:1B:2C:3D:4E:5F".
				sb.Append(b.ToString("X2"));
				sb.Append(":");
			}
			// Drops the colon added after the last byte.
			sb.Remove (sb.Length - 1, 1);
			return sb.ToString ();
		}
	}
}
