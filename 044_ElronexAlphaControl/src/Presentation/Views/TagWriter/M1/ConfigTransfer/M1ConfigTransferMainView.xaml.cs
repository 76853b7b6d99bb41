/*
 * Code-behind of the M1 configuration transfer main view; it only loads its XAML.
 */
using System.Windows.Controls;

namespace Elronex.AlphaControl.Presentation.Views.TagWriter.M1.ConfigTransfer
{
    public partial class M1ConfigTransferMainView : UserControl
    {
        public M1ConfigTransferMainView()
        {
            InitializeComponent();
        }
    }
}
