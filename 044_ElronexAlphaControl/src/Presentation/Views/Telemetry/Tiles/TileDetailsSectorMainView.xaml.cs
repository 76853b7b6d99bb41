using System.Windows.Controls;

namespace Elronex.AlphaControl.Presentation.Views.Telemetry.Tiles
{
    /// <summary>
    /// Interaction logic for TileDetailsSectorMainView.
    /// </summary>
    public partial class TileDetailsSectorMainView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TileDetailsSectorMainView"/> class.
        /// </summary>
        public TileDetailsSectorMainView()
        {
            // Loads the content defined in the matching XAML; the control has no logic of its own
            // beyond that.
            InitializeComponent();
        }
    }
}
