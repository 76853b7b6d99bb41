/*
 * Handles process startup. A start switch that matches a ProcessStartInfoArgs value can run a
 * licensing or service-restart action and end the process with that action's return code.
 * Otherwise a splash window opens, the taskbar progress for it is set to indeterminate, and the
 * App instance runs. The splash window and the taskbar COM object are static state shared by the
 * open, close and progress methods. Progress must therefore start after the splash window opens
 * and end before it closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elronex.AlphaControl.Application.ViewModels.Settings.SystemSettings;
using Elronex.AlphaControl.Domain.Licensing;
using Elronex.AlphaControl.Foundation;
using Elronex.AlphaControl.Properties;
using static Elronex.Library.Computer;
using Elronex.Library.Licensing;

namespace Elronex.AlphaControl
{
    public static class AppMain
    {
        #region Fields
        /// <summary>
        /// Each handler receives the full argument array and returns a
        /// LicensingRegistryInfoReturnCode cast to int, which becomes the exit code. The handlers
        /// that take a value need exactly two arguments and read the second; any other count gives
        /// Error_SwitchError.
        /// </summary>
        private static readonly Dictionary<ProcessStartInfoArgs, Func<string[], int>> SpecialStartActions = new()
        {
            [ProcessStartInfoArgs.InstallRestart] = args => (int)RestartService(),
            [ProcessStartInfoArgs.Register] = args => (args.Length == 2) ? (int)RegisterLicense(args[1]) : (int)LicensingRegistryInfoReturnCode.Error_SwitchError,
            [ProcessStartInfoArgs.TagWriterSelection] = args => (args.Length == 2) ? (int)TagWriterSelection(args[1]) : (int)LicensingRegistryInfoReturnCode.Error_SwitchError,
        };

        private static SplashScreen _splashScreen;
        /// <summary>
        /// Holds the COM instance from StartIndeterminateProgress until EndIndeterminateProgress
        /// releases it, and is null otherwise.
        /// </summary>
        private static object _taskbarItem;
        #endregion

        #region Methods

        [STAThread]
        public static void Main(string[] args)
        {
            // after an install, no guarantee that the application will be restarted
            foreach (var _processStartInfoArg in Enum.GetValues(typeof(ProcessStartInfoArgs)).Cast<ProcessStartInfoArgs>())
            {
                // Enum values are tried in declaration order and matched case-insensitively
                // against every argument. Only the first match is handled; if it has no handler,
                // normal startup continues.
                if (args.Any(arg => arg.Equals(_processStartInfoArg.ToString(), StringComparison.OrdinalIgnoreCase)))
                {
                    // Environment.Exit ends the process here, so a handled switch never opens the
                    // splash window.
                    if (SpecialStartActions.TryGetValue(_processStartInfoArg, out var action)) { Environment.Exit(action(args)); } break;
                }
            }

            OpenSplashScreen();
            StartApplication();
        }

        internal static string SplashScreenStatusText
        {
            // After CloseSplashScreen the getter returns null and the setter is ignored.
            get => _splashScreen?.StatusMessage;
            set
            {
                if (_splashScreen != null)
                {
                    _splashScreen.StatusMessage = value;
                }
            }
        }

        internal static void CloseSplashScreen()
        {
            // The null check makes repeated calls harmless, and progress ends before Close because
            // it needs the splash window handle.
            if (_splashScreen == null) { return; }

            EndIndeterminateProgress();
            _splashScreen.Close();
            _splashScreen = null;
        }

        private static void OpenSplashScreen()
        {
            _splashScreen = new SplashScreen();
            _splashScreen.Open();
            // This runs after Open so the splash window handle exists.
            StartIndeterminateProgress();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void StartApplication()
        {
            SplashScreenStatusText = Resources.SplashStatusInitializing;

            App app = new();
            app.InitializeComponent();
            app.Run();
        }

        private static Guid CLSID_TaskbarList = new Guid("56FDF344-FD6D-11D0-958A-006097C9A090");
        private static Guid CLSID_TaskbarList2 = new Guid("602D4995-B13A-429B-A66E-1935E44F4317");
        private static Guid CLSID_TaskbarList3 = new Guid("EA1AFB91-9E28-4B86-90E9-9E9F8A5EEFAF");

        private static void StartIndeterminateProgress()
        {
            try
            {
                // A missing type, a failed cast or any exception leaves the taskbar without
                // progress but never stops startup.
                var _type = Type.GetTypeFromCLSID(CLSID_TaskbarList, false);
                if (_type == null)
                    return;

                // The instance is kept even if the cast below fails, so EndIndeterminateProgress
                // still releases it.
                _taskbarItem = Activator.CreateInstance(_type);
                if (_taskbarItem == null)
                    return;

                if (_taskbarItem is not ITaskbarList3 _taskbarList)
                    return;

                _taskbarList.SetProgressState(_splashScreen.HWnd, TBPFLAG.TBPF_INDETERMINATE);
            }
            catch
            {
            }
        }

        private static void EndIndeterminateProgress()
        {
            try
            {
                if (_taskbarItem == null)
                    return;

                if (_taskbarItem is ITaskbarList3 _taskbarList)
                {
                    _taskbarList.SetProgressState(_splashScreen.HWnd, TBPFLAG.TBPF_NORMAL);
                }
                // Clearing the field makes a later call return at once.
                Marshal.ReleaseComObject(_taskbarItem);
                _taskbarItem = null;
            }
            catch
            {
            }
        }

        private static LicensingRegistryInfoReturnCode RegisterLicense(string key)
        {
            try
            {
                var _service = new A2LicensingService();
                var _result = _service.SetRegistryInfo(key);
                if (_result == LicensingRegistryInfoReturnCode.Success)
                {
                    // After a successful registration the tag writer selection is reset to
                    // Unknown, and the result then comes from RestartService.
                    _service.SetTagWriterSelection(DeviceTypes.Unknown.ToString());
                    return RestartService();
                }
                else
                {
                    return _result;
                }
            }
            catch
            {
                // Any exception from the licensing service or the restart maps to
                // Error_UnhandledException.
                return LicensingRegistryInfoReturnCode.Error_UnhandledException;
            }
        }

        private static LicensingRegistryInfoReturnCode TagWriterSelection(string selection)
        {
            try
            {
                var _service = new A2LicensingService();
                var _result = _service.SetTagWriterSelection(selection);

                if (_result == LicensingRegistryInfoReturnCode.Success)
                {
                    return RestartService();
                }

                return _result;
            }
            catch
            {
                return LicensingRegistryInfoReturnCode.Error_UnhandledException;
            }
        }

        private static LicensingRegistryInfoReturnCode RestartService()
        {
            try
            {
                // A false result and an exception both give Error_UnhandledException.
                return SystemServiceViewModel.Restart()
                        ? LicensingRegistryInfoReturnCode.Success
                        : LicensingRegistryInfoReturnCode.Error_UnhandledException;
            }
            catch
            {
                return LicensingRegistryInfoReturnCode.Error_UnhandledException;
            }
        }
        #endregion
    }
}
