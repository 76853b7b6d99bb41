using System;
using Tag.Domain.TagMessages;

namespace Lib.TagManager
{
    /// <summary>
    /// Interface to allow for easier construction and testing of the IG1TagReaderWriterBox class.  Facilitates reading/writing
    /// G1Tags.
    /// </summary>
    public interface IG1TagReaderWriterBox : IDisposable
    {
        void PerformBoxAndTagDiscovery();
        /// <summary>
        /// Never null; when no tag is present it holds a tag of type None.
        /// </summary>
        G1Tag TagAvailable { get; }
        bool BoxAvailable { get; }
        /// <summary>
        /// Returns -1 when the box cannot be queried.
        /// </summary>
        int GetAvailableSpace();
        IReadTagTask ReadTag();
        IBackgroundTask WriteTagContents(ITagContent contents);
        IBackgroundTask EraseTag();
    }
}
