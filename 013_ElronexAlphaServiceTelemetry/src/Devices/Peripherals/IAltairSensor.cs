/*
 * Describes one sensor reading: an optional gas type code, a read-only priority, the raw integer
 * value and an alarm status, converted to and from untyped protobuf.
 */
using Elronex.Device.AlphaBase.Messages;
using ProtoBuf;

namespace Elronex.AlphaService.Telemetry.Devices.Peripherals
{
	public enum AltairSensorValuePriority
	{
		High,
		Low
	}

	public interface IAltairSensor
	{
		#region Abstract
		int? GasType { get; set; }
		AltairSensorValuePriority ValuePriority { get; }
		int RawValue { get; set; }
		IcmStatus.AltairSensorAlarm AlarmStatus { get; set; }
		#endregion Abstract

		#region Methods

		IExtensible ToProtoBuf();
		void FromProtoBuf(IExtensible protoBuf);

		#endregion
	}
}
