using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Threading;

namespace Elronex.AlphaControl.Foundation
{
    /// <summary>
    /// The start window: shown on its own UI thread while the application loads, with one status
    /// line the start code writes to.
    /// </summary>
    public class SplashScreen
    {
        private readonly ManualResetEvent _opened = new ManualResetEvent(false);
        private Window _window;
        private TextBlock _status;
        private string _statusMessage;

        public IntPtr HWnd { get; private set; }

        public string StatusMessage
        {
            get { return _statusMessage; }
            set
            {
                _statusMessage = value;
                // Before Open, only the field is set, because Invoke does nothing while _window is
                // null.
                Invoke(() => _status.Text = value);
            }
        }

        public void Open()
        {
            // The thread is marked as background, so it does not keep the process alive; WPF
            // windows need an STA thread.
            var thread = new Thread(Run) { IsBackground = true, Name = "SplashScreen" };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            // Blocks until Run has created the window and set HWnd, so Close and StatusMessage
            // work once Open returns.
            _opened.WaitOne();
        }

        public void Close()
        {
            Invoke(() =>
            {
                _window.Close();
                // Shutting down the dispatcher ends Dispatcher.Run, which lets the splash thread
                // exit.
                _window.Dispatcher.InvokeShutdown();
            });
        }

        private void Run()
        {
            _status = new TextBlock { Margin = new Thickness(16), VerticalAlignment = VerticalAlignment.Bottom };
            _window = new Window
            {
                Width = 480,
                Height = 240,
                WindowStyle = WindowStyle.None,
                ResizeMode = ResizeMode.NoResize,
                WindowStartupLocation = WindowStartupLocation.CenterScreen,
                ShowInTaskbar = true,
                Content = _status
            };
            _window.Show();
            HWnd = new WindowInteropHelper(_window).Handle;
            _opened.Set();
            Dispatcher.Run();
        }

        private void Invoke(Action action)
        {
            // Calls after shutdown has started are dropped rather than marshalled to a dead
            // dispatcher.
            if (_window != null && !_window.Dispatcher.HasShutdownStarted)
            {
                // Invoke is synchronous, so the caller waits until the splash thread has applied
                // the change.
                _window.Dispatcher.Invoke(action);
            }
        }
    }
}
