/*
 * Exposes a received link frame's raw bytes, its contained messages, its validity and its rest
 * type.
 */
using System.Collections.Generic;
using ELRONEX;

namespace Elronex.Domain
{
    public interface ILinkData
    {
        byte[] Data { get; }
        IEnumerable<LinkMessage> MessageList();
        bool Valid { get; }
        IOLinkRestType RestType { get; }
    }
}
