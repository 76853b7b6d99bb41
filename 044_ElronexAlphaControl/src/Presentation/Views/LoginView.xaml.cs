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
        /// Code-behind only loads the XAML; login behaviour is bound through the view model.
        /// </summary>
        public LogInView()
        {
            InitializeComponent();
        }
    }
}
