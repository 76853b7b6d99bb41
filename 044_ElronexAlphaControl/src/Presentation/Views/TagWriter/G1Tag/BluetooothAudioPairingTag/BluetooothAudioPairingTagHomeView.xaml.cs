/*
 * Code-behind for a WPF user control. Its constructor only loads the content defined in XAML, and
 * the class adds no state or behavior.
 */
using System.Windows.Controls;

namespace Elronex.AlphaControl.Presentation.Views.TagWriter.G1Tag.BluetooothAudioPairingTag
{
    /// <summary>
    /// Interaction logic for BluetooothAudioPairingTagHomeView.xaml
    /// </summary>
    public partial class BluetooothAudioPairingTagHomeView : UserControl
    {
        public BluetooothAudioPairingTagHomeView()
        {
            this.InitializeComponent();
        }
    }
}
