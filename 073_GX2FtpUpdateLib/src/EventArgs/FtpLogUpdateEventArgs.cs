/*
 * Event data wrapping one log message relayed by FtpSession.
 */
namespace GX2FtpUpdateLib.EventArgs {
  public class FtpLogUpdateEventArgs : System.EventArgs {
    public readonly string Message;

    public FtpLogUpdateEventArgs(string message) {
      Message = message;
    }
  }
}
