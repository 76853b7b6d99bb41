/*
 * Runs the node's MQTT service bus against a local TLS broker on port 8883, with a second MQTT
 * client acting as the cloud. The tests check traffic in both directions, that a non-JSON publish
 * is tolerated, and that the node reconnects after the broker drops it. Each test starts a test
 * bus and a node bus on a fresh queue name and waits until the client made through
 * RecordingClientFactory reports connected. The cloud client collects everything published under
 * TopicPrefix as "topic payload" strings.
 */
using System;
using System.Collections.Concurrent;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using Elronex.AlphaService.Contracts;
using Elronex.AlphaService.Messages;
using Elronex.AlphaService.Mobile.Mqtt;
using Elronex.AlphaService.Telemetry.Messages;
using Elronex.Library;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Moq;
using Newtonsoft.Json.Linq;
using uPLibrary.Networking.M2Mqtt;

namespace Elronex.AlphaService.Mobile.Tests
{
    /// <summary>
    /// The MQTT bridge through the broker of .ci/setup.d/mosquitto.sh: bus messages marked for the cloud go out as JSON
    /// on the node's topic, and a message published to that topic comes back onto the service bus.
    /// </summary>
    [TestClass]
    public class MqttBridgeTests
    {
        /// <summary>
        /// Folder holding the client.pfx that the node's certificate mock, the cloud client and the
        /// intruder all load.
        /// </summary>
        private const string CertificateFolder = "/tmp/elronex-mqtt/";
        private const string TopicPrefix = "5dbf018c-0a31-43a7-a022-96f998ca69a8/a2/1/d2d7b23c-f9e5-43ba-9cc2-819ba5ff8cad/";

        /// <summary>
        /// Gives a test the MQTT client the node bus creates, so it can poll IsConnected and hook
        /// ConnectionClosed; creation itself is left to the real MqttClientFactory.
        /// </summary>
        private class RecordingClientFactory : IMqttClientFactory
        {
            public IMqttClient Client;

            public IMqttClient Create(IMqttConnectionData connectionData)
            {
                // If Create is called again, the field is overwritten, so it always refers to the
                // latest client made.
                return Client = new MqttClientFactory().Create(connectionData);
            }
        }

        private static X509Certificate2 ClientCertificate()
        {
            return new X509Certificate2(CertificateFolder + "client.pfx", "PFX_PASSWORD_PLACEHOLDER");
        }

        /// <summary>
        /// Polls up to 100 times at 100 ms, about ten seconds, then checks once more so a condition
        /// that came true during the last sleep still counts.
        /// </summary>
        private static bool WaitFor(Func<bool> condition)
        {
            for (var i = 0; i < 100 && !condition(); i++)
            {
                Thread.Sleep(100);
            }
            return condition();
        }

        /// <summary>A bus on the queue of the node's MQTT bus, which is registered under the given client id.</summary>
        private static ServiceBus.ServiceBus StartNode(string clientId, RecordingClientFactory clientFactory, out IDisposable node)
        {
            // Registers the protobuf contracts of the messages assembly with the shared serializer
            // so CommandEcbEcoName can be carried.
            Serializer.Instance.AppendProtoBufsFromAssembly(typeof(CommandEcbEcoName).Assembly);
            var certificate = new Mock<IIotCertificate>();
            // The method group is passed, so the certificate is loaded from the pfx again on each
            // LoadFromFile call.
            certificate.Setup(m => m.LoadFromFile()).Returns(ClientCertificate);
            var shim = new Mock<IDatabaseShim>();
            // Only the given client id gets registration info, and its connection string names the
            // local broker.
            shim.Setup(m => m.GetCloudRegistrationInfo(clientId)).Returns(new RegistrationInfo { IotConnectionString = "localhost" });
            var locator = new Mock<IServiceLocator>();
            locator.Setup(m => m.Resolve<IMqttSerializer>()).Returns(new MqttSerializer());
            locator.Setup(m => m.Resolve<IDatabaseShim>()).Returns(shim.Object);
            locator.Setup(m => m.Resolve<IIotCertificate>()).Returns(certificate.Object);

            // A new Guid in the queue name keeps each test's buses apart from those of other runs.
            var queue = "mqtt.test." + Guid.NewGuid();
            var bus = new ServiceBus.ServiceBus(queue + ".in", queue);
            node = new MqttServiceBusFactory(locator.Object, new MobileSettings { ClientId = clientId, IotPort = 8883 })
                .Create(clientFactory, queue + ".out", queue);
            return bus;
        }

        private static MqttClient Cloud(string clientId, BlockingCollection<string> fromNode)
        {
            // Connects with TLS 1.2 and the shared client certificate; a Connect result of 0 is
            // the broker's acceptance code.
            var cloud = new MqttClient("localhost", 8883, true, null, ClientCertificate(), MqttSslProtocols.TLSv1_2);
            cloud.MqttMsgPublishReceived += (s, e) => fromNode.Add(e.Topic + " " + Encoding.ASCII.GetString(e.Message));
            Assert.AreEqual(0, cloud.Connect(clientId));
            // Subscribes with QoS 1 to every topic under the node's prefix, so whatever the node
            // publishes lands in fromNode.
            cloud.Subscribe(new[] { TopicPrefix + "#" }, new byte[] { 1 });
            return cloud;
        }

        [TestMethod]
        public void CloudMessage_IsPublishedAsJson_AndMessageFromTheCloudArrivesOnTheBus()
        {
            var fromNode = new BlockingCollection<string>();
            var cloud = Cloud("mqtt-test-cloud", fromNode);

            var clientFactory = new RecordingClientFactory();
            var received = new BlockingCollection<CommandEcbEcoName>();
            using (var bus = StartNode("mqtt-test-node", clientFactory, out var node))
            using (node)
            {
                bus.Subscribe<CommandEcbEcoName>((args, message) => received.Add(message));
                Assert.IsTrue(WaitFor(() => clientFactory.Client != null && clientFactory.Client.IsConnected), "node did not connect");
                // A short pause after connecting before anything is sent or published.
                Thread.Sleep(500);

                bus.Send(new CommandEcbEcoName { eco_name = "to the cloud", node_name = "Station 1" });

                Assert.IsTrue(fromNode.TryTake(out var published, 10000), "nothing published");
                // The received string is the topic, a space, then the JSON body, so it must start
                // with the prefix, "eco_name" and an opening brace.
                Assert.IsTrue(published.StartsWith(TopicPrefix + "eco_name {"), published);
                // Takes the text after the first space, parses it as JSON and base64-decodes its
                // payload field; this throws if the body is not in that form.
                var payload = Convert.FromBase64String(JToken.Parse(published.Substring(published.IndexOf(' ') + 1)).SelectToken("payload").Value<string>());

                // The envelope a cloud message needs: an id, a UTC timestamp and the base64 of the
                // MqttSerializer bytes of the message.
                var fromCloud = new JObject
                {
                    ["id"] = Guid.NewGuid().ToString(),
                    ["utc_timestamp"] = DateTime.UtcNow,
                    ["payload"] = Convert.ToBase64String(new MqttSerializer().SerializeMessage(new CommandEcbEcoName { eco_name = "from the cloud" }))
                };
                cloud.Publish(TopicPrefix + "eco_name", Encoding.ASCII.GetBytes(fromCloud.ToString()), 1, false);

                // Arrival on the bus shows the node unwrapped the envelope and deserialized the
                // CommandEcbEcoName.
                Assert.IsTrue(received.TryTake(out var message, 10000), "nothing arrived from the cloud");
                Assert.AreEqual("from the cloud", message.eco_name);
                Assert.IsTrue(payload.Length > 0);
            }
            cloud.Disconnect();
        }

        [TestMethod]
        public void CloudMessageThatIsNoJson_IsDropped_AndTheNextMessageStillArrives()
        {
            var cloud = Cloud("mqtt-nojson-cloud", new BlockingCollection<string>());

            var clientFactory = new RecordingClientFactory();
            var received = new BlockingCollection<CommandEcbEcoName>();
            using (var bus = StartNode("mqtt-nojson-node", clientFactory, out var node))
            using (node)
            {
                bus.Subscribe<CommandEcbEcoName>((args, message) => received.Add(message));
                Assert.IsTrue(WaitFor(() => clientFactory.Client != null && clientFactory.Client.IsConnected), "node did not connect");
                var dropped = 0;
                // Counts closures of the node's connection from here on; the plain-text publish
                // must leave the count at zero.
                clientFactory.Client.ConnectionClosed += (s, e) => dropped++;
                Thread.Sleep(500);

                // A body that is not JSON. The well-formed message after it must still arrive.
                cloud.Publish(TopicPrefix + "eco_name", Encoding.ASCII.GetBytes("hello"), 1, false);
                var fromCloud = new JObject
                {
                    ["id"] = Guid.NewGuid().ToString(),
                    ["utc_timestamp"] = DateTime.UtcNow,
                    ["payload"] = Convert.ToBase64String(new MqttSerializer().SerializeMessage(new CommandEcbEcoName { eco_name = "after the text" }))
                };
                cloud.Publish(TopicPrefix + "eco_name", Encoding.ASCII.GetBytes(fromCloud.ToString()), 1, false);

                Assert.IsTrue(received.TryTake(out var message, 5000), "nothing arrived after the text");
                Assert.AreEqual("after the text", message.eco_name);
                Assert.AreEqual(0, dropped, "the text dropped the connection");
            }
            cloud.Disconnect();
        }

        [TestMethod]
        public void DroppedConnection_ComesBackByItself_AndStatesArePublishedAgain()
        {
            var fromNode = new BlockingCollection<string>();
            var cloud = Cloud("mqtt-reconnect-cloud", fromNode);

            var clientFactory = new RecordingClientFactory();
            using (var bus = StartNode("mqtt-reconnect-node", clientFactory, out var node))
            using (node)
            {
                Assert.IsTrue(WaitFor(() => clientFactory.Client != null && clientFactory.Client.IsConnected), "node did not connect");

                // The broker drops the node's connection when another client logs on under its client id; the node's
                // own connection made again drops that client in turn.
                var intruder = new MqttClient("localhost", 8883, true, null, ClientCertificate(), MqttSslProtocols.TLSv1_2);
                Assert.AreEqual(0, intruder.Connect("mqtt-reconnect-node"));
                Assert.IsTrue(WaitFor(() => !intruder.IsConnected), "node did not connect again");
                // Checks whichever client the factory made last, so a client created again on
                // reconnect is the one tested.
                Assert.IsTrue(WaitFor(() => clientFactory.Client.IsConnected));
                Thread.Sleep(500);

                // Sent only after the reconnect; it must still be published to the cloud under the
                // same topic.
                bus.Send(new CommandEcbEcoName { eco_name = "after the drop", node_name = "Station 1" });

                Assert.IsTrue(fromNode.TryTake(out var published, 10000), "nothing published after the drop");
                StringAssert.StartsWith(published, TopicPrefix + "eco_name {");
                intruder.Disconnect();
            }
            cloud.Disconnect();
        }
    }
}
