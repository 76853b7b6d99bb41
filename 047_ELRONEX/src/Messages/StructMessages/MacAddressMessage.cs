/*
 * Holds a six-byte MAC address, built either from raw bytes or from hex text, and prints it back
 * as colon-separated uppercase pairs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Messages.Exceptions;

namespace Messages.StructMessages
{
    public class MacAddressMessage : IStructMessage
    {
        public byte[] Bytes { get; private set; }
        public MacAddressMessage(List<byte> bytes)
        {
            if (bytes.Count != 6) throw new CouldNotParseStructException("Mac address message must be 6 bytes long");

            Bytes = bytes.ToArray();
        }
        public MacAddressMessage(string stringMac)
        {
            // Both accepted forms reduce to the same 12 hex digits once the colons are stripped,
            // so the loop below always has six pairs to read.
            if (!Regex.IsMatch(stringMac, "^([0-9a-fA-F]{2}:){5}[0-9a-fA-F]{2}$") && !Regex.IsMatch(stringMac, "^[0-9a-fA-F]{12}$")) throw new CouldNotParseStructException("Must be valid Mac Address in the form XX:XX:XX:XX:XX:XX or XXXXXXXXXXXX");
            
            string noColonStringMac = stringMac.Replace(":", "");
            
            List<byte> bytes = new List<byte>();
            for(int i = 0; i < 6; i++)
            {
                // Each pair is read in base 16, so "0a" becomes 0x0A and byte order follows text
                // order.
                bytes.Add(Convert.ToByte(noColonStringMac.Substring(i * 2, 2), 16));
            }
            Bytes = bytes.ToArray();
        }
        public override string ToString()
        {
            StringBuilder output = new StringBuilder();
            foreach(byte b in this.Bytes)
            {
                output.Append(b.ToString("X2"));
                output.Append(":");
            }
            // Drops the trailing colon, so a round trip turns "0a1b2c3d4e5f" into
            // "0A:1B:2C:3D:4E:5F".
            output.Remove(output.Length - 1, 1);
            return output.ToString();
        }
    }
}
