/*
 * Public operations on one selected transponder: reading and writing its DSFID as an ELRONEX tag
 * type, reading and writing tag content, optionally locking it, writing after locked blocks, and
 * querying available memory.
 */
using Tag.Domain.TagMessages;
using Tag.MultiIsoInterface.Tag;

namespace Tag.Domain
{
    public interface ITransponder
    {
        ITransponderInfo TransponderInfo { get; }

        /// <summary>
        /// The DSFID holds the ELRONEX tag type of the content.
        /// </summary>
        ELRONEX.TagType ReadTransponderDsfIdAddressed();

        bool WriteTransponderDsfIdAddressed(ELRONEX.TagType dsfIdToWrite);

        bool WriteTransponderDsfIdAddressedAndBlocking(ELRONEX.TagType dsfIdToWrite);

        ITagContent ReadTransponder();

        bool WriteTransponder(ITagContent contents);

        bool WriteAndLockTransponder(ITagContent contentsToLock);
        
        int GetAvailableMemory();

        bool WriteAfterLockedBlocksTransponder(ITagContent contentsToLock);
    }
}
