/*
 * Commands lists the command bytes sent to the target. TargetVersion is the identification reply,
 * with signature, version, target id and hardware fields. Equals requires every identifying field
 * to match. IsCompatibleWith also requires the signature, TargetId and HardwareVersion to match,
 * but the device's version may be equal or newer.
 */
namespace Bootloader.WireTypes
{
  public enum Commands : byte
  {
    WakeTarget                = 0x11,
    RequestApplicationVersion = 0x12,
    EraseImage                = 0x13,
    WriteToProgramAddress     = 0x14,
    CheckImage                = 0x15,
    BootloadEnd               = 0x16
  }

  public struct TargetVersion
  {
    public byte AcknowledgementResponse;
    public byte CommandEcho;
    public byte Signature1;
    public byte Signature2;
    public byte Signature3;
    public byte MajorVersion;
    public byte MinorVersion;
    public ushort Build;
    public ushort TargetId;
    public byte HardwareVersion;

    public bool Equals(TargetVersion version)
    {
      // AcknowledgementResponse and CommandEcho are left out, so replies that differ only in those
      // bytes compare equal.
      return  Signature1 == version.Signature1     && Signature2 == version.Signature2 &&
              Signature3 == version.Signature3     && MajorVersion == version.MajorVersion &&
              MinorVersion == version.MinorVersion && Build == version.Build &&
              TargetId == version.TargetId         && HardwareVersion == version.HardwareVersion;
    }

    public bool IsCompatibleWith(TargetVersion version)
    {
      if (!SignatureEquals(version)) return false;
      // Major, minor and build are compared in order as a combined version, so receiver 1.5
      // against device 2.0 passes.
      if (MajorVersion > version.MajorVersion) return false;
      if (MajorVersion == version.MajorVersion)
      {
        // With equal majors, expected 2.3 rejects device 2.2. Expected 2.3 build 10 rejects device
        // 2.3 build 9, and accepts build 10 or higher.
        if (MinorVersion > version.MinorVersion) return false;
        if (MinorVersion == version.MinorVersion && Build > version.Build) return false;
      }
      // Checked after the version, so a newer version still fails when the target id or hardware
      // version differs.
      if (TargetId != version.TargetId || HardwareVersion != version.HardwareVersion) return false;

      return true;
    }

    private bool SignatureEquals(TargetVersion version)
    {
      return Signature1 == version.Signature1 && Signature2 == version.Signature2 && Signature3 == version.Signature3;
    }
  }
}
