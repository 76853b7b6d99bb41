/*
 * Code-behind that only loads the XAML-defined members editing view; its layout-updated handler
 * has an empty body, so layout passes run no extra code.
 */
using System.Windows.Controls;

using Elronex.AlphaControl.Application.ViewModels.Telemetry;
using Elronex.AlphaControl.Domain.Settings;
using Elronex.AlphaControl.Presentation.Helpers;

namespace Elronex.AlphaControl.Presentation.Views.Telemetry
{
    /// <summary>
    /// Interaction logic for TelemetryTeamEditMembersView.xaml
    /// </summary>
    public partial class TelemetryTeamEditMembersView
    {
        public TelemetryTeamEditMembersView()
        {
            InitializeComponent();
        }

        private void Persons_LayoutUpdated(object sender, System.EventArgs e)
        {
        }
    }
}
