/*
 * Declares a base-station contract: enums for device type, logon state and power supply, and an
 * interface that combines base-station, device, change-notification, disposal and protobuf-state
 * roles with serial, firmware, power and logon properties.
 */
using Elronex.AlphaService.Telemetry.Devices;
using Elronex.AlphaService.Telemetry.Messages;
using ProtoBuf;
using System;

namespace Elronex.AlphaService.Telemetry.Devices.BaseStations
{
	public enum AlphaBaseDeviceType
	{
		Unknown,
		GlobalCommunicationServerRevision001
	}

	public enum AlphaBaseLogonState
	{
		LogonPending,
		LogonCompleted,
		/// <summary>
		/// NotLoggedOn and Connected share value 0 with LogonPending, so a comparison cannot tell
		/// them apart and ToString may print any of the three names.
		/// </summary>
		NotLoggedOn = LogonPending,
		Connected = LogonPending
	}

	public enum AlphaBasePowerSupply
	{
		ExternalPowerSource,
		Battery
	}

	public interface IAlphaBase :
		IBaseStation,
		IDevice,
		System.ComponentModel.INotifyPropertyChanging,
		System.ComponentModel.INotifyPropertyChanged,
		IDisposable,
		IProtoBuf<TelemetryStateBaseStationAlphaBase>
	{
		/// <summary>
		/// #004006. "X", for example “X555”
		/// </summary>
		string SerialNumber { get; set; }

		/// <summary>
		/// Version number for firmware update by USB-FDA
		/// </summary>
		string UsbSerialNumber { get; set; }

		Version FirmwareVersion { get; set; }

		/// <summary>
		/// #004007. In Percent, maximum value 100%
		/// </summary>
		byte Power { get; set; }

		AlphaBasePowerSupply PowerSupply { get; }

		bool IsPowerLost { get; set; }

		AlphaBaseLogonState LogonState { get; set; }

		byte DeviceTypeId { get; set; }

		AlphaBaseDeviceType DeviceType { get; }
	}
}
