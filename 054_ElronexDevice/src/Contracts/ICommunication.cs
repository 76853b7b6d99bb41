using System;

namespace Elronex.Device.Contracts
{
	/// <summary>
	/// Message-level channel; Receive returns null on timeout.
	/// </summary>
	public interface ICommunication : IDisposable
	{
		/// <summary>
		/// Returns the number of received bytes of the last receive operation
		/// </summary>
		int ReceivedBytes { get; }

		/// <summary>
		/// Sends the given message
		/// </summary>
		/// <param name="message">message to send</param>
		void Send(IMessage message);

		/// <summary>
		/// Waits without timeout until a message arrived
		/// </summary>
		/// <returns>IMessage or null</returns>
		IMessage Receive();

		/// <summary>
		/// Waits until message arrived or <paramref name="timeoutInMilliseconds"/> passed
		/// </summary>
		/// <param name="timeoutInMilliseconds">Waiting time in milliseconds</param>
		/// <returns>IMessage or null</returns>
		IMessage Receive(int timeoutInMilliseconds);
	}
}
