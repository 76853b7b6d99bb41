/*
 * Marks a slot that begins with seven 0xFF bytes; IsInvalidEntry is stricter and requires every
 * byte to be 0xFF.
 */
using System;
using System.Linq;

namespace Elronex.AlphaControl.Business_Infrastructure
{
	class SlsLogInvalidEntry : SlsLogData
	{
		public SlsLogInvalidEntry(byte[] chunk) : base(chunk)
		{
		}

		public static bool IsInvalidEntry(byte[] chunk)
		{
			return chunk.All(x => x.Equals(byte.MaxValue));
		}
	}
}
