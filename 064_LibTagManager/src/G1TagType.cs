using System;
using Tag.Domain;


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
        Other,
        // Kinds of G1 tag the writer box (070) and the service add-in (045) tell apart.
        Combi,
        Master,
        Scba,
        SecureMRZ,
        TrustedMRZ,
        SecureMRZTrustedData
    }
}
