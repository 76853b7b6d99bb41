/*
 * Defines a peripheral with a serial id, alarm and device status, a connection flag, and
 * thread-safe collections of sensors and notifications.
 */
using Elronex.Library;
using Elronex.Device.AlphaBase.Messages;
namespace Elronex.AlphaService.Telemetry.Devices.Peripherals
{
	public enum AltairStatus
	{
		ConfigurationMissing,
		WarmUpMode,
		Measuring,
		Calibrating,
		/// <summary>
		/// Unknown equals ConfigurationMissing and Measure equals Measuring, so neither pair can be
		/// told apart at run time.
		/// </summary>
		Unknown = ConfigurationMissing,
		Measure = Measuring
	}

	public interface IAltair : IPeripheral
	{
		#region Abstract

		int SerialId { get; set; }
		IcmStatus.AltairDeviceAlarm AlarmStatus { get; set; }
		AltairStatus DeviceStatus { get; set; }
		bool IsConnected { get; set; }

		ThreadSafeObservableCollection<IAltairSensor> Sensors { get; }
		ThreadSafeObservableCollection<INotification> Notifications { get; }
		#endregion Abstract
	}
}
