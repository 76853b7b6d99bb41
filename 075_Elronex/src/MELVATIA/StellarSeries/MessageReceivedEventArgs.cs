/*
 * Carries one complete frame raised by StellarParser's OnMessage event.
 */
using System;

namespace MELVATIA.StellarSeries
{
	public sealed class MessageReceivedEventArgs : EventArgs
	{
		public byte[] Message { get; set; }

		public MessageReceivedEventArgs(byte[] message)
		{
			Message = message;
		}
	}
}
