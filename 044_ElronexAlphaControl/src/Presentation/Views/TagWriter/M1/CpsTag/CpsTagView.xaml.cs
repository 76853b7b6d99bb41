/*
 * WPF user control code-behind; construction only loads its XAML layout.
 */
using System.Windows.Controls;


namespace Elronex.AlphaControl.Presentation.Views.TagWriter.M1.CpsTag
{
  public partial class CpsTagView : UserControl
  {
    public CpsTagView()
    {
      InitializeComponent ();
    }
  }
}
