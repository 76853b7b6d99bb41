using System;
using Elronex.AlphaService.Telemetry;
using Elronex.Device.Contracts;
using Elronex.ServiceBus;

namespace Elronex.AlphaService.Addin.AlphaBase
{
    public interface IAlphaBase : IDisposable
    {
        Guid Id { get; }
        string SerialNumber { get; }
        string Description { get; }
        int Index { get; }
        IntPtr Handle { get; }
        void ConnectToTelemetry(ITelemetry telemetry);
        void DisconnectFromTelemetry(ITelemetry telemetry);
    }
    /// <summary>
    /// The overloads that take an IDevice are for devices already opened, such as the serial ports.
    /// </summary>
    public interface IAlphaBaseFactory
    {
        /// <summary>
        /// Create an alphabase
        /// </summary>
        IAlphaBase Create(string serialNumber, int index, string description, IntPtr handle);
        /// <summary>
        /// Create serviceBus to AlphaBase device
        /// </summary>
        IServiceBus CreateDeviceServiceBus(string serialNumber, int index);
        /// <summary>
        /// Create an alphabase
        /// </summary>
        IAlphaBase Create(string serialNumber, int index, string description, IntPtr handle, IDevice device);
        /// <summary>
        /// Create serviceBus to AlphaBase device
        /// </summary>
        IServiceBus CreateDeviceServiceBus(string serialNumber, int index, IDevice device);
    }
}
