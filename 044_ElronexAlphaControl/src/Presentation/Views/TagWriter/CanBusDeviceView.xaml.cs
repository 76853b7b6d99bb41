namespace Elronex.AlphaControl.Presentation.Views.TagWriter
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for CanBusDeviceView.xaml
    /// </summary>
    public partial class CanBusDeviceView : UserControl
    {

        #region Constructors (1)

        /// <summary>
        /// Initializes a new instance of the <see cref="CanBusDeviceView" /> class.
        /// </summary>
        public CanBusDeviceView()
        {
            // Builds the visual tree declared in the matching XAML; nothing else is set up here.
            InitializeComponent();
        }

        #endregion Constructors
    }
}
