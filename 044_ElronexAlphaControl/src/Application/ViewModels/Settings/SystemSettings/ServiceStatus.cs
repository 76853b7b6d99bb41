/*
 * Service states shown in the system settings, including not installed.
 */
using System.ServiceProcess;

namespace Elronex.AlphaControl.Application.ViewModels.Settings.SystemSettings
{
    public enum ServiceStatus
    {
        NotInstalled,
        Restarting,
        Running,
        Stopped
    }
}
