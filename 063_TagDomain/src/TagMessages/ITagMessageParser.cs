/*
 * Builds a tag message from an ELRONEX message type and its bytes.
 */
using System.Collections.Generic;

namespace Tag.Domain.TagMessages
{
    public interface ITagMessageParser
    {
        ITagMessage ParseTagMessage(ELRONEX.MessageType messageType, List<byte> data);
    }
}
