using System.Windows.Controls;

namespace Elronex.AlphaControl.Presentation.Views.Telemetry.Tiles
{
    /// <summary>
    /// Interaction logic for TileFrameViewSelectable.
    /// </summary>
    public partial class TileFrameViewSelectable : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TileFrameViewSelectable"/> class.
        /// </summary>
        public TileFrameViewSelectable()
        {
            // Loads the content defined in the matching XAML; the control has no logic of its own
            // beyond that.
            InitializeComponent();
        }
    }
}
