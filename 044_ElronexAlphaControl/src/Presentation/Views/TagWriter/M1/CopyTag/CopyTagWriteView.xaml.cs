/*
 * WPF user control whose constructor does nothing beyond loading its XAML-defined visual content.
 */
using System.Windows.Controls;


namespace Elronex.AlphaControl.Presentation.Views.TagWriter.M1.CopyTag
{
  public partial class CopyTagWriteView : UserControl
  {
    public CopyTagWriteView()
    {
      InitializeComponent ();
    }
  }
}
