/*
 * A blockable G1 Bluetooth device with a name and an address, held both as text and as a 64-bit
 * number.
 */
using System;

namespace Elronex.AlphaControl.Infrastructure.AlphaService
{
    public interface IG1BluetoothDevice : IBluetoothDevice, IBlockableDevice
    {
        #region Properties

        string Name { get; set; }

        string Address { get; set; }

        Int64 AddressAsLong { get; set; }

        #endregion properties
    } // end interface
} // end namespace
