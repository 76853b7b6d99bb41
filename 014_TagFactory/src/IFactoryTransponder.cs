/*
 * Declares the tag operations that FactoryTransponder implements: reading a frame, three write
 * variants that take a writeDsfId flag, a free-space query and erase, each acting on a transponder
 * passed in by the caller.
 */
namespace Tag.Factory
{
    using ELRONEX;

    public interface IFactoryTransponder
    {
        Domain.TagMessages.ITagContent ReadTagFrame(Domain.ITransponder transponder);

        /// <summary>
        /// In FactoryTransponder, a true writeDsfId writes the DSFID before the content.
        /// </summary>
        void WriteTagFrame(Domain.ITransponder transponder, Domain.TagMessages.ITagContent contentsToWrite, bool writeDsfId);

        void WriteLockTagFrame(Domain.ITransponder transponderInterface, Domain.TagMessages.ITagContent contentsToWriteAndLock, bool writeDsfId);

        void WriteAfterLockedTagFrame(Domain.ITransponder transponder, Domain.TagMessages.ITagContent contentsToWrite, bool writeDsfId);

        int GetAvailableSpace(Domain.ITransponder transponder);

        void Erase(Domain.ITransponder transponder);
    }
}
