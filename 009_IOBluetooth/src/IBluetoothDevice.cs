/*
 * Contract for a Bluetooth device link: connect, disconnect, write bytes, and receive data or
 * disconnection through events.
 */
using System;

namespace IO.Bluetooth
{
    public interface IBluetoothDevice
    {
        event EventHandler<BinaryDataReceivedEventArgs> OnDataReceived;
        event EventHandler OnDisconnected;
        int Write(byte[] data);
        void Close();
        void Connect();
        void Disconnect();
        bool IsConnected { get; }
    }
}
