/*
 * Holds a bluetooth device's name and address copied from another IBluetoothDeviceInfo, plus a
 * fresh Id.
 */
using System;
using IO.Bluetooth;

namespace Elronex.AlphaService.M1.Bt
{
	// Description of a bluetooth device by the Firmware.
	public class BluetoothFirmwareDevice : IBluetoothDeviceInfo
	{
		public Guid Id { get; private set; }

		public string Name { get; private set; }

		public string Address { get; private set; }

		public long AddressAsLong { get; private set; }

		public string ConnectedEndPoint { get; set; }

		public BluetoothFirmwareDevice( IBluetoothDeviceInfo info )
		{
			Name = info.Name;
			Address = info.Address;
			AddressAsLong = info.AddressAsLong;

			Id = Guid.NewGuid();
		}

		/// <summary>
		/// Refreshes only name and address fields; Id and ConnectedEndPoint stay unchanged.
		/// </summary>
		public void CopyInfo( IBluetoothDeviceInfo info )
		{
			Name = info.Name;
			Address = info.Address;
			AddressAsLong = info.AddressAsLong;
		}
	}
}
