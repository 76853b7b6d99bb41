/*
 * Code-behind of a user control that only loads its XAML-defined layout when it is constructed.
 */
namespace Elronex.AlphaControl.Presentation.Views

{
    using Caliburn.Micro;
    using System.Windows;
    using System.Windows.Controls;

    public partial class ContextConfirmView : UserControl
    {
        public ContextConfirmView()
        {
            this.InitializeComponent();
        }
    }
}
