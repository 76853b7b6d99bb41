// Stand-in for KellermanSoftware.NetFtpLibrary's FTP client (commercial, not served): the members GX2FtpUpdateLib
// calls, handing the FTP work to FluentFTP. Remote paths may be written Windows style (Nandflash\GX2); they are
// sent with '/' separators.
using System;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading.Tasks;
using FluentFTP;
using FluentFTP.Exceptions;

namespace KellermanSoftware.NetFtpLibrary {
  public delegate void TransferCompleteEventHandler(object sender, TransferCompletedEventArgs e);
  public delegate void FailureEventHandler(object sender, Exception exception);
  public delegate void CustomLoggerEventHandler(object sender, string message);

  public class FTP {
    /// <summary>Environment variable naming the server port; 21 when unset.</summary>
    public const string PortVariable = "NETFTP_PORT";

    private readonly string licenseOwner;
    private readonly string licenseKey;
    private FtpClient client;
    private string homeDirectory = "/";
    private volatile bool isBusy;
    private volatile int percentComplete;

    public event TransferCompleteEventHandler TransferCompleteEvent;
    public event FailureEventHandler FailureEvent;
    public event CustomLoggerEventHandler CustomLogger;

    public string HostAddress { get; set; }
    public string UserName { get; set; }
    public string Password { get; set; }
    /// <summary>Connect and read timeout in milliseconds.</summary>
    public int Timeout { get; set; }
    public Exception LastException { get; set; }
    public bool IsConnected { get { return client != null && client.IsConnected; } }
    public bool IsBusy { get { return isBusy; } }
    public int PercentComplete { get { return percentComplete; } }

    /// <summary>The working directory, ending in '/'; set to an empty string it returns to the login directory.</summary>
    public string CurrentDirectory {
      get { return Run(() => Client.GetWorkingDirectory().TrimEnd('/') + "/"); }
      set { Run(() => { Client.SetWorkingDirectory(string.IsNullOrEmpty(value) ? homeDirectory : RemotePath(value)); return true; }); }
    }

    public FTP(string licenseOwner, string licenseKey) {
      this.licenseOwner = licenseOwner;
      this.licenseKey = licenseKey;
      Timeout = 30000;
    }

    public void Connect() {
      Run(() => {
        Disconnect();
        int port;
        if(!int.TryParse(Environment.GetEnvironmentVariable(PortVariable), out port))
          port = 21;
        client = new FtpClient(HostAddress, UserName, Password, port);
        client.Config.ConnectTimeout = Timeout;
        client.Config.ReadTimeout = Timeout;
        client.Config.DataConnectionConnectTimeout = Timeout;
        client.Config.DataConnectionReadTimeout = Timeout;
        client.LegacyLogger = (level, message) => CustomLogger?.Invoke(this, message);
        client.Connect();
        homeDirectory = client.GetWorkingDirectory();
        return true;
      });
    }

    public void Disconnect() {
      if(client == null)
        return;
      try {
        if(client.IsConnected)
          client.Disconnect();
      } catch(Exception) {
      } finally {
        client.Dispose();
        client = null;
      }
    }

    public bool DirectoryExists(string directory) {
      return Run(() => Client.DirectoryExists(RemotePath(directory)));
    }

    public void CreateDirectory(string directory) {
      Run(() => Client.CreateDirectory(RemotePath(directory)));
    }

    public void RenameDirectory(string directory, string newDirectory) {
      Run(() => { Client.Rename(RemotePath(directory), RemotePath(newDirectory)); return true; });
    }

    public void DeleteDirectory(string directory) {
      Run(() => { Client.DeleteDirectory(RemotePath(directory)); return true; });
    }

    /// <summary>Uploads the contents of the local directory into the remote one in the background (see IsBusy).</summary>
    public void UploadDirectoryAsync(string localDirectory, string remoteDirectory, object state = null) {
      Transfer(() => Client.UploadDirectory(localDirectory, RemotePath(remoteDirectory), FtpFolderSyncMode.Update,
                                            FtpRemoteExists.Overwrite, FtpVerify.None, null, Progress));
    }

    /// <summary>Downloads the remote directory in the background to the same relative path under the local one.</summary>
    public void DownloadDirectoryAsync(string localDirectory, string remoteDirectory) {
      string target = Path.Combine(localDirectory,
        RemotePath(remoteDirectory).TrimStart('/').Replace('/', Path.DirectorySeparatorChar));
      // The remote directory is named from the root so the files land directly in the target.
      Transfer(() => Client.DownloadDirectory(target, AbsolutePath(remoteDirectory), FtpFolderSyncMode.Update,
                                              FtpLocalExists.Overwrite, FtpVerify.None, null, Progress));
    }

    private void Transfer(Func<System.Collections.Generic.List<FtpResult>> transfer) {
      isBusy = true;
      percentComplete = 0;
      Task.Run(() => {
        try {
          var results = Run(transfer);
          var failed = results.FirstOrDefault(result => result.IsFailed);
          if(failed != null)
            throw Fail(failed.Exception ?? new IOException("Transfer of " + failed.LocalPath + " failed"));
          percentComplete = 100;
          TransferCompleteEvent?.Invoke(this, new TransferCompletedEventArgs());
        } catch(Exception) {
          // LastException and FailureEvent are already set by Fail.
        } finally {
          isBusy = false;
        }
      });
    }

    private void Progress(FtpProgress progress) {
      if(progress.FileCount > 0)
        percentComplete = (int) ((progress.FileIndex * 100 + progress.Progress) / progress.FileCount);
    }

    private FtpClient Client {
      get {
        if(client == null)
          throw new ConnectionException(ConnectionStatus.ConnectionBroke);
        return client;
      }
    }

    private T Run<T>(Func<T> action) {
      try {
        return action();
      } catch(ConnectionException exception) {
        throw Fail(exception);
      } catch(FtpException exception) {
        throw Fail(exception);
      } catch(FtpCommandException exception) {
        throw Fail(new FtpException(exception.Message, exception));
      } catch(Exception exception) when(IsConnectionFault(exception)) {
        throw Fail(new ConnectionException(ConnectionStatus.ConnectionBroke, exception));
      } catch(FluentFTP.Exceptions.FtpException exception) {
        throw Fail(new FtpException(exception.Message, exception));
      }
    }

    private static bool IsConnectionFault(Exception exception) {
      for(; exception != null; exception = exception.InnerException)
        if(exception is SocketException || exception is TimeoutException || exception is IOException)
          return true;
      return false;
    }

    private Exception Fail(Exception exception) {
      LastException = exception;
      FailureEvent?.Invoke(this, exception);
      return exception;
    }

    private string AbsolutePath(string path) {
      path = RemotePath(path);
      return path.StartsWith("/") ? path : Client.GetWorkingDirectory().TrimEnd('/') + "/" + path;
    }

    private static string RemotePath(string path) {
      return path.Replace('\\', '/');
    }
  }
}
