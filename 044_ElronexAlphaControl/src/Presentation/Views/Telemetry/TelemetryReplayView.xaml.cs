using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;

namespace Elronex.AlphaControl.Presentation.Views.Telemetry
{
    /// <summary>
    /// Interaction logic for TelemetryReplayView.xaml
    /// </summary>
    [ExcludeFromCodeCoverage] //need to exclude this from code coverage, use GUI testing
    public partial class TelemetryReplayView
    {
        /// <summary>
        /// No code-behind beyond loading the XAML.
        /// </summary>
        public TelemetryReplayView()
        {
            InitializeComponent();
        }
    }
}
