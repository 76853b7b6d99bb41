/*
 * Bootstraps the WPF application on Caliburn.Micro, with a MEF CompositionContainer and a global
 * ServiceLocator as its two service registries. Configure builds the container from every assembly
 * in AssemblySource, exports the shared services and then installs a locator over the same
 * container, to which further services and lazy telemetry factories are added. StartRuntime
 * enforces a single running copy and sets localization defaults before handing over to
 * Caliburn.Micro. OnStartup then applies the theme, probes the database, sets the principal and
 * culture, loads and validates the license, exports the principal, and optionally starts the
 * personal network and update checks. GetInstance, GetAllInstances and BuildUp route Caliburn's
 * IoC to the container, while OnExit and OnUnhandledException handle teardown and crashes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.Primitives;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Linq;
using System.Management;
using System.Reflection;
using System.Security.Principal;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Caliburn.Micro;
using Elronex.A2.Core.AlphaPersonalNetwork; // don't remove this, we need this for IoC container configuration
using Elronex.A2.Core.Telemetry;
using Elronex.A2.Reports; // don't remove this, we need this for IoC container configuration
using AlphaPersonalNetworkManualConnections = Elronex.AlphaService.Networking.AutoDiscovery.ManualConnections;
using Microsoft.Shell;
using Elronex.AccessManagement;
using Elronex.AccessManagement.Interfaces;
using Elronex.AlphaControl.Application.Coroutines;
using Elronex.AlphaControl.Application.ViewModels;
using Elronex.AlphaControl.Domain;
using Elronex.AlphaControl.Domain.AlphaService;
using Elronex.AlphaControl.Domain.Licensing;
using Elronex.AlphaControl.Domain.Mapper;
using Elronex.AlphaControl.Domain.Settings;
using Elronex.AlphaControl.Foundation.CaliburnMicro;
using Elronex.AlphaControl.Infrastructure.AlphaService;
using Elronex.AlphaControl.Presentation.Views.Dialogs;
using Elronex.AlphaControl.Services;
using Elronex.AlphaControl.Services.Media;
using Elronex.AlphaControl.TechnicalServices;
using Elronex.AlphaControl.TechnicalServices.Pager;
using Elronex.AlphaService.Contracts;
using Elronex.AlphaService.Database;
using Elronex.AlphaService.Networking.AutoDiscovery;
using Elronex.AlphaService.Telemetry;
using Elronex.Library;
using Elronex.Library.Extensions;
using Elronex.Library.Licensing;
using Elronex.Library.Settings;
using Elronex.Library.Threading;
using Elronex.Theme;
using Elronex.Theme.Controls.TaskDialog;
using Elronex.Theme.Themes.Windows;
using NLog;
using WPFLocalizeExtension.Engine;
using WPFLocalizeExtension.Providers;

namespace Elronex.AlphaControl.Application
{
    /// <summary>
    /// The generic argument is the view model that Caliburn.Micro shows as the root window once
    /// base.OnStartup runs.
    /// </summary>
    public class AppBootstrapper : Bootstrapper<RootViewModel>
    {
        /// <summary>
        /// Created in Configure and composed twice: once there with the shared services, and again
        /// in OnStartup with the principal. GetInstance, GetAllInstances and BuildUp all depend on
        /// it, so it is null until Configure has run.
        /// </summary>
        private CompositionContainer _container;
        /// <summary>
        /// Assigned at the start of Configure, so every later method can log through it, including
        /// the startup and crash handlers.
        /// </summary>
        private Logger _appLogger;
        
        /// <summary>
        /// Key handed to SingleInstance in StartRuntime and released in OnExit; any copy started
        /// with the same key is treated as a second instance.
        /// </summary>
        private const string UID = @"ELRONEXAlphaControl{38ad7778-197f-41c7-b445-c7c32ce95781}";

        /// <summary>
        /// Static so it can be used during startup before any window exists. It closes the splash
        /// screen first, sets the dialog's static localization hooks, shows the dialog and then
        /// clears the hooks, so they apply only to this dialog. The button the user presses is not
        /// read, so OK and Cancel have the same effect for callers.
        /// </summary>
        public static void ShowTaskDialog(string header, string content, string expandedInfo)
        {
            AppMain.CloseSplashScreen();

            // Only the expand and collapse labels of the details section are localized; returning
            // null for any other text leaves that text to TaskDialog.
            TaskDialog.GetLocalizedTextFor = dialogText =>
                dialogText == TaskDialogLocalizableText.ExpandControlOpenText ? Elronex.AlphaControl.Properties.Resources.MessageDialogShowDetails :
                dialogText == TaskDialogLocalizableText.ExpandControlCloseText ? Elronex.AlphaControl.Properties.Resources.MessageDialogHideDetails : null;

            // Only the Cancel label is localized; null for other buttons leaves their default
            // text.
            TaskDialog.GetLocalizedButtonText = buttons =>
                buttons == VistaTaskDialogCommonButtons.Cancel ? Elronex.AlphaControl.Properties.Resources.MessageDialogButtonCancel : null;

            TaskDialogOptions options = TaskDialogOptions.Default;
            options.Title = Elronex.AlphaControl.Properties.Resources.MessageDialogHeaderError;
            options.MainInstruction = header;
            options.Content = content;
            options.ExpandedInfo = expandedInfo;
            options.CommonButtons = TaskDialogCommonButtons.OkCancel;
            options.MainIcon = VistaTaskDialogIcon.Error;
            options.FooterIcon = VistaTaskDialogIcon.None;
            options.ShowInTaskbar = true;

            // Every caller passes error texts, so the options always use the error title and icon;
            // ExpandedInfo carries the technical details and may be null.
            TaskDialog.Show(options);

            // Clearing the hooks stops later dialogs shown elsewhere from inheritting these
            // resource lookups.
            TaskDialog.GetLocalizedTextFor = null;
            TaskDialog.GetLocalizedButtonText = null;
        }

        /// <summary>
        /// Uses the singleton created in Configure by AlphaPersonalNetworkService.CreateInstance,
        /// so it must not run before Configure. It passes the global locator, a fresh peer manager
        /// factory, a network address and a single default manual connection entry. OnStartup calls
        /// it only for Serial or Trial licenses.
        /// </summary>
        public static void StartAlphaPersonalNetwork()
        {
            var apn = AlphaPersonalNetworkService.Instance;
            var locator = ServiceLocator.Instance;
            var factory = new PeerManagerServiceFactory();
            var networkAddress = new NetworkAddress();
            var manualConnections = new AlphaPersonalNetworkManualConnections[]
                {
                    new AlphaPersonalNetworkManualConnections(),
                };
            apn.Start(locator, factory, networkAddress, manualConnections);
        }

        /// <summary>
        /// Runs inside base.StartRuntime, after the single-instance check and before OnStartup. The
        /// order matters: the logger first so later steps can log, then the Caliburn patches, then
        /// the container. The batch must be composed before the locator is made global, because the
        /// telemetry factories below resolve ISettings and IAlphaPersonalNetworkService through it.
        /// </summary>
        protected override void Configure()
        {
            // Splash screen status
            AppMain.SplashScreenStatusText = Properties.Resources.SplashStatusConfiguration;

            // At first we need to init the logger
            _appLogger = NLogManager.GetLogger(GetType());

            // Setup Caliburn micro patches
            SetupCaliburnMicroViewLocator();
            // Registers the IsEnabled binding convention before any view is bound.
            SetupCaliburnMicroViewModelBinder();
            // Registers KeyTrigger with Caliburn's message parser so that view markup can use it.
            SetupCaliburnMicroParser();

            // Init the container for the Managed Extensibility Framework with all known assemblies
            _container = new CompositionContainer(
                new AggregateCatalog(AssemblySource.Instance.Select(x => new AssemblyCatalog(x))
                )
            );

            // Prepare a batch for this container
            var batch = new CompositionBatch();

            // Event aggregator which handles a list of publishers and n-subscribers
            var eventAggregator = new EventAggregator();
            // The bootstrapper subscribes itself to the same aggregator that is exported below,
            // which makes it a subscriber of the application-wide message bus.
            eventAggregator.Subscribe(this);
            
            // Service locator for the injected container
            var serviceLocator = new CaliburnMicroServiceLocator(_container);
            
            // Export all services which want to be injected in any component
            batch.AddExportedValue<IEventAggregator>(eventAggregator);
            // The settings object is built with the aggregator created above, so the aggregator
            // must exist before this export.
            batch.AddExportedValue<ISettings>(Domain.Settings.Settings.CreateSettings(eventAggregator));
            // Creates the singleton that StartAlphaPersonalNetwork and OnExit later reach through
            // AlphaPersonalNetworkService.Instance; OnExit disposes it even when it was never
            // started.
            batch.AddExportedValue<IAlphaPersonalNetworkService>(AlphaPersonalNetworkService.CreateInstance(new AlphaPersonalNetworkSettings()));
            batch.AddExportedValue<IDatabaseRepositoryFactory>(new DatabaseRepositoryFactory());
            batch.AddExportedValue<IServiceBusFactory>(new ServiceBusFactory());
            // The container exports itself so that parts can import it and compose further objects
            // at runtime.
            batch.AddExportedValue<CompositionContainer>(_container);
            // The same locator instance is exported to MEF and made global below, so both routes
            // reach one object.
            batch.AddExportedValue<IServiceLocator>(serviceLocator);
            batch.AddExportedValue<ISystemSounds>(new SystemSounds());
            batch.AddExportedValue<ICoRoutineFactory>(new CoRoutineFactory(new CoRoutineResultFactory()));

            // Compose the container with this batch
            _container.Compose(batch);

            // Add our own service locator as global ServiceLocator
            ServiceLocator.SetCustomServiceLocator(serviceLocator);

            // At this point the ServiceLocator is available
            ServiceLocator.Instance
                .Add<IIoC>(new IocWrapper());
            
            // Registered as a ready instance; ValidateDatabaseAccess, ValidateLicensing and OnExit
            // all resolve this same object.
            ServiceLocator.Instance
                .Add<ILicenator>(new Licenator());

            ServiceLocator.Instance
                .Add<IBackgroundFactory>(new BackgroundFactory());

            // Registered by implementation type rather than by instance, so the locator constructs
            // the AutoDiscoveryFactory itself.
            ServiceLocator.Instance
                .Add<IAutoDiscoveryFactory, AutoDiscoveryFactory>();

            // Telemetry service
            ServiceLocator.Instance
                .Add<ITelemetryService>(() =>
                {
                    // The factory body runs only when ITelemetryService is resolved, not during
                    // Configure. It builds settings from the APN service, the locator and
                    // ISettings, all of which are registered above.
                    var settings = new TelemetryServiceSettings(
                        ServiceLocator.Instance.Resolve<IAlphaPersonalNetworkService>(),
                        ServiceLocator.Instance,
                        ServiceLocator.Instance.Resolve<ISettings>(),
                        new TelemetryServiceSettingsContentFactory());

                    // Each incident service is tied to this computer's unique id and to the
                    // private-incident flag taken from the settings just built.
                    var incidentService = new TelemetryIncident(Computer.UniqueIdOfComputer(),
                        settings.IsPrivateIncident, new RepositoryIncidentFactory());

                    // Remove before Add keeps a single ITelemetryIncident registration, holding
                    // the incident service built most recently by either factory.
                    ServiceLocator.Instance.Remove<ITelemetryIncident>();
                    ServiceLocator.Instance.Add<ITelemetryIncident>(incidentService);

                    return new Domain.AlphaService.TelemetryService(
                        settings, 
                        new TelemetryDatabaseShim(incidentService),
                        CreateTelemetryNodeInfo());
                });
        
            // Mirrors the ITelemetryService factory but returns the replay variant. Because both
            // factories replace ITelemetryIncident, whichever of the two was resolved last owns
            // that registration.
            ServiceLocator.Instance
                .Add<ITelemetryReplay>(() =>
                {
                    var settings = new TelemetryServiceSettings(
                        ServiceLocator.Instance.Resolve<IAlphaPersonalNetworkService>(),
                        ServiceLocator.Instance,
                        ServiceLocator.Instance.Resolve<ISettings>(),
                        new TelemetryServiceSettingsContentFactory());

                    var incidentService = new TelemetryIncident(Computer.UniqueIdOfComputer(),
                        settings.IsPrivateIncident, new RepositoryIncidentFactory());

                    ServiceLocator.Instance.Remove<ITelemetryIncident>();
                    ServiceLocator.Instance.Add<ITelemetryIncident>(incidentService);

                    return new Domain.AlphaService.TelemetryServiceReplay(
                        settings, 
                        new TelemetryDatabaseShim(incidentService),
                        CreateTelemetryNodeInfo());
                });
        }

        /// <summary>
        /// The resource manager is set before the rights are added, so the rights can have their
        /// names translated. Four rights are registered: add, edit, delete and print.
        /// </summary>
        private void SetupApplicationRights()
        {
            // resource manager to get the translations
            AccessManager.Instance.ResourceManager = Properties.Resources.ResourceManager;

            // A2
            AccessManager.Instance.AddApplicationRight(new AddAccessRight());
            // Adds the edit right to the same AccessManager as the add right above.
            AccessManager.Instance.AddApplicationRight(new EditAccessRight());
            AccessManager.Instance.AddApplicationRight(new DeleteAccessRight());
            AccessManager.Instance.AddApplicationRight(new PrintAccessRight());
        }

        /// <summary>
        /// Caliburn's IoC.Get lands here. With an empty key the contract comes from the type; for
        /// example, IEventAggregator resolves to the EventAggregator exported in Configure. A
        /// non-empty key is used as the contract name as it stands.
        /// </summary>
        protected override object GetInstance(Type serviceType, string key)
        {
            // Key can be empty - than "serviceType" is used as contract name
            string contract = string.IsNullOrEmpty(key)
                ? AttributedModelServices.GetContractName(serviceType)
                : key;

            // If several exports match the contract, the first is taken; if none match, obj is
            // null.
            object obj = _container.GetExportedValues<object>(contract).FirstOrDefault();

            // Special instance for not registered objects..
            if (obj == null && serviceType == typeof (IWindowManager))
                obj = new WindowManager();

            // Any other missing contract throws, which makes IoC.Get fail loudly instead of
            // returning null.
            if (obj == null)
                throw new Exception(String.Format("Could not locate any instances of contract {0}.", contract));

            return obj;
        }

        /// <summary>
        /// Returns an empty sequence when nothing is exported for the type.
        /// </summary>
        protected override IEnumerable<object> GetAllInstances(Type serviceType)
        {
            // Uses the type's contract name only, because Caliburn passes no key here.
            return _container.GetExportedValues<object>(AttributedModelServices.GetContractName(serviceType));
        }

        /// <summary>
        /// SatisfyImportsOnce fills the imports once and does not register the instance for later
        /// recomposition.
        /// </summary>
        protected override void BuildUp(object instance)
        {
            _container.SatisfyImportsOnce(instance);
        }

        /// <summary>
        /// The single-instance check runs before base.StartRuntime. A second copy therefore shuts
        /// down without the Caliburn.Micro setup, including Configure, ever running.
        /// </summary>
        protected override void StartRuntime()
        {
            // first check if we are already open
            if (!SingleInstance<App>.InitializeAsFirstInstance(UID))
            {
                System.Windows.Application.Current.Shutdown();
                return;
            }

            // Setup locale
            SetupLocalization();

            // Caliburn micro stuff
            base.StartRuntime();
        }

        /// <summary>
        /// Runs after Configure, so IoC and ServiceLocator are both usable. The steps must stay in
        /// order: SetupLicensing registers IAlphaControlLicense, which ValidateLicensing's callers
        /// and the APN check rely on, and the principal must be set before it is exported.
        /// </summary>
        protected override void OnStartup(object sender, StartupEventArgs e)
        {
            // Set the theme.
            var settings = new CommonSettings();
            // The theme is read from settings and applied before any window appears; any value
            // other than Dark keeps the default theme.
            IoC.Get<ISettings>().Read(settings);
            if (settings.Theme == Domain.Settings.Theme.Dark)
            {
                ThemeManager.Instance.Dark(ThemeManager.Instance.Accent);
            }

            // At first validate database access with licensing check
            try
            {
                // Doubles as a connectivity probe. A LicensingException still proves that the
                // database answered, so it is let through, and licensing problems are reported
                // later by ValidateLicensing. Any other exception logs, shows the database dialog
                // and shuts down.
                ValidateDatabaseAccess();
            }
            catch(Exception ex)
            {
                if (!(ex is LicensingException)) // allow Licensing exception
                {
                    _appLogger.FatalException(ex.Message, ex);

                    AppMain.CloseSplashScreen();
                    ShowDatabaseConnectionFailedDialog(ex);

                    Application.Shutdown();
                    return;
                }
            }

            // Telemetry A2
            var telemetryA2 = new TelemetryAltairGasData(ServiceLocator.Instance);
            // Registered only once the database probe has passed.
            ServiceLocator.Instance
                .Add<ITelemetryAltairGasData>(telemetryA2);

            // Setup the principal for the current application
            SetupPrincipal(IoC.Get<ISettings>());

            // Tell the AccessManager about our rights we have
            SetupApplicationRights();

            // Setup Licensing
            SetupLicensing();

            // Validate
            if (!ValidateLicensing())
            {
                Application.Shutdown();
                return;
            }

            // This second batch adds the principal to the container that Configure composed. The
            // IAppPrincipal cast needs SetupPrincipal's AppPrincipal to be the current thread's
            // principal, and throws InvalidCastException otherwise.
            var batch = new CompositionBatch();
            batch.AddExportedValue<IPrincipal>(Thread.CurrentPrincipal);
            // Exports the same principal under its application-specific interface as well.
            batch.AddExportedValue<IAppPrincipal>((IAppPrincipal)Thread.CurrentPrincipal);

            // now services are available
            _container.Compose(batch);

            // start apn ------------------------------------------------------
            var license = ServiceLocator.Instance.Resolve<IAlphaControlLicense>();
            // The license comes from SetupLicensing's finally block, so it is always registered.
            // If LicenseType has no value, or holds any type other than Serial or Trial, the
            // network is not started.
            if (license.LicenseType.HasValue && license.LicenseType.Value.IsIn(LicenseTypes.Serial, LicenseTypes.Trial))
            {
                AppMain.SplashScreenStatusText = Properties.Resources.SplashStatusAlphaPersonalNetwork;
                StartAlphaPersonalNetwork();
            }
            else
            {
                _appLogger.Info("Alpha personal network not started -> license does not include APN");
            }
            // ------------------------------------------------------ start apn

            if (CanDoAutoUpdate)
            {
                // UpdateHandler is resolved from the MEF container; OnExit stops it under the same
                // CanDoAutoUpdate condition.
                IoC.Get<UpdateHandler>().StartChecking();
            }
            else
            {
                _appLogger.Info("Online autoupdate disabled by command line parameter");
            }
            
            // Hands over to Caliburn.Micro, which shows the view for RootViewModel.
            base.OnStartup(sender, e);
        }

        /// <summary>
        /// Re-reads the process arguments on every access, so OnStartup and OnExit see the same
        /// answer. The match ignores case; for example, "-disableAutoUpdate" upper-cases to
        /// "-DISABLEAUTOUPDATE" and yields false. The first argument is the executable path and
        /// cannot match.
        /// </summary>
        private bool CanDoAutoUpdate
        {
            get
            {
                var cmdList = Environment.GetCommandLineArgs().ToList();
                if (cmdList == null)
                    return true;

                return
                    !(cmdList.Any(a => (a.ToUpper() == "/DISABLEAUTOUPDATE" || a.ToUpper() == "-DISABLEAUTOUPDATE")));
            }
        }

        /// <summary>
        /// Disposes the personal network singleton even when the license did not start it, then
        /// disposes the licenator. Update checking is stopped only if OnStartup started it.
        /// SingleInstance cleanup releases the key so a new copy can start.
        /// </summary>
        protected override void OnExit(object sender, EventArgs e)
        {
            AlphaPersonalNetworkService.Instance.Dispose();
            ServiceLocator.Instance.Resolve<ILicenator>().Dispose();

            if(CanDoAutoUpdate)
            {
                IoC.Get<UpdateHandler>().StopChecking();
            }

            SingleInstance<App>.Cleanup();
            base.OnExit(sender, e);
        }

        /// <summary>
        /// Walks down the InnerException chain and stops at the first SqlException or
        /// EntityException; otherwise it ends at the innermost exception. For example, a
        /// TargetInvocationException wrapping a SqlException stops at the SqlException and leads to
        /// the database dialog. A CompositionException triggers the shutdown path only when it is
        /// the innermost exception.
        /// </summary>
        protected override void OnUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            base.OnUnhandledException(sender, e);
            
            var exception = e.Exception;

            // shutdown base on database access failure
            while (exception.InnerException != null)
            {
                if (exception is SqlException || exception is System.Data.Entity.Core.EntityException)
                    break;

                exception = exception.InnerException;
            }

            // shutdown base on database access failure
            if (exception is System.ComponentModel.Composition.CompositionException || exception is SqlException || exception is System.Data.Entity.Core.EntityException)
            {
                ShowDatabaseConnectionFailedDialog(exception);

                // Marking the exception handled keeps WPF from terminating the process itself
                // before the orderly Shutdown.
                e.Handled = true;
                Application.Shutdown();
                return;
            }

            // show exception block
            try
            {
                // Argument {3} is the newline, so the message and the stack trace appear on
                // separate lines.
                _appLogger.FatalException(string.Format("Unhandled exception at {0}: Message={1}{3}{2}",
                    e.Exception.Source, e.Exception.Message, e.Exception.StackTrace, Environment.NewLine),
                    e.Exception);
            }
            catch
            {
                //sth must be really wrong with the logging system -> swallow here 
            }

            // Show asks the user through a modal dialog, which returns the chosen handling.
            // Swallow marks the exception handled and the application keeps running; any other
            // value leaves it unhandled for WPF's default behaviour.
            var exceptionHandling = UnhandledExceptionDialogView.ExceptionHandling;
            if (exceptionHandling == ExceptionHandling.Show)
            {
                exceptionHandling = UnhandledExceptionDialogView.ShowModalDialog(e.Exception);
            }

            e.Handled = exceptionHandling == ExceptionHandling.Swallow;
        }

        /// <summary>
        /// Puts the data source on the splash screen, then reads the license info only to touch the
        /// database. Exceptions propagate to OnStartup, which decides whether they are fatal.
        /// </summary>
        private void ValidateDatabaseAccess()
        {
            string dataSource = GetDataSourceText();
            AppMain.SplashScreenStatusText = string.Format(Properties.Resources.SplashStatusConnectingDatabase, dataSource);

            // reduce this method to a simple database acces..
            var licenator = ServiceLocator.Instance.Resolve<ILicenator>();
            licenator.GetLicenseInfo();
        }

        /// <summary>
        /// Timed-out records are deleted before the license info is read, so stale entries do not
        /// decide the result. If no info is stored, the check passes. If the stored SystemID
        /// differs from this machine's, the app stops, unless a debugger is attached, in which case
        /// the mismatch is only logged. Start runs only after the checks pass.
        /// </summary>
        private bool ValidateLicensing()
        {
            try
            {
                // Delete timedout records
                var licenator = ServiceLocator.Instance.Resolve<ILicenator>();
                licenator.DeleteTimedoutRecords();

                // Check if license is valid..
                var info = licenator.GetLicenseInfo();
                if (info != null && info.SystemID != licenator.SystemId)
                {
                    if (Debugger.IsAttached)
                    {
                        _appLogger.Fatal("SerialAlreadyInUseByOtherComputer - ignoring in developer mode!");
                    }
                    else
                    {
                        ShowLicenseInUseByOtherComputerDialog(info.Name);

                        return false;
                    }
                }

                licenator.Start();
            }
            catch (Exception ex)
            {
                _appLogger.FatalException("Failed validation license: " + ex.Message, ex);

                // Only a LicensingException gets a dialog; any other failure is logged and returns
                // false, so the app shuts down without a message.
                if(ex is LicensingException)
                {
                    ShowLicenseInvalidDialog(ex as LicensingException);
                }

                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns "-" when AlphaControlFactory cannot be built or read, so splash and dialog texts
        /// never fail because of it.
        /// </summary>
        private string GetDataSourceText()
        {
            var datasource = "-";
            try
            {
                var cf = new AlphaControlFactory();
                datasource = cf.DataSource;
            }
            catch { }

            return datasource;
        }

        /// <summary>
        /// Joins every message in the chain, one per line. ex ends as the innermost exception, so
        /// its type name is the one shown. For example, outer "x" with inner "y" of type B shows
        /// the data source, then "B", then "x" and "y".
        /// </summary>
        private void ShowDatabaseConnectionFailedDialog(Exception ex)
        {
            string expandedText = ex.Message;
            while (ex.InnerException != null)
            {
                ex = ex.InnerException;
                expandedText += Environment.NewLine + ex.Message;
            }

            ShowTaskDialog(Properties.Resources.MessageDatabaseConnectionErrorHeader, 
                Properties.Resources.MessageDatabaseConnectionErrorText, 
                GetDataSourceText() + Environment.NewLine + ex.GetType().Name + Environment.NewLine + expandedText);
        }

        /// <summary>
        /// Puts the inner exception's type name, when present, on the line before the message; Trim
        /// drops the trailing newline that AppendLine leaves.
        /// </summary>
        private void ShowLicenseInvalidDialog(LicensingException licensingException)
        {
            StringBuilder expandedInfo = new StringBuilder();
            if(licensingException.InnerException != null)
            {
                expandedInfo.AppendLine(licensingException.InnerException.GetType().ToString());
            }
            expandedInfo.AppendLine(licensingException.Message);

            ShowTaskDialog(Properties.Resources.MessageLicenseInvalidHeader, Properties.Resources.MessageLicenseInvalidContent, expandedInfo.ToString().Trim());
        }

        /// <summary>
        /// Passes no expanded info, so this dialog has no details section.
        /// </summary>
        private void ShowLicenseInUseByOtherComputerDialog(string computerName)
        {
            ShowTaskDialog(Properties.Resources.MessageLicenseInUseHeader, string.Format(Properties.Resources.MessageLicenseInUseContent, computerName), null);
        }

        /// <summary>
        /// SetThreadPrincipal sets the app domain's default principal and can succeed only once per
        /// domain, so this method must run once. The language comes from settings, unless the last
        /// logged-in user is found in the database, in which case that user's language and rights
        /// are applied.
        /// </summary>
        private void SetupPrincipal(ISettings settingsFile)
        {
            var principal = new AppPrincipal();

            // this is the default app-domain principal...
            AppDomain.CurrentDomain.SetThreadPrincipal(principal);
       
            var settings = new CommonSettings();
            settingsFile.Read(settings);

            // standard language
            principal.Language = settings.Language; 

            // last user ?
            if(!string.IsNullOrWhiteSpace(settings.LastLoggedInUserName))
            {
                using (var repo = new DatabaseRepository<User>(true, true, true))
                {
                    // Both names are lowered and also compared ignoring case, so "Admin" matches
                    // "ADMIN".
                    var user = repo.FirstOrDefault(x => x.UserName.ToLower().Equals(settings.LastLoggedInUserName.ToLower(),StringComparison.CurrentCultureIgnoreCase));
                    if (user != null)
                    {
                        var userModel = user.ToUserModel();
                        userModel.BuildPrincipal(principal);
                        principal.Language = user.Language();
                    }
                }
            }

            // Set to user culture 
            var ci = new System.Globalization.CultureInfo(principal.Language);
            Thread.CurrentThread.CurrentCulture = ci;
            Thread.CurrentThread.CurrentUICulture = ci;
            // The culture is applied to the thread, the localization dictionary and the generated
            // resources, keeping all three aligned.
            LocalizeDictionary.Instance.Culture = ci;

            // Hack for MarkupExtension
            Properties.Resources.Culture = ci;
        }

        /// <summary>
        /// lic starts as an empty License, which is what is published when no valid registry
        /// license exists or loading throws. A missing registry entry, a blank name or serial, or a
        /// serial that fails IsLicenseValid gives trial days left on that empty license. A valid
        /// one replaces it, and finally always registers the result.
        /// </summary>
        private void SetupLicensing()
        {
            AppMain.SplashScreenStatusText = Properties.Resources.SplashStatusValidationLicense;

            var lic = new Elronex.Library.Licensing.License();
            try
            {
                // Get License from Registry
                var regInfo = ServiceLocator.Instance.Resolve<ILicensingService>().GetRegistryInfo();
                if (regInfo == null)
                {
                    _appLogger.Info("No valid license found");
                    GetTrialExpirationDate(lic);
                    return;
                }

                if (string.IsNullOrWhiteSpace(regInfo.Name) || string.IsNullOrWhiteSpace(regInfo.Serial))
                {
                    _appLogger.Info("Invalid license found");
                    GetTrialExpirationDate(lic);
                    return;
                }

                // load from registry
                var licenseFromRegistry = new Elronex.Library.Licensing.License
                    {
                        Name = regInfo.Name,
                        MaxVersion = ViewModels.Settings.AboutViewModel.CurrentVersion.Major
                    };

                // validate license
                // ... license from database or from registry..
                if (ServiceLocator.Instance.Resolve<ILicensingService>().IsLicenseValid(licenseFromRegistry, regInfo.Serial))
                {
                    _appLogger.Info("Valid license found for {0}", licenseFromRegistry.Name);
                    _appLogger.Info("Valid license type {0}", licenseFromRegistry.LicenseType);
                    _appLogger.Info("Valid license region {0}", licenseFromRegistry.Regioncode);

                    lic = licenseFromRegistry;
                }
                else
                {
                    GetTrialExpirationDate(lic);
                }
            }
            catch (Exception ex)
            {
                _appLogger.FatalException("Loading license failed: " + ex.Message, ex);
            }
            finally
            {
                // Final "global" setting..
                ServiceLocator.Instance.Add<IAlphaControlLicense>(lic);
            }
        }

        /// <summary>
        /// Days left counts the current day. For example, an evaluation time of 30 with 10 used
        /// gives 30 - 10 + 1 = 21. An unlicensed status gives 0.
        /// </summary>
        private void GetTrialExpirationDate(Elronex.Library.Licensing.License l)
        {
            if (License.Status.Licensed)
            {
                l.DaysLeft = (License.Status.Evaluation_Time - License.Status.Evaluation_Time_Current) + 1;
            }
            else
            {
                l.DaysLeft = 0;
            }
        }

        /// <summary>
        /// Lookups from XAML without an explicit assembly or dictionary use these defaults. The
        /// culture follows the OS UI culture until SetupPrincipal overrides it.
        /// </summary>
        private void SetupLocalization()
        {
            // Configure culture for app..
            // Sets the default Assembly, where the application looks for resources (if not explicitly set in XAML)
            ResxLocalizationProviderConfig.Instance.DefaultAssembly = @"Elronex.A2";

            // Sets the default Resource, where the application looks for resources (if not explicitly set in XAML)
            ResxLocalizationProviderConfig.Instance.DefaultDictionary = "Resources"; // thats the name of the file
            
            LocalizeDictionary.Instance.Culture = System.Threading.Thread.CurrentThread.CurrentUICulture;

            // Hack for MarkupExtension
            Properties.Resources.Culture = LocalizeDictionary.Instance.Culture;
        }

        /// <summary>
        /// Wraps Caliburn's name transform. A [View] attribute with ViewType returns only that view
        /// and skips the replacement below. Otherwise BaseViewModelType stands in for the model.
        /// Type.GetType with a plain name finds only types in the calling assembly or mscorlib, so
        /// other types skip the attribute check.
        /// </summary>
        private void SetupCaliburnMicroViewLocator()
        {
            Func<string, object, IEnumerable<string>> originalTransformName = ViewLocator.TransformName;
            ViewLocator.TransformName = (typeName, context) =>
            {
                var type = Type.GetType(typeName);
                if (type != null)
                {
                    var viewAttribute = type.GetCustomAttributes(typeof (ViewAttribute), false).OfType<ViewAttribute>().
                        FirstOrDefault();
                    if (viewAttribute != null)
                    {
                        if (viewAttribute.ViewType != null)
                        {
                            // take this viewtype and break here..
                            return new List<string> {viewAttribute.ViewType.FullName};
                        }
                        // view from the base model
                        typeName = viewAttribute.BaseViewModelType.FullName;
                    }
                }

                // Replace Application.. with Presentation
                return originalTransformName(typeName, context).Select(value => value.Replace("Application", "Presentation"));
            };
        }

        private void SetupCaliburnMicroParser()
        {
            KeyTrigger.Register();
        }

        private void SetupCaliburnMicroViewModelBinder()
        {
            //Configure IsEnabled conventions
            IsEnabledConvention.Register();
        }

        /// <summary>
        /// Identifies this node to telemetry by device type A2, the machine name and the entry
        /// assembly's version.
        /// </summary>
        private ITelemetryNodeInfo CreateTelemetryNodeInfo() 
        {
            return new TelemetryNodeInfo()
            {
                DeviceType = TelemetryNodeInfoDeviceType.A2,
                DeviceName = Environment.MachineName,
                DeviceVersion = Assembly.GetEntryAssembly().GetName().Version
            };
        }
    }
}
