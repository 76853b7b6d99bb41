// Stand-in for KellermanSoftware.NetFtpLibrary (commercial, not served): the exception types GX2FtpUpdateLib catches.
using System;

namespace KellermanSoftware.NetFtpLibrary {
  public enum ConnectionStatus {
    ConnectionBroke
  }

  /// <summary>The server could not be reached or the control connection was lost.</summary>
  public class ConnectionException : Exception {
    public ConnectionStatus Status { get; private set; }

    public ConnectionException(ConnectionStatus status, Exception innerException = null)
      : base("FTP connection failed: " + status + (innerException == null ? "" : " (" + innerException.Message + ")"),
             innerException) {
      Status = status;
    }
  }

  /// <summary>The server answered a command with an error.</summary>
  public class FtpException : Exception {
    public FtpException(string message, Exception innerException) : base(message, innerException) {}
  }

  public class TransferCompletedEventArgs : EventArgs {}
}
