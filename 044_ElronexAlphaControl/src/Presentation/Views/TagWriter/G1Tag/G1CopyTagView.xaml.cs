/*
 * WPF user control whose constructor only loads its XAML-declared visual content.
 */
using System.Windows.Controls;


namespace Elronex.AlphaControl.Presentation.Views.TagWriter.G1Tag
{
  public partial class G1CopyTagView : UserControl
  {
    public G1CopyTagView()
    {
      InitializeComponent ();
    }
  }
}
