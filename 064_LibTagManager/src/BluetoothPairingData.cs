/*
 * Holds a Bluetooth MAC address and numeric PIN to be written to a tag; the two-argument
 * constructor enforces a MAC of exactly 6 bytes and a PIN of at most four decimal digits.
 */
using System.Collections.Generic;
using System.IO;
using Elronex.Extensions;

namespace Lib.TagManager
{
    public class BluetoothPairingData
    {
        public List<byte> MacAddress { get; set; }
        public uint PinCode { get; set; }

        public BluetoothPairingData()
        {
            MacAddress = new List<byte>(0);
            PinCode = 0;
        }
        
        public BluetoothPairingData(List<byte> macAddress, uint pinCode)
        {
            if (macAddress.Count != 6)
            {
                throw new InvalidDataException(string.Format("Mac Address must be 6 bytes long.  Received {0}.", macAddress.ToArray().ToHex()));
            }
            // For example 9999 is accepted while 10000 throws; 0 is also accepted.
            if (pinCode > 9999)
            {
                throw new InvalidDataException(string.Format("Pin code must not be greater than 4 digits.  Received {0}.", pinCode));
            }
            MacAddress = macAddress;
            PinCode = pinCode;

        }
    }
}
