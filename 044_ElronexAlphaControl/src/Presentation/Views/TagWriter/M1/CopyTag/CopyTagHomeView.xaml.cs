/*
 * WPF user control code-behind; the constructor only loads the XAML-declared layout and bindings.
 */
using System.Windows.Controls;


namespace Elronex.AlphaControl.Presentation.Views.TagWriter.M1.CopyTag
{
  public partial class CopyTagHomeView : UserControl
  {
    public CopyTagHomeView()
    {
      InitializeComponent ();
    }
  }
}
