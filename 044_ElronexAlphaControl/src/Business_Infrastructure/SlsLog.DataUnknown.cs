/*
 * Wraps a chunk whose decoding threw; Parse discards these entries.
 */
namespace Elronex.AlphaControl.Business_Infrastructure
{
	class SlsLogUnknownEntry : SlsLogData
	{
		public SlsLogUnknownEntry(byte[] chunk) : base(chunk)
		{
		}
	}
}
