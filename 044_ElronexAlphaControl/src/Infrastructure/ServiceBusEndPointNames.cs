/*
 * Holds the service-bus endpoint names: five are built by the inherited Concat from Base and a
 * suffix, while the three direction names are plain strings.
 */
using Elronex.ServiceBus;

namespace Elronex.AlphaControl.Infrastructure
{
	public class ServiceBusEndPointNames : ServiceBusEndPointNameHelper
	{
		/// <summary>
		/// Static initializers run in text order, so Base must stay above the fields that read it.
		/// </summary>
		public static readonly string Base = "alphaControl";

		public static readonly string Network = Concat(Base, "Network");
		public static readonly string Peer = Concat(Base, "Peer");
		public static readonly string Telemetry = Concat(Base, "Telemetry");
		public static readonly string Settings = Concat(Base, "Settings");
		public static readonly string Database = Concat(Base, "Database");

		public static readonly string Incoming = "in";
		public static readonly string Internal = "private";
		public static readonly string Outgoing = "out";
	}
}
