/*
 * Discovery message variant that also carries a device, which the manager passes on to the
 * factory.
 */
using Elronex.Device.Contracts;

namespace Elronex.AlphaService.Addin.TagWriter
{
	public class DebugTagWriterDiscoveryStateChanged : TagWriterDiscoveryStateChanged
	{
		public IDevice Device { get; set; }
	}
}
