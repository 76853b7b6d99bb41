/*
 * Assembles frames from a byte stream with a state machine held in the action delegate. It waits
 * for the header byte, reads the length byte, then collects data until counter reaches that
 * length. A finished frame is copied out, raised through OnMessage, and the state is reset.
 * Oversized lengths, overruns and any exception while handling a byte also reset, including
 * exceptions from event handlers.
 */
using System;

namespace MELVATIA.StellarSeries.Protocol
{
	public class StellarParser : IParser
	{
		private const int MaxLength = 64;
		private const byte BroadcastId = 0;

		private readonly byte header;
		private readonly byte[] buffer = new byte[MaxLength];
		
		private Action<byte> action;		
		private int counter;
		private int expectedLength;

		public StellarParser(byte header)
					: base()
		{
			this.header = header;
			this.action = WaitForHeader;
		}

		public StellarParser(int address)
					: this((byte)address)
		{
		}

		public StellarParser(global::Elronex.Stellar.DeviceId deviceId)
					: this((byte)deviceId)
		{
		}

		public event EventHandler<MessageReceivedEventArgs> OnMessage;

		private void WaitForHeader(byte data)
		{
			// A parser built with id 0 accepts any byte as a header.
			if(data == header || header == BroadcastId)
			{
				Buffer.SetByte(buffer, counter++, data);
				action = ProcessLength;
			}
		}

		private void ProcessLength(byte data)
		{
			// The length counts the whole frame, header and length bytes included. Length 6 means
			// four more data bytes, and the frame is emitted when counter reaches 6.
			expectedLength = data;

			Buffer.SetByte(buffer, counter++, data);

			if (expectedLength > MaxLength)
			{
				Reset();
			}
			else
			{
				action = ProcessData;
			}			
		}

		private void ProcessData(byte data)
		{
			Buffer.SetByte(buffer, counter++, data);

			// Lengths below 3 never match, since counter is already 3 after the first data byte,
			// so such frames reset below.
			if (counter == expectedLength)
			{
				var messageCopy = CopyMessage();

				var args = new MessageReceivedEventArgs(messageCopy);

				InvokeOnMessage(args);

				Reset();
			}
			else if (counter > expectedLength)
			{
				Reset();
			}
		}

		public void Reset()
		{
			action = WaitForHeader;
			ZeroBuffer();
			expectedLength = 0;
			counter = 0;
		}

		private void ZeroBuffer()
		{
			Array.Clear(buffer, 0, buffer.Length);
		}

		private byte[] CopyMessage()
		{
			var args = new byte[expectedLength];

			Buffer.BlockCopy(buffer, 0, args, 0, expectedLength);

			return args;
		}

		#region IParser Members

		public void Cancel()
		{
		}

		public void EatByte(byte data)
		{
			try
			{
				action(data);
			}
			catch
			{
				Reset();
			}
		}

		public void InvokeOnMessage(MessageReceivedEventArgs e)
		{
			if(OnMessage!= null) OnMessage(this,e);
		}

		#endregion
	}
}
