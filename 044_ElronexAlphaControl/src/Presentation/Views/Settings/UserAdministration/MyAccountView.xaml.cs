/*
 * Code-behind for the account view: it copies each password box's text into the view model on
 * every change and empties both boxes on reset. Its handlers require the DataContext to be a
 * MyAccountViewModel.
 */
using System.Windows.Controls;
using Elronex.AlphaControl.Application.ViewModels;
using Elronex.AlphaControl.Application.ViewModels.Settings.UserAdministration;

namespace Elronex.AlphaControl.Presentation.Views.Settings.UserAdministration
{
    /// <summary>
    /// Interaction logic for MyAccountView.xaml
    /// </summary>
    public partial class MyAccountView : IDataView
    {
        #region Constructors (1) 

        public MyAccountView()
        {
            InitializeComponent();
            // A PasswordBox cannot be bound: its value is handed to the properties the password save reads.
            pswdbxPassword.PasswordChanged += (sender, args) => ((MyAccountViewModel)DataContext).NewPassword = pswdbxPassword.Password;
            pswdbxConfirmPassword.PasswordChanged += (sender, args) => ((MyAccountViewModel)DataContext).ConfirmedPassword = pswdbxConfirmPassword.Password;
        }

        #endregion Constructors 

        #region Properties (1) 

        public TabControl TabControl { get; private set; }

        #endregion Properties 

        #region Methods (1) 

        /// <summary>
        /// Setting Password raises PasswordChanged, so through the handlers above this also empties
        /// the model's new and confirmed passwords.
        /// </summary>
        public void ResetControls()
        {
            pswdbxPassword.Password = string.Empty;
            pswdbxConfirmPassword.Password = string.Empty;
        }

        #endregion Methods 
    }
}
