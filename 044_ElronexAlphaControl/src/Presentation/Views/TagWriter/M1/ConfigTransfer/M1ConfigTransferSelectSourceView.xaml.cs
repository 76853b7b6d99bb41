/*
 * WPF user control code-behind whose constructor only calls InitializeComponent, which loads the
 * layout declared in its XAML.
 */
using System.Windows.Controls;


namespace Elronex.AlphaControl.Presentation.Views.TagWriter.M1.ConfigTransfer
{
  public partial class M1ConfigTransferSelectSourceView : UserControl
  {
    public M1ConfigTransferSelectSourceView()
    {
      InitializeComponent ();
    }
  }
}
