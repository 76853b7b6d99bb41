namespace Elronex.Stellar.Data
{
	/// <summary>
	/// Invalid combining the power-button bit with the page-button bit, and the
	/// unit automatically treats this combination as invalid. </summary>
	public sealed class KeypadState
	{
		private readonly byte state;

		/// <summary>
		/// Only bit 0 (Page) and bit 1 (power) are read; other bits are ignored. 0x03 makes both
		/// properties true.
		/// </summary>
		public KeypadState(byte currentState)
		{
			state = currentState;
		}

		/// <summary>
		/// Indicates if the Page button has been pressed. </summary>
		public bool PageButtonDown
		{
			get { return (state & 0x01) == 0x01; }
		}

		/// <summary>
		/// Indicates if the power button has been pressed. </summary>
		public bool PowerButtonDown
		{
			get { return (state & 0x02) == 0x02; }
		}
	}
}
