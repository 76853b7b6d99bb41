/*
 * Code-behind for a sector member editing UserControl whose only code is the constructor's
 * InitializeComponent call, which builds the markup-defined content.
 */
using System.Windows;
using System.Windows.Controls;

namespace Elronex.AlphaControl.Presentation.Views.Telemetry
{
    /// <summary>
    /// Interaction logic for TelemetrySectorEditMembersView.xaml
    /// </summary>
    public partial class TelemetrySectorEditMembersView : UserControl
    {
        public TelemetrySectorEditMembersView()
        {
            InitializeComponent();
        }
    }
}
