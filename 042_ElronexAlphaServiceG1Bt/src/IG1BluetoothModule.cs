using System;

namespace Elronex.AlphaService.G1.Bt
{
    /// <summary>
    /// A module is a Bluetooth device that can also report availability and be made to refresh.
    /// </summary>
    internal interface IG1BluetoothModule : IBluetoothDevice
    {
        /// <summary>
        /// Forces a refresh of the module even if it already looks current.
        /// </summary>
        void ForceRefresh();
        /// <summary>
        /// Callers check this before using the module.
        /// </summary>
        bool IsAvailable { get; }
    }

    /// <summary>
    /// Abstract interface for bluetooth devices
    /// </summary>
    internal interface IBluetoothDevice : IDisposable
    {
        /// <summary>
        /// Unique Identifier for this instance communications
        /// </summary>
        Guid Id { get; }

        /// <summary>
        /// Endpoint to which Subcontext is Connected.
        /// </summary>
        string ConnectedEndPoint { get; }
        /// <summary>
        /// Configure target endpoint
        /// </summary>
        /// <param name="senderEndpoint"></param>
        void ConnectToEndpoint(string senderEndpoint);
    }
}
