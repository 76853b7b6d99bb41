namespace Elronex.IrDA {
	/// <summary>
	/// Line speed the adapters take in ChangeBaud.
	/// </summary>
	public static class BaudRate {
		public const int Rate9600 = 9600;
	}
}
