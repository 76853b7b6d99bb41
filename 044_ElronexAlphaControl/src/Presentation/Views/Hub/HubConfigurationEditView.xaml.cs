/*
 * Filters typed text in the hub configuration editor's text boxes before it reaches them, setting
 * Handled to cancel any input that fails a pattern check.
 */
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Elronex.AlphaControl.Domain.Models;
using Elronex.AlphaControl.Domain.Utilities;

namespace Elronex.AlphaControl.Presentation.Views.Hub
{
    /// <summary>
    /// Interaction logic for HubConfigurationEditView.xaml
    /// </summary>
    public partial class HubConfigurationEditView : UserControl
    {
        /// <summary>
        /// ctor.
        /// </summary>
        public HubConfigurationEditView()
        {
            InitializeComponent();
        }

        private void TextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // The pattern matches any run of non-digits, so "7" is accepted while "a" or "-" is
            // blocked.
            Regex regex = new Regex("[^0-9]+");
            e.Handled = regex.IsMatch(e.Text);
        }

        private void TextBox_Computername_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            Regex regex = new Regex(HubConfigurationModel.RegexComputerName);
            // The typed fragment is padded with "www" on each side and matched against the model's
            // computer-name pattern; input is cancelled when the padded text does not match.
            e.Handled = !regex.IsMatch("www" + e.Text + "www");
        }

        private void TextBox_LteModeApn_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            Regex regex = new Regex(HubConfigurationModel.RegexHostName);
            // Same padded check as the computer name, but against the model's host-name pattern.
            e.Handled = !regex.IsMatch("www" + e.Text + "www");
        }
    }
}
