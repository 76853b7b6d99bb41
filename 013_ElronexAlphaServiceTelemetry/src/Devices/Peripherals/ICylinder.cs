/*
 * Describes a cylinder peripheral through read-only pressure values (start, max, alarm, current,
 * delta), a settable pressure type from the device settings message, and a pressure history.
 */
using Elronex.Device.AlphaBase.Messages;

namespace Elronex.AlphaService.Telemetry.Devices.Peripherals
{
	public interface ICylinder : IPeripheral
	{
		IPressure StartPressure { get; }
		IPressure MaxPressure { get; }
		IPressure AlarmPressure { get; }
		IPressure CurrentPressure { get; }
		IPressure DeltaPressure { get; }

		IcmSerialNumberAndSettingsResponse.cylinder_pressure CylinderPressureType { get; set; }

		ICylinderHistory History { get; }
	}
}
