/*
 * Code-behind for a user control whose constructor simply loads its XAML markup.
 */
using System.Windows.Controls;

namespace Elronex.AlphaControl.Presentation.Views.TagWriter.AlphaTag
{
    public partial class AlphaTagPreferredBaseStationIdView : UserControl
    {
        public AlphaTagPreferredBaseStationIdView() => this.InitializeComponent();
    }
}
