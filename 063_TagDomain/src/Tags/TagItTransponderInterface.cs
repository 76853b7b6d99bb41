/*
 * Transponder for TagIt tags, identified by "07" at characters 2 and 3 of the serial number's hex
 * form. It overrides each content write to pass the option set as true to the module. DSF writes
 * go to the addressed calls, with or without blocking.
 */
using System;
using Tag.Domain.TagMessages;
using Elronex.Extensions;
using Tag.MultiIsoInterface.Exceptions;
using Tag.MultiIsoInterface.Tag;
using ELRONEX;
using TransponderException = Tag.MultiIsoInterface.Exceptions.TransponderException;

namespace Tag.Domain.Tags
{
    public class TagItTransponderInterface : RfidTransponderBase
    {
        internal static bool IsTiTag(ITransponderInfo info)
        {
            // Substring needs at least four hex characters, so a shorter hex form throws
            // ArgumentOutOfRangeException instead of returning false.
            return string.Equals(info.SerialNumber.ToHex().Substring(2, 2), "07");
        }

        internal TagItTransponderInterface(IInternalModuleInterface moduleInterface, ITransponderInfo transponderInfo)
            : base(moduleInterface, transponderInfo)
        {
            // The base constructor runs first, so a null module interface throws
            // CommunicationException before the serial is checked.
            if (!IsTiTag(transponderInfo))
            {
                throw new TransponderException(TransponderException.ErrorType.InvalidTransponderData, "Trying to create TagIt tag for non-TagIt tag");
            }
        }

        public override bool WriteTransponderDsfIdAddressed(TagType dsfIdToWrite)
        {
            var allWritten = false;
            // Only an 8-byte serial number is written; any other length returns false and sends
            // nothing.
            if (TransponderInfo.SerialNumber.Length == 8)
            {
                allWritten = ModuleInterface.WriteDsfIdAddressed(this, (byte)dsfIdToWrite);
            }
            return allWritten;
        }

        public override bool WriteTransponderDsfIdAddressedAndBlocking(TagType dsfIdToWrite)
        {
            var allWritten = false;
            if (TransponderInfo.SerialNumber.Length == 8)
            {
                allWritten = ModuleInterface.WriteDsfIdAddressedAndBlocking(this, (byte)dsfIdToWrite);
            }
            return allWritten;
        }

        public override bool WriteTransponder(ITagContent content)
        {
            return ModuleInterface.Write(this, content, true);
        }

        public override bool WriteAfterLockedBlocksTransponder(ITagContent contents)
        {
            return ModuleInterface.WriteAfterLockedBlocks(this, contents, true);
        }

        public override bool WriteAndLockTransponder(ITagContent contentsToLock)
        {
            return ModuleInterface.WriteAndLock(this, contentsToLock, true);
        }
    }
}
