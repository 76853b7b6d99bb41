/*
 * FTP login and timeout values, fixed at construction and read-only afterwards. The parameterless
 * constructor uses built-in defaults with a timeout of 30000, and the other takes all three
 * unchecked. FtpSession copies them onto each new FTP connection.
 */
namespace GX2FtpUpdateLib.Ftp {
  public class FtpConnectionProperties {
    private const string DefaultFtpUserName = "FTP_USER_PLACEHOLDER";
    private const string DefaultFtpPassword = "FTP_PASSWORD_PLACEHOLDER";
    private const int DefaultFtpTimeout = 30000;
    private string ftpUserName;
    private string ftpPassword;
    private int ftpTimeout;

    public string FtpUserName {
      get { return ftpUserName; }
    }

    public string FtpPassword {
      get { return ftpPassword; }
    }

    public int FtpTimeout {
      get { return ftpTimeout; }
    }

    public FtpConnectionProperties() {
      ftpUserName = DefaultFtpUserName;
      ftpPassword = DefaultFtpPassword;
      ftpTimeout = DefaultFtpTimeout;
    }

    public FtpConnectionProperties(string user, string password, int timeout) {
      ftpUserName = user;
      ftpPassword = password;
      ftpTimeout = timeout;
    }
  }
}
