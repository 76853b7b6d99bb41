/*
 * Adapts a Domain.ITransponder to IFactoryTransponder. Reads and size queries pass straight
 * through. Each write method can first set the DSFID from the content's TagType, then writes the
 * payload. Erase builds on these: it sizes a blank content from the available memory and writes it
 * with the after-locked write.
 */
using System;
using ELRONEX;

namespace Tag.Factory
{
    public class FactoryTransponder : IFactoryTransponder
    {

        public Domain.TagMessages.ITagContent ReadTagFrame(Domain.ITransponder transponder)
        {
            return transponder.ReadTransponder();
        }


        public void WriteTagFrame(Domain.ITransponder transponder, Domain.TagMessages.ITagContent contentsToWrite, bool writeDsfId)
        {
            // When the flag is set, the DSFID is written first, from the content's TagType, so the
            // type is set before the payload; with false only the payload is written.
            if (writeDsfId)
            {
                transponder.WriteTransponderDsfIdAddressedAndBlocking(contentsToWrite.TagType);
            }
            transponder.WriteTransponder(contentsToWrite);
        }


        public void WriteLockTagFrame(Domain.ITransponder transponderInterface, Domain.TagMessages.ITagContent contentsToWriteAndLock, bool writeDsfId)
        {
            if (writeDsfId)
            {
                transponderInterface.WriteTransponderDsfIdAddressedAndBlocking(contentsToWriteAndLock.TagType);
            }
            transponderInterface.WriteAndLockTransponder(contentsToWriteAndLock);
        }

        public void WriteAfterLockedTagFrame(Domain.ITransponder transponder, Domain.TagMessages.ITagContent contentsToWrite, bool writeDsfId)
        {
            if (writeDsfId)
            {
                transponder.WriteTransponderDsfIdAddressedAndBlocking(contentsToWrite.TagType);
            }
            transponder.WriteAfterLockedBlocksTransponder(contentsToWrite);
        }

        public int GetAvailableSpace(Domain.ITransponder transponder)
        {
            return transponder.GetAvailableMemory();
        }


        public void Erase(Domain.ITransponder transponder)
        {
            int tagSize = GetAvailableSpace(transponder);
            // Any DSFID other than GS falls back to FF, so the blank tag's type is always one of
            // those two.
            var blankTag = new Domain.TagMessages.SkipListTagContent((transponder.ReadTransponderDsfIdAddressed() == TagType.GS) ? TagType.GS : TagType.FF, tagSize);

            try
            {
                // Passing true rewrites the DSFID to the chosen type before the blank content goes
                // through the after-locked write.
                this.WriteAfterLockedTagFrame(transponder, blankTag, true);
            }
            catch (ArgumentException)
            { }
        }
    }
}
