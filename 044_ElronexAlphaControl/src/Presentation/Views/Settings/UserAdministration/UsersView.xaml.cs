using System.Windows.Controls;
using Elronex.AlphaControl.Application.ViewModels.Settings.UserAdministration;

namespace Elronex.AlphaControl.Presentation.Views.Settings.UserAdministration
{
    /// <summary>
    /// Interaction logic for UsersView.xaml
    /// </summary>
    public partial class UsersView : IUserView
    {
        #region Constructors (1) 

        public UsersView()
        {
            InitializeComponent();
            // The password boxes cannot be bound: a typed password marks the user as edited, and every change checks
            // the save again. Emptying (as a newly shown user does) marks nothing; the save reads the boxes themselves.
            pswdbxPassword.PasswordChanged += (sender, args) =>
            {
                if (pswdbxPassword.Password.Length > 0)
                    ((UsersViewModel)DataContext).Password = pswdbxPassword.Password;
                else
                    ((UsersViewModel)DataContext).ConfirmedPassword = null;
            };
            pswdbxConfirmPassword.PasswordChanged += (sender, args) => ((UsersViewModel)DataContext).ConfirmedPassword = pswdbxConfirmPassword.Password;
        }

        #endregion Constructors 

        #region Properties (1) 

        /// <summary>
        /// Exposes the right-hand scroll area so callers can scroll the user details through the
        /// IUserView interface.
        /// </summary>
        public ScrollViewer ContentScrollViewer
        {
            get { return UserContentScrollViewer; }
        }

        #endregion Properties 

        #region Methods (3) 

        /// <summary>
        /// PasswordBox.Password is not bindable, so the controls themselves are handed out for
        /// reading.
        /// </summary>
        public PasswordBox GetPasswordControl()
        {
            return pswdbxPassword;
        }

        public PasswordBox GetPasswordConfirmationControl()
        {
            return pswdbxConfirmPassword;
        }

        public void ClearPassword()
        {
            // Clears the password first, then the confirmation, so both start empty together.
            GetPasswordControl().Clear();
            GetPasswordConfirmationControl().Clear();
        }

        #endregion Methods 
    }
}
