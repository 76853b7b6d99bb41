using System.Windows.Controls;

namespace Elronex.AlphaControl.Presentation.Views.Telemetry.Tiles
{
    /// <summary>
    /// Interaction logic for TileDetailsBaseStationMainView.
    /// </summary>
    public partial class TileDetailsBaseStationMainView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TileDetailsBaseStationMainView"/> class.
        /// </summary>
        public TileDetailsBaseStationMainView()
        {
            // Loads the content defined in the matching XAML; the control has no logic of its own
            // beyond that.
            InitializeComponent();
        }
    }
}
