/*
 * Byte-level transport that the communication classes open, write to and poll.
 */
using System;

namespace Elronex.Device.Contracts
{
	public interface IDevice : IDisposable
	{
		bool IsOpen { get; }
		bool IsDataAvailable { get; }

		void Open();
		void Close();

		void Send(byte[] bytes);
		byte[] Receive();
	}
}
