/*
 * Builds the debug frames that DebugDeserializer reads back. The first object of the
 * AlphaBaseMessage picks the kind. A connect message becomes a fixed integer payload, and a
 * first-connect message becomes its Guid and SerialId strings. Anything else becomes the inherited
 * serializer's bytes. The payload goes to a temporary stream and is then prefixed with the 4-byte
 * kind and the 4-byte payload length.
 */
using System;
using System.IO;
using System.Linq;
using Elronex.Device.AlphaBase;
using Elronex.Device.Contracts;
using Elronex.Library.Delphi;

namespace Elronex.AlphaService.Addin.AlphaBase
{
    public class DebugSerializer : Serializer
    {
        public DebugSerializer(SurrogateDictionary surrogates) : base(surrogates) { }

        public override byte[] ToArray(IMessage message)
        {
            // The message must be an AlphaBaseMessage with at least one object, since First throws
            // on an empty sequence.
            var msgObject = (((Device.AlphaBase.Messages.AlphaBaseMessage)message).Objects.First());
            var messageMemoryStream = new MemoryStream();
            using (var writer = new TWriter(messageMemoryStream))
            {
                if (msgObject is DebugMessageConnect)
                {
                    writer.Write(4711);
                }
                else if (msgObject is DebugMessageFirstConnect)
                {
                    writer.Write((msgObject as DebugMessageFirstConnect).Guid);
                    writer.Write((msgObject as DebugMessageFirstConnect).SerialId);
                }
                else
                {
                    writer.Write((byte[])base.ToArray(message));
                }
                // Flushed before the payload length is taken for the header.
                writer.Flush();

                var resultMemoryStream = new MemoryStream();
                using (var resultWriter = new BinaryWriter(resultMemoryStream))
                {
                    if (msgObject is DebugMessageConnect)
                    {
                        resultWriter.Write((int)DebugMessageType.dmConnect);
                    }
                    else if (msgObject is DebugMessageFirstConnect)
                    {
                        resultWriter.Write((int)DebugMessageType.dmFirstConnect);
                    }
                    else
                    {
                        resultWriter.Write((int)DebugMessageType.dmProtocol);
                    }
                    // Example: a 10-byte payload yields an 18-byte frame, 4 + 4 + 10.
                    resultWriter.Write((int)messageMemoryStream.Length);
                    resultWriter.Write(messageMemoryStream.ToArray());
                    resultWriter.Flush();

                    return resultMemoryStream.ToArray();
                }
            }
        }
    }
}
