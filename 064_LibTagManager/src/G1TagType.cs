using System;
using Tag.Domain;
using Tag.Domain.TagRecords;


namespace Lib.TagManager
{
    /// <summary>
    /// Type of G1 Tag
    /// </summary>
    public enum G1TagType
    {
        /// <summary>
        /// None means no tag; polling raises lost events on a change to this value.
        /// </summary>
        None = 0,
        G1Tag,
        Asset,
        Other
    }
}
