/*
 * Message sent on the bus when a device arrives or is removed, carrying its identity, index and
 * handle.
 */
using Elronex.Device.TagWriter; // for DiscoveryState

namespace Elronex.AlphaService.Addin.TagWriter
{
	public class TagWriterDiscoveryStateChanged
	{
		public DiscoveryState DeviceState { get; set; }
		public string SerialId { get; set; }
		public string Description { get; set; }
		public int Index { get; set; }
		public System.IntPtr Handle { get; set; }
	}
}
