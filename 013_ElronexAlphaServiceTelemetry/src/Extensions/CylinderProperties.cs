/*
 * Names the five pressure properties of ICylinder as strings; each value matches an ICylinder
 * property, so renaming one means editing the other.
 */
using Elronex.AlphaService.Telemetry.Messages;

namespace Elronex.AlphaService.Telemetry.Extensions
{
	public static class CylinderProperties
	{
		public const string StartPressure = "StartPressure";
		public const string MaxPressure = "MaxPressure";
		public const string AlarmPressure = "AlarmPressure";
		public const string CurrentPressure = "CurrentPressure";
		public const string DeltaPressure = "DeltaPressure";
	}
}
