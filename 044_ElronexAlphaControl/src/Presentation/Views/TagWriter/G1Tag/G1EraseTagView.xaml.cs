/*
 * WPF user control code-behind; the constructor just loads the XAML-defined layout and bindings.
 */
using System.Windows.Controls;


namespace Elronex.AlphaControl.Presentation.Views.TagWriter.G1Tag
{
  public partial class G1EraseTagView : UserControl
  {
    public G1EraseTagView()
    {
      InitializeComponent ();
    }
  }
}
