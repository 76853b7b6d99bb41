/*
 * WPF user control code-behind; its constructor only calls InitializeComponent, which builds the
 * visual tree from its XAML markup.
 */
using System.Windows.Controls;


namespace Elronex.AlphaControl.Presentation.Views.TagWriter.M1.FirmwareSwitch
{
  public partial class M1FirmwareSwitchSelectVersionView : UserControl
  {
    public M1FirmwareSwitchSelectVersionView()
    {
      InitializeComponent ();
    }
  }
}
