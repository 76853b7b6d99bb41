/*
 * User control code-behind that loads its XAML content and handles touch-down events from a
 * slider.
 */
using System.Windows.Input;
using System.Windows.Controls;

namespace Elronex.AlphaControl.Presentation.Views.TagWriter.M1
{
    public partial class M1ConfigEditView : UserControl
    {
        public M1ConfigEditView()
        {
            InitializeComponent();
        }

        private void slider_TouchDown(object sender, System.Windows.Input.TouchEventArgs e)
        {
            // Marking the event handled stops it from reaching ancestor handlers unless they
            // registered for handled events.
            e.Handled = true; 
        }
    }
}
