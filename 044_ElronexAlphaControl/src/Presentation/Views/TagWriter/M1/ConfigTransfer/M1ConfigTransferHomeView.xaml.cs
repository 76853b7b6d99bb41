/*
 * WPF user control code-behind; construction only loads the elements and bindings declared in its
 * XAML.
 */
using System.Windows.Controls;


namespace Elronex.AlphaControl.Presentation.Views.TagWriter.M1.ConfigTransfer
{
  public partial class M1ConfigTransferHomeView : UserControl
  {
    public M1ConfigTransferHomeView()
    {
      InitializeComponent ();
    }
  }
}
