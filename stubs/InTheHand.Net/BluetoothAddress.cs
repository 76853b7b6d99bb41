// Stand-in for 32feet.NET (InTheHand.Net): Bluetooth address and RFCOMM end point, as the callers use them.
using System;
using System.Linq;

namespace InTheHand.Net
{
    /// <summary>A 48-bit Bluetooth device address; the bytes are given least significant first.</summary>
    public sealed class BluetoothAddress
    {
        private readonly long _value;

        public BluetoothAddress(byte[] address)
        {
            var bytes = new byte[8];
            Array.Copy(address, bytes, Math.Min(address.Length, 6));
            _value = BitConverter.ToInt64(bytes, 0);
        }

        public BluetoothAddress(long address)
        {
            _value = address & 0xFFFFFFFFFFFFL;
        }

        public long ToInt64()
        {
            return _value;
        }

        public byte[] ToByteArray()
        {
            return BitConverter.GetBytes(_value).Take(6).ToArray();
        }

        public override string ToString()
        {
            return _value.ToString("X12");
        }

        public override bool Equals(object obj)
        {
            var other = obj as BluetoothAddress;
            return other != null && other._value == _value;
        }

        public override int GetHashCode()
        {
            return _value.GetHashCode();
        }
    }

    public class BluetoothEndPoint
    {
        public BluetoothEndPoint(BluetoothAddress address, Guid service, int port)
        {
            Address = address;
            Service = service;
            Port = port;
        }

        public BluetoothEndPoint(BluetoothAddress address, Guid service) : this(address, service, -1)
        {
        }

        public BluetoothAddress Address { get; private set; }
        public Guid Service { get; private set; }
        public int Port { get; private set; }
    }
}
