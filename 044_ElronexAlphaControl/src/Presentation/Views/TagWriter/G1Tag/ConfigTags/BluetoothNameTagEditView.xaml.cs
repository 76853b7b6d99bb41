/*
 * Code-behind for a WPF control whose text-input handler rejects typed text that contains anything
 * other than printable ASCII.
 */
using System.Text.RegularExpressions;
using System.Windows.Controls;
using System.Windows.Input;

namespace Elronex.AlphaControl.Presentation.Views.TagWriter.G1Tag.ConfigTags
{
    /// <summary>
    /// Interaction logic for BluetoothNameTagEditView.xaml
    /// </summary>
    public partial class BluetoothNameTagEditView : UserControl
    {
        public BluetoothNameTagEditView()
        {
            this.InitializeComponent();
        }
        /// <summary>
        /// This constructor skips InitializeComponent, so no XAML content is loaded.
        /// </summary>
        protected BluetoothNameTagEditView(bool ignored)
        {
        }

        protected void BluetoothName_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            Regex regex = new Regex("[^ -~]+"); //regex that matches disallowed text
            // Setting Handled cancels the whole input. For example, "aé" is dropped because é lies
            // outside the space-to-tilde range.
            e.Handled = regex.IsMatch(e.Text);
        }
    }
}
