/*
 * WPF user control code-behind whose constructor does nothing except load the visual tree declared
 * in XAML.
 */
using System.Windows.Controls;


namespace Elronex.AlphaControl.Presentation.Views.TagWriter.M1.ConfigTransfer
{
  public partial class M1ConfigTransferFinalizeView : UserControl
  {
    public M1ConfigTransferFinalizeView()
    {
      InitializeComponent ();
    }
  }
}
