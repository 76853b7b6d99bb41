/*
 * Contract for a connectable Bluetooth device: send raw bytes, receive them through OnDataReceived
 * and hear of link loss through OnDisconnected.
 */
using System;
using Elronex.NetworkProtocols;

namespace BluetoothProfileDevice
{
    public interface IBluetoothDevice
    {
        int Send(byte[] data);
        event EventHandler<BinaryDataReceivedEventArgs> OnDataReceived;
        void Close();
        void Connect();
        void Disconnect();
        
        bool IsConnected { get; }
        event EventHandler OnDisconnected;
        void SetPinCode(string pinCode);
    }
}
