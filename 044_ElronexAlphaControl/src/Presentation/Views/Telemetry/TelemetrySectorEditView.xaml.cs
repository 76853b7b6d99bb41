/*
 * Code-behind for the sector editing UserControl; the class adds no members beyond a constructor,
 * which calls InitializeComponent to build the content declared in markup.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Effects;
using Elronex.AlphaControl.Application.ViewModels.Telemetry;
using Elronex.AlphaControl.Application.ViewModels.Telemetry.Popups;

namespace Elronex.AlphaControl.Presentation.Views.Telemetry
{
    /// <summary>
    /// Interaction logic for TelemetrySectorEditView.xaml
    /// </summary>
    public partial class TelemetrySectorEditView : UserControl
    {
        public TelemetrySectorEditView()
        {
            InitializeComponent();
        }
    }
}
