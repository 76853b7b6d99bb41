using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Elronex.Library;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Elronex.ServiceBus.Tests
{
    [TestClass]
    public class TcpClientServiceBusTests
    {
        /// <summary>
        /// Test framing only (4-byte length + UTF-8 text); the program uses 030's TcpSerializer.
        /// </summary>
        private class TextSerializer : ITcpSerializer
        {
            public byte[] SerializeMessage(object message)
            {
                var text = Encoding.UTF8.GetBytes((string) message);
                return BitConverter.GetBytes(text.Length).Concat(text).ToArray();
            }

            public IMessageQueueItem DeserializeMessage(byte[] bytes)
            {
                return new MessageQueueItem { Message = Encoding.UTF8.GetString(bytes, 4, bytes.Length - 4), SourceEndpoint = "remote" };
            }

            public byte[] ExtractNextMessage(ref MemoryStream buffer, bool removeBytesRead)
            {
                var all = buffer.ToArray();
                if (all.Length < 4 || all.Length < 4 + BitConverter.ToInt32(all, 0))
                    return null;
                var frame = all.Take(4 + BitConverter.ToInt32(all, 0)).ToArray();
                if (removeBytesRead)
                {
                    buffer = new MemoryStream();
                    buffer.Write(all, frame.Length, all.Length - frame.Length);
                    buffer.Position = 0;
                }
                return frame;
            }
        }

        [TestMethod]
        public void MessageCrossesTheConnectionAndTheOtherSideSeesTheLoss()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var client = new TcpClient();
            client.Connect(IPAddress.Loopback, ((IPEndPoint) listener.LocalEndpoint).Port);
            var accepted = listener.AcceptTcpClient();
            listener.Stop();

            var local = new TcpClientServiceBus(new TcpClientWrapper(client), new TextSerializer());
            using (var remote = new TcpClientServiceBus(new TcpClientWrapper(accepted), new TextSerializer()))
            using (var received = new ManualResetEvent(false))
            using (var lost = new ManualResetEvent(false))
            {
                string text = null;
                local.IsActive = remote.IsActive = true;
                local.Subscribe<string>();
                remote.Subscribe<string>((args, message) =>
                {
                    text = message;
                    received.Set();
                });
                remote.Disconnected += (sender, args) =>
                {
                    if (args.Source == EventArgsTcpServiceBusDisconnected.DisconnectedSource.ConnectionLost)
                        lost.Set();
                };

                local.Send("over the wire");

                Assert.IsTrue(received.WaitOne(TimeSpan.FromSeconds(5)));
                Assert.AreEqual("over the wire", text);

                local.Dispose();
                Assert.IsTrue(lost.WaitOne(TimeSpan.FromSeconds(5)));
            }
        }
    }
}
