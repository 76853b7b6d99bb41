/*
 * Decodes the payload of every entry type the entry factory maps nowhere else: pressure in bytes
 * 7–8, a signed temperature in bytes 9–10 and a 32-bit state bit set in bytes 11–14. SlsLog reads
 * the pressure as bar and the temperature as Celsius, and it turns the flag properties into alarm
 * lists.
 */
using System;

namespace Elronex.AlphaControl.Business_Infrastructure
{
	class SlsLogStateEntry : SlsLogEntry
	{
		[Flags]
		public enum State
		{
			ManualAlarm = 0x01,
			MotionFullAlarm = 0x02,
			MotionPreAlarm = 0x04,
			MotionPressureAlarm = 0x08,
			WaitForShutdown = 0x10,
			BatteryWarning = 0x20,
			TemperatureWarning = 0x40,
			MagneticKeyPresent = 0x80,
			MotionAlarmDetectionDisabled = 0x100
		}

		public SlsLogStateEntry(byte[] chunk, ushort sequence, DateTime timeStamp, SlsLogEntryType type)
				: base(chunk, sequence, timeStamp, type)
		{
			Pressure = BitConverter.ToUInt16(chunk, 7);
			Temperature = BitConverter.ToInt16(chunk, 9);
			// Bits above 0x100 stay in States, but no property reads them. For example, a raw
			// value of 0x21 sets ManualAlarm and BatteryWarning.
			States = (State)(BitConverter.ToUInt32(chunk, 11));
		}

		public ushort Pressure { get; private set; }

		public short Temperature { get; private set; }

		public State States { get; private set; }

		public bool ManualAlarm => States.HasFlag(State.ManualAlarm);

		public bool MotionFullAlarm => States.HasFlag(State.MotionFullAlarm);

		public bool MotionPreAlarm => States.HasFlag(State.MotionPreAlarm);

		public bool MotionPressureAlarm => States.HasFlag(State.MotionPressureAlarm);

		public bool WaitForShutdown => States.HasFlag(State.WaitForShutdown);

		public bool BatteryWarning => States.HasFlag(State.BatteryWarning);

		public bool TemperatureWarning => States.HasFlag(State.TemperatureWarning);

		public bool MagneticKeyPresent => States.HasFlag(State.MagneticKeyPresent);

		public bool MotionAlarmDetectionDisabled => States.HasFlag(State.MotionAlarmDetectionDisabled);
	}
}
