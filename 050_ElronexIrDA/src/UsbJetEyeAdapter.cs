/*
 * Adapter New builds for a port found under the JetEye IDs; it accepts four rates, adding 57600,
 * each with a distinct RTS/DTR pair.
 */
using System.IO.Ports;
using System.Diagnostics;

namespace Elronex.IrDA {
	internal class UsbJetEyeAdapter : IrAdapter {
		internal UsbJetEyeAdapter(SerialPort port) : base(port) {
		}

		public override void ChangeBaud(int baud) {
			Debug.Assert(IsLegalBaud(baud), "Illegal Baud Rate");

			// Unlike the other adapters, 9600 drives both lines low; IrAdapter.New always reaches
			// this branch on its ChangeBaud(9600) call for this adapter.
			if (baud == 9600) {
				Port.BaudRate = 9600;
				Port.RtsEnable = false;
				Port.DtrEnable = false;
			} else if (baud == 19200) {
				Port.BaudRate = 19200;
				Port.RtsEnable = false;
				Port.DtrEnable = true;				
			} else if (baud == 57600) {
				Port.BaudRate = 57600;
				Port.RtsEnable = true;
				Port.DtrEnable = false;
			} else if (baud == 115200) {
				Port.BaudRate = 115200;
				Port.RtsEnable = true;
				Port.DtrEnable = true;
			}
		}

		public override bool IsLegalBaud(int baud) {
			return baud == 9600 || baud == 19200 || baud == 57600 || baud == 115200;
		}

		
	}
}
