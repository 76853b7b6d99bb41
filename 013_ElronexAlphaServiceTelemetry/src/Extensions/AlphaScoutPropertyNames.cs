/*
 * Property-name constants for the alpha scout device: each getter returns a string equal to its
 * own member name. Unlike the other property-name classes here, these getters are static, so
 * callers read them without an instance.
 */
namespace Elronex.AlphaService.Telemetry.Extensions
{
    public class AlphaScoutPropertyNames
    {
        /// <summary>
        /// For example, AlphaScoutPropertyNames.Vcn yields "Vcn". Renaming a getter without
        /// changing its literal leaves the two out of step.
        /// </summary>
        public static string Vcn { get { return "Vcn"; } }
        public static string SerialNumber { get { return "SerialNumber"; } }
        public static string PreferredBaseStationId { get { return "PreferredBaseStationId"; } }
        public static string RadioModuleId { get { return "RadioModuleId"; } }
        public static string FirmwareVersion { get { return "FirmwareVersion"; } }
        public static string SoftwareVersion { get { return "SoftwareVersion"; } }
        public static string IsRelayed { get { return "IsRelayed"; } }
        public static string PairedAlphaMitterId { get { return "PairedAlphaMitterId"; } }
        public static string Function { get { return "Function"; } }
        public static string LogonState { get { return "LogonState"; } }
        public static string SinceLogon { get { return "SinceLogon"; } }
        public static string IsCompanionLinked { get { return "IsCompanionLinked"; } }
        public static string Battery { get { return "Battery"; } }
        public static string Temperature { get { return "Temperature"; } }
    }
}
