/*
 * Contract for one received frame: its raw bytes, the messages it carries, a validity check and
 * the ReST kind of the exchange.
 */
namespace M1.Domain
{
    using System.Collections.Generic;
    using ELRONEX;

    public interface ILinkData
    {
        byte[] Data { get; }

        IEnumerable<LinkMessage> MessageList();

        bool Valid { get; }

        IOLinkRestType RestType { get; }
    }
}
