/*
 * The constructor only runs InitializeComponent to build the control from its markup; the class
 * holds no other logic or state.
 */
using System.Windows;
using System.Windows.Controls;
using Elronex.AlphaControl.Application.ViewModels.Telemetry.Tiles;

namespace Elronex.AlphaControl.Presentation.Views.Telemetry.Tiles
{
  /// <summary>
  /// Interaction logic for TileDetailsStatusView.xaml
  /// </summary>
  public partial class TileDetailsStatusView : UserControl
  {
    public TileDetailsStatusView()
    {
      InitializeComponent();
    }
  }


}
