/*
 * Builds the service bus endpoint names as static strings by joining names with the inherited
 * Concat helper. Most names are nested under Base, either directly or through Device or Mobile. C#
 * runs static field initializers in textual order, so each parent name must be declared above the
 * names built from it. Otherwise Concat would receive null for the parent. These are static
 * readonly fields, not constants, so their values are computed when the type initializes.
 */
using Elronex.ServiceBus;

namespace Elronex.AlphaService.Contracts
{
    public class ServiceBusEndPointNames : ServiceBusEndPointNameHelper
    {
        #region Base File Endpoint Names
        /// <summary>
        /// Root name that every Concat-built endpoint below derives from, either directly or
        /// through another name.
        /// </summary>
        public static readonly string Base = "alphaService";
        /// <summary>
        /// A plain suffix that is joined onto device names and is not prefixed with Base itself.
        /// </summary>
        public static readonly string Discovery = "Discovery";

        // A2/Base EndPoint Names
        public static readonly string Device = Concat(Base, "Device");
        public static readonly string Network = Concat(Base, "Network");
        public static readonly string Peer = Concat(Base, "Peer");
        public static readonly string Reporting = Concat(Base, "Reporting");
        public static readonly string Mobile = Concat(Base, "Mobile");
        /// <summary>
        /// Built from Mobile rather than Base, so it sits two levels deep; Mobile must stay
        /// declared above it.
        /// </summary>
        public static readonly string MobileMqtt = Concat(Mobile, "Mqtt");
        public static readonly string MobileRestApi = Concat(Mobile, "RestApi");
        public static readonly string Hub = Concat(Base, "Hub");
        public static readonly string HubUpdater = Concat(Base, "HubUpdater");
        public static readonly string WebService = Concat(Base, "WebService");
        public static readonly string Database = Concat(Base, "Database");
        public static readonly string UserRepository = Concat(Base, "UserRepository");
        public static readonly string Telemetry = Concat(Base, "Telemetry");
        public static readonly string Settings = Concat(Base, "Settings");
        /// <summary>
        /// These three are bare values and are not joined onto Base.
        /// </summary>
        public static readonly string Incoming = "in";
        public static readonly string Internal = "private";
        public static readonly string Outgoing = "out";
        #endregion

        #region Device EndPoint Names
        // Device sub-EndPoint Names
        public static readonly string AlphaBase = Concat(Device, "alphaBase");
        /// <summary>
        /// AlphaBase must be initialized before this line, and the Discovery suffix is added after
        /// the device name.
        /// </summary>
        public static readonly string AlphaBaseDiscovery = Concat(AlphaBase, Discovery);
        public static readonly string TagWriter = Concat(Device, "tagWriter");
        public static readonly string TagWriterDiscovery = Concat(TagWriter, Discovery);
        /// <summary>
        /// Built from Device directly, not from TagWriter, even though it is a tag writer.
        /// </summary>
        public static readonly string G1TagWriter = Concat(Device, "g1RfidTagWriter");
        public static readonly string G1Bluetooth = Concat(Device, "g1Bluetooth");
        public static readonly string SLSTagWriter = Concat(Device, "slsTagWriter");
        /// <summary>
        /// Follows the same pattern as the other discovery names, so SLSTagWriter must be declared
        /// above it.
        /// </summary>
        public static readonly string SLSTagWriterDiscovery = Concat(SLSTagWriter, Discovery);
        public static readonly string M1Bluetooth = Concat(Device, "m1Bluetooth");
        #endregion
    }
}
