/*
 * Code-behind for the cloud service selection view; the constructor only builds the XAML-defined
 * content, with no further logic.
 */
using System.Windows;
using System.Windows.Controls;

namespace Elronex.AlphaControl.Presentation.Views.Cloud
{
    /// <summary>
    /// Interaction logic for CloudServicesSelectView.xaml
    /// </summary>
    public partial class CloudServicesSelectView : UserControl
    {
        public CloudServicesSelectView()
        {
            InitializeComponent();
        }
    }
}
