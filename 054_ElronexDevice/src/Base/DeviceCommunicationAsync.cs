/*
 * Puts a blocking ICommunication behind two locked queues, so callers never touch the device
 * directly. Send only adds to the outgoing queue. After Start, a background thread named "devcom"
 * loops every 50 ms: it sends at most one queued message, then polls the inner communication once
 * with a zero timeout and queues any message it gets. Receive checks the incoming queue every
 * millisecond until a message appears or the timeout passes. Messages sent before Start wait in
 * the queue, and Stop, Dispose and the finalizer all end the thread.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Elronex.Device.Contracts;
using NLog;
using Elronex.Library;

namespace Elronex.Device.Base
{
	public class DeviceCommunicationAsync : ICommunication
	{
		private static readonly NLog.Logger Logger = NLogManager.GetLogger(typeof(DeviceCommunicationAsync));

		// ----- Constructor ------------------------------

		private readonly ICommunication _communication;

		/// <summary>
		/// Only the worker thread calls the inner communication, which does the serializing and the
		/// device I/O.
		/// </summary>
		public DeviceCommunicationAsync(ICommunication communication)
		{
			_communication = communication;
		}

		public DeviceCommunicationAsync(IDevice device,
										IMessageSerializer serializer,
										IMessageDeserializer deserializer,
										IByteBuffer receiveBuffer) :
			this(new DeviceCommunication(device, serializer, deserializer, receiveBuffer))
		{
		}

		~DeviceCommunicationAsync()
		{
			Dispose();
		}

		public void Dispose()
		{
			Stop();
		}

		// ----- Main -----------------------------------------

		private Thread _communicationThread;

		/// <summary>
		/// Starts communication thread
		/// </summary>
		public void Start()
		{
			// A second Start while a thread exists is ignored, so only one worker ever drains the
			// queues.
			if (_communicationThread != null)
				return;

			Logger.Debug("Starting communication thread");

			_communicationThread = new Thread(ExecuteThread);
			// As a background thread it does not keep the process alive on exit.
			_communicationThread.IsBackground = true;
			_communicationThread.Name = "devcom";
			_communicationThread.Start();

			Logger.Info("Communication thread started");
		}

		/// <summary>
		/// Stops communication thread
		/// </summary>
		public void Stop()
		{
			if (_communicationThread == null)
				return;

			Logger.Debug("Aborting communication thread");

			try
			{
				// The worker's loop catches the resulting ThreadAbortException and leaves. The
				// field is cleared in finally even if Abort fails, so a later Start can create a
				// new thread.
				_communicationThread.Abort();
			}
			catch (ThreadStateException ex)
			{
				Logger.DebugException("Error aborting communication thread", ex);
			}
			finally
			{
				_communicationThread = null;
				Logger.Info("Communication thread aborted");
			}
		}

		/// <summary>
		/// Returns the number of received bytes of the last receive operation
		/// </summary>
		public int ReceivedBytes
		{
			get { return 0; }
		}

		/// <summary>
		/// Enqueue message in send queue
		/// </summary>
		/// <param name="message">message to send</param>
		public void Send(IMessage message)
		{
			if (message == null)
				return;

			Logger.Trace(() => String.Format("Sending message: {0}", message.GetType().Name));

			lock (_messagesToSend)
			{
				_messagesToSend.Enqueue(message);
			}
		}

		/// <summary>
		/// Receive next enqueued message
		/// </summary>
		/// <returns>next message in receive queue</returns>
		public IMessage Receive()
		{
			return Receive(-1);
		}

		/// <summary>
		/// Waits until message arrived
		/// </summary>
		/// <param name="timeoutInMilliseconds">Waiting time in milliseconds</param>
		/// <returns>Message received from communication layer</returns>
		public virtual IMessage Receive(int timeoutInMilliseconds)
		{
			// A negative timeout waits about int.MaxValue ms, roughly 24.8 days. With zero,
			// lifetime equals now, so the loop body runs once, sleeps 1 ms and exits.
			if (timeoutInMilliseconds < 0)
				timeoutInMilliseconds = int.MaxValue;

			var lifetime = DateTime.Now.AddMilliseconds(timeoutInMilliseconds);

			do
			{
				lock (_messagesReceived)
				{
					if (_messagesReceived.Count > 0)
						return _messagesReceived.Dequeue();
				}
				Thread.Sleep(1);
			} while (lifetime >= DateTime.Now);

			if (timeoutInMilliseconds != 0)
				Logger.Debug("Timeout occured ({0} msec)", timeoutInMilliseconds);

			return null;
		}

		private readonly Queue<IMessage> _messagesToSend = new Queue<IMessage>();
		private readonly Queue<IMessage> _messagesReceived = new Queue<IMessage>();

		private void ExecuteThread()
		{
			while (true)
			{
				try
				{
					SendNextMessageInQueue();
					ReceiveMessage();
				}
				catch (ThreadAbortException)
				{
					Logger.Info("Discovery thread aborted");
					break;
				}
				catch (Exception ex)
				{
					Logger.FatalException("Discovery thread failed", ex);
				}
				finally
				{
					// This sleep also runs after a failed pass. A send or receive error is logged
					// and retried on the next pass, and the thread keeps running.
					Thread.Sleep(50);
				}
			}
		}

		private void SendNextMessageInQueue()
		{
			IMessage message = null;
			lock (_messagesToSend)
			{
				if (_messagesToSend.Count > 0)
				{
					message = _messagesToSend.Dequeue();
				}
			}

			if (message != null)
			{
				_communication.Send(message);
			}
		}

		private void ReceiveMessage()
		{
			// A zero timeout makes the inner Receive read the device once without waiting, so the
			// thread gets back to sending quickly.
			var message = _communication.Receive(0);
			if (message != null)
			{
				lock (_messagesReceived)
				{
					_messagesReceived.Enqueue(message);
				}
			}
		}
	}
}
