/*
 * Twelve-byte reply to the wake command. Its fields sit at fixed offsets, so the Build and
 * TargetId shorts fall on odd offsets with no padding.
 */
using System.Runtime.InteropServices;
using Elronex.Serialization;

namespace Bootloader.WireTypes
{
    [LittleEndian]
    [StructLayout(LayoutKind.Explicit)]
    public struct TargetVersion
    {
        [FieldOffset(0)] public byte AcknowledgementResponse;
        [FieldOffset(1)] public byte CommandEcho;
        [FieldOffset(2)] public byte Signature1;
        [FieldOffset(3)] public byte Signature2;
        [FieldOffset(4)] public byte Signature3;
        [FieldOffset(5)] public byte MajorVersion;
        [FieldOffset(6)] public byte MinorVersion;
        [FieldOffset(7)] public ushort Build;
        [FieldOffset(9)] public ushort TargetId;
        [FieldOffset(11)] public byte HardwareVersion;

        /// <summary>
        /// Compares everything but the ack and command echo bytes, so two replies with different
        /// acks but the same target data are equal.
        /// </summary>
        public bool Equals(TargetVersion version)
        {
            return
                Signature1 == version.Signature1 &&
                Signature2 == version.Signature2 &&
                Signature3 == version.Signature3 &&
                MajorVersion == version.MajorVersion &&
                MinorVersion == version.MinorVersion &&
                Build == version.Build &&
                TargetId == version.TargetId &&
                HardwareVersion == version.HardwareVersion;
        }

        /// <summary>
        /// Rejects a different signature, a different TargetId, or a HardwareVersion above the
        /// argument's. Otherwise it returns true when this version is not newer than the
        /// argument's. For example, 1.2.5 against 1.3.0 gives true and 2.0.0 against 1.9.9 gives
        /// false. With equal major and minor, build 5 against 5 gives true and 6 against 5 gives
        /// false.
        /// </summary>
        public bool IsHardwareCompatible(TargetVersion hardwareVersionInfo)
        {
            if (!SignatureEquals(hardwareVersionInfo)) return false;
            if (TargetId != hardwareVersionInfo.TargetId) return false;
            if (HardwareVersion > hardwareVersionInfo.HardwareVersion) return false;
            if (MajorVersion < hardwareVersionInfo.MajorVersion) return true;
            if (MajorVersion > hardwareVersionInfo.MajorVersion) return false;
            if (MinorVersion < hardwareVersionInfo.MinorVersion) return true;
            if (MinorVersion > hardwareVersionInfo.MinorVersion) return false;
            if (Build > hardwareVersionInfo.Build) return false;

            return true;
        }

        private bool SignatureEquals(TargetVersion version)
        {
            return
                Signature1 == version.Signature1 &&
                Signature2 == version.Signature2 &&
                Signature3 == version.Signature3;
        }
    }
}
