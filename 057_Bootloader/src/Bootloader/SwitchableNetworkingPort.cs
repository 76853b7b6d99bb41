/*
 * Wraps a switchable network layer so one object serves both as an IPort and as that layer. Every
 * call, including Dispose and SetNetworkLayer, is forwarded unchanged to the wrapped instance.
 */
using Bootloader.Translator;
using MessageHandling;
using Elronex.MessageHandling;
using NetworkFrames;
using Elronex.NetworkProtocols;

namespace Bootloader
{
    public class SwitchableNetworkingPort : IPort, MessageHandling.ISwitchableNetworkLayer
    {
        private readonly MessageHandling.ISwitchableNetworkLayer communicationStream;

        public SwitchableNetworkingPort(MessageHandling.ISwitchableNetworkLayer communicationStream)
        {
            this.communicationStream = communicationStream;
        }

        /// <summary>
        /// This class keeps no disposed flag, so every Dispose call reaches the wrapped layer.
        /// </summary>
        public void Dispose()
        {
            communicationStream.Dispose();
        }

        public void Write(Command command)
        {
            communicationStream.Write(command);
        }

        public object Read()
        {
            return communicationStream.Read();
        }

        public bool Open()
        {
            return communicationStream.Open();
        }

        /// <summary>
        /// The framer, protocol and translator are handed straight to the wrapped layer; this class
        /// keeps none of them.
        /// </summary>
        public void SetNetworkLayer(IIspFramer framer, INetworkProtocol protocol, ITranslator translator)
        {
            communicationStream.SetNetworkLayer(framer, protocol, translator);
        }
    }
}
