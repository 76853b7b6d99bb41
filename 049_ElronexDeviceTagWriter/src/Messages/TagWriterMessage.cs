/*
 * Wraps an arbitrary payload object in the base device Message type. Both stream methods throw
 * NotSupportedException, so serialization must go through the surrogate path.
 */
using Elronex.Device.Base;
using System.IO;

namespace Elronex.Device.TagWriter.Messages
{
    public class TagWriterMessage : Elronex.Device.Base.Message
    {
        public object Object { get; set; }

        public override void Write(Stream stream)
        {
            throw new System.NotSupportedException("method Write not supported for TagWriter messages -> see serializer for further information");
        }

        public override void Read(Stream stream)
        {
            throw new System.NotSupportedException("method Read not supported for TagWriter messages -> see deserializer for further information");
        }
    }
}
