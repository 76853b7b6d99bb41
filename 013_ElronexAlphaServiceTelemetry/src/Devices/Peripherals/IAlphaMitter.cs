/*
 * A peripheral with a read-only id and a settable connection flag.
 */
using Elronex.AlphaService.Telemetry.Messages;

namespace Elronex.AlphaService.Telemetry.Devices.Peripherals
{
	public interface IAlphaMitter :
		IPeripheral
	{
		#region Abstract

		int Id { get; }
		bool IsConnected { get; set; }
		#endregion Abstract
	}
}
