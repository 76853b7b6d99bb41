/*
 * Code-behind for the main shell window: it wires text-box input behaviour, runs the bottom
 * application bar's actions and restores and saves window placement. The constructor registers
 * class handlers that affect every TextBox: a click focuses the box, gaining focus selects all its
 * text, and Enter moves focus onward. Bar actions (theme switch, evacuate popup, help, close,
 * shutdown) finish by hiding the bar through HideBottomAppBar, and closing the context popup hides
 * it as well. Window bounds are read from CommonSettings on Loaded and applied through the
 * dispatcher. They are written back on every Closing attempt, and a close is cancelled while
 * PreventClose is set or until the unsaved-settings dialog is confirmed.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices.ComTypes;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Threading;
using Microsoft.Win32;
using Elronex.AlphaControl.Application.Coroutines;
using Elronex.AlphaControl.Application.ViewModels;
using Elronex.AlphaControl.Application.ViewModels.Dialogs;
using Elronex.AlphaControl.Application.ViewModels.Settings;
using Elronex.AlphaControl.Domain.Presentation.Behaviors;
using Elronex.AlphaControl.Domain.Settings;
using Elronex.AlphaControl.Services;
using Elronex.Library;
using Elronex.Theme;
using Elronex.Theme.Controls.Popups;
using NLog;
using Application = System.Windows.Application;
using Screen = System.Windows.Forms.Screen;
using Size = System.Windows.Size;

namespace Elronex.AlphaControl.Presentation.Views
{
    /// <summary>
    /// Interaction logic for RootView.xaml
    /// </summary>
    public partial class RootView : Elronex.Theme.Controls.Window, IRootView
    {
        /// <summary>
        /// Set on the first content render so the splash screen is closed only once.
        /// </summary>
        bool _shown;
        private Logger _logger;

        #region Constructor
        public RootView()
        {
            InitializeComponent();
            _logger = NLogManager.GetLogger(GetType());

            // Tablet support is turned off only on Windows 8 and later, and only there do the
            // focus-tracking and display-change handlers get attached.
            if (IsWin8OrHigher())
            {
                InkInputHelper.DisableWPFTabletSupport();
                Loaded += OnRootViewLoaded;
                SystemEvents.DisplaySettingsChanging += SystemEventsOnDisplaySettingsChanging;
            }

            // Class handlers apply to every TextBox instance in the application, not just those
            // inside this window.
            EventManager.RegisterClassHandler(typeof(TextBox), UIElement.PreviewMouseLeftButtonDownEvent,
                                              new MouseButtonEventHandler(IgnoreClick));
            EventManager.RegisterClassHandler(typeof(TextBox), UIElement.GotKeyboardFocusEvent, new RoutedEventHandler(SelectAll));
            EventManager.RegisterClassHandler(typeof(TextBox), UIElement.PreviewKeyDownEvent, new KeyEventHandler(PressEnter));
        }

        /// <summary>
        /// Start of ugly workaround when the systemsettings window is shown and a displaysetting is changed from resolution to layout
        /// -> asserion. This helps if you wait a while until the changed packages are send through. Bit ugly but hte only known solutionb for now!
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SystemEventsOnDisplaySettingsChanging(object sender, EventArgs e)
        {
            // Blocks the thread raising the event for a quarter second before the display change
            // continues.
            Thread.Sleep(250);
        }

        private bool IsWin8OrHigher()
        {
            // Version 6.2.9200 is compared as a whole, so any higher major, minor or build value
            // also passes.
            Version win8Version = new Version(6, 2, 9200, 0);

            return Environment.OSVersion.Platform == PlatformID.Win32NT &&
                   Environment.OSVersion.Version >= win8Version;
        }

        private void OnRootViewLoaded(object sender, RoutedEventArgs routedEventArgs)
        {
            var ae = System.Windows.Automation.AutomationElement.FromHandle(new WindowInteropHelper(this).Handle);

            // Due to the disabling the TabletSupport of WPF a focus redirect to other control might not work as expected.
            // Therefore the system shall enable:
            var inputPanelConfiguration = new InputPanelConfigurationLib.InputPanelConfiguration();
            inputPanelConfiguration.EnableFocusTracking();
        }

        /// <summary>
        /// Enter in a single-line TextBox moves focus to the next control and consumes the key. It
        /// is left alone when the box opts out through KeyDownBehavior.PreventFocusMoveNext, or
        /// when it accepts returns, so a multi-line box still gets its newline.
        /// </summary>
        private void PressEnter(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Enter && e.Key != Key.Return)
                return;

            if (e.OriginalSource is TextBox)
            {
                var tb = (e.OriginalSource as TextBox);

                if (KeyDownBehavior.GetPreventFocusMoveNext(tb))
                    return;

                if (tb.AcceptsReturn)
                    return;

                tb.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
                e.Handled = true;
            }
        }

        /// <summary>
        /// Gets the logical DataContext as <see cref="RootViewModel"/>.
        /// </summary>
        private RootViewModel AttachedViewModel
        {
            // Yields null when the DataContext is not a RootViewModel; the popup and evacuate
            // handlers dereference it, so they rely on the view model being attached.
            get { return DataContext as RootViewModel; }
        }
        #endregion

        #region Event Handling

        /// <summary>Handles the Click event of the light button.</summary>
        /// <param name="sender">Event source representing the light button</param>
        /// <param name="e">Event arguments</param>
        private void LightClick(object sender, RoutedEventArgs e)
        {
            // The current accent is passed back in, so only the light or dark base changes.
            ThemeManager.Instance.Light(ThemeManager.Instance.Accent);
            var commonSettings = new CommonSettings();
            // Reading the stored settings into a fresh object before writing keeps every other
            // saved field intact; only Theme is changed.
            ServiceLocator.Instance.Resolve<Library.Settings.ISettings>().Read(commonSettings);
            commonSettings.Theme = Domain.Settings.Theme.Light;
            // The static flag is updated alongside the theme so view models read the new mode.
            ViewModelBase.IsDarkState = false;

            ServiceLocator.Instance.Resolve<Library.Settings.ISettings>().Write(commonSettings);
            this.HideBottomAppBar();
        }

        /// <summary>Handles the Click event of the dark button.</summary>
        /// <param name="sender">Event source representing the dark button</param>
        /// <param name="e">Event arguments</param>
        private void DarkClick(object sender, RoutedEventArgs e)
        {
            // Mirrors LightClick with the dark base theme and IsDarkState set to true.
            ThemeManager.Instance.Dark(ThemeManager.Instance.Accent);
            var commonSettings = new CommonSettings();
            ServiceLocator.Instance.Resolve<Library.Settings.ISettings>().Read(commonSettings);
            commonSettings.Theme = Domain.Settings.Theme.Dark;
            ViewModelBase.IsDarkState = true;
            ServiceLocator.Instance.Resolve<Library.Settings.ISettings>().Write(commonSettings);
            this.HideBottomAppBar();
        }

        /// <summary>Handles the PreviewMouseLeftButtonDown event of the MainWindow control for GotoList</summary>
        /// <param name="sender">Event source representing the GotoList</param>
        /// <param name="e">Event arguments</param>
        private void IgnoreClick(object sender, MouseButtonEventArgs e)
        {
            // Walks up the visual tree from the clicked element to the enclosing TextBox. If that
            // box is not yet focused, it is focused and the click is marked handled, so the
            // TextBox does not place the caret and the select-all from SelectAll stays in effect.
            DependencyObject parent = e.OriginalSource as DependencyObject;

            while (!(parent is TextBox))
                parent = VisualTreeHelper.GetParent(parent);

            var textBox = parent as TextBox;
            if (textBox != null && !textBox.IsKeyboardFocusWithin)
            {
                textBox.Focus();
                e.Handled = true;
            }
        }

        /// <summary>Handles the GotKeyboardFocus event of the MainWindow control for GotoList</summary>
        /// <param name="sender">Event source representing the GotoList</param>
        /// <param name="e">Event arguments</param>
        private void SelectAll(object sender, RoutedEventArgs e)
        {
            // Runs on every keyboard focus gain, so tabbing into a box also selects its whole
            // content.
            var textBox = e.OriginalSource as TextBox;
            if (textBox != null)
                textBox.SelectAll();
        }
        #endregion



        #region IRootView implementation

        public void PrepareContextPopup(UIElement placementTarget, PopupPlacementMode placement)
        {
            // A null target leaves the popup's previous target and placement unchanged.
            if (placementTarget == null)
                return;

            PopupContext.PlacementTarget = placementTarget;
            PopupContext.Placement = placement;
        }

        public void ShowWindowButtons()
        {
            Buttons = Elronex.Theme.Controls.WindowButton.Close | Elronex.Theme.Controls.WindowButton.Minimize | Elronex.Theme.Controls.WindowButton.Maximize;
        }

        public void HideWindowButtons()
        {
            Buttons = Elronex.Theme.Controls.WindowButton.None;
        }

        public void ShowBottomAppBar()
        {
            BottomApplicationBar.IsOpen = true;
        }

        public void HideBottomAppBar()
        {
            // Mouse capture is released first so the bar is not held open by a captured element.
            // StaysOpen is reset before closing so later outside clicks can dismiss it again.
            Mouse.Capture(null);
            BottomApplicationBar.StaysOpen = false;
            BottomApplicationBar.IsOpen = false;
        }

        private void AppBarButtonEvacuateAll_OnClick(object sender, RoutedEventArgs e)
        {
            // The confirmation popup is anchored to the clicked button. StaysOpen keeps the app
            // bar visible while the popup is shown; PopupContext_OnClosed later resets it through
            // HideBottomAppBar.
            PrepareContextPopup(sender as UIElement, PopupPlacementMode.BottomRight);
            BottomApplicationBar.StaysOpen = true;
            Mouse.Capture(null);

            AttachedViewModel.TelemetryEvacuateAll();
        }

        private void PopupContext_OnClosed(object sender, EventArgs e)
        {
            // Clearing the confirmation view model and hiding the bar undoes the state set up by
            // the evacuate click.
            AttachedViewModel.ConfirmViewModel = null;
            HideBottomAppBar();
        }

        private void PopupContext_OnOpened(object sender, EventArgs e)
        {
        }

        #endregion

        #region Load last used size, position, identity and theme

        protected override void OnContentRendered(EventArgs e)
        {
            base.OnContentRendered(e);

            if (_shown)
                return;

            _shown = true;
            // Queued onto the UI thread, so the splash closes after the first render has
            // completed.
            Caliburn.Micro.Execute.OnUIThreadAsync(() => AppMain.CloseSplashScreen());
        }

        #endregion

        private void BottomApplicationBar_OnOpening(object sender, EventArgs e)
        {
            // Settings are read fresh on every opening, so the buttons reflect the most recent
            // theme click.
            var commonSettings = new CommonSettings();
            Caliburn.Micro.IoC.Get<Library.Settings.ISettings>().Read(commonSettings);
            // Each theme button is hidden while its theme is already active.
            AppBarButtonLightTheme.Visibility = commonSettings.Theme == Domain.Settings.Theme.Light ? Visibility.Collapsed : Visibility.Visible;
            AppBarButtonDarkTheme.Visibility = commonSettings.Theme == Domain.Settings.Theme.Dark ? Visibility.Collapsed : Visibility.Visible;
        }

        #region Save closing state

        private void RootView_OnClosing(object sender, CancelEventArgs e)
        {
            // Window placement and language are saved on every close attempt, even one that is
            // cancelled below.
            SaveWindowSizeIntoConfig(true);

            if (SettingsSingleton.Instance.PreventClose)
            {
                e.Cancel = true;
            }
            else
            {
                // With unsaved data, this first attempt is cancelled and a confirmation dialog
                // starts. Its callback clears the flag and calls Close again, which re-enters this
                // handler, finds no unsaved data and lets the window close.
                e.Cancel = CheckUnsavedSystemSettings(e);
            }
        }

        private bool CheckUnsavedSystemSettings(CancelEventArgs e)
        {
            // Despite its name, this value is the cancel result: true exactly when unsaved data
            // exists and the dialog was started.
            bool regularClose = false;
            if (SettingsSingleton.Instance.UnsavedDataAvailable)
            {
                regularClose = true;
                var dialog = new MessengerConfirmationRoutine(Properties.Resources.DiscardChangedDataDialogHeader, Properties.Resources.DiscardChangedDataDialogText);
                Caliburn.Micro.Coroutine.BeginExecute(dialog.GetEnumerator(), null, UnsavedChangesDialogCallback);
            }

            return regularClose;
        }

        private void SetWindowSizeAndPositionFromSettings()
        {
            var commonSettings = new CommonSettings();
            Caliburn.Micro.IoC.Get<Library.Settings.ISettings>().Read(commonSettings);

            var windowState = commonSettings.WindowState;

            // Stored bounds are restored only if they fit fully on one screen. Otherwise the
            // window is forced to Normal state so SetWindowSize can centre it.
            bool rectVisible = CheckIfVisible(new System.Drawing.Rectangle(commonSettings.WindowLeft,
                commonSettings.WindowTop, commonSettings.WindowWidth, commonSettings.WindowHeight));

            if (rectVisible)
            {
                Left = commonSettings.WindowLeft;
                Top = commonSettings.WindowTop;
            }
            else
            {
                windowState = WindowState.Normal;
            }
            // Both calls are queued at Loaded priority, so state and size are applied after the
            // current loading work rather than inside this Loaded handler.
            Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Loaded, (Action<WindowState>)SetWindowState, windowState);
            Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Loaded, (Action<Tuple<bool, int, int>>)SetWindowSize, new Tuple<bool, int, int>(rectVisible, commonSettings.WindowWidth, commonSettings.WindowHeight));
        }

        private bool CheckIfVisible(System.Drawing.Rectangle rect)
        {
            // The whole rectangle must lie inside a single screen's working area. For example,
            // (1800,100,400,300) with one 1920-wide screen at x=0 and another starting at x=1920
            // fits neither, so it returns false even though it is partly on screen.
            foreach (var s in Screen.AllScreens)
            {
                if (!s.WorkingArea.Contains(rect)) continue;
                if (s.WorkingArea.Top <= rect.Top)
                {
                    return true;
                }
            }
            return false;
        }

        private void SetWindowState(WindowState state)
        {
            this.WindowState = state;
        }

        private void SetWindowSize(Tuple<bool, int, int> size)
        {
            // Stored width and height are applied in every case. Only when the stored rectangle
            // was not visible is the window centred on the screen that holds it.
            Width = size.Item2;
            Height = size.Item3;

            // Before DPI setting, GetSize really returns an invalid size
            // -> Recalc to given values

            if (size.Item1) return;
            Screen screenObject = Screen.FromHandle(new WindowInteropHelper(this).Handle);
            double scaling = GetScalingFactor();
            // Screen bounds are in device pixels and are divided by the scale to get DIPs. For
            // example, with X=0, width 1920, scaling 1.5 and stored width 800: 0 + (1280 - 800) /
            // 2 = 240.
            Left = screenObject.Bounds.X + ((screenObject.Bounds.Width / scaling) - size.Item2) / 2;
            Top = screenObject.Bounds.Y + ((screenObject.Bounds.Height / scaling) - size.Item3) / 2;
        }

        private double GetScalingFactor()
        {
            var source = PresentationSource.FromVisual(this);

            if (source != null)
            {
                // M11 and M22 are the horizontal and vertical device scale, for example 1.5 at 144
                // DPI. The larger of the two is used.
                var m22 = source.CompositionTarget.TransformToDevice.M22;
                var m11 = source.CompositionTarget.TransformToDevice.M11;
                return Math.Max(m11, m22);
            }

            // Before the window is connected to a presentation source, no scaling is assumed.
            return 1.0;
        }

        private void SaveWindowSizeIntoConfig(bool saveLanguage)
        {
            var commonSettings = new CommonSettings();
            Caliburn.Micro.IoC.Get<Library.Settings.ISettings>().Read(commonSettings);

            var isWindowMaximized = WindowState == WindowState.Maximized;

            // When maximized, RestoreBounds holds the normal-state rectangle, so the saved size
            // and position are those of the restored window. The maximized state is stored
            // separately. Convert.ToInt32 rounds to the nearest integer.
            commonSettings.WindowWidth = Convert.ToInt32(isWindowMaximized ? RestoreBounds.Width : Width);
            commonSettings.WindowHeight = Convert.ToInt32(isWindowMaximized ? RestoreBounds.Height : Height);
            commonSettings.WindowLeft = Convert.ToInt32(isWindowMaximized ? RestoreBounds.Left : Left);
            commonSettings.WindowTop = Convert.ToInt32(isWindowMaximized ? RestoreBounds.Top : Top);
            commonSettings.WindowState = WindowState;

            if (saveLanguage)
                commonSettings.Language = Thread.CurrentThread.CurrentCulture.ToString();

            Caliburn.Micro.IoC.Get<Library.Settings.ISettings>().Write(commonSettings);
        }

        private void UnsavedChangesDialogCallback(object sender, Caliburn.Micro.ResultCompletionEventArgs args)
        {
            // A cancelled dialog keeps the window open and the unsaved flag set.
            if (args.WasCancelled) return;

            SettingsSingleton.Instance.UnsavedDataAvailable = false;
            Close();
        }
        #endregion

        #region Event handler actions
        private void RootView_OnLoaded(object sender, RoutedEventArgs e)
        {
            SetWindowSizeAndPositionFromSettings();
        }

        private void Submenu_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var submenu = sender as UIElement;
            if (submenu == null)
                return;

            submenu.Focus();
        }

        private void BottomApplicationBar_OnSizeChanged(object sender, SizeChangedEventArgs e)
        {

            if (e.WidthChanged)
            {
                if ((e.PreviousSize.Width < 0.01) || (e.NewSize.Width < 0.01))
                {
                    // Workaround for WPFPopup initial OnSizeChange Events. This leads to a closing!
                    return;
                }

                HideBottomAppBar();
            }
        }

        public void DoCloseApp(object sender, Caliburn.Micro.ResultCompletionEventArgs e)
        {
            // Completion callback for the close and error dialogs; a cancelled dialog does
            // nothing.
            if (e.WasCancelled) return;

            System.Windows.Application.Current.MainWindow.Close();
        }

        const string DUMMY_SUFFIX = " /c \"shutdown system: User selection A2 Software\"";
        private enum ShutdownOptions { Shutdown = 's', Hard = 'p', Sleep = 'h', Logout = 'l', Interactive = 'i' }

        private string ShutdownOptionString(ShutdownOptions shutdownOption)
        {
            // Each enum value is the switch letter itself, so Shutdown yields " /s". Shutdown then
            // appends the remote-target, timeout, force, comment and reason switches. Hard appends
            // " /f" plus the comment, and every other option gets only its letter.
            string optionString = " /" + Convert.ToChar(shutdownOption);
            string remote = " /m \\\\127.0.0.1 /t 10 /f" + DUMMY_SUFFIX + " /d u:0:0";
            switch (shutdownOption)
            {
                case ShutdownOptions.Hard: optionString += " /f" + DUMMY_SUFFIX; break;
                case ShutdownOptions.Shutdown: optionString += remote; break;
            }
            return optionString;
        }

        public void DoShutDown(object sender, Caliburn.Micro.ResultCompletionEventArgs e)
        {
            if (e.WasCancelled)
                return;
            // The resulting command is "cmd /C shutdown /s ..." run in a hidden window.
            var psi = new ProcessStartInfo
            {
                FileName = "CMD.exe",
                Arguments = "/C shutdown" + ShutdownOptionString(ShutdownOptions.Shutdown),
                WindowStyle = ProcessWindowStyle.Hidden
            };

            try
            {
                Process.Start(psi);
            }
            catch (Exception exception)
            {
                // Only a failure to start the process is caught. The info dialog then shows the
                // exception message as its header and closes the app when it completes without
                // cancellation.
                ForceCloseApp(exception.Message);
            }
        }

        private void ForceCloseApp(string msg)
        {
            // The completion handler is attached before Execute, so DoCloseApp receives the
            // dialog's result.
            var dialog = ProcessCancellationInfo(msg, Properties.Resources.CloseAppConfirmDescription, DoCloseApp);
            dialog.Execute(null);
            this.HideBottomAppBar();
        }

        private MessengerInfoRoutine ProcessCancellationInfo(string header, string description,
            EventHandler<Caliburn.Micro.ResultCompletionEventArgs> completedRoutine)
        {
            var dlg = new MessengerInfoRoutine(header, description);
            dlg.Completed += completedRoutine;
            return dlg;
        }

        private MessengerConfirmationRoutine ProcessCancellation(string header, string description,
            EventHandler<Caliburn.Micro.ResultCompletionEventArgs> completedRoutine)
        {
            // Same wiring as ProcessCancellationInfo, but as a confirmation with a question icon,
            // so the user can cancel.
            var dlg = new MessengerConfirmationRoutine(header, description) { Icon = ConfirmationDialogIcon.Question };
            dlg.Completed += completedRoutine;
            return dlg;
        }

        private void CloseApp(object sender, RoutedEventArgs e)
        {
            // DoCloseApp runs only when the confirmation completes without being cancelled.
            var dialog = ProcessCancellation(Properties.Resources.CloseAppConfirmHeader, Properties.Resources.CloseAppConfirmDescription, DoCloseApp);
            dialog.Execute(null);
            this.HideBottomAppBar();
        }

        private void ShutDown(object sender, RoutedEventArgs e)
        {
            // DoShutDown runs only when the confirmation completes without being cancelled.
            var dialog = ProcessCancellation(Properties.Resources.ShutDownConfirmHeader, Properties.Resources.ShutDownConfirmDescription, DoShutDown);
            dialog.Execute(null);
            this.HideBottomAppBar();
        }

        private void HelpClick(object sender, RoutedEventArgs e)
        {
            // Initialised before the try, so the error log still has a value if building the path
            // throws.
            string documentName = string.Empty;
            try
            {
                // Get the full file path
                documentName = GetExecutingDirectoryName() + @"\A2_Operating_Manual_Multi_LNG.pdf";
                // The PDF is started by file name, so it opens in whatever program the system
                // associates with it.
                var startInfo = new ProcessStartInfo()
                {
                    FileName = documentName,
                    WindowStyle = ProcessWindowStyle.Normal
                };
                Process.Start(startInfo);
            }
            catch (Exception exc)
            {
                // A failure is only logged, with no message to the user; the app bar is hidden
                // either way.
                _logger.ErrorException(exc.GetType().Name + " - " + exc.Message + "  Failed opening manual at: " + documentName, exc);
            }
            this.HideBottomAppBar();
        }

        public static string GetExecutingDirectoryName()
        {
            var location = new Uri(Assembly.GetEntryAssembly().GetName().CodeBase);
            return Uri.UnescapeDataString(new FileInfo(location.AbsolutePath).Directory.FullName.Replace('/', Path.DirectorySeparatorChar));
        }

        #endregion
    }
}
