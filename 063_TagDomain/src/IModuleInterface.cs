/*
 * Public, disposable handle on an interface box that exposes its port, station, baud rate and
 * device info, reports connection and transponder presence, selects a transponder, and switches
 * the LED.
 */
using System;
using Tag.MultiIsoInterface.Elatec;


namespace Tag.Domain
{
    public interface IModuleInterface: IDisposable
    {
        string PortName { get; }

        int PortNumber { get; }

        byte[] InterfaceBoxDeviceId { get; }

        byte StationId { get; }

        int BaudRate { get; }

        ModuleInfo InterfaceBoxInfo { get; }


        bool IsConnected { get; }

        bool IsTransponderPresent { get; }

        ITransponder SelectTransponder();

        void SwitchLed(bool switchOn);
    }
}
