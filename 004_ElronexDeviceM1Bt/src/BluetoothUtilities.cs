/*
 * Builds an M1 API object that talks over an RFCOMM Bluetooth link, with a new peer-to-peer state
 * machine.
 */
using IO.Bluetooth;
using log4net;
using M1.Domain;
using System;

namespace Elronex.Device.M1.Bt
{
    internal static class BluetoothUtilities
    {
        public static M1ApiImpl Create(long address, string service, string pincode, ILog logger)
        {
            // The 64-bit address becomes eight bytes in the machine's byte order, which is
            // little-endian on most platforms.
            var btdevice = new RfcommBluetoothDevice(BitConverter.GetBytes(address), service, pincode);
            var statemachine = new M1P2PStateMachine(null);
            return new M1ApiImpl(logger, btdevice, statemachine, 3, 2000, 100);
        }
    }
}
