/*
 * Contract for a disposable Bluetooth device with an Id that connects to an endpoint and then
 * reports it.
 */
using System;

namespace Elronex.AlphaService.M1.Bt
{
    interface IBluetoothDevice : IDisposable
    {
        Guid Id { get; }
        string ConnectedEndPoint { get; }

        void ConnectToEndpoint(string senderEndpoint);
    }
}
