/*
 * Holds the endpoint name strings for the service bus: a root name, several names built from it
 * with the inherited Concat helper, and short direction names for incoming, internal and outgoing
 * traffic.
 */
using Elronex.ServiceBus;

namespace Elronex.AlphaService.Telemetry.Helper
{
    public class ServiceBusEndPointNames : ServiceBusEndPointNameHelper
    {
        /// <summary>
        /// A protected constructor keeps callers from creating instances, since every member is
        /// static.
        /// </summary>
        protected ServiceBusEndPointNames()
        {
        }

        public static readonly string Base = "alphaService";
        /// <summary>
        /// Static initializers run in textual order, so Base must stay declared above these; moved
        /// below them, it would still be null when Concat reads it.
        /// </summary>
        public static readonly string Telemetry = Concat(Base, "telemetry");
        public static readonly string Replay = Concat(Base, "replay");
        public static readonly string Device = Concat(Base, "device");
        public static readonly string AlphaBase = Concat(Base, "alphaBase");
        public static readonly string Settings = Concat(Base, "Settings");
        public static readonly string Incoming = "in";
        public static readonly string Internal = "private";
        public static readonly string Outgoing = "out";

        public static readonly string TelemetryClient = "telemetryclient";
    }
}
