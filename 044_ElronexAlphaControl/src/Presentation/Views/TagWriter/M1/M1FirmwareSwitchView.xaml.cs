/*
 * Code-behind for a UserControl that, once its Description element has loaded, passes that element
 * to the DataContext's Setup method.
 */
using System.Windows;
using System.Windows.Controls;
using Elronex.AlphaControl.Application.ViewModels.TagWriter.M1;

namespace Elronex.AlphaControl.Presentation.Views.TagWriter.M1
{
    public partial class M1FirmwareSwitchView : UserControl
    {
        public M1FirmwareSwitchView()
        {
            InitializeComponent();
            // The subscription must follow InitializeComponent, since Description is created from
            // the XAML there.
            Description.Loaded += Description_Loaded;
        }

        /// <summary>
        /// Does nothing when the DataContext is null or does not implement IFirmwareSwitchOwner.
        /// </summary>
        private void Description_Loaded(object sender, RoutedEventArgs e)
        {
            (this.DataContext as IFirmwareSwitchOwner)?.Setup(Description);
        }
    }
}
