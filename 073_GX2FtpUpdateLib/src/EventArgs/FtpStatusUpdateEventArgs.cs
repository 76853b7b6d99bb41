/*
 * Status text plus the task index it refers to, raised by FtpSession's own delegate.
 */
namespace GX2FtpUpdateLib.EventArgs {
  public class FtpStatusUpdateEventArgs {
    public string FtpStatusUpdateEvent { get; set; }
    public int Index { get; set; }

    public FtpStatusUpdateEventArgs(string ftpStatusUpdate, int index) {
      FtpStatusUpdateEvent = ftpStatusUpdate;
      Index = index;
    }
  }
}
