/*
 * WPF user control code-behind; its constructor only loads the content defined in its XAML.
 */
using System.Windows.Controls;


namespace Elronex.AlphaControl.Presentation.Views.TagWriter.G1Tag
{
  public partial class G1ComboTagView : UserControl
  {
    public G1ComboTagView()
    {
      InitializeComponent ();
    }
  }
}
