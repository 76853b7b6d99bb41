using System;
using System.Threading;
using Elronex.Device.Contracts;
using NLog;
using Elronex.Library;

namespace Elronex.Device.Base
{
	/// <summary>
	/// Serializes <see cref="IMessage"/> to bytes
	/// </summary>
	public class SimpleSerializer : IMessageSerializer
	{
		/// <summary>
		/// Throws if message is null, since ToArray is called on it directly.
		/// </summary>
		public byte[] ToArray(IMessage message)
		{
			return message.ToArray();
		}
	}

	/// <summary>
	/// Synchronous communication: serializes messages for the device and rebuilds messages from the
	/// bytes collected in the receive buffer.
	/// </summary>
	public class DeviceCommunication : ICommunication
	{
		private static readonly NLog.Logger Logger = NLogManager.GetLogger(typeof(DeviceCommunication));

		private readonly IDevice _device;
		private readonly IMessageSerializer _serializer;
		private readonly IMessageDeserializer _deserializer;
		private readonly IByteBuffer _receiveBuffer;

		public DeviceCommunication(IDevice device,
			                       IMessageSerializer serializer, IMessageDeserializer deserializer,
			                       IByteBuffer receiveBuffer)
		{
			_device = device;
			_serializer = serializer;
			_deserializer = deserializer;
			_receiveBuffer = receiveBuffer;
		}

		/// <summary>
		/// Returns the number of received bytes of the last receive operation
		/// </summary>
		public int ReceivedBytes { get; private set; }

		/// <summary>
		/// Sends the given message
		/// </summary>
		/// <param name="message">message to send</param>
		public virtual void Send(IMessage message)
		{
			if (message == null)
				return;

			Logger.Trace(() => String.Format("Sending message: {0}", message));
			_device.Send(_serializer.ToArray(message));
		}

		/// <summary>
		/// Waits without timeout until a message arrived
		/// </summary>
		/// <returns>IMessage or null</returns>
		public virtual IMessage Receive()
		{
			return Receive(-1);
		}

		/// <summary>
		/// Waits until message arrived or <paramref name="timeoutInMilliseconds"/> passed
		/// </summary>
		/// <param name="timeoutInMilliseconds">Waiting time in milliseconds</param>
		/// <returns>IMessage or null</returns>
		public virtual IMessage Receive(int timeoutInMilliseconds)
		{
			// A negative timeout waits about int.MaxValue ms.
			if (timeoutInMilliseconds < 0)
				timeoutInMilliseconds = int.MaxValue;

			// Reset per call so ReceivedBytes only counts bytes of this receive operation.
			ReceivedBytes = 0;

			var lifetime = DateTime.Now.AddMilliseconds(timeoutInMilliseconds);

			do
			{
				var receivedBytes = _device.Receive();

				// push even when empty (allow "wait" for more)
				_receiveBuffer.Push(receivedBytes);

				if (receivedBytes != null)
				{
					ReceivedBytes += receivedBytes.Length;
				}

				// Subclasses can override this to wait for a complete frame before deserializing.
				if (CanTryDeserializeMessage(receivedBytes))
				{
					var returnValue = DeserializeMessage();
					if (returnValue != null)
					{
						Logger.Trace(() => String.Format("Message received: {0}", returnValue));

						return returnValue;
					}
				}

				// With timeout 0 the device is read exactly once.
				if (timeoutInMilliseconds == 0) // not blocking
					break;

				Thread.Sleep(1); // just to reduce cpu intensity allow other tasks to run
			} while (lifetime >= DateTime.Now);

			// Non-blocking calls return null silently because an empty result is expected there.
			if (timeoutInMilliseconds != 0)
				Logger.Debug("Timeout occured ({0} msec)", timeoutInMilliseconds);

			return null;
		}

		protected virtual IMessage DeserializeMessage()
		{
			// Pops the buffered bytes and hands them to the deserializer; a null result keeps the
			// loop waiting.
			return _deserializer.FromArray(_receiveBuffer.Pop());
		}

		protected virtual bool CanTryDeserializeMessage(byte[] receivedBytes)
		{
			return receivedBytes != null;
		}

		public void Dispose()
		{
		}
	}
}
