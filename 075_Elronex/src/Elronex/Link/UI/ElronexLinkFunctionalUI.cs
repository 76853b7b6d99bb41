/*
 * Runs the main window of the ELRONEX Link desktop program. It hosts session, start and realtime
 * chart documents in an NDockManager, with a file browser, a trace widget and a realtime widget
 * docked around them. Each menu or toolbar action opens its own IR adapter at 9600 baud and
 * queries the instrument through an IDeviceApi. It disposes the adapter before it shows any dialog
 * or changes any document. Open sessions live in sessionManager, looked up by a file name
 * generated from the instrument's info, and each session document is keyed by that same string.
 * Most device actions call StopRealtime first, so an open realtime chart stops collecting before
 * another connection is made. Closing a document triggers a save prompt, and cancelling that
 * prompt puts the document back.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MELVATIA.StellarSeries;
using Elronex.Detector;
using Elronex.IrDA;
using Elronex.Internationalization;
using Elronex.Link.Access;
using Elronex.Link.Charting;
using Elronex.Link.Configuration;
using Elronex.Link.Construction;
using Elronex.Link.Controls;
using Elronex.Link.Properties;
using Elronex.Link.Sessions;
using Elronex.Link.Storage;
using Elronex.Link.Util;
using Elronex.Link.Widgets;
using Elronex.Link.Workspace;
using Elronex.Stellar;
using Elronex.Stellar.Data;
using Elronex.Trace;
using Nevron.UI.WinForm.Controls;
using Nevron.UI.WinForm.Docking;
using Logger = Elronex.Trace.Logger;

namespace Elronex.Link.UI
{
    /// <summary>
    /// Main form. It owns the dock manager, the session manager and the single instances of each
    /// widget and of the realtime chart, and it routes every menu and toolbar click to the session,
    /// report, download or device dialog code below.
    /// </summary>
    public class ElronexLinkFunctionalUI : ElronexUI
    {
        /// <summary>
        /// Has the same signature as ChartDocumentOnError, so that handler can send itself back to
        /// the UI thread through Control.Invoke.
        /// </summary>
        private delegate void Invoker(object o, EventArgs e);
        /// <summary>
        /// Holds every document in the window. The code relies on fixed keys: "START" for the
        /// splash document, "REALTIME" for the chart, and the session display name or file name for
        /// session documents.
        /// </summary>
        private readonly NDockManager dockManager = new NDockManager();
        /// <summary>
        /// Registry of open sessions. A session is added when its document is created and removed
        /// in CloseSession after a Yes or No answer to the save prompt.
        /// </summary>
        private readonly SessionManager sessionManager = new SessionManager();
        /// <summary>
        /// Disposed in Dispose only when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Created on the first ShowTraceWidget call and reused after that. While it is null, trace
        /// messages are dropped.
        /// </summary>
        private TraceWidget traceWidget;
        /// <summary>
        /// Replaced, and the old one disposed, each time a realtime view is opened.
        /// ChartDocumentOnError and DocumentClosed call into it without a null check.
        /// </summary>
        private RealtimeWidget realtimeWidget;
        /// <summary>
        /// Created once, in CustomInit, through ShowFileBrowserWidget. Only that method assigns it,
        /// so it is never reset to null after that.
        /// </summary>
        private FileBrowserWidget fileBrowserWidget;
        private StartDocument startDocument;
        /// <summary>
        /// The current realtime chart. A new one is created, and the old one disposed, for each
        /// realtime view. StopRealtime ignores it while it is null.
        /// </summary>
        private RealtimeChartDocument chartDocument;
        /// <summary>
        /// Static flag set by both exit paths before documents are closed. DocumentClosed reads it
        /// to use a Yes/No save prompt with no Cancel, so a closing document is never re-added.
        /// </summary>
        private static bool applicationClosing;
        private MenuStrip menuStrip1;
        private NToolbar nToolbar1;
        private ToolStripMenuItem fileToolStripMenuItem;
        /// <summary>
        /// Toolbar commands wired in InitializeComponent: nCommand1 opens the realtime chart,
        /// nCommand2 downloads, nCommand3 and nCommand4 show the general and calibration report
        /// tabs, and nCommand5 opens device configuration.
        /// </summary>
        private NCommand nCommand1;
        private NCommand nCommand2;
        private NCommand nCommand3;
        private NCommand nCommand4;
        private NCommand nCommand5;
        private NCommand nCommand6;
        private ToolStripMenuItem viewToolStripMenuItem;
        private ToolStripMenuItem optionsToolStripMenuItem;
        private ToolStripMenuItem helpToolStripMenuItem;
        private ToolStripMenuItem toolbarToolStripMenuItem;
        private ToolStripMenuItem explorerToolStripMenuItem;
        private ToolStripMenuItem aboutToolStripMenuItem;
        private ToolStripMenuItem downloadToolStripMenuItem;
        private NCommand nPeriodicReport;
        private ToolStripMenuItem newToolStripMenuItem;
        private NCommand nOpen;
        private ToolStripMenuItem reportsToolStripMenuItem;
        private ToolStripMenuItem chartsToolStripMenuItem;
        private ToolStripMenuItem passwordToolStripMenuItem;
        private ToolStripMenuItem deviceToolStripMenuItem;
        private ToolStripMenuItem configurationToolStripMenuItem;
        private ToolStripMenuItem protectedSettingsToolStripMenuItem;
        private ToolStripMenuItem traceToolToolStripMenuItem;
        private ToolStripMenuItem changeSecurityLevelToolStripMenuItem;
        private ToolStripMenuItem sessionReportToolStripMenuItem;
        private ToolStripMenuItem periodicReportToolStripMenuItem;
        private ToolStripMenuItem calibrationReportToolStripMenuItem;
        private ToolStripMenuItem connectionWizardToolStripMenuItem;
        private ToolStripMenuItem generalToolStripMenuItem;
        private ToolStripMenuItem dataChartToolStripMenuItem;
        private ToolStripMenuItem realtimeCheToolStripMenuItem;
        private ToolStripMenuItem preferencesToolStripMenuItem;
        private ToolStripMenuItem changeDataDirectoryToolStripMenuItem;
        private ToolStripMenuItem exitToolStripMenuItem;
        private ToolStripMenuItem languagesToolStripMenuItem;
        private ToolStripMenuItem checkSerialNumberToolStripMenuItem;
        private ToolStripMenuItem clearPeriodicLogToolStripMenuItem;
        private ToolStripMenuItem clearPeriodicToolStripMenuItem;
        private ToolStripMenuItem clearSessionToolStripMenuItem;
        private ToolStripMenuItem checkInstrumentPasswordToolStripMenuItem;
        private ToolStripMenuItem calibrationGasToolStripMenuItem;
        private ToolStripMenuItem openToolStripMenuItem;
        private ToolStripMenuItem saveToolStripMenuItem;
        private ToolStripMenuItem closeToolStripMenuItem;
        private ToolStripMenuItem siriusRfToolStripMenuItem;
        private ToolStripMenuItem changeSensorUnitsToolStripMenuItem;
        private ToolStripMenuItem checkForUpdatesToolStripMenuItem;
        private ToolStripMenuItem pidFavoritesToolStripMenuItem;

        public ElronexLinkFunctionalUI()
        {
            // Must run first: every step below reads or sets controls that are created here.
            InitializeComponent();

            // An empty data directory falls back to the executable's folder and is saved at once,
            // so later reads of DefaultDirectory see a real path.
            if (string.IsNullOrEmpty(Settings.Default.DefaultDirectory))
            {
                Settings.Default.DefaultDirectory = Application.StartupPath;
                Settings.Default.Save();
            }

            // A stored value of zero counts as unset. Random.Next(15777216) returns 0 to 15777215.
            // A draw of 0 keeps the setting at zero, so the next start draws again.
            if (Settings.Default.LastSerialNumber == 0)
            {
                // Seeded from the low 32 bits of the current tick count, so two runs at different
                // moments get different sequences.
                var rnd = new Random((int)DateTime.Now.Ticks);
                var number = rnd.Next( 15777216 );
                Settings.Default.LastSerialNumber = number;
                Settings.Default.Save();
            }

            // InitWindowStyle runs before CustomInit, which copies the form's Palette and Font
            // into the dock manager.
            InitWindowStyle();
            CustomInit();
        }

        /// <summary>
        /// Second stage of construction: it sets localized menu text, attaches the dock manager to
        /// this form, shows the start page, docks the file browser, hooks trace output, maximizes,
        /// builds the language menu and subscribes to application exit. The order of these steps
        /// matters.
        /// </summary>
        private void CustomInit()
        {
            // Localized text is applied before the dock manager copies Font, so the menu and the
            // docking captions share one font.
            InitMenuToolStripText();

            var style = new NDocumentStyle { DocumentViewEnabled = false };
            dockManager.DocumentStyle = style;
            dockManager.Palette.Copy( Palette );
            // Binds the dock manager to this form. The document and widget calls below need this
            // binding in place.
            dockManager.Form = this;

            dockManager.TabStyle.Font = Font;

            dockManager.CaptionStyle.Font = Font;

            dockManager.RootContainer.BringToFront();
            // Both handlers are attached before the start document is added. The
            // ActiveDocumentChanged that this can raise only calls StopRealtime, which does
            // nothing while chartDocument is null.
            dockManager.DocumentManager.ActiveDocumentChanged += ActiveDocumentChanged;
            dockManager.DocumentManager.DocumentClosed += DocumentClosed;
            ShowStartDocument();

            // On the very first run, this replaces the startup-path default set in the constructor
            // with the user's Personal folder. The flag is then cleared and saved, so a folder
            // chosen later is never overwritten here.
            if ( Settings.Default.VirginRun )
            {
                Settings.Default.DefaultDirectory = Environment.GetFolderPath( Environment.SpecialFolder.Personal );
                Settings.Default.VirginRun = false;
                Settings.Default.Save();
            }

            // The file browser is docked at start-up. That matches the Explorer menu item, which
            // the designer creates already checked.
            ShowFileBrowserWidget( dockManager.RootContainer.RootZone );
            // Logger.OnTraceMessage is static, so from here on every trace line in the process
            // reaches this form's handler.
            Logger.OnTraceMessage += EnhancedTraceListener_OnTraceMessage;
            SizeGripStyle = SizeGripStyle.Hide;
            // keep this last with all the resizing.
            WindowState = FormWindowState.Maximized;

            // Language items are appended to the Preferences > Languages submenu after
            // InitMenuToolStripText has set its caption.
            InitializeLanguageDrop();

            // When the application exits, ApplicationExit sets the closing flag and closes every
            // document, even if the exit was not started from the Exit menu.
            Application.ApplicationExit += ApplicationExit;
            
        }

        private void ApplicationExit(object sender, EventArgs e)
        {
            // The flag is set before the documents are closed, so DocumentClosed offers only
            // Yes/No and will not re-add a document.
            applicationClosing = true;
            CloseAllSessionsBeforeExit();
        }

        /// <summary>
        /// Adds one menu item per culture from SupportedCultures. Its text comes from
        /// ResourceStrings.Capitalize, and its Tag holds culture.Name, which LanguageChangeClick
        /// reads back.
        /// </summary>
        private void InitializeLanguageDrop()
        {
            var supportedLanguages = new SupportedCultures();
            var supportedCultures = supportedLanguages.GetCultures();
            foreach (var culture in supportedCultures)
            {
                var item = new ToolStripMenuItem();
                item.Click += LanguageChangeClick;
                item.Text = ResourceStrings.Capitalize(culture);
                item.Tag = culture.Name;
                languagesToolStripMenuItem.DropDownItems.Add(item);
            }
        }

        /// <summary>
        /// Changes nothing in the running UI. It only stores the chosen culture name, after the
        /// restart notice is confirmed, so it can take effect on the next start. Any result other
        /// than OK leaves the setting as it was.
        /// </summary>
        private void LanguageChangeClick(object sender, EventArgs e)
        {
            
            // Show the dialog to say that the application is going to shut down
            var result = DialogHelper.ShowRestartNotificationWithResult(this);
            if (result == DialogResult.OK)
            {
                // set persisted as the user specifies a language to use
                var item = (ToolStripMenuItem) sender;
                // The Tag is rebuilt into a CultureInfo, and its Name is stored. Tags always come
                // from a culture's own Name in InitializeLanguageDrop, so the constructor receives
                // a valid culture name.
                var cult = new System.Globalization.CultureInfo((string) item.Tag);
                Settings.Default.DesiredCulture = cult.Name;
                Settings.Default.Save();
            }
        }

        /// <summary>
        /// Replaces the designer's English captions with strings from ResourceStrings. It must run
        /// after InitializeComponent and before any menu is shown. Some keys differ from the item
        /// names: protectedSettings uses "resAlarmSettings" and changeSensorUnits uses
        /// "resProtectedSettings".
        /// </summary>
        private void InitMenuToolStripText()
        {
            menuStrip1.Font = Font;
            fileToolStripMenuItem.Text = ResourceStrings.GetString("resFile");
            fileToolStripMenuItem.ToolTipText = ResourceStrings.GetString("resFile");

            newToolStripMenuItem.Text = ResourceStrings.GetString("resSession");
            saveToolStripMenuItem.Text = ResourceStrings.GetString("resSave");
            openToolStripMenuItem.Text = ResourceStrings.GetString("resOpen");
            closeToolStripMenuItem.Text = ResourceStrings.GetString("resClose");
            newToolStripMenuItem.Text = ResourceStrings.GetString("resNew");

          
            exitToolStripMenuItem.Text = ResourceStrings.GetString("resExit");

            viewToolStripMenuItem.Text = ResourceStrings.GetString("resView");
            viewToolStripMenuItem.ToolTipText = ResourceStrings.GetString("resView");
            toolbarToolStripMenuItem.Text = ResourceStrings.GetString("resToolbar");
            explorerToolStripMenuItem.Text = ResourceStrings.GetString("resExplorer");
            dataChartToolStripMenuItem.Text = ResourceStrings.GetString("resChart");
            sessionReportToolStripMenuItem.Text = ResourceStrings.GetString("resSessionReport");
            connectionWizardToolStripMenuItem.Text = ResourceStrings.GetString("resConnectionWizard");

            optionsToolStripMenuItem.Text = ResourceStrings.GetString("resOptions");
            optionsToolStripMenuItem.ToolTipText = ResourceStrings.GetString("resOptions");
            downloadToolStripMenuItem.Text = ResourceStrings.GetString("resDownload");
            preferencesToolStripMenuItem.Text = ResourceStrings.GetString("resPreferences");
            languagesToolStripMenuItem.Text = ResourceStrings.GetString("resLanguages");
            changeDataDirectoryToolStripMenuItem.Text = ResourceStrings.GetString("resChangeDataDirectory");


            helpToolStripMenuItem.Text = ResourceStrings.GetString("resHelp");
            helpToolStripMenuItem.ToolTipText = ResourceStrings.GetString("resHelp");
            aboutToolStripMenuItem.Text = ResourceStrings.GetString("resAbout");
            // The caption is built from a format string. For example, a resUpdate value of
            // "Update" gives the caption "Update ELRONEX Link".
            checkForUpdatesToolStripMenuItem.Text = String.Format("{0} ELRONEX Link", ResourceStrings.GetString("resUpdate"));

            deviceToolStripMenuItem.Text = ResourceStrings.GetString("resDevice");
            deviceToolStripMenuItem.ToolTipText = ResourceStrings.GetString("resDevice");
            configurationToolStripMenuItem.Text = ResourceStrings.GetString("resConfiguration");


            reportsToolStripMenuItem.Text = ResourceStrings.GetString("resReports");
            generalToolStripMenuItem.Text = ResourceStrings.GetString("resGeneral");
            
            periodicReportToolStripMenuItem.Text = ResourceStrings.GetString("resPeriodic");
            calibrationReportToolStripMenuItem.Text = ResourceStrings.GetString("resCalibration");
            
            chartsToolStripMenuItem.Text = ResourceStrings.GetString("resCharts");
            dataChartToolStripMenuItem.Text = ResourceStrings.GetString("resDataChart");
            realtimeCheToolStripMenuItem.Text = ResourceStrings.GetString("resRealtime");


            passwordToolStripMenuItem.Text = ResourceStrings.GetString("resPassword");
            passwordToolStripMenuItem.ToolTipText = ResourceStrings.GetString("resPassword");

            protectedSettingsToolStripMenuItem.Text = ResourceStrings.GetString("resAlarmSettings");
            traceToolToolStripMenuItem.Text = ResourceStrings.GetString("resTraceTool");
            changeSecurityLevelToolStripMenuItem.Text = ResourceStrings.GetString("resChangeSecurityLevel");
            checkSerialNumberToolStripMenuItem.Text = ResourceStrings.GetString("resCheckSerial");
            clearPeriodicLogToolStripMenuItem.Text = ResourceStrings.GetString("resClearLog");
            clearPeriodicToolStripMenuItem.Text = ResourceStrings.GetString("resClearPeriodic");
            clearSessionToolStripMenuItem.Text = ResourceStrings.GetString("resClearSession");
            checkInstrumentPasswordToolStripMenuItem.Text = ResourceStrings.GetString("resCheckInstrumentPassword");
            calibrationGasToolStripMenuItem.Text = ResourceStrings.GetString("resCalGas");
            siriusRfToolStripMenuItem.Text = ResourceStrings.GetString("resSiriusRF");
            changeSensorUnitsToolStripMenuItem.Text = ResourceStrings.GetString("resProtectedSettings");


            // Toolbar tooltips are localized last. They overwrite the English tooltips the
            // designer set on some of the commands.
            nOpen.Properties.TooltipText = ResourceStrings.GetString( "resOpen" );
            nCommand2.Properties.TooltipText = ResourceStrings.GetString( "resDownload" );
            nCommand3.Properties.TooltipText = ResourceStrings.GetString( "resReport" );
            nPeriodicReport.Properties.TooltipText = ResourceStrings.GetString( "resPeriodic" );
            nCommand4.Properties.TooltipText = ResourceStrings.GetString( "resCalibration" );
            nCommand5.Properties.TooltipText = ResourceStrings.GetString( "resConfiguration" );
            nCommand1.Properties.TooltipText = ResourceStrings.GetString( "resRealtime" );
            nCommand6.Properties.TooltipText = ResourceStrings.GetString( "resHelp" );

        }

        /// <summary>
        /// Wired to Load in InitializeComponent. All setup happens in the constructor, so this
        /// handler is empty.
        /// </summary>
        private void ElronexLinkFunctionalUI_Load(object sender, EventArgs e) {}

        /// <summary>
        /// Forwards each trace message to the trace widget once it has been opened. Messages raised
        /// before that are not kept anywhere.
        /// </summary>
        private void EnhancedTraceListener_OnTraceMessage(object sender, TraceEventArgs args)
        {
            if ( traceWidget != null ) {
                traceWidget.AppendText( args.Message );
            }

        }

        #region event handlers

        /// <summary>
        /// Opens a realtime view. It first closes any existing chart and widget. It then checks
        /// over a fresh adapter that the device supports live data and reads its instrument info
        /// and sensor list. Only after the adapter is disposed does it build the chart document and
        /// the control widget from the chartable sensors. Known connection errors show dialogs;
        /// anything else is logged and reported as a connection failure.
        /// </summary>
        private void ExecuteShowRealtimeStripChart()
        {
            try {
                // Runs before the adapter is opened, so any running collection is stopped before
                // the new connection starts.
                CloseRealtimeComponentsIfInUse();

                InstrumentInfo instrInfo = null;
                SensorCollection collection = null;
                IDeviceApi api;
                using (var ir = IrAdapter.New())
                {
                    ir.ChangeBaud( 9600 );
                    ir.Open();
                    api = StellarDeviceBase.GetApi(ir);

                    // Checked before any other call, so a device without live data gets the
                    // option-unavailable dialog and no realtime document is created.
                    if ( !api.SupportsLiveData() ) {
                        throw new FeatureUnavailableException();
                    }
                    
                    // Only Item2 of the result is used; Item1 is not read here.
                    instrInfo = api.CallEx<InstrumentInfo>( StellarInteraction.CallType.GetAsciiNameSiteSerial,
                                            new ParameterlessCall(),
                                            InstrumentInfo.Deserialize,
                                            ir ).Item2;
                    collection = api.GetSensorsArray( ir );
                }

                // The filtered list feeds both the chart document and the widget, so the channels
                // shown in the widget are the ones the chart can plot.
                var chartableSensors = RealtimeChartItem.GetChartableSensors( collection );
                
                // The chart is created before the widget, because the widget's Start and Stop
                // handlers call into chartDocument.
                ShowRealtimeChartDocument( chartableSensors );
                ShowRealtimeWidget( dockManager.RootContainer.RootZone, chartableSensors, instrInfo );
                // Brings the chart to the front. ActivateDocument does nothing if no document has
                // that key.
                ActivateDocument( "REALTIME" );
            }
            catch ( FeatureUnavailableException ) {
                DialogHelper.ShowOptionUnavailableWithDeviceDialog( this ).Show( this );
            }
            catch ( TimeoutException ) {
                // Timeouts and connection failures both lead to the download-failure dialog here,
                // and neither is logged.
                DialogHelper.ShowDownloadFailureDialog( this ).Show(this);
            }
            catch ( ConnectionFailedException ) {
                DialogHelper.ShowDownloadFailureDialog( this ).Show(this);
            }
            catch (Exception e) {
                Logger.WriteLine(string.Format("EXCEPTION:{0} \n {1}", e.Message, e.StackTrace));
                DialogHelper.ShowFailureToConnectDialog(this).Show(this);
            }
            
        }

        /// <summary>
        /// Tears down the realtime view in two steps: it closes the widget first, then removes
        /// every document keyed "REALTIME", which also stops collection on the chart.
        /// </summary>
        private void CloseRealtimeComponentsIfInUse()
        {
            // a case where the realtime is already blinking
            if ( realtimeWidget != null ) {
                realtimeWidget.Close();
            }
            if ( RealtimeDocumentIsUp() ) {
                RemoveRealtimeDocument();
            }
        }

        private void RemoveRealtimeDocument()
        {
            // The documents are copied into a separate list first, so removal never happens while
            // the loop is enumerating the manager's own collection.
            var docsToCloseQuery = new List<NUIDocument>();
            foreach (var doc in dockManager.DocumentManager.Documents) {
                var par = doc;
                docsToCloseQuery.Add( par );
            }

            foreach (var doc in docsToCloseQuery) {
                var par = doc;
                // Every document keyed "REALTIME" is removed, not just the first. Collection is
                // stopped only when the document really is a RealtimeChartDocument.
                if ( par.Key.Equals( "REALTIME" ) ) {
                    var rt = par as RealtimeChartDocument;
                    if ( rt != null ) {
                        rt.StopCollection();
                    }
                    dockManager.DocumentManager.RemoveDocument( par );
                }
            }
        }

        /// <summary>
        /// Answers whether any open document uses the "REALTIME" key.
        /// </summary>
        bool RealtimeDocumentIsUp()
        {
            return dockManager.DocumentManager.Documents.Any(doc => doc.Key.Equals("REALTIME"));
        }


        /// <summary>
        /// Docks a widget into a zone while that zone's layout is suspended, so the zone lays
        /// itself out once, when layout resumes.
        /// </summary>
        private static void ShowWidget(INDockingPanel widget, INDockZone dockZone, DockStyle style)
        {
            dockZone.SuspendLayout();
            widget.PerformDock( dockZone, style );
            dockZone.ResumeLayout( true );
        }

        /// <summary>
        /// Closes a widget while the zone's layout is suspended. A null widget returns before the
        /// zone is touched.
        /// </summary>
        private static void CloseWidget(INDockingPanel widget, INDockZone dockZone)
        {
            if (widget == null) return;
            dockZone.SuspendLayout();
            widget.Close();
            dockZone.ResumeLayout(true);
        }



        /// <summary>
        /// Creates the trace widget once, docked on the right and given this form. Later calls only
        /// show it again if it has been hidden, so its text is kept between uses.
        /// </summary>
        private void ShowTraceWidget(INDockZone dockZone)
        {
            if (traceWidget == null) {
                dockZone.SuspendLayout();
                traceWidget = new TraceWidget(this);
                traceWidget.PerformDock( dockZone, DockStyle.Right );
                dockZone.ResumeLayout(true);
            }
            if (!traceWidget.Visible) {
                traceWidget.Show();
            }
        }

        /// <summary>
        /// Builds a new realtime widget for the given sensors and instrument. The old one is
        /// disposed first. The new widget's Start and Stop events are wired to the chart document,
        /// and it is docked on the left. The second dock call runs only if the widget is still not
        /// visible after Show.
        /// </summary>
        private void ShowRealtimeWidget(INDockZone dockZone,
        IEnumerable<RealtimeChartItem> sensors,
        InstrumentInfo instrumentInfo)
        {
            if (realtimeWidget != null) {
                realtimeWidget.Dispose();
            }
            realtimeWidget = new RealtimeWidget(sensors, instrumentInfo);
            realtimeWidget.StartClicked += RealtimeWidgetStartClicked;
            realtimeWidget.StopClicked += RealtimeWidgetStopClicked;
            ShowWidget(realtimeWidget, dockZone, DockStyle.Left);
            realtimeWidget.Show();
            if (!realtimeWidget.Visible) {
                ShowWidget( realtimeWidget, dockZone, DockStyle.Left );
            }
        }

        /// <summary>
        /// Forwards the widget's Stop button to the current chart.
        /// </summary>
        private void RealtimeWidgetStopClicked(object sender, EventArgs e)
        {
            chartDocument.StopCollection();
        }

        /// <summary>
        /// Starts chart collection for the channels the user picked in the widget. It relies on the
        /// chart having been created before the widget.
        /// </summary>
        private void RealtimeWidgetStartClicked(object sender, RealtimeStartEventArgs e)
        {
            chartDocument.StartCollection(e.DesiredChannels);
        }

        /// <summary>
        /// The file browser is created once, with a directory tree built in the form's font, and
        /// its session-create event is routed to CreateSessionFile. Every call docks the same
        /// instance on the left again, which is how the Explorer toggle brings it back.
        /// </summary>
        private void ShowFileBrowserWidget(INDockZone dockZone)
        {
            if ( fileBrowserWidget == null )  
            {
                DirectoryTreeView fileLocation = ApplicationFactory.BuildDirectoryTreeView(Font);

                fileBrowserWidget = new FileBrowserWidget( this, fileLocation);
                fileBrowserWidget.OnSessionCreate += BrowserWidgetOnSessionCreate;
            }
            ShowWidget(fileBrowserWidget, dockZone, DockStyle.Left);
        }

        /// <summary>
        /// Opens the file that the browser reports, through the same error handling used by File
        /// &gt; Open.
        /// </summary>
        private void BrowserWidgetOnSessionCreate(object sender, SessionOpenedEventArgs args)
        {
            CreateSessionFile( args.FilePath );
        }

        private void CloseFileBrowserWidget(INDockZone dockZone)
        {
            CloseWidget( fileBrowserWidget, dockZone );
        }

        /// <summary>
        /// Opens a device dialog. When doCheck is true, it first reads the model and revision over
        /// a fresh adapter and turns them into a GasDetector, which it passes in along with the
        /// api. When doCheck is false, the dialog gets GasDetector.Unknown and a null api. The
        /// dialog decides through CustomInitialize whether it can be shown. If not, the
        /// option-unavailable dialog appears instead.
        /// </summary>
        private void ShowDialogWithConnectionCheck( ElronexUI dialog, bool doCheck )
        {
            try
            {
                var detector = GasDetector.Unknown;
                IDeviceApi api = null;

                if ( doCheck ) 
                {
                    using ( var ir = IrAdapter.New() )
                    {
                        ir.ChangeBaud( 9600 );
                        ir.Open();
                        api = StellarDeviceBase.GetApi(ir);

                        var model = api.CallEx<Model>( StellarInteraction.CallType.GetModelSoftwareVersion,
                                new ParameterlessCall(),
                                Model.Deserialize,
                                ir ).Item2;
                        
                        // The model name is mapped to a supported device, and together with the
                        // revision it selects the detector metadata passed to the dialog.
                        var device = SupportedDeviceUtility.ToSupportedDevice(model.Name);
                        detector = DetectorMeta.LoadDetector(device, model.Revision );
                    }
                }

                if (dialog.CustomInitialize(detector, api))
                {
                    dialog.ShowDialog();
                }
                else
                {
                    DialogHelper.ShowOptionUnavailableDialog(this).Show(this);
                }
            }
            catch ( TimeoutException ) {
                // A timeout and an unexpected error both show the failure notice. Only the
                // unexpected error is logged.
                DialogHelper.ShowFailureNoticeDialog( this ).Show(this);
            }
            catch ( ConnectionFailedException ) {
                // A ConnectionFailedException means no instrument answered, so the user is asked
                // to connect one.
                DialogHelper.ShowConnectionRequiredDialog( this ).Show(this);
            }
            catch ( Exception e ) { 
                Logger.WriteLine(string.Format("ShowDialogWithConnectionCheck:{0}\n{1}",e.Message,e.StackTrace ));
                DialogHelper.ShowFailureNoticeDialog( this ).Show(this);
            }
        }

        /// <summary>
        /// Opens the alarm options dialog for the connected instrument, with the device check on.
        /// It is reached from the protected settings item once the Administrator level is
        /// confirmed.
        /// </summary>
        private void ShowAlarmDialog()
        {
            // Disable rt controls
            StopRealtime();

            ShowDialogWithConnectionCheck(new ElronexAlarmOptionsAlternative( this ), true); // true by default
        }

        /// <summary>
        /// Runs a download with the given options. The results are read as soon as Show returns. A
        /// cancelled or failed download ends here without touching any session. Otherwise the file
        /// name generated from the instrument's info decides whether the data joins an open session
        /// document or opens a new one.
        /// </summary>
        public void ShowUserSelectedDownloadDialog(DownloadOptions downloadOptions)
        {
            // Disable RT
            StopRealtime();

            using ( var dialog = new ElronexDownloadDialog( this, downloadOptions ) ) 
            {
                
                dialog.Show();
                if ( dialog.Cancelled ) {
                    return;
                }

                if ( dialog.DownloadError ) {
                    return;
                }

                var instrument = dialog.Instrument;
                // This is the same name that ExecuteShowReportAction and
                // ExecuteUpdateCurrentSession build from the live device, so those methods find
                // this session again later.
                var desiredName = InstrumentFile.GenerateFileName( instrument.Info );

                // If a session with the generated file name is already open, the new data is
                // attached as tabs on the existing document. The new ElronexSession2 is passed
                // only to the tabs, and the session manager keeps its existing entry. The cast
                // assumes the document with that key is a SessionDocument.
                if ( sessionManager.SessionAlreadyOpened( desiredName ) ) {
                    var session = new ElronexSession2( instrument );
                    var doc = (SessionDocument) dockManager.DocumentManager.GetDocumentByKey(desiredName);
                    doc.AddGeneralTabWithCheck( this, session );
                    doc.AddPeriodicTabsWithCheck( this, session );
                    doc.AddSessionTabWithCheck( this, session );
                    doc.AddCalibrationTabWithCheck( this, session );

                } else {
                    // No session has this name yet, so the instrument is validated before a
                    // session document is created.
                    OpenSessionCandidate( instrument );
                }
            }


        }

        /// <summary>
        /// Shows the serial picker for the connected instrument, but only when the model query
        /// reports success in Item1. An ArgumentNullException is shown as "connection required".
        /// Any other exception goes up to checkSerialNumberToolStripMenuItem_Click.
        /// </summary>
        private void CheckSerialNumber()
        {
            // Disable any RT stuff
            StopRealtime();

            var view = new ElronexSerialPicker( this );
            try {
                Tuple<bool, Model, StellarInteraction.CallReturn> model;
                using ( var ir = IrAdapter.New() ) {
                    ir.ChangeBaud( 9600 );
                    ir.Open();
                    var api = StellarDeviceBase.GetApi(ir);
                    model = api.CallEx<Model>( StellarInteraction.CallType.GetModelSoftwareVersion,
                        new ParameterlessCall(), 
                        Model.Deserialize, 
                        ir);
                }

                // Item1 is the success flag of the call. When it is false, the method returns
                // without showing anything.
                if (model.Item1)
                {
                    view.LoadSerial();
                    view.ShowDialog();
                }
            }
            catch ( ArgumentNullException ) {
                DialogHelper.ShowConnectionRequiredDialog( this ).Show(this);   
            }
        }

        /// <summary>
        /// Asks the user to set a serial number only when the instrument has none. It reads the
        /// model and the instrument info over one adapter. Exceptions other than
        /// ArgumentNullException reach nCommand2_Click, which then skips the download.
        /// </summary>
        private void ShowDialogIfSerialNotSet()
        {
            // Disable any RT stuff
            StopRealtime();

            var view = new ElronexSerialPicker( this );
            try {
                bool serialNotSet;
                using ( var ir = IrAdapter.New() ) {
                    ir.ChangeBaud( 9600 );
                    ir.Open();
                    var api = StellarDeviceBase.GetApi(ir);


                    // should always be the case that the unit is visible
                    var model = api.CallEx<Model>( StellarInteraction.CallType.GetModelSoftwareVersion,
                        new ParameterlessCall(),
                        Model.Deserialize,
                        ir );
                    var info = api.CallEx<InstrumentInfo>( StellarInteraction.CallType.GetAsciiNameSiteSerial,
                        new ParameterlessCall(),
                        InstrumentInfo.Deserialize,
                        ir );
                    // The picker is shown only when both calls succeed and FactorySerial is 0. For
                    // example, successful calls with FactorySerial 0 open the picker; with
                    // FactorySerial 12345, or with either call failing, it stays closed.
                    serialNotSet = model.Item1 && info.Item1 && info.Item2.FactorySerial == 0; 
                }

                if (serialNotSet)
                {
                    view.LoadSerial();
                    view.ShowDialog();
                }
            }
            catch ( ArgumentNullException ) {
                DialogHelper.ShowConnectionRequiredDialog( this ).Show(this);   
            }
        }

        /// <summary>
        /// Its signature matches the action type of ExecuteInstrumentInteraction, so it runs while
        /// that method's adapter is still open. After a Yes in the confirmation dialog, it sends
        /// SetDatalogClear with the given parameters. Item1 of the result selects the success or
        /// failure dialog. An exception is logged by message only and reported as a failure.
        /// </summary>
        public void ClearLog(ISerialCommunicator communicator, IStellarSerializable data, IDeviceApi api) 
        {
            var result = DialogHelper.ShowDatalogClearDialogWithResult( this );
            
            if (result == DialogResult.Yes) 
            {
                try {
                    var file = api.CallEx<DatalogClearParameters>( StellarInteraction.CallType.SetDatalogClear,
                        data, 
                        DatalogClearParameters.Deserialize,
                        communicator );
                    // if we're successful
                    if ( file.Item1 ) {
                        DialogHelper.ShowUpdateSuccessDialog( this ).Show( this );
                    } else {
                        DialogHelper.ShowUpdateFailureDialog( this ).Show(this);
                    }
                }
                catch ( Exception e ) {
                    Logger.WriteLine( string.Format( "Periodic log clearing was not successful: {0}", e.Message ) );
                    DialogHelper.ShowUpdateFailureDialog( this ).Show(this);
                }
            }
        }
        
        /// <summary>
        /// Reads the model version over the caller's communicator, then sets the instrument's clock
        /// to the PC's current local time. Any exception from either call shows the
        /// connection-required dialog. The wait cursor is set for the duration and restored in
        /// finally.
        /// </summary>
        internal void SetInstrumentTimeWithConnectionCheck(ISerialCommunicator communicator, IDeviceApi api)
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                try 
                {
                    var version = api.CallEx<Model>( StellarInteraction.CallType.GetModelSoftwareVersion,
                        new ParameterlessCall( ),
                        Model.Deserialize,
                        communicator);
                    if (!version.Item1)
                    {
                        DialogHelper.ShowConnectionRequiredDialog( this ).Show(this);
                    }
                    // setup the instrument time
                    api.CallEx<DateTimeParameter>( StellarInteraction.CallType.SetDateTime,
                        new DateTimeParameter( DateTime.Now ),
                        DateTimeParameter.Deserialize,
                        communicator );
                }
                catch 
                {
                    DialogHelper.ShowConnectionRequiredDialog( this ).Show(this);
                }
            }
            finally
            {
                Cursor.Current = Cursors.Arrow;
            }
        }
        
        /// <summary>
        /// Shows a dialog without contacting the instrument. The owner passed to ShowDialog is
        /// taken from the dialog's own Owner property.
        /// </summary>
        public void ShowDialogNoCheck(ElronexUI dialog)
        {
            dialog.ShowDialog(dialog.Owner);
        }

        /// <summary>
        /// Opens the adapter at 9600 baud, gets the api and runs the action inside the using block.
        /// The action always sees an open connection, and the adapter is disposed once the action
        /// returns. A timeout and any other exception both show the failure-to-connect dialog; only
        /// the latter is logged.
        /// </summary>
        private void ExecuteInstrumentInteraction(Action<ISerialCommunicator, IStellarSerializable, IDeviceApi> action, IStellarSerializable data)
        {
            try {
                using (var ir = IrAdapter.New()) {
                    ir.ChangeBaud(9600);
                    ir.Open();
                    var api = StellarDeviceBase.GetApi(ir);
                    action.Invoke(ir, data, api);
                }
            }
            catch (TimeoutException) {
                DialogHelper.ShowFailureToConnectDialog(this).Show(this);
            }
            catch (Exception e) {
                Logger.WriteLine(e.Message);
                DialogHelper.ShowFailureToConnectDialog(this).Show(this);
            }
        }
        #region session management code

        /// <summary>
        /// Gets the current active sesion in the main UI
        /// </summary>
        /// <returns></returns>
        internal ElronexSession2 GetCurrentSession()
        {
            var key = dockManager.DocumentManager.ActiveDocument.Key;
            // A session matches when its DisplayName equals the active document's key. The start
            // page's key "START" matches no session, so with only the start page active this
            // throws KeyNotFoundException.
            foreach (var session in sessionManager.GetSessions()) {
                if (session.DisplayName.Equals(key))
                {
                    return session;
                }
            }
            throw new KeyNotFoundException( string.Format( "Could not find session from key ({0}).", key ) );
        }


        /// <summary>
        /// Opens a session file with a wait cursor. Any exception from OpenSession is shown as an
        /// invalid-file dialog. The cursor is restored in finally.
        /// </summary>
        internal void CreateSessionFile(string fileName)
        {
            
            try {
                Cursor.Current = Cursors.WaitCursor;
                OpenSession( fileName );
            }
            catch {
                DialogHelper.ShowInvalidFileDialog( this ).Show(this);
            }
            finally {
                Cursor.Current = Cursors.Arrow;
            }
        }

        /// <summary>
        /// For a file not yet open, it creates the session, registers it, adds its document and
        /// activates that document by DisplayName. For a file already open, it only activates the
        /// existing document. If that session cannot be found, it throws FileLoadException, which
        /// CreateSessionFile turns into the invalid-file dialog.
        /// </summary>
        internal void OpenSession(string fileName)
        {
            if ( !sessionManager.SessionAlreadyOpened( fileName ) ) {
                var session = new ElronexSession2( fileName );
                sessionManager.Add( session );
                AddSessionTab( this, session );

                ActivateDocument( session.DisplayName );
            } else {
                var session = sessionManager.FindFromFileName( fileName );
                
                if (session != null) {
                    // we need to activate the document with the given filename
                    ActivateDocument( session.DisplayName );
                } else {
                    throw new System.IO.FileLoadException( "Could not load file from session store!" );
                }
            }
        }

        /// <summary>
        /// Brings the document with this key to the front. An unknown key does nothing.
        /// </summary>
        internal void ActivateDocument(string key)
        {
            var doc = dockManager.DocumentManager.GetDocumentByKey( key );
            if ( doc != null ) {
                dockManager.DocumentManager.ActiveDocument = doc;
            }
        }

        internal void ActivateNextTabTab()
        {
            int docCount = dockManager.DocumentManager.Documents.Length;
            if ( docCount != 0 ) {
                // With documents open, the most recently added one, the last in the array, becomes
                // active.
                dockManager.DocumentManager.ActiveDocument = dockManager.DocumentManager.Documents[docCount - 1];
            } else {
                dockManager.DocumentManager.ActiveDocument = dockManager.DocumentManager.Documents[0];
            }
        }

        /// <summary>
        /// Lets the user pick a session file. The filter string formats to ".elronex|*.elronex":
        /// the text shown is ".elronex" and the pattern is "*.elronex". Cancelling the dialog does
        /// nothing.
        /// </summary>
        private void OpenSessionFromFile()
        {
            var dialog = new OpenFileDialog {
                DefaultExt = ".elronex",
                Filter = string.Format( "{0}|{1}", ".elronex", "*.elronex" )
            };

            var result = dialog.ShowDialog();
            if ( result == DialogResult.OK ) {
                CreateSessionFile( dialog.FileName );
            }
        }

        /// <summary>
        /// Closing every document raises DocumentClosed once per document. That handler does the
        /// save prompts and removes the sessions, so this method has no session logic of its own.
        /// </summary>
        internal void CloseAllSessionsBeforeExit()
        {
            dockManager.DocumentManager.CloseAllDocuments();
        }

        /// <summary>
        /// Writes an unsaved session to a file the user chooses. A null session shows the
        /// file-does-not-exist dialog. A FileBacked session returns at once, because it already has
        /// a file. The save dialog starts in the data directory with the generated instrument file
        /// name.
        /// </summary>
        internal void SaveSession(ElronexSession2 session)
        {
            if (session == null)
            {
                DialogHelper.ShowFileDoesNotExistDialog( this ).Show(this);
                return;
            }

            if ( session.State == SessionState.FileBacked ) return;

            var dialog = new SaveFileDialog {InitialDirectory = Settings.Default.DefaultDirectory, DefaultExt = ".elronex", FileName = InstrumentFile.GenerateFileName( session.DataSet.GetInstrumentInfo() ) };

            var result = dialog.ShowDialog(this);
            if ( result == DialogResult.OK ) {
                if ( dialog.FileName != null ) {
                    // An existing file at the chosen path is deleted first, so Save writes a fresh
                    // file. SaveFileDialog asks before overwriting by default.
                    if ( System.IO.File.Exists( dialog.FileName ) ) {
                        // Overwrite already existing files
                        System.IO.File.Delete(dialog.FileName);
                    }
                    // save the file out.
                    session.Save(dialog.FileName);
                    Trace.Logger.WriteLine("session not saved "+session.DisplayName);
                }
            }

        }

        /// <summary>
        /// Registers a session built from a freshly downloaded instrument, adds its document and
        /// makes it active. Unlike the file overload, it does not check whether the session is
        /// already open.
        /// </summary>
        internal void OpenSession(Instrument inst)
        {
            var elronexSession = new ElronexSession2( inst );
            sessionManager.Add(elronexSession);

            var doc = AddSessionTab( this, elronexSession );

            dockManager.DocumentManager.ActiveDocument = doc;
        }


        /// <summary>
        /// Only an instrument that passes SessionManager.ValidateInstrument becomes a session.
        /// Otherwise the download-failure dialog is shown and nothing is registered.
        /// </summary>
        internal void OpenSessionCandidate(Instrument instrument)
        {
            if (SessionManager.ValidateInstrument(instrument))
            {
                OpenSession(instrument);
            }
            else
            {
                DialogHelper.ShowDownloadFailureDialog(this).Show(this);
            }
        }

        #endregion

        #region document management code

        /// <summary>
        /// Replaces the chart document. The old one is disposed first, and the new one is given the
        /// selected sensors and an error handler before it is added. ExecuteShowRealtimeStripChart
        /// then activates it under the "REALTIME" key.
        /// </summary>
        internal void ShowRealtimeChartDocument(List<RealtimeChartItem> plotSelections)
        {
            if (chartDocument != null) {
                chartDocument.Dispose();
            }
            
            chartDocument = new RealtimeChartDocument( plotSelections );
            chartDocument.OnError += ChartDocumentOnError;
            dockManager.DocumentManager.AddDocument( chartDocument );
        }

        /// <summary>
        /// The chart may raise OnError off the UI thread. In that case the handler calls itself
        /// again through Invoke on the form's thread. On the UI thread it stops collection, resets
        /// the widget's button to Start and shows the failure-to-connect dialog.
        /// </summary>
        void ChartDocumentOnError(object sender, EventArgs e)
        {
            if (InvokeRequired) {
                Invoke(new Invoker(ChartDocumentOnError), new object[] { sender, e });
            } else {
                StopRealtime();
                realtimeWidget.SetButtonStateToStart();
                DialogHelper.ShowFailureToConnectDialog(this).Show();
            }
        }

        /// <summary>
        /// Closes the chart by making it active and closing the active document. DocumentClosed
        /// then stops collection and closes the realtime widget. With no chart created yet, it does
        /// nothing.
        /// </summary>
        internal void CloseRealtimeChartDocument()
        {
            if ( chartDocument == null ) return;

             dockManager.DocumentManager.ActiveDocument = chartDocument;
            dockManager.DocumentManager.CloseActiveDocument();
        }

        /// <summary>
        /// Stops chart collection. It does nothing until a chart has been created, which is why
        /// almost every device action below can call it first.
        /// </summary>
        private void StopRealtime()
        {
            if ( chartDocument != null ) {
                chartDocument.StopCollection();
            }
        }

        /// <summary>
        /// The start document is created once, and that same instance is added to the dock manager
        /// on every call.
        /// </summary>
        internal void ShowStartDocument()
        {
            if ( startDocument == null ) {
                startDocument = new StartDocument(this);
            }
            dockManager.DocumentManager.AddDocument( startDocument );
        }

        #endregion

        #region dockingmanager events

        /// <summary>
        /// Runs after any document closes. A "REALTIME" document stops collection and closes its
        /// widget. The start page needs nothing. Any other document is treated as a session: the
        /// key goes to FindFromFileName, the user is asked about saving, and the session is closed.
        /// </summary>
        private void DocumentClosed(object sender, DocumentEventArgs e)
        {
            if ( e.Document.Key.Equals( "REALTIME" ) ) {
                chartDocument.StopCollection();
                realtimeWidget.Close();
            } else if ( e.Document.Key.Equals( "START" ) ) {
                // have nothing to do because the start document is basically just a splash screen
            } else {
                ElronexSession2 session;
                NTaskDialog save;
                // During normal use the prompt offers Cancel. A Cancel raises
                // SessionNotClosedException, and the catch below adds the same document back and
                // makes it active, which undoes the close. After a Yes or No, the session document
                // is disposed.
                if (!applicationClosing) {
                    try {
                        session = sessionManager.FindFromFileName( e.Document.Key );
                        save = DialogHelper.GetYesNoCancelSaveFileDialog( session.DisplayName, this );
                        CloseSession( session, save );

                        if ( e.Document is SessionDocument ) {
                            var sessionDoc = e.Document as SessionDocument;
                            sessionDoc.Dispose();
                        }
                       
                    }
                    catch ( SessionNotClosedException ) {
                        dockManager.DocumentManager.AddDocument( e.Document );
                        dockManager.DocumentManager.ActiveDocument = e.Document;
                    }
                }  else {
                    session = sessionManager.FindFromFileName(e.Document.Key);
                    save = DialogHelper.GetYesNoSaveFileDialog( session.DisplayName, this );
                    CloseSession( session, save );
                }
                
            }
        }

        /// <summary>
        /// Applies the user's save decision. Yes saves and then unregisters the session. No only
        /// unregisters it. Cancel throws SessionNotClosedException for DocumentClosed to undo the
        /// close. Any other result matches no case and leaves the session registered.
        /// </summary>
        private void CloseSession(ElronexSession2 session, NTaskDialog dialog)
        {
            var result = AskToSaveSession( session, dialog );
            switch ( result ) {
                case DialogResult.Yes:
                    SaveSession( session );
                    sessionManager.Remove( session );
                    break;
                case DialogResult.Cancel:
                    throw new SessionNotClosedException();
                case DialogResult.No:
                    sessionManager.Remove( session );
                    break;
            }
        }

        /// <summary>
        /// A session already counted as saved gets No without a prompt, so CloseSession just
        /// unregisters it. Otherwise the dialog's result is cast to DialogResult.
        /// </summary>
        private static DialogResult AskToSaveSession(ElronexSession2 session, NTaskDialog dialog)
        {
            // this simply checks if it's saved, otherwise it presents the opportunity to save the session
            if (AlreadySaved(session)) return DialogResult.No;
            
            var result = (DialogResult) dialog.Show();
            return result;
        }

        /// <summary>
        /// Only a session still in the NewDownload state counts as unsaved. Every other state skips
        /// the save prompt on close.
        /// </summary>
        private static bool AlreadySaved(ElronexSession2 session)
        {
            return session.State != SessionState.NewDownload;
        }

        /// <summary>
        /// Moving to any document other than the chart stops collection. Returning to the chart
        /// does not restart it; the user must press Start in the realtime widget again.
        /// </summary>
        private void ActiveDocumentChanged(object sender, DocumentEventArgs e)
        {
            if ( !e.Document.Key.Equals( "REALTIME" ) ) {
                StopRealtime();
            }
        }

        #endregion
        
        /// <summary>
        /// Refreshes the session that belongs to the connected instrument. It reads the
        /// instrument's info over one adapter and generates the session file name. If no such
        /// session exists, it falls back to a full download. If the session exists, it checks that
        /// the device still matches it, then either opens an update download into the session's
        /// document or runs a full download if the document is not open. Every exception is logged
        /// and shown as a download failure.
        /// </summary>
        private void ExecuteUpdateCurrentSession(DownloadOptions options)
        {
            try {
                String filename = "";
                IDeviceApi api;
                InstrumentInfo info;

                using (var ir = IrAdapter.New()) {
                    ir.ChangeBaud(9600);
                    ir.Open();
                    api = StellarDeviceBase.GetApi(ir);
                    // Only a Periodic request is checked against device support. For example, a
                    // Session request never raises this, and a Periodic request to a device
                    // without periodic logging shows "option unavailable" and returns.
                    var periodicException = options == DownloadOptions.Periodic
                                            && !api.SupportsPeriodicLogging();

                    if (periodicException)
                    {
                        NMessageBoxFactory.GetOkBox(this, ResourceStrings.GetString("resOptionUnavailable"));
                        return;
                    }

                    info = api.CallEx<InstrumentInfo>( StellarInteraction.CallType.GetAsciiNameSiteSerial,
                        new ParameterlessCall(),
                        InstrumentInfo.Deserialize,
                        ir ).Item2;
                    filename = InstrumentFile.GenerateFileName(info);
                }

                var currentSession = sessionManager.FindFromFileName(filename);
               
                if (currentSession == null)
                {


                    // The full download always adds Settings and Calibration to the request. For
                    // example, Periodic becomes Settings | Calibration | Periodic.
                    var otherOptions = DownloadOptions.Settings | DownloadOptions.Calibration;
                    ShowUserSelectedDownloadDialog( otherOptions | options );
                }
                else
                {
                    // This opens a second adapter after the first one has been disposed, and
                    // compares the device's serial, name and revision with the stored session.
                    if (ConnectedDeviceMatchesSession(currentSession))
                    {
                        var documentAlreadyOpen = dockManager.DocumentManager.GetDocumentByKey(filename);
                        if (documentAlreadyOpen != null)
                        {
                            dockManager.DocumentManager.ActiveDocument = documentAlreadyOpen;

                            // The cast assumes the document keyed by the generated file name is a
                            // SessionDocument.
                            var activeSessionDocument = (SessionDocument)dockManager.DocumentManager.ActiveDocument;

                            ShowDownloadUpdateDialog( currentSession, options, activeSessionDocument );
                        }
                        else
                        {
                            var otherOptions = DownloadOptions.Settings | DownloadOptions.Calibration;
                            ShowUserSelectedDownloadDialog( otherOptions | options );
                        }
                        
                    }
                    else
                    {
                        // A connected device that differs from the stored session gets the
                        // update-failure message, and the session is left unchanged.
                        var message = ResourceStrings.GetString("resUpdateFailure");

                        NMessageBoxFactory.GetOkBox(this, message);
                    }
                }
            }
            catch ( Exception e ) {
                Logger.WriteLine(string.Format("Exception {0}\n{1}", e.Message,e.StackTrace ));
                NMessageBoxFactory.GetOkBox(this, ResourceStrings.GetString("resDownloadFailure"));
            }
        }

        /// <summary>
        /// Runs an update download for an existing session. Cancellation or a download error
        /// returns without changes. Otherwise the new data is merged into the session and its tabs
        /// are refreshed.
        /// </summary>
        internal void ShowDownloadUpdateDialog(
            ElronexSession2 session, DownloadOptions options,
            SessionDocument workspace)
        {
            using (var dialog = new ElronexDownloadDialog( this, options )) 
            {
                
                dialog.Show();
                if (dialog.Cancelled) return;
                if (dialog.DownloadError) return;

                var instrument = dialog.Instrument;
                CommitUpdates( options, session, instrument, workspace );

            }
        }

        /// <summary>
        /// Each flag is tested on its own, so Periodic | Session merges both logs. Settings and
        /// Calibration bits have no effect here. Periodic data is traced, merged into the session,
        /// and its tabs are added or refreshed; session data is merged from instrument.SessionLog.
        /// </summary>
        internal void CommitUpdates(DownloadOptions options, ElronexSession2 session, Instrument instrument,
            SessionDocument workspace)
        {
            // use the current session 
            if ( ( options & DownloadOptions.Periodic ) == DownloadOptions.Periodic ) {
                SessionManager.TracePeriodicLogInfo( instrument.PeriodicLog );
                session.MergePeriodicUpdate( instrument );

                workspace.AddPeriodicTabsWithCheck( this, session );
            }
            if ( ( options & DownloadOptions.Session ) == DownloadOptions.Session ) {
                session.MergeSessionUpdate( instrument.SessionLog );
                workspace.AddSessionTabWithCheck( this, session );
            }
        }

        /// <summary>
        /// Each Show*Tab helper below first checks that the given session is the one in the active
        /// document, then switches that document's view to one tab. This one shows the periodic
        /// table.
        /// </summary>
        private void ShowTabularTab(ElronexSession2 currentSession)
        {
            CheckCurrentKey( currentSession );
            var view = GetActiveView();
            view.ActivatePeriodicTab();
        }

        private void ShowChartTab(ElronexSession2 currentSession)
        {
            CheckCurrentKey( currentSession );
            var view = GetActiveView();
            view.ActivateChartTab();
        }

        private void ShowGeneralTab(ElronexSession2 currentSession) {
            CheckCurrentKey( currentSession );
            var view = GetActiveView();
            view.ActivateGeneralTab();
        }

        private void ShowSessionTab(ElronexSession2 currentSession)
        {
            CheckCurrentKey( currentSession );
            var view = GetActiveView();
            view.ActivateSessionTab();
        }

        private void ShowCalibrationTab(ElronexSession2 currentSession)
        {
            CheckCurrentKey( currentSession );
            var view = GetActiveView();
            view.ActivateCalibrationTab();
        }

        /// <summary>
        /// Precondition for the tab helpers. A null session throws InvalidSessionException. An
        /// active document whose key is not the session's DisplayName throws
        /// DataUnavailableException. ExecuteShowReportAction catches both and does nothing more.
        /// </summary>
        private void CheckCurrentKey(ElronexSession2 currentSession)
        {
            if ( currentSession == null ) {
                throw new InvalidSessionException( "Session does not exist" );
            }
            if ( !dockManager.DocumentManager.ActiveDocument.Key.Equals( currentSession.DisplayName ) )
            {
                throw new DataUnavailableException("Sessions do not match.");
            }
        }

        private SessionDocument GetActiveView()
        {
            // The cast assumes the active document is a SessionDocument, which CheckCurrentKey has
            // just tied to a session's name.
            return (SessionDocument)dockManager.DocumentManager.ActiveDocument;
        }


        /// <summary>
        /// Takes a given session and integrates it into the workspace.
        /// </summary>
        internal SessionDocument AddSessionTab(NForm parentForm, ElronexSession2 session)
        {
            // build the workspace
            var workspace = new SessionDocument(this, session);
            // The document is added but not activated; each caller picks the active document
            // itself.
            dockManager.DocumentManager.AddDocument( workspace );
            return workspace;
        }

        #endregion

        /// <summary>
        /// Clicking the top-level Password menu asks for a password only while the
        /// change-security-level item is hidden. Once a level that shows that item has been
        /// granted, the prompt is skipped and that item is used to change level.
        /// </summary>
        private void passwordToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (changeSecurityLevelToolStripMenuItem.Visible) return;
            UpdateSecurityOptionsMenu();
        }

        private void sessionReportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The update and the display run as two separate device conversations. If the update
            // leaves no session for the connected device, ExecuteShowReportAction opens its own
            // download dialog before it shows the tab.
            ExecuteUpdateCurrentSession( DownloadOptions.Session );
            ExecuteShowReportAction( ShowSessionTab );
        }

        private void dataChartToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Updates the periodic log, then shows the chart tab of the matching session.
            ExecuteUpdateCurrentSession( DownloadOptions.Periodic );
            ExecuteShowReportAction( ShowChartTab );
        }

        private void nCommand3_Click(object sender, CommandEventArgs e)
        {
            // Shows a report tab for the connected instrument's session without downloading an
            // update first.
            ExecuteShowReportAction( ShowGeneralTab );
        }
        private void nCommand4_Click(object sender, CommandEventArgs e)
        {
            ExecuteShowReportAction( ShowCalibrationTab );
        }

        private void nCommand1_Click(object sender, CommandEventArgs e)
        {
            // Toolbar entry for the realtime chart, the same path as Charts > Realtime.
            ExecuteShowRealtimeStripChart();
        }

        /// <summary>
        /// Opens the configuration dialog that fits the connected model and firmware. It reads the
        /// model over one adapter, then ShowDialogWithConnectionCheck connects again to initialize
        /// the chosen dialog. A missing adapter shows failure-to-connect. Timeouts and other errors
        /// show connection-required, and other errors are also logged.
        /// </summary>
        private void nCommand5_Click(object sender, CommandEventArgs e)
        {
            try
            {
                StopRealtime();

                string Sensor_Name;
                // Revision thresholds are compared with a strict less-than.
                double revisionId = 0.00;
                double AlarmSettingsOption = 1.050;
                double WarmUpDelayOption = 1.300;

                using (var ir = IrAdapter.New())
                {
                    ir.ChangeBaud(9600);
                    ir.Open();
                    var api = StellarDeviceBase.GetApi(ir);

                    var model = api.CallEx<Model>(StellarInteraction.CallType.GetModelSoftwareVersion,
                        new ParameterlessCall(),
                        Model.Deserialize,
                        ir);


                    // The name is trimmed before it is compared, so a padded name such as " ALT2X
                    // " still matches.
                    Sensor_Name = model.Item2.Name.Trim();
                    revisionId = Convert.ToDouble(model.Item2.Revision);

                }



                // Dialog choice by model and revision. ALT2X below 1.050 gets A2XConfig; for
                // example, 1.04 opens A2XConfig and 1.05 opens A2XConfigV2. ALT5X below 1.300 gets
                // ElronexDetectorConfig, otherwise A5XV13012Config. Every other model gets
                // ElronexDetectorConfig.
                if (Sensor_Name == "ALT2X")
                {
                    if (revisionId < AlarmSettingsOption)
                    {
                        ShowDialogWithConnectionCheck(new A2XConfig(), true);
                    }
                    else
                    {
                        ShowDialogWithConnectionCheck(new A2XConfigV2(), true);
                    }
                }
                else if (Sensor_Name == "ALT5X")
                {
                    if (revisionId < WarmUpDelayOption)
                    {
                        ShowDialogWithConnectionCheck(new ElronexDetectorConfig(), true);
                    }
                    else
                    {
                        ShowDialogWithConnectionCheck(new A5XV13012Config(), true);
                    }
                }
                else
                {
                    ShowDialogWithConnectionCheck(new ElronexDetectorConfig(), true);
                }

            }
            catch (MissingIrAdapterException) // don't strongly associate with something like this.
            {
                DialogHelper.ShowFailureToConnectDialog(this).Show();
            }
            catch (TimeoutException)
            {
                DialogHelper.ShowConnectionRequiredDialog(this).Show(this);
            }
            catch (Exception ex)
            {
                DialogHelper.ShowConnectionRequiredDialog(this).Show(this);
                Logger.WriteLine(string.Format("ExecuteShowReportAction:{0}\n{1}", ex.Message, ex.StackTrace));
            }
        }
        
        /// <summary>
        /// Toolbar download. It stops the chart, checks that a serial number is set, loads the
        /// last-used download options and opens the download dialog. An exception from the serial
        /// check skips the download and shows the failure-to-connect dialog. The wait cursor is
        /// restored in finally.
        /// </summary>
        private void nCommand2_Click(object sender, CommandEventArgs e)
        {
            StopRealtime();          
            try {
                Cursor.Current = Cursors.WaitCursor;
                ShowDialogIfSerialNotSet();
                // load the last values used
                var options = DownloadSettings.GetDownloadSettings();
                ShowUserSelectedDownloadDialog( options );
            }
            catch ( TimeoutException ex ) {
                Logger.WriteLine(string.Format("Exception {0}\n{1}", ex.Message,ex.StackTrace ));
                DialogHelper.ShowFailureToConnectDialog(this).Show(this);
            }
            catch ( Exception ex ) {
                Logger.WriteLine( string.Format( "Exception {0}\n{1}", ex.Message, ex.StackTrace ) );
                global::Elronex.Trace.Logger.WriteLine(ex.Message);
                DialogHelper.ShowFailureToConnectDialog( this ).Show( this );
            }
            finally {
                Cursor.Current = Cursors.Arrow;
            }
        }
        
        /// <summary>
        /// The item's Checked state tracks whether the file browser is shown. The same widget
        /// instance is closed or docked again, not rebuilt.
        /// </summary>
        private void explorerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if ( explorerToolStripMenuItem.Checked ) {
                explorerToolStripMenuItem.Checked = false;
                CloseFileBrowserWidget(dockManager.RootContainer.RootZone);
            } else {
                explorerToolStripMenuItem.Checked = true;
                ShowFileBrowserWidget(dockManager.RootContainer.RootZone);
            }
        }

        /// <summary>
        /// Toggles the toolbar's visibility and keeps the menu check mark in step with it.
        /// </summary>
        private void toolbarToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (toolbarToolStripMenuItem.Checked) {
                toolbarToolStripMenuItem.Checked = false;
                nToolbar1.Hide();
            } else {
                toolbarToolStripMenuItem.Checked = true;
                nToolbar1.Show();
            }
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowDialogNoCheck(new ElronexAbout(this));
        }

        #region Session validation methods (not to be in this class)
        /// <summary>
        /// Reports whether the connected instrument is the one a session was downloaded from. The
        /// first model query only gates the rest. The instrument info and a second model query then
        /// supply the values compared: FactorySerial, Revision and Name must all match. For
        /// example, the same serial and name with a different revision gives false. Any exception
        /// also gives false.
        /// </summary>
        private static bool ConnectedDeviceMatchesSession(ElronexSession2 sessionToValidate)
        {
            var currentInstrumentInfo = sessionToValidate.DataSet.GetInstrumentInfo();
            var currentModel = sessionToValidate.DataSet.GetModel();

            try
            {
                using (var ir = IrAdapter.New())
                {
                    ir.ChangeBaud(9600);
                    ir.Open();
                    var api = StellarDeviceBase.GetApi(ir);
                    var modelResult = api.CallEx<Model>( StellarInteraction.CallType.GetModelSoftwareVersion,
                        new ParameterlessCall(),
                        Model.Deserialize,
                        ir );
                    if(modelResult.Item1) {
                        var infoResult = api.CallEx<InstrumentInfo>( StellarInteraction.CallType.GetAsciiNameSiteSerial,
                            new ParameterlessCall(),
                            InstrumentInfo.Deserialize,
                            ir );

                        var model = api.CallEx<Model>( StellarInteraction.CallType.GetModelSoftwareVersion,
                            new ParameterlessCall(),
                            Model.Deserialize,
                            ir ).Item2;
                    
                        if (currentInstrumentInfo.FactorySerial == infoResult.Item2.FactorySerial &&
                            currentModel.Revision == model.Revision &&
                            currentModel.Name.Equals(model.Name))
                        {
                            return true;
                        }
                    }
                }

                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }
        #endregion

        /// <summary>
        /// Always shows the password prompt and refreshes the menu from the resulting level.
        /// </summary>
        private void changeSecurityLevelToolStripMenuItem_Click(object sender, EventArgs e)
        {
            UpdateSecurityOptionsMenu();
        }

        /// <summary>
        /// Opens the alarm settings only at the Administrator level. If the current level is not
        /// Administrator, the user gets one password prompt and the level is checked again. Only a
        /// missing adapter is caught here; device errors are handled inside
        /// ShowDialogWithConnectionCheck.
        /// </summary>
        private void protectedSettingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // So as not to clobber the rt if it is hooked to the stream coll.
            StopRealtime();

            try {
                if (Security.ValidataSecurityLevel(Security.SecurityLevel.Administrator)) {
                    ShowAlarmDialog();
                } else {
                    UpdateSecurityOptionsMenu();
                    if (Security.ValidataSecurityLevel(Security.SecurityLevel.Administrator)) {
                        ShowAlarmDialog();
                    }
                }
            }
            catch (MissingIrAdapterException) // don't strongly associate with the IrDA.
            {
                DialogHelper.ShowFailureToConnectDialog( this ).Show();
            }
        }

        private void traceToolToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Docks the trace widget on the right, or shows it again if it already exists.
            ShowTraceWidget( dockManager.RootContainer.RootZone );
        }

        private void connectionWizardToolStripMenuItem_Click(object sender, EventArgs e)
        {
            StopRealtime();
            // The wizard is opened without a device check, so it receives GasDetector.Unknown and
            // a null api.
            ShowDialogWithConnectionCheck( new ElronexSetupWiz( this ), false );
        }

        /// <summary>
        /// Same model and revision choice as nCommand5_Click, with the same error dialogs. For
        /// example, ALT5X at revision 1.3 opens A5XV13012Config and at 1.29 opens
        /// ElronexDetectorConfig; any model other than ALT2X or ALT5X opens ElronexDetectorConfig.
        /// </summary>
        private void configurationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                StopRealtime();

                string Sensor_Name;
                double revisionId = 0.00;
                double AlarmSettingsOption = 1.050;
                double WarmUpDelayOption = 1.300;

                using (var ir = IrAdapter.New())
                {
                    ir.ChangeBaud(9600);
                    ir.Open();
                    var api = StellarDeviceBase.GetApi(ir);

                    var model= api.CallEx<Model>( StellarInteraction.CallType.GetModelSoftwareVersion,
                            new ParameterlessCall(),
                            Model.Deserialize,
                            ir );


                    Sensor_Name = model.Item2.Name.Trim();
                    revisionId = Convert.ToDouble(model.Item2.Revision);

                }
                
                

                if (Sensor_Name == "ALT2X")
                {
                    if (revisionId<AlarmSettingsOption)
                    {
                        ShowDialogWithConnectionCheck(new A2XConfig(), true);
                    }
                    else
                    {
                        ShowDialogWithConnectionCheck(new A2XConfigV2(), true);
                    }
                }
                else if (Sensor_Name == "ALT5X")
                {
                    if (revisionId < WarmUpDelayOption)
                    {
                        ShowDialogWithConnectionCheck(new ElronexDetectorConfig(), true);
                    }
                    else
                    {
                        ShowDialogWithConnectionCheck(new A5XV13012Config(), true);
                    }
                }
                else
                {
                    ShowDialogWithConnectionCheck(new ElronexDetectorConfig(), true);
                }

            }
            catch (MissingIrAdapterException) // don't strongly associate with something like this.
            {
                DialogHelper.ShowFailureToConnectDialog(this).Show();
            }
            catch (TimeoutException)
            {
                DialogHelper.ShowConnectionRequiredDialog(this).Show(this);
            }
            catch (Exception ex)
            {
                DialogHelper.ShowConnectionRequiredDialog(this).Show(this);
                Logger.WriteLine(string.Format("ExecuteShowReportAction:{0}\n{1}", ex.Message,ex.StackTrace ));
            }
        }

        private void downloadToolStripMenuItem_Click(object sender, EventArgs e)
        {
            StopRealtime();
            // The download-options dialog opens without contacting the instrument.
            ShowDialogNoCheck( new ElronexDownloadOpts( this ) );
        }

        private void nPeriodicReport_Click(object sender, CommandEventArgs e)
        {
            StopRealtime();
            // Toolbar version of the Periodic report: it updates the periodic log, then shows the
            // table tab.
            ExecuteUpdateCurrentSession( DownloadOptions.Periodic );
            ExecuteShowReportAction( ShowTabularTab );
        }

        /// <summary>
        /// Starts a download with the last-used options. Unlike the toolbar download, it does not
        /// check the serial number first, and it catches no exceptions here.
        /// </summary>
        private void newToolStripMenuItem_Click(object sender, EventArgs e)
        {
            StopRealtime();
            var options = DownloadSettings.GetDownloadSettings();
            
            ShowUserSelectedDownloadDialog( options );
        }

        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenSessionFromFile();
        }

        /// <summary>
        /// Removes the active document. With no document active, it does nothing.
        /// </summary>
        private void closeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var doc = dockManager.DocumentManager.ActiveDocument;
            if ( doc != null ) {
                dockManager.DocumentManager.RemoveDocument( doc );
            }
        }

        /// <summary>
        /// This method encapsulates functionality used in the FileMenu_Save
        /// and the Toolbar_Save.  Because of the event argument "eight" can't cast to
        /// it so this implementation is necessary which has one implicit cast.
        /// Specifically the Save_Click event arguments are different as a control 
        /// event handler passes a command or something... don't know and can only 
        /// cast to an explicit type rather than a superclass type.
        /// </summary>
        private void ExecuteSessionLookupAndOperation(Action<ElronexSession2> operationOnSession)
        {
            try {
                var session = GetCurrentSession(); // throws KeyNotFound if no sessions available
                // do the operation with the session
                operationOnSession.Invoke(session);
            }
            catch (KeyNotFoundException) {
                // The log line names the operation. For example, Save with no session open logs
                // the message followed by "SaveSession".
                var message = string.Format( "Could not locate the current Session, all sessions may be closed. {0}",
                    operationOnSession.Method.Name );
                Logger.WriteLine( message );
            }

        }
        private void nOpen_Click(object sender, CommandEventArgs e)
        {
            OpenSessionFromFile();
        }

        /// <summary>
        /// Only a Yes result from the password prompt changes the menu; any other result leaves it
        /// as it was.
        /// </summary>
        private void UpdateSecurityOptionsMenu()
        {
            var result = ElronexPassword.GetPassword( this );
            if (result == DialogResult.Yes) {
                SetPasswordMenuVisibility();
            }
        }
        /// <summary>
        /// Shows the protected menu items for the current security level. Eight items are hidden
        /// first; siriusRf and pidFavorites are not, but every branch sets them. Developer shows
        /// all ten. Expert shows all but the trace tool. Administrator shows all but the trace tool
        /// and Check Serial Number, which stays hidden from the first step. Any other level hides
        /// all ten.
        /// </summary>
        private void SetPasswordMenuVisibility()
        {
            // set all to false and then overwrite using the secrutiy levels bit field
            traceToolToolStripMenuItem.Visible = false;
            protectedSettingsToolStripMenuItem.Visible = false;
            changeSecurityLevelToolStripMenuItem.Visible = false;
            checkSerialNumberToolStripMenuItem.Visible = false;
            clearPeriodicLogToolStripMenuItem.Visible = false;
            checkInstrumentPasswordToolStripMenuItem.Visible = false;
            calibrationGasToolStripMenuItem.Visible = false;
            changeSensorUnitsToolStripMenuItem.Visible = false;
            if (Security.Instance.CurrentLevel == Security.SecurityLevel.Administrator) {
                // Administrators have all level priviledges 
                traceToolToolStripMenuItem.Visible = false;
                protectedSettingsToolStripMenuItem.Visible = true;
                changeSecurityLevelToolStripMenuItem.Visible = true;
                clearPeriodicLogToolStripMenuItem.Visible = true;
                checkInstrumentPasswordToolStripMenuItem.Visible = true;
                calibrationGasToolStripMenuItem.Visible = true;

                siriusRfToolStripMenuItem.Visible = true;
                pidFavoritesToolStripMenuItem.Visible = true;
                changeSensorUnitsToolStripMenuItem.Visible = true;
            } else if (Security.Instance.CurrentLevel == Security.SecurityLevel.Expert) {
                traceToolToolStripMenuItem.Visible = false;
                protectedSettingsToolStripMenuItem.Visible = true;
                changeSecurityLevelToolStripMenuItem.Visible = true;
                checkSerialNumberToolStripMenuItem.Visible = true;
                clearPeriodicLogToolStripMenuItem.Visible = true;
                checkInstrumentPasswordToolStripMenuItem.Visible = true;
                calibrationGasToolStripMenuItem.Visible = true;
                
                siriusRfToolStripMenuItem.Visible = true;
                pidFavoritesToolStripMenuItem.Visible = true;
                changeSensorUnitsToolStripMenuItem.Visible = true;
            } else if (Security.Instance.CurrentLevel == Security.SecurityLevel.Developer) {
                traceToolToolStripMenuItem.Visible = true;
                protectedSettingsToolStripMenuItem.Visible = true;
                changeSecurityLevelToolStripMenuItem.Visible = true;
                checkSerialNumberToolStripMenuItem.Visible = true;
                clearPeriodicLogToolStripMenuItem.Visible = true;
                checkInstrumentPasswordToolStripMenuItem.Visible = true;
                calibrationGasToolStripMenuItem.Visible = true;
                siriusRfToolStripMenuItem.Visible = true;
                pidFavoritesToolStripMenuItem.Visible = true;
                changeSensorUnitsToolStripMenuItem.Visible = true;
            } else {
                traceToolToolStripMenuItem.Visible = false;
                protectedSettingsToolStripMenuItem.Visible = false;
                changeSecurityLevelToolStripMenuItem.Visible = false;
                checkSerialNumberToolStripMenuItem.Visible = false;
                clearPeriodicLogToolStripMenuItem.Visible = false;
                checkInstrumentPasswordToolStripMenuItem.Visible = false;
                calibrationGasToolStripMenuItem.Visible = false;
                siriusRfToolStripMenuItem.Visible = false;
                pidFavoritesToolStripMenuItem.Visible = false;
                changeSensorUnitsToolStripMenuItem.Visible = false;
            }
        }
    

        /// <summary>
        /// Static, so it can be called without a form. It shows a message box saying the manual is
        /// unavailable, and logs any exception.
        /// </summary>
        internal static void ShowHelp()
        {
            try
            {         
                System.Windows.Forms.MessageBox.Show("The user manual is not available through here anymore.");
                System.Globalization.CultureInfo culture = ResourceStrings.GetCurrentResourceCulture();
            }
            catch (Exception e)
            {   
                Logger.WriteLine(e.Message);
            }
        }
        
        private void calibrationReportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Shows the calibration tab of the connected instrument's session. If no session
            // exists, ExecuteShowReportAction offers a download first.
            StopRealtime();
            ExecuteShowReportAction(ShowCalibrationTab);
        }

        /// <summary>
        /// Lets the user pick a new data directory. The folder dialog is shown only when the saved
        /// directory exists. On OK, the choice is saved and the file browser is moved to the new
        /// root. fileBrowserWidget was created in CustomInit and is never reset, so it exists here.
        /// </summary>
        private void changeDataDirectoryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var dialog = new FolderBrowserDialog();
            
            if (Settings.Default.DefaultDirectory == "")
                dialog.RootFolder = System.Environment.SpecialFolder.DesktopDirectory;

            if (System.IO.Directory.Exists(Settings.Default.DefaultDirectory))
            {
            	dialog.RootFolder = Environment.SpecialFolder.MyComputer;
            	var result = dialog.ShowDialog();
	            if ( result == DialogResult.OK )
	            {
	                Settings.Default.DefaultDirectory = dialog.SelectedPath;
	                Settings.Default.Save();

	                fileBrowserWidget.MoveToNewRoot( Settings.Default.DefaultDirectory );
	            }
            }
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // stop rt since no session holds it
            StopRealtime();
            // The flag is set before the documents close, so each session gets a Yes/No prompt
            // with no Cancel. Application.Exit then raises ApplicationExit, which calls
            // CloseAllSessionsBeforeExit again.
            applicationClosing = true;
            CloseAllSessionsBeforeExit();
            Application.Exit();
        }

        private void periodicReportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            StopRealtime();
            // Menu version of the periodic report, the same as nPeriodicReport_Click.
            ExecuteUpdateCurrentSession( DownloadOptions.Periodic );
            ExecuteShowReportAction( ShowTabularTab );
        }

        private void realtimeCheToolStripMenuItem_Click(object sender, EventArgs e)
        {
            StopRealtime();
            // Collection is stopped before ExecuteShowRealtimeStripChart closes the old view and
            // builds a new one.
            ExecuteShowRealtimeStripChart();
        }

        private void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            StopRealtime();
            // SaveSession matches Action<ElronexSession2> and runs only if an active session can
            // be found.
            ExecuteSessionLookupAndOperation(SaveSession);
        }

        private void checkSerialNumberToolStripMenuItem_Click(object sender, EventArgs e)
        {
            StopRealtime();
            // CheckSerialNumber handles ArgumentNullException itself; every other failure from it
            // is caught here, and all but timeouts are logged.
            try {
                CheckSerialNumber();
            }
            catch (TimeoutException) {
                DialogHelper.ShowFailureToConnectDialog( this ).Show(this);
            }
            catch (Exception ex) {
                Logger.WriteLine( string.Format( "checkSerial:{0}\n{1}", ex.Message, ex.StackTrace ) );
                DialogHelper.ShowFailureToConnectDialog( this ).Show(this);
            }
        }

        private void clearPeriodicToolStripMenuItem_Click(object sender, EventArgs e)
        {
            StopRealtime();
            // The confirmation prompt in ClearLog appears while the adapter opened by
            // ExecuteInstrumentInteraction is still open.
            ExecuteInstrumentInteraction( ClearLog, new DatalogClearParameters( LogToClear.Periodic ) );
        }

        private void clearSessionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            StopRealtime();
            // Same path as Clear Periodic, but the parameters select the session log.
            ExecuteInstrumentInteraction( ClearLog, new DatalogClearParameters( LogToClear.Session ) );
       
        }

        private void changeSensorUnitsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            StopRealtime();
            // The view is disposed once ShowView returns, whether or not it was shown.
            using (var view = new ElronexSensorUnitsPicker( this )) {
                ShowView( view );
            }
        }

        private void checkInstrumentPasswordToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The password picker is shown through ShowView and disposed afterwards.
            using ( var view = new ElronexDetectorPasswordPicker() ) {
                ShowView( view );
            }
        }

        private void calibrationGasToolStripMenuItem_Click(object sender, EventArgs e)
        {
            StopRealtime();
            try {
                // ShowDialogWithConnectionCheck catches its own exceptions, so the catches here
                // cover what remains, such as a failure while building the view.
                using ( var view = new ElronexInstrumentCal( this ) ) {
                    ShowDialogWithConnectionCheck( view, true );
                }
            }
            catch ( MissingIrAdapterException ) {
                DialogHelper.ShowFailureToConnectDialog( this ).Show();
            }
            catch (Exception ex) {
                Logger.WriteLine(string.Format("calibrationGas:{0}\n{1}", ex.Message, ex.StackTrace));
                DialogHelper.ShowFailureToConnectDialog(this).Show();
            }
        }

        /// <summary>
        /// Works like ShowDialogWithConnectionCheck with the check always on. It reads the model
        /// and revision, turns them into a GasDetector, and calls the CustomInitialize overload
        /// that takes only the detector. A false result shows the option-unavailable dialog. Only
        /// unexpected errors are logged.
        /// </summary>
        private void ShowView(ElronexUI view)
        {
            try {
                var detector = GasDetector.Unknown;
                using (var ir = IrAdapter.New()) {
                    ir.ChangeBaud( 9600 );
                    ir.Open();

                    var api = StellarDeviceBase.GetApi(ir);
            
                    var modelResult = api.CallEx<Model>( StellarInteraction.CallType.GetModelSoftwareVersion,
                            new ParameterlessCall(),
                            Model.Deserialize,
                            ir );
                    var device = SupportedDeviceUtility.ToSupportedDevice(modelResult.Item2.Name);
                    detector = DetectorMeta.LoadDetector( device, modelResult.Item2.Revision );
                }
                
                if (view.CustomInitialize(detector)) {
                    view.ShowDialog();
                }
                else {
                    DialogHelper.ShowOptionUnavailableDialog( this ).Show( this );
                }
            }
            catch ( TimeoutException ) {
                DialogHelper.ShowFailureNoticeDialog( this ).Show( this );
            }
            catch ( ConnectionFailedException ) {
                DialogHelper.ShowConnectionRequiredDialog( this ).Show( this );
            }
            catch ( Exception e ) {
                DialogHelper.ShowFailureNoticeDialog( this ).Show( this );
                Logger.WriteLine(string.Format("ShowView:{0}\n{1}", e.Message, e.StackTrace));
            }
        }

        private void siriusRfToolStripMenuItem_Click(object sender, EventArgs e)
        {
            StopRealtime();
            // Opens the Sirius user settings picker after a device check;
            // ShowDialogWithConnectionCheck handles all connection errors.
            ShowDialogWithConnectionCheck(new ElronexSiriusUserSettingsPicker(), true);
        }

        private void pidFavoritesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            StopRealtime();
            // Opens the PID favorites picker the same way, with the device check on.
            ShowDialogWithConnectionCheck( new ElronexPidFavoritesPicker(), true );
        }

        private void generalToolStripMenuItem_Click(object sender, EventArgs e)
        {
            StopRealtime();
            // Shows the general tab of the connected instrument's session.
            ExecuteShowReportAction(ShowGeneralTab);
        }

        /// <summary>
        /// Finds the session for the connected instrument and runs a tab action on it. The name
        /// comes from the device's info. If no session has that name, a download of Settings and
        /// Calibration is offered and the lookup is repeated. The action runs even if the session
        /// is still missing: a null session then raises InvalidSessionException, which is swallowed
        /// like DataUnavailableException.
        /// </summary>
        private void ExecuteShowReportAction(Action<ElronexSession2> action)
        {
            try {
                String filename;
                IDeviceApi api;
                InstrumentInfo info;

                using (var ir = IrAdapter.New()) {
                    ir.ChangeBaud(9600);
                    ir.Open();
                    api = StellarDeviceBase.GetApi(ir);
                    info = api.CallEx<InstrumentInfo>( StellarInteraction.CallType.GetAsciiNameSiteSerial,
                        new ParameterlessCall(),
                        InstrumentInfo.Deserialize,
                        ir ).Item2;

                    filename = InstrumentFile.GenerateFileName(info);
                }

                var currentSession = sessionManager.FindFromFileName(filename);

                if (currentSession == null)
                {
                    // If the user cancels this download, the second lookup returns null, and the
                    // action's InvalidSessionException ends the call without a message.
                    ShowUserSelectedDownloadDialog( DownloadOptions.Settings | DownloadOptions.Calibration );
                    currentSession = sessionManager.FindFromFileName(filename);
                }

                action.Invoke(currentSession);
                
            }
            catch (MissingIrAdapterException) 
            {
                DialogHelper.ShowFailureToConnectDialog( this ).Show();
            }
            catch (DataUnavailableException) 
            {
            }
            catch (InvalidSessionException) 
            {
            }
            catch (TimeoutException) {
                // Timeouts and unexpected errors both show the connection-required dialog; only
                // unexpected errors are logged.
                DialogHelper.ShowConnectionRequiredDialog( this ).Show(this);
            }
			catch (Exception e)
			{
				DialogHelper.ShowConnectionRequiredDialog( this ).Show(this);
				Logger.WriteLine(string.Format("ExecuteShowReportAction:{0}\n{1}", e.Message, e.StackTrace));
			}
        }

        private void checkForUpdatesToolStripMenuItem_Click(object sender, EventArgs e) {
            // Collection is stopped before CheckForUpdate runs.
            StopRealtime();
            CheckForUpdate();
        }

        /// <summary>
        /// Disposes the designer container when the form is disposed, then calls the base class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if ( disposing && ( components != null ) ) {
                components.Dispose();
            }

            base.Dispose( disposing );
        }

        /// <summary>
        /// Builds the designer layout. It creates a toolbar of eight commands with images from the
        /// form's resources and a menu strip of eight top-level menus. The protected password items
        /// start hidden. Click handlers are wired here. The form font is set to Latha 8.25, which
        /// CustomInit later copies into the menu strip and the dock manager.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( ElronexLinkFunctionalUI ) );
            this.nToolbar1 = new Nevron.UI.WinForm.Controls.NToolbar();
            this.nOpen = new Nevron.UI.WinForm.Controls.NCommand();
            this.nCommand2 = new Nevron.UI.WinForm.Controls.NCommand();
            this.nCommand3 = new Nevron.UI.WinForm.Controls.NCommand();
            this.nPeriodicReport = new Nevron.UI.WinForm.Controls.NCommand();
            this.nCommand4 = new Nevron.UI.WinForm.Controls.NCommand();
            this.nCommand5 = new Nevron.UI.WinForm.Controls.NCommand();
            this.nCommand1 = new Nevron.UI.WinForm.Controls.NCommand();
            this.nCommand6 = new Nevron.UI.WinForm.Controls.NCommand();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.newToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.closeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolbarToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.explorerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.optionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.connectionWizardToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.downloadToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.preferencesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.changeDataDirectoryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.languagesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.reportsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.generalToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sessionReportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.periodicReportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.calibrationReportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.chartsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dataChartToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.realtimeCheToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.passwordToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.protectedSettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.traceToolToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.checkSerialNumberToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clearPeriodicLogToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clearPeriodicToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clearSessionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.checkInstrumentPasswordToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.siriusRfToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pidFavoritesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.calibrationGasToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.changeSecurityLevelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.changeSensorUnitsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deviceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.configurationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.checkForUpdatesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            //
            // nToolbar1
            //
            this.nToolbar1.CaptionHeight = 50;
            this.nToolbar1.Commands.AddRange( new Nevron.UI.WinForm.Controls.NCommand[] {
            this.nOpen,
            this.nCommand2,
            this.nCommand3,
            this.nPeriodicReport,
            this.nCommand4,
            this.nCommand5,
            this.nCommand1,
            this.nCommand6} );
            this.nToolbar1.CommandSize = new System.Drawing.Size( 32, 32 );
            this.nToolbar1.Dock = System.Windows.Forms.DockStyle.Top;
            this.nToolbar1.ImageSize = new System.Drawing.Size( 32, 32 );
            this.nToolbar1.Location = new System.Drawing.Point( 0, 28 );
            this.nToolbar1.Name = "nToolbar1";
            this.nToolbar1.Size = new System.Drawing.Size( 318, 42 );
            this.nToolbar1.Text = "nToolbar1";
            //
            // nOpen
            //
            this.nOpen.Properties.ImageInfo.Image = ((System.Drawing.Image)(resources.GetObject( "resource.Image" )));
            this.nOpen.Properties.ImageInfo.Shadow = true;
            this.nOpen.Click += new Nevron.UI.WinForm.Controls.CommandEventHandler( this.nOpen_Click );
            //
            // nCommand2
            //
            this.nCommand2.Properties.FadeImage = true;
            this.nCommand2.Properties.ImageInfo.Image = ((System.Drawing.Image)(resources.GetObject( "resource.Image1" )));
            this.nCommand2.Properties.ImageInfo.Shadow = true;
            this.nCommand2.Click += new Nevron.UI.WinForm.Controls.CommandEventHandler( this.nCommand2_Click );
            //
            // nCommand3
            //
            this.nCommand3.Properties.ImageInfo.Image = ((System.Drawing.Image)(resources.GetObject( "resource.Image2" )));
            this.nCommand3.Properties.ImageInfo.Shadow = true;
            this.nCommand3.Click += new Nevron.UI.WinForm.Controls.CommandEventHandler( this.nCommand3_Click );
            //
            // nPeriodicReport
            //
            this.nPeriodicReport.Properties.ImageInfo.Image = ((System.Drawing.Image)(resources.GetObject( "resource.Image3" )));
            this.nPeriodicReport.Properties.ImageInfo.Shadow = true;
            this.nPeriodicReport.Properties.TooltipText = "Periodic Log";
            this.nPeriodicReport.Click += new Nevron.UI.WinForm.Controls.CommandEventHandler( this.nPeriodicReport_Click );
            //
            // nCommand4
            //
            this.nCommand4.Properties.ImageInfo.Image = ((System.Drawing.Image)(resources.GetObject( "resource.Image4" )));
            this.nCommand4.Properties.ImageInfo.Shadow = true;
            this.nCommand4.Properties.TooltipText = "Calibration";
            this.nCommand4.Click += new Nevron.UI.WinForm.Controls.CommandEventHandler( this.nCommand4_Click );
            //
            // nCommand5
            //
            this.nCommand5.Properties.ImageInfo.Image = ((System.Drawing.Image)(resources.GetObject( "resource.Image5" )));
            this.nCommand5.Properties.ImageInfo.Shadow = true;
            this.nCommand5.Properties.TooltipText = "Configuration";
            this.nCommand5.Click += new Nevron.UI.WinForm.Controls.CommandEventHandler( this.nCommand5_Click );
            //
            // nCommand1
            //
            this.nCommand1.Properties.FadeImage = true;
            this.nCommand1.Properties.ImageInfo.Image = ((System.Drawing.Image)(resources.GetObject( "resource.Image6" )));
            this.nCommand1.Properties.ImageInfo.Shadow = true;
            this.nCommand1.Properties.TooltipText = "Online Readings";
            this.nCommand1.Click += new Nevron.UI.WinForm.Controls.CommandEventHandler( this.nCommand1_Click );
            //
            // menuStrip1
            //
            this.menuStrip1.Items.AddRange( new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.viewToolStripMenuItem,
            this.optionsToolStripMenuItem,
            this.reportsToolStripMenuItem,
            this.chartsToolStripMenuItem,
            this.passwordToolStripMenuItem,
            this.deviceToolStripMenuItem,
            this.helpToolStripMenuItem} );
            this.menuStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
            this.menuStrip1.Location = new System.Drawing.Point( 0, 0 );
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size( 740, 28 );
            this.menuStrip1.TabIndex = 1;
            this.menuStrip1.Text = "menuStrip1";
            //
            // fileToolStripMenuItem
            //
            this.fileToolStripMenuItem.DropDownItems.AddRange( new System.Windows.Forms.ToolStripItem[] {
            this.newToolStripMenuItem,
            this.openToolStripMenuItem,
            this.saveToolStripMenuItem,
            this.closeToolStripMenuItem,
            this.exitToolStripMenuItem} );
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size( 44, 24 );
            this.fileToolStripMenuItem.Text = "File";
            //
            // newToolStripMenuItem
            //
            this.newToolStripMenuItem.Name = "newToolStripMenuItem";
            this.newToolStripMenuItem.Size = new System.Drawing.Size( 114, 24 );
            this.newToolStripMenuItem.Text = "New";
            this.newToolStripMenuItem.Click += new System.EventHandler( this.newToolStripMenuItem_Click );
            //
            // openToolStripMenuItem
            //
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.Size = new System.Drawing.Size( 114, 24 );
            this.openToolStripMenuItem.Text = "Open";
            this.openToolStripMenuItem.Click += new System.EventHandler( this.openToolStripMenuItem_Click );
            //
            // saveToolStripMenuItem
            //
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.Size = new System.Drawing.Size( 114, 24 );
            this.saveToolStripMenuItem.Text = "Save";
            this.saveToolStripMenuItem.Click += new System.EventHandler( this.saveToolStripMenuItem_Click );
            //
            // closeToolStripMenuItem
            //
            this.closeToolStripMenuItem.Name = "closeToolStripMenuItem";
            this.closeToolStripMenuItem.Size = new System.Drawing.Size( 114, 24 );
            this.closeToolStripMenuItem.Text = "Close";
            this.closeToolStripMenuItem.Click += new System.EventHandler( this.closeToolStripMenuItem_Click );
            //
            // exitToolStripMenuItem
            //
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size( 114, 24 );
            this.exitToolStripMenuItem.Text = "Exit";
            this.exitToolStripMenuItem.Click += new System.EventHandler( this.exitToolStripMenuItem_Click );
            //
            // viewToolStripMenuItem
            //
            this.viewToolStripMenuItem.DropDownItems.AddRange( new System.Windows.Forms.ToolStripItem[] {
            this.toolbarToolStripMenuItem,
            this.explorerToolStripMenuItem} );
            this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
            this.viewToolStripMenuItem.Size = new System.Drawing.Size( 53, 24 );
            this.viewToolStripMenuItem.Text = "View";
            //
            // toolbarToolStripMenuItem
            //
            this.toolbarToolStripMenuItem.Checked = true;
            this.toolbarToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.toolbarToolStripMenuItem.Name = "toolbarToolStripMenuItem";
            this.toolbarToolStripMenuItem.Size = new System.Drawing.Size( 133, 24 );
            this.toolbarToolStripMenuItem.Text = "Toolbar";
            this.toolbarToolStripMenuItem.Click += new System.EventHandler( this.toolbarToolStripMenuItem_Click );
            //
            // explorerToolStripMenuItem
            //
            this.explorerToolStripMenuItem.Checked = true;
            this.explorerToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.explorerToolStripMenuItem.Name = "explorerToolStripMenuItem";
            this.explorerToolStripMenuItem.Size = new System.Drawing.Size( 133, 24 );
            this.explorerToolStripMenuItem.Text = "Explorer";
            this.explorerToolStripMenuItem.Click += new System.EventHandler( this.explorerToolStripMenuItem_Click );
            //
            // optionsToolStripMenuItem
            //
            this.optionsToolStripMenuItem.DropDownItems.AddRange( new System.Windows.Forms.ToolStripItem[] {
            this.connectionWizardToolStripMenuItem,
            this.downloadToolStripMenuItem,
            this.preferencesToolStripMenuItem} );
            this.optionsToolStripMenuItem.Name = "optionsToolStripMenuItem";
            this.optionsToolStripMenuItem.Size = new System.Drawing.Size( 73, 24 );
            this.optionsToolStripMenuItem.Text = "Options";
            //
            // connectionWizardToolStripMenuItem
            //
            this.connectionWizardToolStripMenuItem.Name = "connectionWizardToolStripMenuItem";
            this.connectionWizardToolStripMenuItem.Size = new System.Drawing.Size( 204, 24 );
            this.connectionWizardToolStripMenuItem.Text = "Connection Wizard";
            this.connectionWizardToolStripMenuItem.Click += new System.EventHandler( this.connectionWizardToolStripMenuItem_Click );
            //
            // downloadToolStripMenuItem
            //
            this.downloadToolStripMenuItem.Name = "downloadToolStripMenuItem";
            this.downloadToolStripMenuItem.Size = new System.Drawing.Size( 204, 24 );
            this.downloadToolStripMenuItem.Text = "Download";
            this.downloadToolStripMenuItem.Click += new System.EventHandler( this.downloadToolStripMenuItem_Click );
            //
            // preferencesToolStripMenuItem
            //
            this.preferencesToolStripMenuItem.DropDownItems.AddRange( new System.Windows.Forms.ToolStripItem[] {
            this.changeDataDirectoryToolStripMenuItem,
            this.languagesToolStripMenuItem} );
            this.preferencesToolStripMenuItem.Name = "preferencesToolStripMenuItem";
            this.preferencesToolStripMenuItem.Size = new System.Drawing.Size( 204, 24 );
            this.preferencesToolStripMenuItem.Text = "Preferences";
            //
            // changeDataDirectoryToolStripMenuItem
            //
            this.changeDataDirectoryToolStripMenuItem.Name = "changeDataDirectoryToolStripMenuItem";
            this.changeDataDirectoryToolStripMenuItem.Size = new System.Drawing.Size( 229, 24 );
            this.changeDataDirectoryToolStripMenuItem.Text = "Change Data Directory";
            this.changeDataDirectoryToolStripMenuItem.Click += new System.EventHandler( this.changeDataDirectoryToolStripMenuItem_Click );
            //
            // languagesToolStripMenuItem
            //
            this.languagesToolStripMenuItem.Name = "languagesToolStripMenuItem";
            this.languagesToolStripMenuItem.Size = new System.Drawing.Size( 229, 24 );
            this.languagesToolStripMenuItem.Text = "Languages";
            //
            // reportsToolStripMenuItem
            //
            this.reportsToolStripMenuItem.DropDownItems.AddRange( new System.Windows.Forms.ToolStripItem[] {
            this.generalToolStripMenuItem,
            this.sessionReportToolStripMenuItem,
            this.periodicReportToolStripMenuItem,
            this.calibrationReportToolStripMenuItem} );
            this.reportsToolStripMenuItem.Name = "reportsToolStripMenuItem";
            this.reportsToolStripMenuItem.Size = new System.Drawing.Size( 72, 24 );
            this.reportsToolStripMenuItem.Text = "Reports";
            //
            // generalToolStripMenuItem
            //
            this.generalToolStripMenuItem.Name = "generalToolStripMenuItem";
            this.generalToolStripMenuItem.Size = new System.Drawing.Size( 151, 24 );
            this.generalToolStripMenuItem.Text = "General";
            this.generalToolStripMenuItem.Click += new System.EventHandler( this.generalToolStripMenuItem_Click );
            //
            // sessionReportToolStripMenuItem
            //
            this.sessionReportToolStripMenuItem.Name = "sessionReportToolStripMenuItem";
            this.sessionReportToolStripMenuItem.Size = new System.Drawing.Size( 151, 24 );
            this.sessionReportToolStripMenuItem.Text = "Session";
            this.sessionReportToolStripMenuItem.Click += new System.EventHandler( this.sessionReportToolStripMenuItem_Click );
            //
            // periodicReportToolStripMenuItem
            //
            this.periodicReportToolStripMenuItem.Name = "periodicReportToolStripMenuItem";
            this.periodicReportToolStripMenuItem.Size = new System.Drawing.Size( 151, 24 );
            this.periodicReportToolStripMenuItem.Text = "Periodic";
            this.periodicReportToolStripMenuItem.Click += new System.EventHandler( this.periodicReportToolStripMenuItem_Click );
            //
            // calibrationReportToolStripMenuItem
            //
            this.calibrationReportToolStripMenuItem.Name = "calibrationReportToolStripMenuItem";
            this.calibrationReportToolStripMenuItem.Size = new System.Drawing.Size( 151, 24 );
            this.calibrationReportToolStripMenuItem.Text = "Calibration";
            this.calibrationReportToolStripMenuItem.Click += new System.EventHandler( this.calibrationReportToolStripMenuItem_Click );
            //
            // chartsToolStripMenuItem
            //
            this.chartsToolStripMenuItem.DropDownItems.AddRange( new System.Windows.Forms.ToolStripItem[] {
            this.dataChartToolStripMenuItem,
            this.realtimeCheToolStripMenuItem} );
            this.chartsToolStripMenuItem.Name = "chartsToolStripMenuItem";
            this.chartsToolStripMenuItem.Size = new System.Drawing.Size( 62, 24 );
            this.chartsToolStripMenuItem.Text = "Charts";
            //
            // dataChartToolStripMenuItem
            //
            this.dataChartToolStripMenuItem.Name = "dataChartToolStripMenuItem";
            this.dataChartToolStripMenuItem.Size = new System.Drawing.Size( 149, 24 );
            this.dataChartToolStripMenuItem.Text = "Data Chart";
            this.dataChartToolStripMenuItem.Click += new System.EventHandler( this.dataChartToolStripMenuItem_Click );
            //
            // realtimeCheToolStripMenuItem
            //
            this.realtimeCheToolStripMenuItem.Name = "realtimeCheToolStripMenuItem";
            this.realtimeCheToolStripMenuItem.Size = new System.Drawing.Size( 149, 24 );
            this.realtimeCheToolStripMenuItem.Text = "Realtime";
            this.realtimeCheToolStripMenuItem.Click += new System.EventHandler( this.realtimeCheToolStripMenuItem_Click );
            //
            // passwordToolStripMenuItem
            //
            this.passwordToolStripMenuItem.DropDownItems.AddRange( new System.Windows.Forms.ToolStripItem[] {
            this.protectedSettingsToolStripMenuItem,
            this.traceToolToolStripMenuItem,
            this.checkSerialNumberToolStripMenuItem,
            this.clearPeriodicLogToolStripMenuItem,
            this.checkInstrumentPasswordToolStripMenuItem,
            this.siriusRfToolStripMenuItem,
            this.pidFavoritesToolStripMenuItem,
            this.calibrationGasToolStripMenuItem,
            this.changeSecurityLevelToolStripMenuItem,
            this.changeSensorUnitsToolStripMenuItem} );
            this.passwordToolStripMenuItem.Name = "passwordToolStripMenuItem";
            this.passwordToolStripMenuItem.Size = new System.Drawing.Size( 83, 24 );
            this.passwordToolStripMenuItem.Text = "Password";
            this.passwordToolStripMenuItem.Click += new System.EventHandler( this.passwordToolStripMenuItem_Click );
            //
            // protectedSettingsToolStripMenuItem
            //
            this.protectedSettingsToolStripMenuItem.Name = "protectedSettingsToolStripMenuItem";
            this.protectedSettingsToolStripMenuItem.Size = new System.Drawing.Size( 257, 24 );
            this.protectedSettingsToolStripMenuItem.Text = "Protected Settings";
            this.protectedSettingsToolStripMenuItem.Visible = false;
            this.protectedSettingsToolStripMenuItem.Click += new System.EventHandler( this.protectedSettingsToolStripMenuItem_Click );
            //
            // traceToolToolStripMenuItem
            //
            this.traceToolToolStripMenuItem.Name = "traceToolToolStripMenuItem";
            this.traceToolToolStripMenuItem.Size = new System.Drawing.Size( 257, 24 );
            this.traceToolToolStripMenuItem.Text = "Trace Tool";
            this.traceToolToolStripMenuItem.Visible = false;
            this.traceToolToolStripMenuItem.Click += new System.EventHandler( this.traceToolToolStripMenuItem_Click );
            //
            // checkSerialNumberToolStripMenuItem
            //
            this.checkSerialNumberToolStripMenuItem.Name = "checkSerialNumberToolStripMenuItem";
            this.checkSerialNumberToolStripMenuItem.Size = new System.Drawing.Size( 257, 24 );
            this.checkSerialNumberToolStripMenuItem.Text = "Check Serial Number";
            this.checkSerialNumberToolStripMenuItem.Visible = false;
            this.checkSerialNumberToolStripMenuItem.Click += new System.EventHandler( this.checkSerialNumberToolStripMenuItem_Click );
            //
            // clearPeriodicLogToolStripMenuItem
            //
            this.clearPeriodicLogToolStripMenuItem.DropDownItems.AddRange( new System.Windows.Forms.ToolStripItem[] {
            this.clearPeriodicToolStripMenuItem,
            this.clearSessionToolStripMenuItem} );
            this.clearPeriodicLogToolStripMenuItem.Name = "clearPeriodicLogToolStripMenuItem";
            this.clearPeriodicLogToolStripMenuItem.Size = new System.Drawing.Size( 257, 24 );
            this.clearPeriodicLogToolStripMenuItem.Text = "Clear Log";
            this.clearPeriodicLogToolStripMenuItem.Visible = false;
            //
            // clearPeriodicToolStripMenuItem
            //
            this.clearPeriodicToolStripMenuItem.Name = "clearPeriodicToolStripMenuItem";
            this.clearPeriodicToolStripMenuItem.Size = new System.Drawing.Size( 170, 24 );
            this.clearPeriodicToolStripMenuItem.Text = "Clear Periodic";
            this.clearPeriodicToolStripMenuItem.Click += new System.EventHandler( this.clearPeriodicToolStripMenuItem_Click );
            //
            // clearSessionToolStripMenuItem
            //
            this.clearSessionToolStripMenuItem.Name = "clearSessionToolStripMenuItem";
            this.clearSessionToolStripMenuItem.Size = new System.Drawing.Size( 170, 24 );
            this.clearSessionToolStripMenuItem.Text = "Clear Session";
            this.clearSessionToolStripMenuItem.Click += new System.EventHandler( this.clearSessionToolStripMenuItem_Click );
            //
            // checkInstrumentPasswordToolStripMenuItem
            //
            this.checkInstrumentPasswordToolStripMenuItem.Name = "checkInstrumentPasswordToolStripMenuItem";
            this.checkInstrumentPasswordToolStripMenuItem.Size = new System.Drawing.Size( 257, 24 );
            this.checkInstrumentPasswordToolStripMenuItem.Text = "Check Instrument Password";
            this.checkInstrumentPasswordToolStripMenuItem.Visible = false;
            this.checkInstrumentPasswordToolStripMenuItem.Click += new System.EventHandler( this.checkInstrumentPasswordToolStripMenuItem_Click );
            //
            // siriusRfToolStripMenuItem
            //
            this.siriusRfToolStripMenuItem.Name = "siriusRfToolStripMenuItem";
            this.siriusRfToolStripMenuItem.Size = new System.Drawing.Size( 257, 24 );
            this.siriusRfToolStripMenuItem.Text = "Sirius Response Factors";
            this.siriusRfToolStripMenuItem.Visible = false;
            this.siriusRfToolStripMenuItem.Click += new System.EventHandler( this.siriusRfToolStripMenuItem_Click );
            //
            // pidFavoritesToolStripMenuItem
            //
            this.pidFavoritesToolStripMenuItem.Name = "pidFavoritesToolStripMenuItem";
            this.pidFavoritesToolStripMenuItem.Size = new System.Drawing.Size( 257, 24 );
            this.pidFavoritesToolStripMenuItem.Text = "PID Favorites";
            this.pidFavoritesToolStripMenuItem.Visible = false;
            this.pidFavoritesToolStripMenuItem.Click += new System.EventHandler( this.pidFavoritesToolStripMenuItem_Click );
            //
            // calibrationGasToolStripMenuItem
            //
            this.calibrationGasToolStripMenuItem.Name = "calibrationGasToolStripMenuItem";
            this.calibrationGasToolStripMenuItem.Size = new System.Drawing.Size( 257, 24 );
            this.calibrationGasToolStripMenuItem.Text = "Calibration Gas";
            this.calibrationGasToolStripMenuItem.Visible = false;
            this.calibrationGasToolStripMenuItem.Click += new System.EventHandler( this.calibrationGasToolStripMenuItem_Click );
            //
            // changeSecurityLevelToolStripMenuItem
            //
            this.changeSecurityLevelToolStripMenuItem.Name = "changeSecurityLevelToolStripMenuItem";
            this.changeSecurityLevelToolStripMenuItem.Size = new System.Drawing.Size( 257, 24 );
            this.changeSecurityLevelToolStripMenuItem.Text = "Change Security Level";
            this.changeSecurityLevelToolStripMenuItem.Visible = false;
            this.changeSecurityLevelToolStripMenuItem.Click += new System.EventHandler( this.changeSecurityLevelToolStripMenuItem_Click );
            //
            // changeSensorUnitsToolStripMenuItem
            //
            this.changeSensorUnitsToolStripMenuItem.Name = "changeSensorUnitsToolStripMenuItem";
            this.changeSensorUnitsToolStripMenuItem.Size = new System.Drawing.Size( 257, 24 );
            this.changeSensorUnitsToolStripMenuItem.Text = "CHANGE SENSOR UNITS";
            this.changeSensorUnitsToolStripMenuItem.Visible = false;
            this.changeSensorUnitsToolStripMenuItem.Click += new System.EventHandler( this.changeSensorUnitsToolStripMenuItem_Click );
            //
            // deviceToolStripMenuItem
            //
            this.deviceToolStripMenuItem.DropDownItems.AddRange( new System.Windows.Forms.ToolStripItem[] {
            this.configurationToolStripMenuItem} );
            this.deviceToolStripMenuItem.Name = "deviceToolStripMenuItem";
            this.deviceToolStripMenuItem.Size = new System.Drawing.Size( 66, 24 );
            this.deviceToolStripMenuItem.Text = "Device";
            //
            // configurationToolStripMenuItem
            //
            this.configurationToolStripMenuItem.Name = "configurationToolStripMenuItem";
            this.configurationToolStripMenuItem.Size = new System.Drawing.Size( 169, 24 );
            this.configurationToolStripMenuItem.Text = "Configuration";
            this.configurationToolStripMenuItem.Click += new System.EventHandler( this.configurationToolStripMenuItem_Click );
            //
            // helpToolStripMenuItem
            //
            this.helpToolStripMenuItem.DropDownItems.AddRange( new System.Windows.Forms.ToolStripItem[] {
            this.aboutToolStripMenuItem,
            this.checkForUpdatesToolStripMenuItem} );
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size( 53, 24 );
            this.helpToolStripMenuItem.Text = "Help";
            //
            // aboutToolStripMenuItem
            //
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size( 199, 24 );
            this.aboutToolStripMenuItem.Text = "About";
            this.aboutToolStripMenuItem.Click += new System.EventHandler( this.aboutToolStripMenuItem_Click );
            //
            // checkForUpdatesToolStripMenuItem
            //
            this.checkForUpdatesToolStripMenuItem.Name = "checkForUpdatesToolStripMenuItem";
            this.checkForUpdatesToolStripMenuItem.Size = new System.Drawing.Size( 199, 24 );
            this.checkForUpdatesToolStripMenuItem.Text = "Check for Updates";
            this.checkForUpdatesToolStripMenuItem.Click += new System.EventHandler( this.checkForUpdatesToolStripMenuItem_Click );
            //
            // ElronexLinkFunctionalUI
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF( 7F, 21F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size( 740, 616 );
            this.Controls.Add( this.nToolbar1 );
            this.Controls.Add( this.menuStrip1 );
            this.Font = new System.Drawing.Font( "Latha", 8.25F );
            this.Icon = ((System.Drawing.Icon)(resources.GetObject( "$this.Icon" )));
            this.Margin = new System.Windows.Forms.Padding( 4 );
            this.Name = "ElronexLinkFunctionalUI";
            this.Text = "ElronexLinkFunctionalUI";
            this.Load += new System.EventHandler( this.ElronexLinkFunctionalUI_Load );
            this.menuStrip1.ResumeLayout( false );
            this.menuStrip1.PerformLayout();
            this.ResumeLayout( false );
            this.PerformLayout();
        }
    }
}
