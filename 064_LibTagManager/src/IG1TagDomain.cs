/*
 * Describes the module operations that the reader/writer base drives: it polls AvailableTag and
 * IsTransponderPresent, calls SwitchLed(true) once a module is created, routes reads, writes,
 * erases and memory queries, and disposes the module when communication fails.
 */
using System;
using ELRONEX;
using ELRONEX.BluetoothPairingTag;
using ELRONEX.PersonnelTag;
using ELRONEX.Scba.G1;
using Tag.Domain.TagMessages;

namespace Lib.TagManager
{
    public interface IG1TagDomain : IDisposable
    {
        bool IsTransponderPresent { get; }

        G1Tag AvailableTag { get; }

        bool IsConnected { get; }

        ITagContent ReadTag();
        void WritePersonnelTag(Personnel personnel);

        void WriteApparatusTag(ResourceAssignment assignment);

        void WriteG1SystemConfigurationTag(SystemConfiguration systemConfiguration);

        void WriteBluetoothPairingTag(BluetoothPairingData pairingData);
        void WriteBluetoothPairingTag(PairingTag pairingTag);

        void WriteCombiTag(PairingTag pairingTag, Personnel personnel);

        void WriteAssetTag(AssetTagInfo assetTagInfo);
        void WriteAndLockAssetTag(AssetTagInfo assetTagInfo);

        /// <summary>
        /// GetAvailableSpace returns this value, or -1 when the call fails.
        /// </summary>
        int GetAvailableMemory();

        void WriteTag(ITagContent content);

        void EraseTag();

        void SwitchLed(bool switchOn);
    }
}
