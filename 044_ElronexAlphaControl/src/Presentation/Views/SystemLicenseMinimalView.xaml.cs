/*
 * Code-behind for the minimal license view; it only loads its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace Elronex.AlphaControl.Presentation.Views
{
    public partial class SystemLicenseMinimalView
    {
        public SystemLicenseMinimalView()
        {
            InitializeComponent();
        }
    }
}
