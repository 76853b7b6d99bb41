/*
 * Device models, each a single bit. Unknown, 65535, equals all sixteen model bits set, while
 * Default uses the next bit up.
 */
namespace Elronex.Detector
	{
	public enum SupportedDevice : uint
		{
		Solaris = 1,
		Altair = 2,
		AltairPro = 4,
		FiveStar = 8,

		Orion = 16,
		OrionG = 32,
		OrionP = 64,
		Sirius = 128,

		Altair4 = 256,
		Altair4X = 512,

		Altair5 = 1024,
		Altair5X = 2048,
		Altair5Ir = 4096,
		Altair5XIr = 8192,
		Altair5Pid = 16384,
		Altair2X = 32768,

		Default = 65536,
		
		Unknown = 65535
		}
	}
