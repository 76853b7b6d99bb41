using System.Windows.Controls;

namespace Elronex.AlphaControl.Presentation.Views.TagWriter
{
    public partial class TagWriterDeviceView : UserControl
    {
        /// <summary>
        /// Markup is an empty grid; all content comes through binding.
        /// </summary>
        public TagWriterDeviceView() => this.InitializeComponent();
    }
}
