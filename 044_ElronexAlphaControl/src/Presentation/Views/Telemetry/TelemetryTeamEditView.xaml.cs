/*
 * Code-behind for the team edit view; its constructor only loads the XAML-defined content.
 */
using System.Windows.Controls;

namespace Elronex.AlphaControl.Presentation.Views.Telemetry
{
    /// <summary>
    /// Interaction logic for TelemetryTeamEditView.xaml
    /// </summary>
    public partial class TelemetryTeamEditView
    {
        public TelemetryTeamEditView()
        {
            InitializeComponent();
        }
    }
}
