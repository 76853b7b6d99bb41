/*
 * Byte bit field of protocols: bit 0 for serial IrDA and bit 1 for wireless, and both may be set
 * together.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace Elronex.Stellar.Primitives
	{
	[Flags]
	[SuppressMessage("Microsoft.Naming", "CA1714:FlagsEnumsShouldHavePluralNames", Justification = "False positive; This a bit field.")]
	public enum ProtocolTypeImplementation : byte
		{
		SerialIrDAProtocol = 0x01,
		WirelessProtocol = 0x02,
		}
	}
