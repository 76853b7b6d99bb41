/*
 * Sensor families numbered 0 to 2, with Unknown fixed at 255.
 */
namespace Elronex.Stellar.Primitives
	{
	public enum SensorType : byte
		{
		Combustible,
		Toxic,
		Oxygen,
		Unknown = 255
		}
	}
