/*
 * Drives the window that uploads one bundled firmware build to a list of GX2 test stands over FTP.
 * Typed IP addresses are checked and added to the shared GX2UpdateSession, or a list is loaded
 * from a file, and the add, remove, load and upload button states are recomputed after each
 * change. Starting an upload disables every control, builds one update queue and starts GX2Count
 * FtpSession objects that are all given that queue. Sessions report progress rows and completion
 * through events. The last completion, counted under a static mutex, drops successful entries,
 * re-enables the controls and shows a summary dialog.
 */
namespace GX2FleetFTPUpdateMVVMUtility.ViewModel
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Reflection;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Threading;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Threading;

    using GX2FtpUpdateLib.EventArgs;

    using GalaSoft.MvvmLight;
    using GalaSoft.MvvmLight.Command;

    using GX2FtpUpdateLib;
    using GX2FtpUpdateLib.Ftp;
    using GX2FtpUpdateLib.GX2;

    using Microsoft.Win32;

    using ELRONEX.Core.Containers;

    using Elronex.Theme.Controls.TaskDialog;
    using Elronex.Theme.Themes.Windows;
    
    public class GX2FtpUpdateViewModel : ViewModelBase
    {
        #region Constants and Fields

        // Firmware Friendly Version number
        private const string FirmwareFriendlyVersion = "";

        // Firmware build Version
        private const string FirmwareBuildVersion = "1.11.0185";

        /// <summary>
        /// Static, so it and the completion count are shared by every instance of this view model;
        /// it serializes FtpOperationComplete handlers that may arrive together from several
        /// sessions.
        /// </summary>
        private static readonly Mutex ThreadsCompMutex = new Mutex();

        /// <summary>
        /// Number of sessions that have reported completion in the current upload; it is reset to
        /// zero when it reaches GX2Count, so a retry starts counting again.
        /// </summary>
        private static int threadsComplete = 0;

        /// <summary>
        /// Entry built from the last valid typed address; AddIpAddress adds this object, and Add is
        /// only enabled after the IpAddressToAdd setter has set it.
        /// </summary>
        private GX2UpdateEntry newEntry;

        /// <summary>
        /// Entry selected for removal; the IpAdddressToRemove setter keeps it null unless it is in
        /// the update list.
        /// </summary>
        private GX2UpdateEntry existingEntry;

        private string ipAddressToAdd = string.Empty;

        private bool isAddEnabled;
        
        private ICommand addIpAddressCommand;

        private bool isRemoveEnabled;
        
        private ICommand removeIpAddressCommand;

        private bool isUploadEnabled;

        /// <summary>
        /// Null until the user sets logging, so LoggingToggle falls back to IsBetaVersion.
        /// </summary>
        private bool? loggingToggle = null;

        private bool isLoggingToggleEnabled = true;
        
        private bool resetSettingsToggle = false;

        private bool isResetSettingsToggleEnabled = true;
        
        private bool isLoadEnabled = true;

        #endregion

        /// <summary>
        /// When VerifyEula reports that the EULA was declined, the constructor returns before the
        /// session, button text or status collection are set, while the application shuts down.
        /// </summary>
        public GX2FtpUpdateViewModel()
        {
            if (VerifyEula())
            {
                return;
            }

            this.Gx2UpdateSession = new GX2UpdateSession();

            this.UploadButtonText = $"Upload  Firmware (v{FirmwareBuildVersion}) to IP Addresses";

            this.GX2FtpUploadStatus = new ObservableCollection<string>();

            // True only when the build version starts with "0"; for "1.11.0185" the first
            // character is "1", so this is false and logging defaults to off.
            this.IsBetaVersion = string.Compare("0", FirmwareBuildVersion.Substring(0, 1)) == 0;
        }

        /// <summary>
        /// Returns true when the user declined the EULA and shutdown was requested, false
        /// otherwise. The EULA is shown only when the per-version marker file under the roaming
        /// AppData folder is absent; accepting creates that empty file, so each new application
        /// version asks once.
        /// </summary>
        private static bool VerifyEula()
        {
            var currentApplicationVersion = Assembly.GetEntryAssembly().GetName().Version;

            var eulaFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ELRONEX\\Gx2FirmwareUpdater\\" + currentApplicationVersion + "\\Data.xml");

            if (!File.Exists(eulaFile))
            {
                var eula = new EulaWindow();

                bool? accepted = eula.ShowDialog();
                // ShowDialog returns null or false when the window is closed without accepting;
                // both count as a refusal.
                if (accepted == null || !(bool)accepted)
                {
                    Application.Current.Shutdown();

                    return true;
                }

                // The per-version folder must exist first, because File.Create does not create
                // missing directories.
                Directory.CreateDirectory(Path.GetDirectoryName(eulaFile));
                File.Create(eulaFile);
            }
            return false;
        }

        #region Properties

        /// <summary>
        /// Title of the user interface window.
        /// </summary>
        public string WindowTitle
        {
            get
            {
                return "GALAXY® GX2 Firmware Updater";
            }
        }

        public string InfoMessage
        {
            get
            {
                return $"This tool will upload Application version {FirmwareBuildVersion}.  Verify that this is the version that you want to upload before starting.  ";
            }
        }

        public string Copyright
        {
            get
            {
                return $"©ELRONEX 2016 Version {Assembly.GetExecutingAssembly().GetName().Version}";
            }
        }

        public string IpAddressToAdd
        {
            get
            {
                return this.ipAddressToAdd;
            }
            set
            {
                this.ipAddressToAdd = value;
                RaisePropertyChanged(() => this.IpAddressToAdd);

                // Enabled if the address is valid
                IPAddress address;
                if (Regex.IsMatch(value, @"^(25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)(\.(25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)){3}$") && IPAddress.TryParse(this.ipAddressToAdd, out address))
                {
                    this.newEntry = new GX2UpdateEntry(address);
                    // Add stays disabled when an equal entry is already queued, as judged by the
                    // list's Contains.
                    this.IsAddEnabled = !this.Gx2UpdateSession.GX2ListToBeUpdated.Contains(this.newEntry);
                }
                else
                {
                    this.IsAddEnabled = false;
                }
            }
        }

        public bool IsAddEnabled
        {
            get
            {
                return this.isAddEnabled;
            }
            set
            {
                this.isAddEnabled = value;
                RaisePropertyChanged(() => this.IsAddEnabled);
            }
        }

        public ICommand AddIpAddressCommand
        {
            get
            {
                // The command is created on first access and the same instance is returned
                // afterwards; the other command properties work the same way.
                return this.addIpAddressCommand ?? (this.addIpAddressCommand = new RelayCommand(this.AddIpAddress));
            }
        }
        
        /// <summary>
        /// Adds the entry built by the setter and disables Add, so the same address cannot be added
        /// twice until the text changes; any addition makes Upload possible.
        /// </summary>
        private void AddIpAddress()
        {
            this.Gx2UpdateSession.Add(this.newEntry);
            this.IsAddEnabled = false;
            this.UpdateRemoveButtonState();
            this.IsUploadEnabled = true;
        }

        public GX2UpdateEntry IpAdddressToRemove
        {
            get
            {
                return this.existingEntry;
            }
            set
            {
                // A selection that is not in the update list, such as one already removed, clears
                // the selection so that Remove is disabled.
                if (value != null && this.Gx2UpdateSession.GX2ListToBeUpdated.Contains(value))
                {
                    this.existingEntry = value;
                }
                else
                {
                    this.existingEntry = null;
                }

                RaisePropertyChanged(() => this.IpAdddressToRemove);

                this.UpdateRemoveButtonState();
            }
        }

        public bool IsRemoveEnabled
        {
            get
            {
                return this.isRemoveEnabled;
            }
            set
            {
                this.isRemoveEnabled = value;
                RaisePropertyChanged(() => this.IsRemoveEnabled);
            }
        }

        private void UpdateRemoveButtonState()
        {
            this.IsRemoveEnabled = this.existingEntry != null;
        }

        public ICommand RemoveIpAddressCommand
        {
            get
            {
                return this.removeIpAddressCommand ?? (this.removeIpAddressCommand = new RelayCommand(this.RemoveIpAddress));
            }
        }

        /// <summary>
        /// Removes the selected entry and recomputes Upload from whether any entry remains.
        /// </summary>
        private void RemoveIpAddress()
        {
            this.Gx2UpdateSession.Remove(this.existingEntry);
            
            this.UpdateRemoveButtonState();

            this.IsUploadEnabled = this.Gx2UpdateSession.GX2ListToBeUpdated.Any();
            this.IpAddressToAdd = this.IpAddressToAdd; // update to see if add is enabled
        }

        public bool IsUploadEnabled
        {
            get
            {
                return this.isUploadEnabled;
            }
            set
            {
                this.isUploadEnabled = value;
                RaisePropertyChanged(() => this.IsUploadEnabled);
            }
        }
        
        public bool IsBetaVersion { get; }

        public bool LoggingToggle
        {
            get
            {
                return this.loggingToggle ?? this.IsBetaVersion;
            }
            set
            {
                this.loggingToggle = value;
                RaisePropertyChanged(() => this.LoggingToggle);
            }
        }

        public bool IsLoggingToggleEnabled
        {
            get
            {
                return this.isLoggingToggleEnabled;
            }
            set
            {
                this.isLoggingToggleEnabled = value;
                RaisePropertyChanged(() => this.IsLoggingToggleEnabled);
            }
        }

        public bool ResetSettingsToggle
        {
            get
            {
                return this.resetSettingsToggle;
            }
            set
            {
                this.resetSettingsToggle = value;
                RaisePropertyChanged(() => this.ResetSettingsToggle);
            }
        }

        public bool IsResetSettingsToggleEnabled
        {
            get
            {
                return this.isResetSettingsToggleEnabled;
            }
            set
            {
                this.isResetSettingsToggleEnabled = value;
                RaisePropertyChanged(() => this.IsResetSettingsToggleEnabled);
            }
        }

        public bool IsLoadIpAddressesEnabled
        {
            get
            {
                return this.isLoadEnabled;
            }
            set
            {
                this.isLoadEnabled = value;
                this.RaisePropertyChanged(() => this.IsLoadIpAddressesEnabled);
            }
        }

        private ICommand loadIpAddressesCommand;

        public ICommand LoadIpAddressesCommand
        {
            get
            {
                return this.loadIpAddressesCommand ?? (this.loadIpAddressesCommand = new RelayCommand(this.LoadIpAddresses));
            }
        }

        /// <summary>
        /// Does nothing if the dialog is cancelled. Otherwise the session reads the chosen .cfg or
        /// .txt file, and Upload is enabled only if the resulting list has entries.
        /// </summary>
        public void LoadIpAddresses()
        {
            var openFileDialog = new OpenFileDialog
                                        {
                                            DefaultExt = ".cfg",
                                            Filter = "IP Address Files (*.cfg)|*.cfg|Text Files (*.txt)|*.txt",
                                        };

            var ipFileVerified = openFileDialog.ShowDialog();

            if (ipFileVerified == null || !(bool)ipFileVerified)
            {
                return;
            }

            this.Gx2UpdateSession.LoadIpAddressesFromFile(openFileDialog.FileName);
            this.UpdateRemoveButtonState();
            this.IsUploadEnabled = this.Gx2UpdateSession.GX2ListToBeUpdated.Any();
        }

        private ICommand updateGX2StandsCommand;

        public string UploadButtonText { get; }

        public GX2UpdateSession Gx2UpdateSession { get; }

        public ObservableCollection<string> GX2FtpUploadStatus { get; set; }
        
        public ICommand UpdateGX2StandsCommand
        {
            get
            {
                return this.updateGX2StandsCommand ?? (this.updateGX2StandsCommand = new RelayCommand(this.UpdateGX2Stands));
            }
        }

        /// <summary>
        /// Clears the status rows and saves the current address list, then disables all controls so
        /// the list and toggles cannot change while sessions run. They stay disabled until the last
        /// session completes.
        /// </summary>
        private void UpdateGX2Stands()
        {
            this.InvokeOnUIThread(() => { this.GX2FtpUploadStatus.Clear(); });
            this.Gx2UpdateSession.WriteIpAddressesToFile();

            this.IsRemoveEnabled = this.IsAddEnabled = this.IsLoadIpAddressesEnabled = this.IsUploadEnabled = this.IsLoggingToggleEnabled = this.IsResetSettingsToggleEnabled = false;

            // One connection-properties object and one update queue are created here and passed to
            // every session.
            var connectionProps = new FtpConnectionProperties();
            var updateQueue = this.Gx2UpdateSession.GenerateUpdateQueue();

            this.Gx2UpdateSession.UnzipFiles();

            // One session is started per GX2Count. Each one must raise FtpOperationComplete for
            // the completion count to reach GX2Count and restore the controls.
            for (var i = 0; i < this.Gx2UpdateSession.GX2Count; i++)
            {
                var session = new FtpSession(connectionProps, updateQueue);
                session.FtpStatusUpdateEvent += this.FtpSessionOnFtpStatusUpdateEvent;
                session.FtpOperationComplete += this.FtpSessionOnFtpOperationComplete;
                // The toggle values are read as each session starts, so later changes would not
                // reach running sessions; their controls are disabled above.
                session.CalStandLogging = this.LoggingToggle;
                session.ResetSettings = this.ResetSettingsToggle;
                session.Start();
            }
        }

        /// <summary>
        /// Each status event carries a row Index. An index at or beyond the current count appends a
        /// row; otherwise that row is overwritten. With 2 rows, Index 2 adds a third row and Index
        /// 0 replaces the first. Rows are changed only through InvokeOnUIThread.
        /// </summary>
        private void FtpSessionOnFtpStatusUpdateEvent(object sender, FtpStatusUpdateEventArgs ftpStatusUpdateEventArgs)
        {
            this.InvokeOnUIThread(() =>
                {
                    if (ftpStatusUpdateEventArgs.Index >= this.GX2FtpUploadStatus.Count)
                    {
                        this.GX2FtpUploadStatus.Add($"{DateTime.Now}-{ftpStatusUpdateEventArgs.FtpStatusUpdateEvent}");
                    }
                    else
                    {
                        this.GX2FtpUploadStatus[ftpStatusUpdateEventArgs.Index] = $"{DateTime.Now}-{ftpStatusUpdateEventArgs.FtpStatusUpdateEvent}";
                    }
                });

        }
        
        /// <summary>
        /// Counts completions under the mutex. Only the call that brings the count to GX2Count runs
        /// the wrap-up, so it happens once per upload.
        /// </summary>
        private void FtpSessionOnFtpOperationComplete(object sender, EventArgs eventArgs)
        {
            ThreadsCompMutex.WaitOne();
            try
            {

            threadsComplete++;

            if (threadsComplete == this.Gx2UpdateSession.GX2Count)
            {
                threadsComplete = 0;
                // With reset settings off, the Nandflash folder under the application's GX2 folder
                // is deleted; a missing folder is ignored.
                if (!resetSettingsToggle)
                {
                    string filePath = AppDomain.CurrentDomain.BaseDirectory + @"GX2\";
                    try
                    {
                        Directory.Delete(Path.Combine(filePath,"Nandflash"), true);
                    }
                    catch (DirectoryNotFoundException) { }
                }

                // ToList copies the list so entries can be removed while looping. Entries with
                // ErrorCode Success are removed, and the remaining entries are the ones reported as
                // failed and kept for retry, with their code reset to Unknown.
                foreach (var gx2 in this.Gx2UpdateSession.GX2ListToBeUpdated.ToList())
                {
                    if (gx2.ErrorCode != (ushort)FtpErrorCodes.Success)
                    {
                        gx2.ErrorCode = (ushort)FtpErrorCodes.Unknown;
                    }
                    else
                    {
                        this.Gx2UpdateSession.GX2ListToBeUpdated.Remove(gx2);
                    }
                }

                // Controls are re-enabled, but Upload only if failed entries remain. Reassigning
                // IpAddressToAdd re-checks whether the typed address can now be added, since
                // successful entries were removed from the list.
                this.IsLoadIpAddressesEnabled = true;
                this.UpdateRemoveButtonState();
                this.IsUploadEnabled = this.Gx2UpdateSession.GX2ListToBeUpdated.Any();
                this.IsLoggingToggleEnabled = true;
                this.IsResetSettingsToggleEnabled = true;
                this.IpAddressToAdd = this.IpAddressToAdd;

                // IsUploadEnabled was just set from whether failed entries remain, so it selects
                // the failure report.
                if (this.IsUploadEnabled)
                {
                    // This runs on a session thread, so UI work goes through InvokeOnUIThread like
                    // the status updates.
                    this.InvokeOnUIThread(() => this.GX2FtpUploadStatus.Add("Firmware Update operation completed with failures!"));
                    // For example, two failed stands give a heading line, two tab-indented
                    // addresses, then the power-cycle note and retry instructions that name the
                    // upload button text.
                    var reportError = new StringBuilder();
                    reportError.AppendLine("The firmware upload has failed on the following IP Addresses:");
                    foreach (var gx2 in this.Gx2UpdateSession.GX2ListToBeUpdated)
                    {
                        reportError.AppendLine("\t"+gx2.IpAddress);
                    }

                    reportError.AppendLine("\nPlease cycle power on ALL Galaxy GX2 test stands.\n");
                    reportError.AppendLine("Select the \""+UploadButtonText+"\" button to retry the IP Addresses that previously failed.");

                    this.InvokeOnUIThread(() => TaskDialog.ShowMessage(Application.Current.MainWindow, reportError.ToString(), this.WindowTitle, TaskDialogCommonButtons.Ok, VistaTaskDialogIcon.Error));
                }
                else
                {
                    // Reached when every entry was removed as successful.
                    this.InvokeOnUIThread(() => this.GX2FtpUploadStatus.Add("Firmware Update operation completed successfully!"));
                    this.InvokeOnUIThread(() => TaskDialog.ShowMessage(Application.Current.MainWindow, "Power cycle each GALAXY GX2 test stand to implement new firmware.\n\nVerify firmware update by selecting the ELRONEX button on the Home screen.", this.WindowTitle, TaskDialogCommonButtons.Ok, VistaTaskDialogIcon.Information));
                }

            }
            }
            finally
            {
                ThreadsCompMutex.ReleaseMutex();
            }

        }

        /// <summary>
        /// Runs an action on the WPF dispatcher thread. With no Application the action is dropped.
        /// With no dispatcher, or when the caller is already on its thread, it runs inline.
        /// Otherwise Dispatcher.Invoke runs it synchronously, so the calling thread waits until the
        /// action finishes.
        /// </summary>
        private void InvokeOnUIThread(Action action)
        {
            if (Application.Current == null)
            {
                return;
            }

            var dispatcher = Application.Current.Dispatcher;
            if (dispatcher == null || dispatcher.CheckAccess())
            {
                action();
            }
            else
            {
                dispatcher.Invoke(action);
            }
        }

        #endregion
    }
}
