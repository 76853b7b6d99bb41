/*
 * Takes input one byte at a time through EatByte and reports complete messages through the
 * OnMessage event.
 */
using System;

namespace MELVATIA.StellarSeries
	{
	public interface IParser
		{
		void Cancel();
		void EatByte(byte data);

		event EventHandler<MessageReceivedEventArgs> OnMessage;

		void Reset();
		}
	}
