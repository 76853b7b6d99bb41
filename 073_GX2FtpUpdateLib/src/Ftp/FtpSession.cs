/*
 * Updates queued devices over FTP on a BackgroundWorker. Each task gets a fresh connection, then
 * the device's GX2 directory is backed up, the local GX2 folder is uploaded, and saved
 * configuration files are carried over from the backup. A second short-lived worker repeats the
 * current step's message with growing dots while blocking calls run, and it is stopped before the
 * next step replaces it. Status goes out through FtpStatusUpdateEvent on worker threads, tagged
 * with the task index, and FtpOperationComplete fires when the main worker ends.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Threading;
using System.Xml;
using GX2FtpUpdateLib.EventArgs;
using GX2FtpUpdateLib.GX2;
using KellermanSoftware.NetFtpLibrary;
using ELRONEX.Core.Containers;
using EventHandler = System.EventHandler;

namespace GX2FtpUpdateLib.Ftp {
  public class FtpSession {
    private FTP ftpSession;
    private readonly string localFtpFileDirectory;
    /// <summary>
    /// Written by the main worker and read by EmitFtpStatusUpdate on both workers to tag events.
    /// </summary>
    private int currentStatusIndex;
    private BackgroundWorker ftpWorkerThread;
    /// <summary>
    /// Its loop reads this field to check for cancellation, so the old worker has to stop before
    /// the field is replaced.
    /// </summary>
    private BackgroundWorker ftpBusyWorkerThread;

    private readonly FtpConnectionProperties ftpProps;
    private readonly ThreadSafeQueue<GX2UpdateTask> queue;

    public delegate void FtpUpdateStatusEventHandler(object sender, FtpStatusUpdateEventArgs e);

    public event FtpUpdateStatusEventHandler FtpStatusUpdateEvent;
    public event EventHandler FtpOperationComplete;
    public event EventHandler<FtpLogUpdateEventArgs> FtpLogUpdate;

    /// <summary>
    /// Read on the worker: settings are carried over unless ResetSettings is true and
    /// CalStandLogging false.
    /// </summary>
    public bool CalStandLogging;
    public bool ResetSettings;
    private const string RemoteNandflashDirectory = @"Nandflash";
    private const string RemoteGx2Directory = @"Nandflash\GX2";
    private const string RemoteGx2DirectoryOld = @"Nandflash\GX2.old";

    public FtpSession(FtpConnectionProperties credentials, ThreadSafeQueue<GX2UpdateTask> taskQueue) {
      localFtpFileDirectory = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "GX2") + Path.DirectorySeparatorChar;
      localFtpFileDirectory = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "GX2") + Path.DirectorySeparatorChar;
      ftpProps = credentials;
      queue = taskQueue;
    }

    public void Start() {
      ftpWorkerThread = new BackgroundWorker {
        WorkerReportsProgress = true,
        WorkerSupportsCancellation = true
      };
      ftpWorkerThread.DoWork += FtpWorkerThreadOnDoWork;
      ftpWorkerThread.ProgressChanged += FtpWorkerThreadOnProgressChanged;
      ftpWorkerThread.RunWorkerCompleted += FtpWorkerThreadOnRunWorkerCompleted;
      ftpWorkerThread.RunWorkerAsync();
    }

    private void FtpWorkerThreadOnDoWork(object sender, DoWorkEventArgs doWorkEventArgs) {
      // The catch ends the loop if the queue empties between the Count check and the Dequeue.
      while(queue.Count() > 0) {
        GX2UpdateTask task;
        try {
          task = queue.Dequeue();
        } catch(InvalidOperationException) {
          break;
        }
        currentStatusIndex = task.Index;
        GX2UpdateEntry updateEntry = task.Entry;
        var errorMessage = string.Empty;
        try {
          // A new FTP object per task keeps one device's host, timeout change or LastException
          // from carrying into the next.
          CreateFtpSession(ftpProps);
          updateEntry.ErrorCode = (ushort) FtpErrorCodes.InProgress;
          ftpSession.HostAddress = updateEntry.IpAddress.ToString();
          CreateNewFtpWorker(@"Connecting to " + ftpSession.HostAddress);
          ftpSession.Connect();
          CleanupExistingFtpWorkers();
          WriteDeviceUpdate(updateEntry);
          HandleCalStandSettings();
          updateEntry.ErrorCode = (ushort) FtpErrorCodes.Success;
          errorMessage = @"Device at " + updateEntry.IpAddress + @" update complete!";
        } catch(ConnectionException)
        {
          // WriteDeviceUpdate's final throw after exhausted retries lands here as Address
          // Unreachable.
          updateEntry.ErrorCode = (ushort) FtpErrorCodes.Failure;
          errorMessage = @"Update FAILED at " + updateEntry.IpAddress + @" - Address Unreachable!";
        } catch(FtpException) {
          updateEntry.ErrorCode = (ushort) FtpErrorCodes.Failure;
          errorMessage = @"Update FAILED at " + updateEntry.IpAddress + @" - FTP Server Error!";
        } catch(DirectoryNotFoundException) {
          updateEntry.ErrorCode = (ushort) FtpErrorCodes.Failure;
          errorMessage = @"Update FAILED at " + updateEntry.IpAddress + @" - Directory Not Found!";
        } catch(Exception) {
          updateEntry.ErrorCode = (ushort) FtpErrorCodes.Failure;
          errorMessage = @"Update FAILED at " + updateEntry.IpAddress + @" - Other Error Code!";
        }

        if(ftpSession.IsConnected)
          ftpSession.Disconnect();

        // Also stops the connecting indicator if Connect threw before the earlier cleanup.
        CleanupExistingFtpWorkers();
        EmitFtpStatusUpdate(errorMessage);
      }
    }

    /// <summary>
    /// Detaches handlers first so the discarded object no longer calls into this session.
    /// </summary>
    private void CreateFtpSession(FtpConnectionProperties credentials) {
      if(ftpSession != null) {
        ftpSession.TransferCompleteEvent -= FtpSessionOnTransferCompleteEvent;
        ftpSession.FailureEvent -= FtpSessionOnFailureEvent;
        ftpSession.CustomLogger -= CustomLogger;
      }
      ftpSession = new FTP("LICENSE_OWNER_PLACEHOLDER", "LICENSE_KEY_PLACEHOLDER");
      ftpSession.TransferCompleteEvent += FtpSessionOnTransferCompleteEvent;
      ftpSession.FailureEvent += FtpSessionOnFailureEvent;
      ftpSession.UserName = credentials.FtpUserName;
      ftpSession.Password = credentials.FtpPassword;
      ftpSession.Timeout = credentials.FtpTimeout;
      ftpSession.CustomLogger += CustomLogger;
    }

    /// <summary>
    /// With no Nandflash, it is created and nothing is backed up. With Nandflash but no GX2,
    /// nothing happens. With GX2 and no GX2.old, GX2 is renamed to GX2.old. With both, GX2.old is
    /// deleted and GX2 renamed, and if either step throws, GX2 itself is deleted instead. Each
    /// changing branch waits 20 seconds.
    /// </summary>
    private void PrepareDeviceForUpdate() {
      if(!ftpSession.DirectoryExists(RemoteNandflashDirectory)) {
        ftpSession.CreateDirectory(RemoteNandflashDirectory);
      } else if(ftpSession.DirectoryExists(RemoteGx2Directory)) {
        if(!ftpSession.DirectoryExists(RemoteGx2DirectoryOld)) {
          CreateNewFtpWorker(@"Backing up at " + ftpSession.HostAddress);
          ftpSession.RenameDirectory(RemoteGx2Directory, RemoteGx2DirectoryOld);
          Thread.Sleep(20000);
        } else {
          var encounteredException = false;
          try {
            CreateNewFtpWorker(@"Removing old versions at " + ftpSession.HostAddress);
            ftpSession.DeleteDirectory(RemoteGx2DirectoryOld);
            Thread.Sleep(20000);
            CreateNewFtpWorker(@"Backing up at " + ftpSession.HostAddress);
            ftpSession.RenameDirectory(RemoteGx2Directory, RemoteGx2DirectoryOld);
          } catch {
            encounteredException = true;
            // Cleared so WriteDeviceUpdate's success check ignores this handled error.
            ftpSession.LastException = null;
          }
          if(encounteredException) {
            CreateNewFtpWorker(@"Removing old versions at " + ftpSession.HostAddress);
            ftpSession.DeleteDirectory(RemoteGx2Directory);
          }
          Thread.Sleep(20000);
        }
      }
      CleanupExistingFtpWorkers();
    }

    /// <summary>
    /// Makes up to three attempts. An attempt succeeds only when no exception is recorded and the
    /// connection is still up. A thrown or recorded ConnectionException costs one attempt and a
    /// 10-second wait. Any other recorded exception, or a lost connection with none recorded, ends
    /// the loop at once. The last recorded exception is then thrown, or a new ConnectionException
    /// if none is set.
    /// </summary>
    private void WriteDeviceUpdate(GX2UpdateEntry updateEntry) {
      const int MaxRetries = 3;
      const int ReconnectionTimeout = 10000;
      const int WriteTimeout = 5000;
      int retries = 0;
      while(retries < MaxRetries) {
        try {
          ftpSession.LastException = null;
          ReconnectToServer();
          // Stays in force for the rest of this task; CreateFtpSession restores the configured
          // timeout for the next one.
          ftpSession.Timeout = WriteTimeout;
          PrepareDeviceForUpdate();
          // The upload is asynchronous; each emit below sleeps 2 seconds, so progress is reported
          // about every 2 seconds.
          ftpSession.UploadDirectoryAsync(localFtpFileDirectory, RemoteGx2Directory, updateEntry);
          while(ftpSession.IsBusy)
            EmitFtpStatusUpdate(@"Writing Update to " + ftpSession.HostAddress + @" - " + ftpSession.PercentComplete +
                                @"% Complete");
          if(ftpSession.DirectoryExists(ftpSession.CurrentDirectory + @"NandFlash\NandFlash"))
            ftpSession.DeleteDirectory(ftpSession.CurrentDirectory + @"NandFlash\NandFlash");
          if(ftpSession.LastException == null && ftpSession.IsConnected)
            return;
          if(!(ftpSession.LastException is ConnectionException))
            break;
        } catch(ConnectionException) {}
        retries++;
        Thread.Sleep(ReconnectionTimeout);
      }

      throw ftpSession.LastException ??
         new ConnectionException(ConnectionStatus.ConnectionBroke);
    }

    /// <summary>
    /// The old ConfigFiles is renamed with the task index so each device's download gets its own
    /// folder. For index 2 the remote name is Nandflash\GX2.old\ConfigFiles_2, and the code expects
    /// the local copy at GX2\Nandflash\GX2.old\ConfigFiles_2 under the application folder. Without
    /// an old ConfigFiles, nothing is restored.
    /// </summary>
    private void HandleCalStandSettings() {
      if(ResetSettings && !CalStandLogging) return;
      string oldConfigDirectory = Path.Combine(RemoteGx2DirectoryOld, "ConfigFiles");
      string renamedConfigDirectory = Path.Combine(RemoteGx2DirectoryOld, "ConfigFiles_" + currentStatusIndex);
      string returnedSettingsDirectory = Path.Combine(localFtpFileDirectory, RemoteGx2DirectoryOld.Replace('\\', Path.DirectorySeparatorChar),
        "ConfigFiles_" + currentStatusIndex);
      if(ftpSession.DirectoryExists(oldConfigDirectory)) {
        ftpSession.RenameDirectory(oldConfigDirectory, renamedConfigDirectory);
        ftpSession.DownloadDirectoryAsync(localFtpFileDirectory, renamedConfigDirectory);
        while(ftpSession.IsBusy)
          EmitFtpStatusUpdate(@"Downloading settings from " + ftpSession.HostAddress + @" - " +
                              ftpSession.PercentComplete + @"% Complete");
        ftpSession.RenameDirectory(renamedConfigDirectory, oldConfigDirectory);
        HandleCalStandLogging(returnedSettingsDirectory);
      } else return;
      if(Directory.Exists(returnedSettingsDirectory)) {
        ftpSession.CurrentDirectory = RemoteGx2Directory;
        ftpSession.CreateDirectory(@"ConfigFiles");
        // Reset so the upload path resolves from the starting directory like the other remote
        // paths.
        ftpSession.CurrentDirectory = "";
        ftpSession.UploadDirectoryAsync(returnedSettingsDirectory, Path.Combine(RemoteGx2Directory, "ConfigFiles"));
        while(ftpSession.IsBusy)
          EmitFtpStatusUpdate(@"Uploading settings to " + ftpSession.HostAddress + @" - " +
                              ftpSession.PercentComplete + @"% Complete");
      }
    }

    /// <summary>
    /// Replaces an ActiveLog element with empty NetworkLog and GeneralLog siblings, then sets the
    /// first of each to true. If the file lacks ActiveLog and either log element, the lookup
    /// returns null and the assignment throws, which DoWork reports as a failure.
    /// </summary>
    private void HandleCalStandLogging(string configFileDir) {
      if(!CalStandLogging) return;
      var galaxyConfigFile = new XmlDocument();
      galaxyConfigFile.Load(Path.Combine(configFileDir, "IMSGalaxy.config"));
      if(galaxyConfigFile.SelectSingleNode("//ActiveLog") != null) {
        XmlNode activeLogParentNode = galaxyConfigFile.SelectSingleNode("//ActiveLog").ParentNode;
        activeLogParentNode.AppendChild(galaxyConfigFile.CreateNode(XmlNodeType.Element, "NetworkLog", string.Empty));
        activeLogParentNode.AppendChild(galaxyConfigFile.CreateNode(XmlNodeType.Element, "GeneralLog", string.Empty));
        activeLogParentNode.RemoveChild(galaxyConfigFile.SelectSingleNode("//ActiveLog"));
      }
      galaxyConfigFile.SelectSingleNode("//NetworkLog").InnerText = "true";
      galaxyConfigFile.SelectSingleNode("//GeneralLog").InnerText = "true";
      galaxyConfigFile.Save(Path.Combine(configFileDir, "IMSGalaxy.config"));
    }


    private void ReconnectToServer() {
      if(ftpSession.IsConnected)
        return;
      CreateNewFtpWorker(@"Re-connecting to " + ftpSession.HostAddress);
      ftpSession.Connect();
      CleanupExistingFtpWorkers();
    }

    /// <summary>
    /// The 2-second sleep after each event paces every progress loop and the dot animation.
    /// </summary>
    private void EmitFtpStatusUpdate(string errorStatus) {
      FtpStatusUpdateEvent?.Invoke(this, new FtpStatusUpdateEventArgs(errorStatus, currentStatusIndex));
      Thread.Sleep(2000);
    }

    private void FtpWorkerThreadOnRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs runWorkerCompletedEventArgs) {
      FtpOperationComplete?.Invoke(this, new System.EventArgs());
    }

    private void FtpWorkerThreadOnProgressChanged(object sender, ProgressChangedEventArgs progressChangedEventArgs) {
      FtpStatusUpdateEvent?.Invoke(this,
        new FtpStatusUpdateEventArgs((string) progressChangedEventArgs.UserState, currentStatusIndex));
    }

    private void CustomLogger(object sender, string message) {
      FtpLogUpdate?.Invoke(this, new FtpLogUpdateEventArgs(message));
    }

    private void FtpSessionOnTransferCompleteEvent(object sender, TransferCompletedEventArgs transferCompletedEventArgs) {}
    private void FtpSessionOnFailureEvent(object sender, Exception exception) {}

    /// <summary>
    /// Blocks, polling every 100 ms, until the indicator stops; its loop checks for cancellation
    /// once per 2-second emit. A second call finds it idle and only removes the handler again.
    /// </summary>
    private void CleanupExistingFtpWorkers() {
      if(ftpBusyWorkerThread == null)
        return;
      if(ftpBusyWorkerThread.IsBusy) {
        ftpBusyWorkerThread.CancelAsync();
        while(ftpBusyWorkerThread.IsBusy)
          Thread.Sleep(100);
      }
      ftpBusyWorkerThread.DoWork -= FtpBusyWorkerThreadOnDoWork;
    }

    /// <summary>
    /// Also emits the plain message once, right away, on the calling thread.
    /// </summary>
    private void CreateNewFtpWorker(string message) {
      CleanupExistingFtpWorkers();
      ftpBusyWorkerThread = new BackgroundWorker {
        WorkerReportsProgress = false,
        WorkerSupportsCancellation = true
      };
      ftpBusyWorkerThread.DoWork += FtpBusyWorkerThreadOnDoWork;
      ftpBusyWorkerThread.RunWorkerAsync(message);
      EmitFtpStatusUpdate(message);
    }

    /// <summary>
    /// Cycles the dot count 1, 2, 3, 4, 0 and repeats, so "Connecting to X" gains one to four dots,
    /// then shows bare.
    /// </summary>
    private void FtpBusyWorkerThreadOnDoWork(object sender, DoWorkEventArgs doWorkEventArgs) {
      const int MaxDotCount = 4;
      int currentDotCount = 0;
      var originalMessage = (string) doWorkEventArgs.Argument;
      while(!ftpBusyWorkerThread.CancellationPending) {
        currentDotCount = currentDotCount == MaxDotCount ? 0 : currentDotCount + 1;
        EmitFtpStatusUpdate(originalMessage.PadRight(originalMessage.Length + currentDotCount, '.'));
      }
    }
  }
}
