using System.Windows.Controls;

namespace Elronex.AlphaControl.Presentation.Views.TagWriter.G1Tag.ConfigTags
{
    /// <summary>
    /// Interaction logic for ConfigTagHomeView.xaml
    /// </summary>
    public partial class ConfigTagHomeView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigTagHomeView"/> class.
        /// </summary>
        public ConfigTagHomeView()
        {
            // Loads the XAML-defined content; the view holds no logic beyond what the markup
            // declares.
            InitializeComponent();
        }
    }
}
