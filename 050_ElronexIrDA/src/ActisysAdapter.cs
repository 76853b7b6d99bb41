/*
 * Switches an Actisys dongle between three baud rates, each paired with its own RTS/DTR line
 * pattern; a rate IsLegalBaud rejects fails the debug assert and otherwise leaves the port
 * unchanged.
 */
using System.IO.Ports;
using System.Diagnostics;

namespace Elronex.IrDA {
	internal sealed class ActisysAdapter : IrAdapter {
		internal ActisysAdapter(SerialPort port) : base(port) {
		}

		public override void ChangeBaud(int baud) {
			Debug.Assert(IsLegalBaud(baud), "Illegal Baud Rate");

			if (baud == 9600) {
				SetPortBaud(9600, rtsEnable: true, dtrEnable: false);
			} else if (baud == 19200) {
				SetPortBaud(19200, rtsEnable: false, dtrEnable: true);
			} else if (baud == 115200) {
				SetPortBaud(115200, rtsEnable: true, dtrEnable: true);
			}
		}

		/// <summary>
		/// Sets the speed first, then the two control lines that ChangeBaud pairs with it.
		/// </summary>
		private void SetPortBaud(int baud, bool rtsEnable, bool dtrEnable) {
			Port.BaudRate = baud;
			Port.RtsEnable = rtsEnable;
			Port.DtrEnable = dtrEnable;
		}

		public override bool IsLegalBaud(int baud) {
			return baud == 9600 || baud == 19200 || baud == 115200;
		}
	}
}
