using Bootloader.Translator;
using Elronex.MessageHandling;
using Elronex.NetworkProtocols;
using NetworkFrames;

namespace MessageHandling
{
    /// <summary>
    /// A communication stream whose framer, protocol and translator are swapped per device on one link.
    /// </summary>
    public interface ISwitchableNetworkLayer : ICommunicationStream
    {
        void SetNetworkLayer(IIspFramer framer, INetworkProtocol protocol, ITranslator translator);
    }
}
