/*
 * Declares the contract for a G1 tag reader/writer. Callers can get device-state changes as events
 * or query the state directly. Each WriteTag overload and FindAvailableSpace returns a background
 * task object for the write or the space check.
 */
using System;
using Lib.TagManager;
using Elronex.Device.G1.TagWriter.Messages;
using ELRONEX.BluetoothPairingTag;

namespace Elronex.Device.G1.TagWriter
{
    public delegate void DeviceStateChanged(G1TagWriterStateChanged.DeviceState deviceState);

    public interface IG1TagReaderWriter : IG1TagReaderWriterBox, IDisposable
    {
        event DeviceStateChanged DeviceStateChanged;
        G1TagWriterStateChanged.DeviceState GetDeviceState();
        IBackgroundTask WriteTag(ELRONEX.PersonnelTag.Personnel personnel);
        IBackgroundTask WriteTag(ELRONEX.PersonnelTag.ResourceAssignment assignment);
        IBackgroundTask WriteTag(ELRONEX.Scba.G1.SystemConfiguration toWrite);
        IBackgroundTask WriteTag(PairingTag toWrite);
        IBackgroundTask WriteTag(PairingTag toWrite, ELRONEX.PersonnelTag.Personnel toAdd);
        IAvailableSpaceBackgroundTask FindAvailableSpace();
    }

    public interface IAvailableSpaceBackgroundTask : IBackgroundTask
    {
        /// <summary>
        /// Free space measured on the tag; values of -1 or below mean the check failed.
        /// </summary>
        int AvailableSpace { get; }
    }
}
