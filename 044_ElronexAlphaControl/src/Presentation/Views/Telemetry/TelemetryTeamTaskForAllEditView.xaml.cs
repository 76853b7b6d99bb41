using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;

namespace Elronex.AlphaControl.Presentation.Views.Telemetry
{
    // Interaction logic for TelemetryTeamTaskForAllEditView.xaml
    [ExcludeFromCodeCoverage] //need to exclude this from code coverage, use GUI testing
    public partial class TelemetryTeamTaskForAllEditView : UserControl
    {
        /// <summary>
        /// No code-behind beyond loading the XAML.
        /// </summary>
        public TelemetryTeamTaskForAllEditView()
        {
            InitializeComponent();
        }
    }
}
