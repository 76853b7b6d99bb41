/*
 * Holds firmware-update progress in static properties shared across the whole process: the current
 * address, the step-1 and reset flags, and the firmware type.
 */
using NLog;
using Elronex.AlphaService.Contracts;
using Elronex.Device.G1.Bt.Messages;
using Elronex.Library;
using Elronex.ServiceBus;

namespace Elronex.AlphaService.G1.Bt
{
	public static class G1FirmwareUpdaterState
	{
		public static ulong CurrentAddressAsLong { get; set; }
		public static bool IsInStep1 { get; set; }
		public static bool ResetPerformed { get; set; }
		public static G1FirmwareTransferRequest.FirmwareType CurrentFirmwareType { get; set; }
	}
}
