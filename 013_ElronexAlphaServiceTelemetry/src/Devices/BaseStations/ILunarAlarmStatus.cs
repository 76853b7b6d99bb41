/*
 * Describes an alarm state made of combinable alarm flags, a nullable time per flag, the attached
 * search statuses and a hash-based check value.
 */
using Elronex.Library;
using System;
using System.Collections.Generic;

namespace Elronex.AlphaService.Telemetry.Devices.BaseStations
{
	/// <summary>
	/// Bitfield values based on the protocol values of the encoder/decoder.
	/// </summary>
	[Flags]
	public enum LunarAlarmType
	{
		None = 0,
		ManualAlarm = 1,
		MotionAlarm = 2,
		Error = 4,
		Prealarm = 8,
		/// <summary>
		/// Each value is a distinct power of two, so flags combine: ManualAlarm | BatteryLow is 17.
		/// </summary>
		BatteryLow = 16
	}

	public interface ILunarAlarmStatus : IDisposable
	{
		int AlarmTimeInMinutes { get; set; }
		LunarAlarmType AlarmTypes { get; set; }
		Dictionary<LunarAlarmType, DateTime?> AlarmDetails { get; }

		ThreadSafeObservableCollection<ILunarSearchStatus> Searchers { get; }

		int HashCodeForCheck();

	}
}
