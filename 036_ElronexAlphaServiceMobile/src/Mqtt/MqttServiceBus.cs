/*
 * Connects the internal service bus to an MQTT broker. Outgoing messages the serializer accepts
 * are wrapped in a JSON envelope with id, UTC timestamp and base64 payload, then published on a
 * topic built from two fixed GUIDs and the message type. Incoming publishes are unwrapped the same
 * way, deserialized and passed on, except those whose id this bus published itself. The client
 * exists only while registered, Invalidate rebuilds it, and OnIdle connects it and prunes old
 * published ids, all three under _lockObject.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Security.Authentication;
using System.Text;
using Elronex.ServiceBus;
using NLog;
using Elronex.AlphaService.Messages;
using Elronex.Library;
using Elronex.Library.Extensions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using uPLibrary.Networking.M2Mqtt.Exceptions;

namespace Elronex.AlphaService.Mobile.Mqtt
{
    /// <summary>
    /// "Each AWS IoT account has an assigned data endpoint address. You can find this address in the AWS IoT console or by using the describe-end-point command in the AWS CLI."
    /// https://docs.aws.amazon.com/iot/latest/developerguide/protocols.html#mqtt
    /// 
    /// All communication is based on the data endpoint however AWS IoT data endpoint has a 
    /// topic that can be formed in a defined way and depend on information the entity has.
    /// </summary>
    public class MqttServiceBus : ServiceBus.ServiceBus, IMqttServiceBus, IIdleNotification
    {
        /// <summary>
        /// Fixed topic segments placed between the customer and incident ids by BuildTopicName.
        /// </summary>
        private const string AwsTopicApplicationPart = "a2";
        private const string AwsTopicVersionPart = "1";

        private static readonly NLog.Logger Logger = LogManager.GetLogger("Elronex.AlphaService.Mobile.Mqtt.MqttServiceBus");

        /// <summary>
        /// Null while unregistered or after a failed creation.
        /// </summary>
        private IMqttClient _mqtt;
        private readonly IMqttSerializer _serializer;
        private DateTime _cleanupLastTime;
        /// <summary>
        /// True after a Disconnect message or when no client exists, and it blocks both
        /// reconnecting in OnIdle and publishing. CreateMqtt resets it according to whether a
        /// client was built.
        /// </summary>
        private bool _connectionNotAvailable;
        /// <summary>
        /// Time of the last failed connect; a reconnect waits until this is older than the
        /// reconnect interval.
        /// </summary>
        private DateTime _connectFailedTime;
        
        private readonly IServiceLocator _serviceLocator;
        private readonly IMqttConnectionData _connectionData;
        private readonly IMqttClientFactory _mqttClientFactory;

        // Customer id of Mobile HHT VC
        private readonly Guid customerId = new Guid("5DBF018C-0A31-43A7-A022-96F998CA69A8");
        // Incident id of Mobile HHT VC
        private readonly Guid incidentId = new Guid("D2D7B23C-F9E5-43BA-9CC2-819BA5FF8CAD");
        
        /// <summary>
        /// Cleanup passes run 10 s apart, a published id is forgotten after 5 minutes, and a failed
        /// connect waits 10 s before the next try.
        /// </summary>
        private readonly int _cleanupIntervalInMSec = 10000;
        private readonly int _cleanupTimeoutInMSec = 300000;
        private readonly int _reconnectIntervalInMSec = 10000;

        /// <summary>
        /// Ids of messages published here, with the local publish time; incoming messages with
        /// these ids are dropped as echoes.
        /// </summary>
        private readonly IDictionary<Guid, DateTime> _sendMessageIds = new ConcurrentDictionary<Guid, DateTime>();

        private readonly object _lockObject = new object();

        #region messages

        internal class MessageMqttConnectionClosed { public MessageMqttConnectionClosed() { } }
        internal class MessageDisconnect { public MessageDisconnect() { } }
        internal class MessageMqttTryReconnect { public MessageMqttTryReconnect() { } }

        #endregion
        
        #region constructor/destructor

        public MqttServiceBus(IServiceLocator serviceLocator, IMqttClientFactory mqttClientFactory, string nameOfEndpoint, string messageQueueName, IMessageQueueFactory messageQueueFactory, IMqttConnectionData connectionData) 
            : base(nameOfEndpoint, messageQueueName, messageQueueFactory)
        {
            _serviceLocator = serviceLocator;
            _connectionData = connectionData;
            _serializer = _serviceLocator.Resolve<IMqttSerializer>();
            _mqttClientFactory = mqttClientFactory;
            
            // Runs without the lock, since no other thread can reach this object during
            // construction.
            CreateMqtt();

            Subscribe<MessageMqttTryReconnect>(ProcessMessageMqttTryReconnect);
            Subscribe<MessageDisconnect>(ProcessMessageDisconnect);
            Subscribe<object>(ProcessMessage);

        }

        protected override void Dispose(bool disposing)
        {
            lock (_lockObject)
            {
                // Disconnects and unhooks the client under the lock, so no OnIdle connect
                // overlaps, before the base bus is disposed.
                DisposeMqtt();
            }

            base.Dispose(disposing);
        }

        #endregion

        #region public methods

        public void Disconnect()
        {
            Send(new MessageDisconnect());
        }

        public void Invalidate()
        {
            // The connection data is refreshed before the client is rebuilt, so CreateMqtt sees
            // the new registration state.
            _connectionData.Invalidate();

            // OnIdle connects under the same lock (as Dispose disposes), so it never connects the client
            // thrown away here nor reads it once cleared.
            lock (_lockObject)
            {
                CreateMqtt();
            }
        }

        #endregion

        #region private methods

        private void MqttConnectionClosed(object sender, EventArgs e)
        {
            Logger.Warn("Connection lost");

            // Only logs and notifies; the next OnIdle reconnects once the client reports that it
            // is disconnected.
            Send(new MessageMqttConnectionClosed());
        }

        private void MqttPublishReceived(object sender, MqttMsgPublishEventArgs e)
        {
            if (e.Message == null) return;

            Logger.Trace(() => $"Device {Endpoint} received json data: {e.Message.ToHex()}");

            // Bytes above 127 decode to '?', which does not matter for the ASCII-only envelope
            // that Send writes.
            var json = Encoding.ASCII.GetString(e.Message);

            Logger.Trace(() => $"Device {Endpoint} received json: {json}");

            byte[] dataBytes;
            try
            {
                var root = JToken.Parse(json);

                // An "id" that is missing or not a GUID throws here and the message is dropped.
                var id = new Guid(root.SelectToken("id").Value<string>());

                // An id this bus published means the message is its own, echoed back on a
                // subscribed topic, so it is not delivered again.
                if (_sendMessageIds.ContainsKey(id)) { return; }

                var payload = root.SelectToken("payload").Value<string>();

                // Base64 that fails to decode, or a missing payload, throws and is caught below
                // like any parse error.
                dataBytes = Convert.FromBase64String(payload);
            }
            catch (Exception ex)
            {
                Logger.Warn($"Device {Endpoint} received an unreadable message: {ex.Message}");
                return;
            }

            Logger.Trace(() => $"Device {Endpoint} received payload data: {dataBytes.ToHex()}");

            // Deserialization runs outside the try, so its exceptions are not caught here.
            var serializable = _serializer.DeserializeMessage(dataBytes);

            Logger.Trace($"Message deserialized: {serializable}");

            Send(serializable);
        }

        /// <summary>
        /// Yields customerId/a2/1/incidentId/messageType, with the GUIDs in their default lowercase
        /// hyphenated form. For a type "Ping" that is
        /// "&lt;customerId&gt;/a2/1/&lt;incidentId&gt;/Ping". Publishing and subscribing both use
        /// it, so a message type maps to the same topic in both directions.
        /// </summary>
        private string BuildTopicName(string messageType)
        {
            var sb = new StringBuilder();

            //Customer ID/Application ID/Version/Incident ID/MessageTypeID
            sb.Append(customerId);
            sb.Append('/');
            sb.Append(AwsTopicApplicationPart);
            sb.Append('/');
            sb.Append(AwsTopicVersionPart);
            sb.Append('/');
            sb.Append(incidentId);
            sb.Append('/');
            sb.Append(messageType);

            return sb.ToString();
        }

        private void CleanUp()
        {
            // Runs only when the last pass is older than the 10 s cleanup interval.
            if (_cleanupLastTime.IsOlderThan(_cleanupIntervalInMSec))
            {
                try
                {
                    lock (_lockObject)
                    {
                        // The matching keys are copied to a list first, so no entry is removed
                        // while the query is still enumerating the dictionary.
                        foreach (var key in _sendMessageIds.Where(pair => pair.Value.IsOlderThan(_cleanupTimeoutInMSec)).Select(pair => pair.Key).ToList())
                        {
                            _sendMessageIds.Remove(key);
                        }
                    }
                }
                finally
                {
                    // Set in finally, so even a pass that fails waits a full interval before the
                    // next one.
                    _cleanupLastTime = DateTime.Now;
                }
            }
        }

        private void CreateMqtt()
        {
            // Any previous client is disconnected and unhooked first, so only one client reports
            // into this bus.
            DisposeMqtt();

            try
            {
                // Unregistered connection data yields no client, and a factory exception is logged
                // and also leaves none.
                _mqtt = _connectionData.IsRegistered ? _mqttClientFactory.Create(_connectionData) : null;
            }
            catch (Exception e)
            {
                Logger.ErrorException($"Failed creating MQTT client: {e.Message}", e);
                _mqtt = null;
            }

            // A fresh client clears a previous Disconnect request, so rebuilding after Invalidate
            // lets OnIdle connect again.
            _connectionNotAvailable = _mqtt == null;

            if (_mqtt != null)
            {
                Logger.Info("MQTT client created {0}:{1}", _connectionData.ConnectionString, _connectionData.Port);

                _mqtt.ConnectionClosed += MqttConnectionClosed;
                _mqtt.MqttMsgPublishReceived += MqttPublishReceived;
            }
        }

        private void DisposeMqtt()
        {
            if (_mqtt != null)
            {
                Logger.Info("Disconnecting MQTT client");

                if (_mqtt.IsConnected)
                {
                    _mqtt.Disconnect();
                }

                // Unhooking keeps late events from a replaced client out of this bus.
                _mqtt.ConnectionClosed -= MqttConnectionClosed;
                _mqtt.MqttMsgPublishReceived -= MqttPublishReceived;

                _mqtt = null;
            }
        }

        public void OnIdle()
        {
            CleanUp();

            lock (_lockObject)
            {
                ConnectMqtt();
            }
        }

        private void ConnectMqtt()
        {
            if (_mqtt == null) { return; }

            // Connects when the client is down and no disconnect was asked for, after a failed attempt
            // only once the reconnect interval has passed; the subscription below runs only after a
            // new connection.
            if (!_connectionNotAvailable && !_mqtt.IsConnected && _connectFailedTime.IsOlderThan(_reconnectIntervalInMSec))
            {
                Logger.Info("Connecting with client id: {0}", _connectionData.ClientId);
                
                // The MqttClient throws MqttConnectionException when there is something wrong with the connection process.
                // There are some scenarios where user cannot connect to the broker or keep the BAD connection. Nevertheless,
                // for the app not to crash, a try/catch statement is to be used.            
                // If it's because something wrong with the connection, those following code will never be executed which means
                // that the _mqtt.IsConnected is false, a reconnection action will take place.
                try
                {
                    _mqtt.Connect(_connectionData.ClientId);
                }
                catch (MqttConnectionException e)
                {
                    // Only a TLS authentication failure is logged here, and the check below deals
                    // with the outcome. Exceptions of any other type propagate out of OnIdle.
                    if (e.InnerException is AuthenticationException)
                    {
                        Logger.Error("Revoked or invalid certificate! ({0})", e.InnerException.Message);
                    }
                }

                if (!_mqtt.IsConnected)
                {
                    Logger.Info("Connection not opened -> closing");
                    // Records the failure time, so the next attempt waits at least the 10 s
                    // reconnect interval.
                    _connectFailedTime = DateTime.Now;

                    Send(new MessageMqttConnectionClosed());
                    return;
                }

                // One topic per receivable message name, built like the publish topics; every
                // topic is subscribed with at-least-once QoS.
                var topics = _serializer.GetDeserializableMessageNames().Select(x => BuildTopicName(x)).ToArray();

                var topicQos = topics.Select(x => MqttClientProxy.QOS_LEVEL_AT_LEAST_ONCE).ToArray();

                _mqtt.Subscribe(topics, topicQos);

                if (topics.Length == 0)
                {
                    Logger.Warn("No topics to subscribe");
                }
                else
                {
                    Logger.Info("Subscribing {0} topics", topics.Length);
                }

                if (Logger.IsTraceEnabled)
                {
                    foreach (var topic in topics)
                    {
                        Logger.Trace("Subscribing topic: {0}", topic);
                    }
                }
            }
        }

        #endregion

        #region message processing

        private void ProcessMessageMqttTryReconnect(IMessageArgs args, MessageMqttTryReconnect message)
        {
            // Clears the Disconnect block so OnIdle may connect again.
            _connectionNotAvailable = false;
        }

        private void ProcessMessageDisconnect(IMessageArgs args, MessageDisconnect message)
        {
            Logger.Info("Disconnecting connection {0}", Endpoint);

            // Set before disconnecting, so neither OnIdle nor ProcessMessage uses the connection
            // afterwards.
            _connectionNotAvailable = true;

            if (_mqtt != null)
            {
                _mqtt.Disconnect();
            }

            Reply(new MessageMqttConnectionClosed());
        }

        private void ProcessMessage(IMessageArgs args, object message)
        {
            // While the link is down (OnIdle reconnects it) outgoing messages are discarded.
            if (_connectionNotAvailable || _mqtt == null || !_mqtt.IsConnected) { return; }

            // Only messages the serializer accepts are published; the rest are skipped without
            // notice.
            if (!_serializer.CanSerialize(message)) { return; }
            
            // The bus message id and UTC timestamp go into the envelope, and MqttPublishReceived
            // later uses the id to spot the echo.
            Send(args.Id, args.TimestampUtc, _serializer.GetTopicName(message), _serializer.SerializeMessage(message));
        }

        private void Send(Guid messageId, DateTime utcTimestamp, string messageType, byte[] bytes)
        {
            // A null or empty serialization publishes nothing and records no id.
            if (bytes == null || bytes.Length == 0) return;

            var publishTopic = BuildTopicName(messageType);

            Logger.Trace(() => $"Device {publishTopic} sending payload data: {bytes.ToHex()}");

            var payload = Convert.ToBase64String(bytes);

            var sb = new StringBuilder();

            // payload string example:
            // {
            //  "id" : "sample-id",
            //  "utc_timestamp" : "2016-12-14T10:40:00-0800",
            //  "payload" : "aGl0aGVyZQ=="
            // }

            using (JsonTextWriter writer = new JsonTextWriter(new System.IO.StringWriter(sb)))
            {
                // Properties are written in the order id, utc_timestamp, payload; the Guid goes
                // out in string form and the timestamp in Json.NET's default date format.
                writer.Formatting = Formatting.Indented;
                writer.WriteStartObject();

                writer.WritePropertyName("id");
                writer.WriteValue(messageId);

                writer.WritePropertyName("utc_timestamp");
                writer.WriteValue(utcTimestamp);

                writer.WritePropertyName("payload");
                writer.WriteValue(payload);

                writer.WriteEndObject();
            }

            var json = sb.ToString();

            Logger.Trace(() => $"Device {publishTopic} sending json: {json}");

            // Every character here (property names, GUID, date, base64, whitespace) is ASCII, so
            // the ASCII encoding loses nothing.
            var jsonBytes = Encoding.ASCII.GetBytes(json);

            Logger.Trace(() => $"Device {publishTopic} sending json data: {jsonBytes.ToHex()}");

            try
            {
                _mqtt.Publish(publishTopic, jsonBytes);

                // The id is recorded only after a successful publish. IDictionary.Add throws for
                // an id already present, and the catch below logs and rethrows that.
                _sendMessageIds.Add(messageId, DateTime.Now);
            }
            catch (Exception e)
            {
                Logger.FatalException($"Failed writing bytes (device: {publishTopic}).", e);
                // The exception reaches the caller after logging, and when the publish itself
                // fails the id stays unrecorded.
                throw;
            }
        }

        #endregion
    }
}
