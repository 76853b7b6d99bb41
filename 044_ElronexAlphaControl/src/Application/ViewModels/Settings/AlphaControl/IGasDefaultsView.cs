using System.Windows.Controls;
using Elronex.AlphaControl.Domain;
using Elronex.AlphaControl.Domain.AlphaService.RemoteDeviceServices;
using Elronex.AlphaControl.Domain.Models;
using Elronex.AlphaControl.Domain.Models.GasDevices;
using Elronex.AlphaService.Database;

namespace Elronex.AlphaControl.Application.ViewModels.Settings.AlphaControl
{
    /// <summary>
    /// Exposes the scroll viewer so the view model can scroll the page content.
    /// </summary>
    internal interface IGasDefaultsView
    {
        /// <summary>
        /// Returns the whole content of the page in a ScrollViewer. WP theme.
        /// </summary>
        ScrollViewer ContentScrollViewer { get; }
    }
}
