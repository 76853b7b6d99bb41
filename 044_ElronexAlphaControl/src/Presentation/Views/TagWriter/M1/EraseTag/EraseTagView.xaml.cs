/*
 * WPF user control code-behind whose constructor only loads the content declared in its XAML.
 */
using System.Windows.Controls;


namespace Elronex.AlphaControl.Presentation.Views.TagWriter.M1.EraseTag
{
  public partial class EraseTagView : UserControl
  {
    public EraseTagView()
    {
      InitializeComponent ();
    }
  }
}
