/*
 * Base type for devices that routes both the finalizer and the public Dispose into the virtual
 * Dispose(bool), which sets _disposed and calls ClearPropertyChanged.
 */
namespace Elronex.AlphaService.Telemetry.Devices
{
	using Elronex.AlphaService.Messages.Helper;
	using Elronex.AlphaService.Telemetry.Devices.BaseStations;
	using Elronex.AlphaService.Telemetry.Devices.Handhelds;
	using Elronex.AlphaService.Telemetry.Devices.Peripherals;
	using Elronex.AlphaService.Telemetry.Helper;
	using Elronex.AlphaService.Telemetry.Messages;
	using global::System;

	/// <summary>
	/// Abstraction of a team/users device
	/// </summary>
	public abstract class DeviceBase : SynchonizedNotifyPropertyChangedBase, IDevice, IDisposable
	{
		protected bool _disposed;

		~DeviceBase()
		{
			Dispose(false);
		}

		public void Dispose()
		{
			Dispose(true);
		}

		/// <summary>
		/// Runs on both paths; disposing is true only when called from Dispose().
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			_disposed = true;
			ClearPropertyChanged();
		}
	}
}
