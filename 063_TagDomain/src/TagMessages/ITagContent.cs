/*
 * A tag's messages as a list, plus its ELRONEX type and payload.
 */
using ELRONEX;
using System.Collections.Generic;

namespace Tag.Domain.TagMessages
{
    public interface ITagContent : IList<ITagMessage>
    {
        TagType TagType { get; }

        List<byte> TagTypePayload { get; }
    }
}
