/*
 * Code-behind for the cloud service edit view; the constructor only builds the XAML-defined
 * content, with no further logic.
 */
using System.Windows;
using System.Windows.Controls;

namespace Elronex.AlphaControl.Presentation.Views.Cloud
{
    /// <summary>
    /// Interaction logic for CloudServiceEditView.xaml
    /// </summary>
    public partial class CloudServiceEditView : UserControl
    {
        public CloudServiceEditView()
        {
            InitializeComponent();
        }
    }
}
