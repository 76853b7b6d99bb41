/*
 * Keeps the Order text box and the team-task radio buttons in step with each other. Checking a
 * button puts its caption into Order and first saves any other text in _buffer. Unchecking a
 * button puts the saved text back if Order still shows that button's caption. Typing in Order
 * checks only the button whose caption it now matches.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Elronex.AlphaControl.Presentation.Views.Telemetry
{
    /// <summary>
    /// Interaction logic for <see cref="TelemetryTeamTaskView"/>.
    /// </summary>
    public partial class TelemetryTeamTaskView : UserControl
    {
        /// <summary>
        /// The buffer for operations text.
        /// </summary>
        private string _buffer = "";

        /// <summary>
        /// Initializes a new instance of the <see cref="TelemetryTeamTaskView"/> class.
        /// </summary>
        public TelemetryTeamTaskView()
        {
            InitializeComponent();
        }

        private void RadioButton_Unchecked(object sender, RoutedEventArgs e)
        {
            // Only events raised from a RadioButton are handled; any other source returns early.
            RadioButton radBtn = e.Source as RadioButton;
            if (radBtn == null)
            {
                return;
            }

            // If the user has since typed something else, that text is kept rather than replaced.
            if (Order.Text == radBtn.Content.ToString())
            {
                Order.Text = this._buffer;
            }
        }

        private void RadioButton_Checked(object sender, RoutedEventArgs e)
        {
            RadioButton radBtn = e.Source as RadioButton;
            if (radBtn == null)
            {
                return;
            }

            // Skipping the save when Order already shows the caption keeps _buffer from being
            // overwritten, for example after KeyUp checked this button because the user typed its
            // caption.
            if (Order.Text != radBtn.Content.ToString())
            {
                this._buffer = Order.Text;
            }
            Order.Text = radBtn.Content.ToString();
        }

        private void Order_KeyUp(object sender, KeyEventArgs e)
        {
            string orderText = Order.Text;
            // The match is exact and case-sensitive. Setting IsChecked raises the handlers above,
            // but they leave the typed text as it is.
            RadioSearch.IsChecked = RadioSearch.Content.ToString().Equals(orderText);
            RadioFire.IsChecked = RadioFire.Content.ToString().Equals(orderText);
            RadioSafety.IsChecked = RadioSafety.Content.ToString().Equals(orderText);
            RadioChemical.IsChecked = RadioChemical.Content.ToString().Equals(orderText);
        }
    }
}
