/*
 * Surrogates for the clear-memory exchange in the shared AlphaScout framing: the request carries a
 * first page and a page count, and the reply carries a single acknowledgement value.
 */
using System.Diagnostics.Contracts;
using System.IO;
using Elronex.Library.Extensions;
using NLog;

namespace Elronex.Device.TagWriter.Messages
{
    [AlphaScoutMessage(AlphaScoutMessageCommand.RequestClearMemory)]
    class SurrogateAlphaScoutClearMemoryRequest : AlphaScoutMessageSurrogate<AlphaScoutClearMemoryRequest>
    {
        public override void WriteToStream(AlphaScoutClearMemoryRequest messageData, Stream stream)
        {
            // Both values are cut to one byte. With the instrument and command bytes the body is 4
            // long, so one zero pad byte reaches the default minimum of 5.
            stream.WriteByte((byte)messageData.first_page);
            stream.WriteByte((byte)messageData.number_of_pages);
        }

        public override void ReadFromStream(AlphaScoutClearMemoryRequest messageData, Stream stream)
        {
            messageData.first_page = (byte)stream.ReadByte();
            messageData.number_of_pages = (byte)stream.ReadByte();
        }
    }

    /// <summary>
    /// A minimum of 3 fits the instrument, command and ack bytes exactly, so the reply body gets no
    /// padding.
    /// </summary>
    [AlphaScoutMessage(AlphaScoutMessageCommand.ResponseClearMemory, MinContentLength = 3)]
    class SurrogateAlphaScoutClearMemoryResponse : AlphaScoutMessageSurrogate<AlphaScoutClearMemoryResponse>
    {
        public override void WriteToStream(AlphaScoutClearMemoryResponse messageData, Stream stream)
        {
            stream.WriteByte((byte)messageData.ack);
        }

        public override void ReadFromStream(AlphaScoutClearMemoryResponse messageData, Stream stream)
        {
            messageData.ack = stream.ReadByte();
        }
    }
}
