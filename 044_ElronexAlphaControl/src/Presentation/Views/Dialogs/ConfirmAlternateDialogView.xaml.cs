namespace Elronex.AlphaControl.Presentation.Views.Dialogs
{
    using System.Windows;
    using System.Windows.Markup;

    /// <summary>
    /// Interaction logic for ConfirmAlternateDialogView.xaml.
    /// </summary>
    public partial class ConfirmAlternateDialogView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ConfirmAlternateDialogView" /> class.
        /// </summary>
        public ConfirmAlternateDialogView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs both when the element becomes visible and when it becomes hidden. Focus is
        /// requested either way, so keyboard input goes to it as soon as it shows.
        /// </summary>
        private void Submenu_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var element = sender as UIElement;
            // Any sender that is not a UIElement is ignored, because Focus exists only on
            // UIElement.
            if (element == null)
            {
                return;
            }

            element.Focus();
        }
    }
}
