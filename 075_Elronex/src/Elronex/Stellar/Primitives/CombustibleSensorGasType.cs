/*
 * Byte codes for a combustible sensor's gas, from 0 Methane through 6 Combustible, with 0xFF for
 * Unknown.
 */
using System.Diagnostics.CodeAnalysis;

namespace Elronex.Stellar.Primitives
	{
	[SuppressMessage("Microsoft.Naming", "CA1712:DoNotPrefixEnumValuesWithTypeName", Justification = "False positive; it doesn't hamper understanding.")]
	public enum CombustibleSensorGasType : byte
		{
		Methane = 0x00,
		Butane = 0x01,
		Propane = 0x02,
		Pentane = 0x03,
		Nonane = 0x04,
		Hydrogen = 0x05,
		Combustible = 0x06,
		Unknown = 0xFF
		}
	}
