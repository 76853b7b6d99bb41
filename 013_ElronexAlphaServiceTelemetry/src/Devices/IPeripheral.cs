/*
 * Base interface for peripherals that exchange state through untyped protobuf IExtensible objects
 * rather than a typed message.
 */
using ProtoBuf;
using System;

namespace Elronex.AlphaService.Telemetry.Devices
{
	public interface IPeripheral :
		IDevice,
		System.ComponentModel.INotifyPropertyChanging,
		System.ComponentModel.INotifyPropertyChanged,
		IDisposable
	{
		void FromProtoBuf(IExtensible protoBuf);
		IExtensible ToProtoBuf();
	}
}
