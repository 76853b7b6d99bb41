/*
 * Internal extension of the public module interface that adds content reading, writing, locking
 * and DSFID operations, each taking the target transponder as an argument. The write methods
 * report success as a bool, and the transponder factory receives this type when it creates a
 * transponder.
 */
using Tag.Domain.TagMessages;

namespace Tag.Domain
{
    internal interface IInternalModuleInterface: IModuleInterface
    {
        ITagContent Read(ITransponder transponder);

        bool Write(ITransponder transponder, ITagContent bufferToWrite, bool optionSet);

        bool WriteAndLock(ITransponder transponder, ITagContent bufferToLock, bool optionSet);

        bool WriteAfterLockedBlocks(ITransponder transponder, ITagContent buffer, bool optionSet);

        int GetAvailabeSpace(ITransponder transponder);

        bool WriteDsfId(ITransponder transponder, byte dsfIdToWrite);

        bool WriteDsfIdAddressed(ITransponder transponder, byte dsfIdToWrite);

        bool WriteDsfIdAddressedAndBlocking(ITransponder transponder, byte dsfIdToWrite);

        bool WriteDsfIdBlocking(ITransponder transponder, byte dsfIdToWrite);

        byte ReadDsfIdAddressed(ITransponder transponder);
    }
}
