namespace Elronex.AlphaControl.Presentation.Views.Telemetry.Tiles
{
	using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for TileDetailsMainView.xaml.
    /// </summary>
    public partial class TileDetailsMainView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TileDetailsMainView"/> class.
        /// </summary>
        public TileDetailsMainView()
        {
            // Loads the XAML-defined content; no other setup is done here.
            this.InitializeComponent();
        }
    }
}
