using Elronex.AlphaControl.Application.ViewModels.Dialogs;
using System.Windows.Controls;

namespace Elronex.AlphaControl.Presentation.Views.Dialogs
{
    /// <summary>
    /// Interaction logic for ChangePasswordDialogView.xaml
    /// </summary>
    public partial class ChangePasswordDialogView : UserControl, IChangePasswordDialogView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ChangePasswordDialogView"/> class.
        /// </summary>
        public ChangePasswordDialogView()
        {
            // Loads the XAML so the password boxes exist before the properties below return them.
            InitializeComponent();
        }

        /// <summary>
        /// Gets the new password.
        /// </summary>
        /// <value>
        /// The new password.
        /// </value>
        public PasswordBox NewPassword
        {
            // Exposes the control itself because PasswordBox content cannot be data-bound; callers
            // read the password from it.
            get { return cntrlNewPassword; }
        }

        /// <summary>
        /// Gets the repeat password.
        /// </summary>
        /// <value>
        /// The repeat password.
        /// </value>
        public PasswordBox RepeatPassword
        {
            // Second entry, returned as the control for the caller to compare with the new
            // password.
            get { return cntrlRepeatPassword; }
        }
    }
}
