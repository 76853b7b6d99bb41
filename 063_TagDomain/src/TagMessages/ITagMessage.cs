/*
 * One tag message with its raw bytes and ELRONEX message type.
 */
using ELRONEX;
using System.Collections.Generic;

namespace Tag.Domain.TagMessages
{
    public interface ITagMessage
    {
        List<byte> Bytes { get; } 

        MessageType MessageType { get; }
    }
}
