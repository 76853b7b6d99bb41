/*
 * Wraps the M2Mqtt MqttClient behind IMqttClient. It translates its own SSL protocol and QoS enums
 * to the library's values and re-raises the library's publish and connection-closed events with
 * this assembly's event args. The public constructor builds the library client and hooks both
 * events. The private one leaves the client null, so that the static QoS properties can call the
 * mapping method.
 */
using System;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using uPLibrary.Networking.M2Mqtt;
using uPLibrary.Networking.M2Mqtt.Messages;

namespace Elronex.AlphaService.Mobile.Mqtt
{
    internal class MqttClientProxy : IMqttClient
    {
        /// <summary>
        /// Mirrors the library's SSL protocol choices; None, and any value outside the switch
        /// below, maps to the library's None.
        /// </summary>
        public enum MqttSslProtocols
        {
            None,
            SSLv3,
            TLSv1_0,
            TLSv1_1,
            TLSv1_2
        }

        /// <summary>
        /// Each value maps to the library's QoS byte of the same meaning, and an unlisted value
        /// falls back to at-most-once.
        /// </summary>
        public enum QosLevels
        {
            AtLEastOnce,
            AtMostOnce,
            ExactlyOnce,
            GrantedFailure,
        }

        public event EventHandler<MqttMsgPublishEventArgs> MqttMsgPublishReceived;
        public event EventHandler<EventArgs> ConnectionClosed;

        private readonly MqttClient _mqttClient;

        /// <summary>
        /// Each read builds a throwaway instance through the private constructor just to run the
        /// virtual mapping, so these return library QoS bytes with no broker client involved.
        /// </summary>
        public static byte QOS_LEVEL_AT_LEAST_ONCE => new MqttClientProxy().GetMqttClientQosLevel(QosLevels.AtLEastOnce);
        public static byte QOS_LEVEL_AT_MOST_ONCE => new MqttClientProxy().GetMqttClientQosLevel(QosLevels.AtMostOnce);
        public static byte QOS_LEVEL_EXACTLY_ONCE => new MqttClientProxy().GetMqttClientQosLevel(QosLevels.ExactlyOnce);
        public static byte QOS_LEVEL_GRANTED_FAILURE => new MqttClientProxy().GetMqttClientQosLevel(QosLevels.GrantedFailure);

        protected virtual byte GetMqttClientQosLevel(QosLevels qosLevel)
        {
            switch (qosLevel)
            {
                case QosLevels.AtLEastOnce:
                    return MqttMsgBase.QOS_LEVEL_AT_LEAST_ONCE;
                case QosLevels.AtMostOnce:
                    return MqttMsgBase.QOS_LEVEL_AT_MOST_ONCE;
                case QosLevels.ExactlyOnce:
                    return MqttMsgBase.QOS_LEVEL_EXACTLY_ONCE;
                case QosLevels.GrantedFailure:
                    return MqttMsgBase.QOS_LEVEL_GRANTED_FAILURE;
            }

            return MqttMsgBase.QOS_LEVEL_AT_MOST_ONCE;
        }

        private MqttClientProxy()
        {
        }

        public MqttClientProxy(string brokerHostName, int brokerPort, bool secure, X509Certificate2 clientCertificate, MqttSslProtocols sslProtocol)
        {
            // The library client gets no CA certificate, only the client certificate, plus the
            // chosen protocol converted to the library's enum.
            _mqttClient = new MqttClient(brokerHostName, brokerPort, secure, null, clientCertificate, ConvertMqttSslProtocolToMqttClient(sslProtocol));

            _mqttClient.MqttMsgPublishReceived += delegate (object sender, global::uPLibrary.Networking.M2Mqtt.Messages.MqttMsgPublishEventArgs args)
            {
                // The sender passed on is the library client, not this proxy, and the args are
                // copied field by field into this assembly's type.
                MqttMsgPublishReceived?.Invoke(sender, ConvertMqttMsgPublishEventArgsFromMqttClient(args));
            };

            _mqttClient.ConnectionClosed += delegate (object sender, EventArgs args)
            {
                ConnectionClosed?.Invoke(sender, args);
            };
        }

        /// <summary>
        /// False for an instance without a library client, such as those built by the static QoS
        /// properties.
        /// </summary>
        public virtual bool IsConnected => _mqttClient != null && _mqttClient.IsConnected;

        public virtual byte Connect(string clientId)
        {
            // Returns the library's connect result code, or 0 when there is no library client.
            return _mqttClient?.Connect(clientId) ?? (byte)0;
        }

        public virtual void Disconnect()
        {
            _mqttClient.Disconnect();
        }

        public virtual ushort Subscribe(string[] topics, byte[] qosLevels)
        {
            // An empty topic list returns 0 without calling the library.
            return topics.Any() ? _mqttClient.Subscribe(topics, qosLevels) : (ushort)0;
        }

        public virtual ushort Publish(string topic, byte[] message)
        {
            return _mqttClient.Publish(topic, message);
        }

        private MqttMsgPublishEventArgs ConvertMqttMsgPublishEventArgsFromMqttClient(global::uPLibrary.Networking.M2Mqtt.Messages.MqttMsgPublishEventArgs args)
        {
            return new MqttMsgPublishEventArgs(args.Topic,args.Message,args.DupFlag, args.QosLevel, args.Retain);
        }

        private global::uPLibrary.Networking.M2Mqtt.MqttSslProtocols ConvertMqttSslProtocolToMqttClient(MqttSslProtocols protocols)
        {
            switch (protocols)
            {
                case MqttSslProtocols.SSLv3:
                    return global::uPLibrary.Networking.M2Mqtt.MqttSslProtocols.SSLv3;
                case MqttSslProtocols.TLSv1_0:
                    return global::uPLibrary.Networking.M2Mqtt.MqttSslProtocols.TLSv1_0;
                case MqttSslProtocols.TLSv1_1:
                    return global::uPLibrary.Networking.M2Mqtt.MqttSslProtocols.TLSv1_1;
                case MqttSslProtocols.TLSv1_2:
                    return global::uPLibrary.Networking.M2Mqtt.MqttSslProtocols.TLSv1_2;
                default:
                    return global::uPLibrary.Networking.M2Mqtt.MqttSslProtocols.None;
            }
        }
    }
}
