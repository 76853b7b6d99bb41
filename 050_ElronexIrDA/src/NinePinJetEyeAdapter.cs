/*
 * Supports 9600, 19200 and 115200 baud with the same RTS/DTR pairs as ActisysAdapter, set directly
 * on the port; any other rate trips the debug assert and changes nothing.
 */
using System.IO.Ports;
using System.Diagnostics;

namespace Elronex.IrDA {
	internal class NinePinJetEyeAdapter : IrAdapter {
		internal NinePinJetEyeAdapter(SerialPort port) : base(port) {
		}

		public override void ChangeBaud(int baud) {
			Debug.Assert(IsLegalBaud(baud), "Illegal Baud Rate");

			if (baud == 9600) {
				Port.BaudRate = 9600;
				Port.RtsEnable = true;
				Port.DtrEnable = false;
			} else if (baud == 19200) {
				Port.BaudRate = 19200;
				Port.RtsEnable = false;
				Port.DtrEnable = true;
			} else if (baud == 115200) {
				Port.BaudRate = 115200;
				Port.RtsEnable = true;
				Port.DtrEnable = true;
			}
		}

		public override bool IsLegalBaud(int baud) {
			return baud == 9600 || baud == 19200 || baud == 115200;
		}
	}
}
