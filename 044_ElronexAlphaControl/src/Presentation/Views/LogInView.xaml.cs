using System.Windows.Controls;
using Elronex.AlphaControl.Application.ViewModels;
using Caliburn.Micro;
using System.Windows;

namespace Elronex.AlphaControl.Presentation.Views
{
    /// <summary>
    /// Interaction logic for LoginView.xaml
    /// </summary>
    public partial class LogInView : UserControl
    {
        /// <summary>
        /// Loads the XAML; a PasswordBox cannot be bound, so its value is handed to the view model's
        /// Password, which the login reads.
        /// </summary>
        public LogInView()
        {
            InitializeComponent();
            Password.PasswordChanged += (sender, args) => ((LogInViewModel)DataContext).Password = Password.Password;
            // The view model clears Password after a refused login; the box is cleared with it.
            DataContextChanged += (sender, args) =>
            {
                if (args.NewValue is LogInViewModel viewModel)
                {
                    viewModel.PropertyChanged += (s, e) =>
                    {
                        if (e.PropertyName == "Password" && viewModel.Password == null) Password.Clear();
                    };
                }
            };
        }
    }
}
