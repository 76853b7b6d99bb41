// Stand-in for the M2Mqtt library's MqttClient: a small MQTT 3.1.1 client (CONNECT, SUBSCRIBE, PUBLISH QoS 0/1,
// PUBACK, PINGREQ, DISCONNECT) over TCP or TLS with a client certificate, written from the calls in
// Elronex.AlphaService.Mobile (MqttClientProxy).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using uPLibrary.Networking.M2Mqtt.Exceptions;
using uPLibrary.Networking.M2Mqtt.Messages;

namespace uPLibrary.Networking.M2Mqtt
{
    public enum MqttSslProtocols
    {
        None,
        SSLv3,
        TLSv1_0,
        TLSv1_1,
        TLSv1_2
    }

    public class MqttClient
    {
        private const byte CONNECT = 1, CONNACK = 2, PUBLISH = 3, PUBACK = 4, SUBSCRIBE = 8, SUBACK = 9, PINGREQ = 12, DISCONNECT = 14;
        private const int KEEP_ALIVE_SECONDS = 60;
        private const int TIMEOUT_MS = 30000;

        private readonly string _host;
        private readonly int _port;
        private readonly bool _secure;
        private readonly X509Certificate _clientCert;
        private readonly MqttSslProtocols _sslProtocol;

        private TcpClient _tcpClient;
        private Stream _stream;
        private Thread _receiveThread;
        private Timer _keepAliveTimer;
        private readonly object _writeLock = new object();
        private readonly Dictionary<ushort, byte[]> _acks = new Dictionary<ushort, byte[]>();
        private int _messageId;
        private volatile bool _closing;

        public event EventHandler<MqttMsgPublishEventArgs> MqttMsgPublishReceived;
        public event EventHandler ConnectionClosed;

        /// <summary>
        /// The caCert argument is ignored, so the server certificate gets only the platform's
        /// default validation, while M2Mqtt checks it against the given CA certificate.
        /// </summary>
        public MqttClient(string brokerHostName, int brokerPort, bool secure, X509Certificate caCert, X509Certificate clientCert, MqttSslProtocols sslProtocol)
        {
            _host = brokerHostName;
            _port = brokerPort;
            _secure = secure;
            _clientCert = clientCert;
            _sslProtocol = sslProtocol;
        }

        public bool IsConnected { get; private set; }

        public byte Connect(string clientId)
        {
            try
            {
                _tcpClient = new TcpClient(_host, _port);
                _stream = _tcpClient.GetStream();
                if (_secure)
                {
                    var sslStream = new SslStream(_stream, false);
                    var clientCerts = _clientCert != null ? new X509CertificateCollection { _clientCert } : new X509CertificateCollection();
                    sslStream.AuthenticateAsClient(_host, clientCerts, ToSslProtocols(_sslProtocol), false);
                    _stream = sslStream;
                }
            }
            catch (Exception ex)
            {
                _tcpClient?.Close();
                throw new MqttConnectionException("Exception connecting to the broker", ex);
            }

            // CONNECT: protocol name "MQTT", level 4, clean session, keep alive, client id.
            var body = new MemoryStream();
            WriteString(body, "MQTT");
            body.WriteByte(4);
            body.WriteByte(0x02);
            body.WriteByte(KEEP_ALIVE_SECONDS >> 8);
            body.WriteByte(KEEP_ALIVE_SECONDS & 0xFF);
            WriteString(body, clientId);
            Send(CONNECT << 4, body.ToArray());

            var header = _stream.ReadByte();
            var connack = ReadPayload();
            if (header >> 4 != CONNACK || connack.Length < 2)
                throw new MqttConnectionException("No CONNACK from the broker", null);

            var returnCode = connack[1];
            if (returnCode == 0)
            {
                IsConnected = true;
                _closing = false;
                _receiveThread = new Thread(ReceiveLoop) { IsBackground = true, Name = "MqttClient receive" };
                _receiveThread.Start();
                _keepAliveTimer = new Timer(_ => Ping(), null, KEEP_ALIVE_SECONDS * 500, KEEP_ALIVE_SECONDS * 500);
            }
            else
            {
                _tcpClient.Close();
            }
            return returnCode;
        }

        public void Disconnect()
        {
            _closing = true;
            try
            {
                Send(DISCONNECT << 4, new byte[0]);
            }
            catch (Exception)
            {
                // the connection is gone already
            }
            Close();
        }

        public ushort Subscribe(string[] topics, byte[] qosLevels)
        {
            var id = NextMessageId();
            var body = new MemoryStream();
            body.WriteByte((byte)(id >> 8));
            body.WriteByte((byte)id);
            for (var i = 0; i < topics.Length; i++)
            {
                WriteString(body, topics[i]);
                body.WriteByte(qosLevels[i]);
            }
            // Unlike M2Mqtt, which queues the SUBSCRIBE and returns its id at once, this blocks
            // the caller until the SUBACK arrives. It throws MqttCommunicationException after 30 s
            // or on disconnect.
            SendAndWaitForAck((SUBSCRIBE << 4) | 0x02, body.ToArray(), id);
            return id;
        }

        public ushort Publish(string topic, byte[] message)
        {
            return Publish(topic, message, MqttMsgBase.QOS_LEVEL_AT_MOST_ONCE, false);
        }

        public ushort Publish(string topic, byte[] message, byte qosLevel, bool retain)
        {
            var id = qosLevel > 0 ? NextMessageId() : (ushort)0;
            var body = new MemoryStream();
            WriteString(body, topic);
            if (qosLevel > 0)
            {
                body.WriteByte((byte)(id >> 8));
                body.WriteByte((byte)id);
            }
            body.Write(message, 0, message.Length);
            var header = (PUBLISH << 4) | (qosLevel << 1) | (retain ? 1 : 0);
            // QoS 1 and 2 both block here until a PUBACK, whereas M2Mqtt returns the id at once. A
            // QoS 2 publish gets a PUBREC, which nothing records, so it fails after 30 s instead
            // of running M2Mqtt's PUBREC/PUBREL/PUBCOMP exchange.
            if (qosLevel > 0)
                SendAndWaitForAck(header, body.ToArray(), id);
            else
                Send(header, body.ToArray());
            return id;
        }

        private static SslProtocols ToSslProtocols(MqttSslProtocols protocol)
        {
            switch (protocol)
            {
                case MqttSslProtocols.SSLv3:
                    return SslProtocols.Ssl3;
                case MqttSslProtocols.TLSv1_0:
                    return SslProtocols.Tls;
                case MqttSslProtocols.TLSv1_1:
                    return SslProtocols.Tls11;
                case MqttSslProtocols.TLSv1_2:
                    return SslProtocols.Tls12;
                default:
                    return SslProtocols.None;
            }
        }

        private void ReceiveLoop()
        {
            try
            {
                while (true)
                {
                    var header = _stream.ReadByte();
                    if (header < 0)
                        break;
                    var payload = ReadPayload();
                    switch (header >> 4)
                    {
                        case PUBLISH:
                            ReceivePublish(header, payload);
                            break;
                        case PUBACK:
                        case SUBACK:
                            var id = (ushort)((payload[0] << 8) | payload[1]);
                            lock (_acks)
                            {
                                _acks[id] = payload;
                                Monitor.PulseAll(_acks);
                            }
                            break;
                    }
                }
            }
            catch (Exception)
            {
                // the stream was closed or broke
            }
            Close();
        }

        private void ReceivePublish(int header, byte[] payload)
        {
            var qos = (byte)((header >> 1) & 0x03);
            var topicLength = (payload[0] << 8) | payload[1];
            var topic = Encoding.UTF8.GetString(payload, 2, topicLength);
            var offset = 2 + topicLength;
            if (qos > 0)
            {
                var id = new[] { payload[offset], payload[offset + 1] };
                offset += 2;
                // Any QoS above 0 is answered with PUBACK, where M2Mqtt answers a QoS 2 message
                // with PUBREC.
                Send(PUBACK << 4, id);
            }
            var message = new byte[payload.Length - offset];
            Array.Copy(payload, offset, message, 0, message.Length);
            MqttMsgPublishReceived?.Invoke(this, new MqttMsgPublishEventArgs(topic, message, (header & 0x08) != 0, qos, (header & 0x01) != 0));
        }

        private void Ping()
        {
            try
            {
                Send(PINGREQ << 4, new byte[0]);
            }
            catch (Exception)
            {
                Close();
            }
        }

        private void Close()
        {
            lock (_writeLock)
            {
                if (_stream == null)
                    return;
                _keepAliveTimer?.Dispose();
                _stream.Close();
                _tcpClient.Close();
                _stream = null;
            }
            var wasConnected = IsConnected;
            IsConnected = false;
            if (wasConnected)
                ConnectionClosed?.Invoke(this, EventArgs.Empty);
        }

        private void SendAndWaitForAck(int header, byte[] body, ushort id)
        {
            lock (_acks)
            {
                _acks.Remove(id);
                Send(header, body);
                var until = DateTime.UtcNow.AddMilliseconds(TIMEOUT_MS);
                while (!_acks.ContainsKey(id))
                {
                    var left = until - DateTime.UtcNow;
                    if (left <= TimeSpan.Zero || !IsConnected)
                        throw new MqttCommunicationException("No acknowledge from the broker");
                    Monitor.Wait(_acks, left);
                }
                _acks.Remove(id);
            }
        }

        private void Send(int header, byte[] body)
        {
            var packet = new MemoryStream();
            packet.WriteByte((byte)header);
            var length = body.Length;
            do
            {
                var digit = length % 128;
                length /= 128;
                packet.WriteByte((byte)(length > 0 ? digit | 0x80 : digit));
            } while (length > 0);
            packet.Write(body, 0, body.Length);
            lock (_writeLock)
            {
                if (_stream == null)
                    throw new MqttCommunicationException("Not connected");
                _stream.Write(packet.ToArray(), 0, (int)packet.Length);
                _stream.Flush();
            }
        }

        private byte[] ReadPayload()
        {
            int length = 0, multiplier = 1, digit;
            do
            {
                digit = _stream.ReadByte();
                if (digit < 0)
                    throw new EndOfStreamException();
                length += (digit & 0x7F) * multiplier;
                multiplier *= 128;
            } while ((digit & 0x80) != 0);

            var payload = new byte[length];
            var read = 0;
            while (read < length)
            {
                var n = _stream.Read(payload, read, length - read);
                if (n <= 0)
                    throw new EndOfStreamException();
                read += n;
            }
            return payload;
        }

        private ushort NextMessageId()
        {
            var id = (ushort)(Interlocked.Increment(ref _messageId) % 0xFFFF);
            return id == 0 ? NextMessageId() : id;
        }

        private static void WriteString(Stream stream, string value)
        {
            var bytes = Encoding.UTF8.GetBytes(value);
            stream.WriteByte((byte)(bytes.Length >> 8));
            stream.WriteByte((byte)bytes.Length);
            stream.Write(bytes, 0, bytes.Length);
        }
    }
}
