/*
 * Describes the image-check reply: an acknowledgement byte, the echoed command and a CheckCodes
 * result byte.
 */
namespace Bootloader.WireTypes
{
  public enum CheckCodes : byte
  {
    Success                = 0x01,
    CrcMismatch            = 0x51,
    UndersizedProgramError = 0x52,
    OversizedProgramError  = 0x53,
    TargetHardwareError    = 0x54
  }

  public struct CheckCode
  {
    public byte AcknowledgementResponse;
    public byte CommandEcho;
    public byte CheckResponse;

    /// <summary>
    /// Compares all three bytes, so a different result code or echoed command makes the codes
    /// unequal.
    /// </summary>
    public bool Equals(CheckCode code)
    {
      return AcknowledgementResponse == code.AcknowledgementResponse && 
             CommandEcho == code.CommandEcho &&
             CheckResponse == code.CheckResponse;
    }
  }
}
