/*
 * Record of a reader module's device id, firmware major and minor version, and reader type, with
 * each value fixed at construction.
 */
using System;

namespace Tag.MultiIsoInterface.Elatec
{
    public class ModuleInfo
    {
        public ModuleInfo(byte[] deviceId, byte firmwareVersionMajor, byte firmwareVersionMinor, ReaderType module)
        {
            // Ids longer than five bytes throw ArgumentException, while shorter or empty arrays
            // pass; a null array throws NullReferenceException when Length is read.
            if (deviceId.Length > 5)
                throw new ArgumentException(@"Malformated DeviceId");

            // The caller's array is stored by reference, not copied, so later changes to it show
            // through DeviceId.
            DeviceId = deviceId;
            FirmwareVersionMajor = firmwareVersionMajor;
            FirmwareVersionMinor = firmwareVersionMinor;
            Module = module;
        }

        public byte[] DeviceId { get; private set; }
        
        public byte FirmwareVersionMajor { get; private set; }

        public byte FirmwareVersionMinor { get; private set; }

        public ReaderType Module { get; private set; }
    }
}
