/*
 * Holds a Bluetooth audio pairing entry and converts it into a PairingTag message, with static
 * helpers that move a Bluetooth address between a 64-bit number and a byte array in big-endian
 * order.
 */
using System;
using Elronex.Library.Extensions;
using ELRONEX.BluetoothPairingTag;
using Elronex.Serialization;

namespace Elronex.AlphaControl.Domain.Models.G1TagModels
{
    public class G1BluetooothAudioPairingModel
    {
        const ByteOrder BluetoothByteOrder = ByteOrder.BigEndian;
        const int FirstByte = 2;

        public String Uuid { get; set; }

        public String Name { get; set; }

        public Int64 AddressAsLong { get; set; }

        public String Pin { get; set; }

        public PairingTag.ServiceTypes ServiceType { get; set; }

        public PairingTag.PairingTypes PairingType { get; set; }

        public PairingTag ToProto()
        {
            return new PairingTag
            {
                deviceName = Name,
                serviceUUID = Uuid,
                bluetoothAddress = LongToAddress(AddressAsLong),
                pinCode = PinToBytes(Pin),
                service = ServiceType,
				pairing = PairingType
			};
        }

        public static byte[] LongToAddress(Int64 address)
        {
            return BinaryConverter.GetBytes(address, BluetoothByteOrder).BlockCopy(FirstByte, 6);
        }

        public static Int64 AddressToLong(byte[] address)
        {
            // A six-byte address is placed in the last six of eight bytes, so 00 11 22 33 44 55
            // reads back as 0x001122334455; an address longer than six bytes does not fit and
            // CopyTo throws.
            var temp = new byte[8];
            address.CopyTo(temp, FirstByte);
            return BinaryConverter.ToInt64(temp, 0, BluetoothByteOrder);
        }

        public static byte[] PinToBytes(string pin)
        {
            return new byte[0];
        }

        public static string PinToString(byte[] pin)
        {
            return "";
        }
    }
}
