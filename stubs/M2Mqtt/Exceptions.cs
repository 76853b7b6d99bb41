// Stand-in for the M2Mqtt library's exceptions (uPLibrary.Networking.M2Mqtt.Exceptions).
using System;

namespace uPLibrary.Networking.M2Mqtt.Exceptions
{
    public class MqttConnectionException : Exception
    {
        public MqttConnectionException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }

    public class MqttCommunicationException : Exception
    {
        public MqttCommunicationException(string message) : base(message)
        {
        }
    }
}
