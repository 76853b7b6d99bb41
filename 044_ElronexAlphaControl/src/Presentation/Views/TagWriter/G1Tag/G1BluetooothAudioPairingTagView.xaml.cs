/*
 * WPF user control code-behind whose constructor does nothing beyond loading the layout declared
 * in its XAML markup.
 */
using System.Windows.Controls;


namespace Elronex.AlphaControl.Presentation.Views.TagWriter.G1Tag
{
  public partial class G1BluetooothAudioPairingTagView : UserControl
  {
    public G1BluetooothAudioPairingTagView()
    {
      InitializeComponent ();
    }
  }
}
