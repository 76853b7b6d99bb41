namespace Elronex.IrDA {
	/// <summary>
	/// Line speeds the adapters take in ChangeBaud.
	/// </summary>
	public static class BaudRate {
		public const int Rate9600 = 9600;
		public const int Rate19200 = 19200;
		public const int Rate57600 = 57600;
		public const int Rate115200 = 115200;
	}
}
