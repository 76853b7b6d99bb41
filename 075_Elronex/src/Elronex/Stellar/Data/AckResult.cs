namespace Elronex.Stellar.Data
	{
	//these are not contiguous on purpose
	public enum AckResult : byte
		{
		/// <summary>
		/// 0x06 and 0x15 are the ASCII ACK and NAK codes. The error codes start at 0x82.
		/// </summary>
		Ack = 0x06,
		Nack = 0x15,
		ChecksumError = 0x82,
		InvalidCommand = 0x83,
		InvalidCommandType = 0x84,
		EepromError = 0x85,
		InvalidData = 0x86,
		InvalidLength = 0x87,
		Busy = 0x88
		};
	}
