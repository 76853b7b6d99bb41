/*
 * Internal contract that builds a transponder from a module interface and its info, and turns a
 * DSFID byte plus raw payload into tag content.
 */
using System.Collections.Generic;
using Tag.Domain.TagMessages;
using Tag.MultiIsoInterface.Tag;

namespace Tag.Domain.Factories
{
    internal interface ITransponderFactory
    {
        ITransponder CreateTransponder(IInternalModuleInterface moduleInterface, ITransponderInfo info);

        ITagContent CreateTagContents(byte dfsid, List<byte> payload);
    }
}
