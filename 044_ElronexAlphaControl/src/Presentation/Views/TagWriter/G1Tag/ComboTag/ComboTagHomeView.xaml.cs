using System.Windows.Controls;

namespace Elronex.AlphaControl.Presentation.Views.TagWriter.G1Tag.ComboTag
{/// <summary>
 /// Interaction logic for ComboTagHomeView.xaml
 /// </summary>
    public partial class ComboTagHomeView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ComboTagHomeView"/> class.
        /// </summary>
        public ComboTagHomeView()
        {
            // Loads the XAML-defined content; the view holds no logic beyond what the markup
            // declares.
            InitializeComponent();
        }
    }
}
