/*
 * Firmware program request marked as an LRR update request.
 */
using Elronex.Device.M1.Bt.Messages;

namespace Elronex.AlphaService.M1.Bt
{
	public class M1BluetoothLrrUpdateRequest : M1BluetoothFirmwareProgramRequest, IM1BluetoothLrrUpdateRequest
	{ }
}
