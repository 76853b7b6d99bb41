/*
 * Stored as ushort in GX2UpdateEntry.ErrorCode; new entries start at Unknown (0).
 */
namespace GX2FtpUpdateLib {
  public enum FtpErrorCodes {
    Unknown,
    InProgress,
    Success,
    Failure
  }
}
