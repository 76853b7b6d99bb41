/*
 * ReplyCodes holds the byte values of reply statuses. ReplyCode is the two-byte reply that
 * TypeIdentifier expects after the erase, write and end commands.
 */
namespace Bootloader.WireTypes
{
  public enum ReplyCodes : byte
  {
    FirstAttempt            = 0x00,
    RetryAttempt            = 0x01,
    Ack                     = 0xA0,
    Nack                    = 0xAA,
    CrcMismatch             = 0xAB,
    InvalidCommand          = 0xAC,
    InvalidProgramAddress   = 0xAD,
    InvalidData             = 0xAE,
    TargetHardwareError     = 0xAF
  }

  public struct ReplyCode
  {
    public byte AcknowledgementResponse;
    public byte CommandEcho;

    /// <summary>
    /// Two replies are equal only when both the acknowledgement byte and the echoed command match.
    /// </summary>
    public bool Equals(ReplyCode code)
    {
      return AcknowledgementResponse == code.AcknowledgementResponse && CommandEcho == code.CommandEcho;
    }
  }
}
