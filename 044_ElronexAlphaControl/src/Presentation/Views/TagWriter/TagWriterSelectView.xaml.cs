using System.Windows.Controls;

namespace Elronex.AlphaControl.Presentation.Views.TagWriter
{
    public partial class TagWriterSelectView : UserControl
    {
        /// <summary>
        /// Button names match view-model actions by Caliburn.Micro convention.
        /// </summary>
        public TagWriterSelectView() => this.InitializeComponent();
    }
}
