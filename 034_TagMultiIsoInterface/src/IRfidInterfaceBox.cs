/*
 * Extends ICommandSet with queries per reader type and with transponder operations. These cover
 * selecting a transponder, reading and writing its data (optionally locking it), counting its
 * available bytes, and reading or writing its DSFID.
 */
using System;
using System.Collections.Generic;
using Tag.MultiIsoInterface.Elatec;
using Tag.MultiIsoInterface.Tag;

namespace Tag.MultiIsoInterface
{
    /// <summary>
    /// IDisposable is already inherited through ICommandSet, so listing it again has no effect.
    /// </summary>
    public interface IRfidInterfaceBox : ICommandSet, IDisposable
    {
        byte[] GetDeviceId(ReaderType readerType);
        int GetReaderBaudRate(ReaderType readerType);

        ProtocolConfigurationMap GetProtocolConfiguration(ReaderType rt);
        TransponderMap GetSupportedTransponders(ReaderType rt);

        /// <summary>
        /// A quick look for different kinds of tags.
        /// </summary>
        ITransponderInfo SelectTransponder();

        void SwitchLed(bool switchOn);

        byte ReadDsfId(byte[] serialNumber);
        byte ReadDsfId();
        bool WriteDsfId(bool addressed, bool blocking, byte[] serialNumber, byte dsfId);

        /// <summary>
        /// The data methods take an ITransponderInfo, the same type SelectTransponder returns.
        /// </summary>
        List<byte> Read(ITransponderInfo transponder);
        bool Write(ITransponderInfo transponder, List<byte> data, bool optionSet);
        bool WriteAndLock(ITransponderInfo transponder, List<byte> data, bool optionSet);
        int GetAvailableBytes(ITransponderInfo transponder);
        bool WriteAfterLockedBlocks(ITransponderInfo transponder, List<byte> data, bool optionSet);
    }
}
