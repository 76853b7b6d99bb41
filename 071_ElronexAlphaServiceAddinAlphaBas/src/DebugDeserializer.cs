/*
 * Turns one debug frame into a message. The first four bytes select the frame kind, and the first
 * eight (kind plus length) are skipped to reach the payload. Connect frames ignore their payload,
 * and first-connect frames carry two strings read with TReader. Protocol frames wrap a regular
 * protocol message, which is extracted again and passed to the inherited deserializer. Every other
 * kind, listed in the enum or not, becomes an empty DebugMessage.
 */
using System.IO;
using System.Linq;
using Elronex.Device.AlphaBase;
using Elronex.Device.AlphaBase.Messages;
using Elronex.Device.Contracts;
using Elronex.Library.Delphi;

namespace Elronex.AlphaService.Addin.AlphaBase
{
    public class DebugDeserializer : Deserializer
    {
        public DebugDeserializer(SurrogateDictionary surrogates) : base(surrogates) { }

        public override IMessage FromArray(byte[] bytes)
        {
            if ((bytes == null) || (bytes.Length == 0))
            {
                return null;
            }

            var debugType = (DebugMessageType)System.BitConverter.ToInt32(bytes, 0);
            switch (debugType)
            {
                case DebugMessageType.dmConnect:
                    return new AlphaBaseMessage(new DebugMessageConnect());

                case DebugMessageType.dmFirstConnect:
                    // The payload holds Guid and then SerialId, the order in which DebugSerializer
                    // writes them.
                    return new AlphaBaseMessage(ReceiveMessageFirstConnect(bytes.Skip(8)));

                case DebugMessageType.dmProtocol:
                    return ReceiveProtocolMessage(bytes.Skip(8));

                case DebugMessageType.dmAltairData:
                case DebugMessageType.dmLogText:
                default:
                    return new AlphaBaseMessage(new DebugMessage());
            }
        }

        private DebugMessageFirstConnect ReceiveMessageFirstConnect(System.Collections.Generic.IEnumerable<byte> bytes)
        {
            using (var reader = new TReader(new MemoryStream(bytes.ToArray())))
            {
                return new DebugMessageFirstConnect
                {
                    Guid = reader.ReadString(),
                    SerialId = reader.ReadString()
                };
            }
        }

        private IMessage ReceiveProtocolMessage(System.Collections.Generic.IEnumerable<byte> bytes)
        {
            var memoryStream = new MemoryStream(bytes.ToArray());
            try
            {
                // ExtractNextMessage takes the stream by ref, so the finally disposes whatever
                // stream the variable holds after the call.
                return base.FromArray(AlphaBaseMessageRecognizer.ExtractNextMessage(ref memoryStream));
            }
            finally
            {
                memoryStream.Dispose();
            }
        }
    }
}
