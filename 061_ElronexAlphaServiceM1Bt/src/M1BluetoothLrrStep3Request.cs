/*
 * Firmware program request marked as an LRR step 3 request.
 */
using Elronex.Device.M1.Bt.Messages;

namespace Elronex.AlphaService.M1.Bt
{
	public class M1BluetoothLrrStep3Request : M1BluetoothFirmwareProgramRequest, IM1BluetoothLrrStep3Request
	{ }
}
