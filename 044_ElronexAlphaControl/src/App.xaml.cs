using System.Collections.Generic;
using System.Windows;
using Microsoft.Shell;

namespace Elronex.AlphaControl
{
    /// <summary>
    /// The WPF application; AppBootstrapper (an application resource) starts it. A second start
    /// hands its command line to this instance, which brings its window to the front.
    /// </summary>
    public partial class App : System.Windows.Application, ISingleInstanceApp
    {
        public bool SignalExternalCommandLineArgs(IList<string> args)
        {
            var window = MainWindow;
            if (window == null)
            {
                return false;
            }

            if (window.WindowState == WindowState.Minimized)
            {
                window.WindowState = WindowState.Normal;
            }

            window.Activate();
            return true;
        }
    }
}
