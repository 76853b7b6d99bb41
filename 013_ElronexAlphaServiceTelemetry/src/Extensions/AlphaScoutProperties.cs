/*
 * Each constant's value equals the name of the IAlphaScout property it stands for, so it can be
 * compared with PropertyChangedEventArgs.PropertyName; renaming a property does not update these
 * strings, so they must be changed by hand to keep matching.
 */
using Elronex.AlphaService.Telemetry.Devices.Handhelds;
using Elronex.AlphaService.Telemetry.Messages;

namespace Elronex.AlphaService.Telemetry.Extensions
{
	public static class AlphaScoutProperties
	{
		public const string Vcn = "Vcn";
		public const string SerialNumber = "SerialNumber";
		public const string PreferredBaseStationId = "PreferredBaseStationId";
		public const string RadioModuleId = "RadioModuleId";
		public const string FirmwareVersion = "FirmwareVersion";
		public const string SoftwareVersion = "SoftwareVersion";
		public const string IsRelayed = "IsRelayed";
		public const string PairedAlphaMitterId = "PairedAlphaMitterId";
		public const string Function = "Function";
		public const string LogonState = "LogonState";
		public const string SinceLogon = "SinceLogon";
		public const string IsCompanionLinked = "IsCompanionLinked";
		public const string Battery = "Battery";
		public const string Temperature = "Temperature";
	}
}
