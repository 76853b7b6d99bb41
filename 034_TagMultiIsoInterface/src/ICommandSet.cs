/*
 * Contract for the basic reader commands: port and connection details, station id, firmware query,
 * soft reset, and starting and stopping continuous reading. Implementers must be disposable.
 */
using System;
using Tag.MultiIsoInterface.Elatec;

// ReSharper disable InconsistentNaming
namespace Tag.MultiIsoInterface
{
    public interface ICommandSet : IDisposable
    {
        int PortNumber { get; }
        string PortName { get; }
        bool IsConnected { get; }
        void StartContinuousRead();
        byte GetStationId();
        ModuleInfo GetFirmwareVersion(byte[] deviceId);
        void SoftReset();
        void StopContinuousRead();        
    }
}
