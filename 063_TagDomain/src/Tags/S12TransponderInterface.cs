/*
 * Transponder for tags that fail the TagIt serial test: construction rejects any serial whose hex
 * form has "07" at characters 2 and 3. Reads and content writes come from the base class, with the
 * option set passed as false.
 */
using System;
using Elronex.Extensions;
using Tag.MultiIsoInterface.Exceptions;
using Tag.MultiIsoInterface.Tag;
using ELRONEX;
using TransponderException = Tag.MultiIsoInterface.Exceptions.TransponderException;

namespace Tag.Domain.Tags
{
    public class S12TransponderInterface : RfidTransponderBase
    {
        internal S12TransponderInterface(IInternalModuleInterface moduleInterface, ITransponderInfo transponderInfo)
            : base(moduleInterface, transponderInfo)
        {
            // The base constructor has already run at this point, so a null module interface fails
            // with CommunicationException before this test.
            if(string.Equals(TransponderInfo.SerialNumber.ToHex().Substring(2, 2), "07"))
            {
                throw new TransponderException(TransponderException.ErrorType.InvalidTransponderData, "Trying to create s12 tag for TagIt interface");
            }
        }

        public override bool WriteTransponderDsfIdAddressed(TagType dsfIdToWrite)
        {
            var allWritten = false;
            // DSF writes run only for 8-byte serial numbers; any other length returns false
            // without contacting the reader.
            if (TransponderInfo.SerialNumber.Length == 8)
            {
                allWritten = ModuleInterface.WriteDsfId(this, (byte) dsfIdToWrite);
            }
            return allWritten;
        }

        public override bool WriteTransponderDsfIdAddressedAndBlocking(TagType dsfIdToWrite)
        {
            var allWritten = false;
            if (TransponderInfo.SerialNumber.Length == 8)
            {
                allWritten = ModuleInterface.WriteDsfId(this, (byte) dsfIdToWrite);
            }
            return allWritten;
        }
    }
}
