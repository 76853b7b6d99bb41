/*
 * WPF user control code-behind; its constructor only calls InitializeComponent to build the
 * element tree from its XAML markup.
 */
using System.Windows.Controls;


namespace Elronex.AlphaControl.Presentation.Views.TagWriter.M1.ConfigTransfer
{
  public partial class M1ConfigTransferSelectTargetView : UserControl
  {
    public M1ConfigTransferSelectTargetView()
    {
      InitializeComponent ();
    }
  }
}
